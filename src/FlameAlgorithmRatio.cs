/*
 * Detects flame from multi-channel optical frames by comparing band energies as ratios. Filter
 * names are mapped to four roles (reject, flame 1, human, flame 2), and each frame adds one sample
 * per channel. Once the first channel's history holds flameWindow samples, every channel is
 * Hamming-windowed and transformed, and the bin magnitudes between LowFreqRange and HighFreqRange
 * Hz are summed and smoothed. Flame is declared when the stronger flame level, divided by the
 * human level and by the reject level, beats each of their thresholds. Display levels leave
 * through outEvent as a 4x1 short frame. After one computation RestrictFFTCalc stays true, so
 * further results need a caller to clear it.
 */
using System;
using System.Linq;

using AForge.Math;
using System.Windows.Forms;

namespace Jallatia
{
    public class FlameAlgorithmRatio
    {
        /// <summary>
        /// Role indexes into channelMap; GetChannelType relies on this order when two roles share a
        /// channel.
        /// </summary>
        const int F_Reject = 0;
        const int F_Flame1 = 1;
        const int F_Human = 2;
        const int F_Flame2 = 3;

        /// <summary>
        /// Read by update at the next computation and used as given; the resulting high bin must
        /// stay below flameWindow for the indexing in update to succeed.
        /// </summary>
        public int LowFreqRange
        {
            get { return FREQ_LOW_TH; }
            set { FREQ_LOW_TH = value; }
        }

        public int HighFreqRange
        {
            get { return FREQ_HIGH_TH; }
            set { FREQ_HIGH_TH = value; }
        }
        int[] channelMap = new int[4]; //F_Reject, F_Flame1, F_Human, F_Flame2 to actual channels.

        /// <summary>
        /// 4 channel multipliers
        /// </summary>
        double HumanMultiplier = 1;
        double RejectMultiplier = 1;
        double Flame1Multiplier = 1;
        double Flame2Multiplier = 1;

        /// <summary>
        /// 4 channel signal values for display
        /// </summary>
        public double[] SignalForDisplay = new double[4];

        // Algorithm 1
        string[] searchFiltersRejection = { "0.7", "3.9", "rejection" };
        /// <summary>
        /// Keys are matched as substrings, so a name may match several role lists and each match is
        /// applied.
        /// </summary>
        string[] searchFiltersFlame = { "4.3", "4.4", "4.6", "flame" };
        string[] searchFilterHuman = { "5.", "human" };

        /// <summary>
        /// value of the fft at every elemnt, again a variable for the power of the fft, and finally the cotrast of the ffts. maximum value of the fft is
        /// </summary>
        double[] dblMaxFFT = new double[4];

        double[] dblPowerFFT = new double[4];

        double[] dblContrastFFT = new double[4];

        /// <summary>
        /// Smoothed band sum per actual channel; each computation replaces it with the mean of the
        /// old value and the new sum, starting from 0.
        /// </summary>
        public double[] test = new double[4];
        /// <summary>
        /// updates for every frame time to count flame events
        /// </summary>
        int[] FlameCounts = new int[20];

        /// <summary>
        /// Default band of 4 to 16 Hz, changeable through LowFreqRange and HighFreqRange.
        /// </summary>
        int FREQ_LOW_TH = 4;
        int FREQ_HIGH_TH = 16;

        public volatile int flameOutputCounter;

        /// <summary>
        /// Set true by update after each computation; while true, update skips the FFT and
        /// detection.
        /// </summary>
        private bool _RestictFFTCalc;

        /// <summary>
        /// sampling frequency
        /// </summary>
        double dblSamplingF = 1000.0;

        /// <summary>
        /// number of samples for threshold calling
        /// </summary>
        int iNumSampleFr = 1;

        /// <summary>
        /// filtering higher frequencies threshold
        /// </summary>
        int iHighFrThr = 1;
        
        /// <summary>
        /// best filters
        /// </summary>
        int[] filters = new int[4];
        /// <summary>
        /// best gains
        /// </summary>
        int[] iGains = new int[4];
        /// <summary>
        /// best thresholds
        /// </summary>
        double[] detThresh = new double[4];

        /// <summary>
        /// Ratio thresholds indexed by actual channel number, not role.
        /// </summary>
        double[] dblThreshold = new double[4];
        public DataArrivedEvent inEvent;
        public DataArrivedEvent outEvent;
        /// <summary>
        /// a pair of arrays cyclic bugger one digital, one double representing the curret view of the i-th channel
        /// </summary>
        CyclicBufferShort[] dataHistory;
        CyclicBufferDouble[] dataHistoryD;
        /// <summary>
        /// hamming windowed version saved every time
        /// </summary>
        CyclicBufferDouble[] dataHistoryW;

        /// <summary>
        /// displaying, number of channels, array of fft, fft channel, element of array cycling buffer  
        /// </summary>
        public double[][] mainFFT;
        Complex[][] fftChannel;
        CyclicBufferDouble franWin;

        public int iMaxFFT; // maximum value of fft

        /// <summary>
        /// window, number of channels, maximize flame channel, flame counter sum of tests, 
        /// </summary>
        int flameWindow;
        int noChannels;
        double maxFlameChannel;
        int FlameCounter;
        int display;
        int iLowFrThr; //the number of samples
        

        /// <summary>
        /// Each role gets the index of a filter name containing one of its keys: reject and human
        /// take the last match, the first flame match becomes Flame1 and any later one Flame2.
        /// Without a second flame name Flame2 shares Flame1's channel, and without a reject name
        /// Reject shares Human's. A role left at -1 shows a message box and throws, which aborts
        /// the constructor.
        /// </summary>
        public void MapOpticalFiltersByString(string[] filterNames)
        {
            int noFilters = filterNames.Length;
            channelMap = new int[4] { -1, -1, -1, -1 };
            bool bFlame1Set = false, bFlame2Set = false, bRjSet = false;

            for (int i = 0; i < noFilters; i++)
            {
                foreach (string searchKey in searchFiltersRejection)
                {
                    if (filterNames[i].Contains(searchKey))
                    {
                        channelMap[F_Reject] = i;
                        bRjSet = true;
                        break;
                    }
                }

                foreach (string searchKey in searchFiltersFlame)
                {
                    if (filterNames[i].Contains(searchKey))
                    {
                        if (!bFlame1Set)
                        {
                            channelMap[F_Flame1] = i;
                            bFlame1Set = true;
                            break;
                        }
                        else
                        {
                            channelMap[F_Flame2] = i;
                            bFlame2Set = true;
                            break;
                        }
                    }

                }

                foreach (string searchKey in searchFilterHuman)
                {
                    if (filterNames[i].Contains(searchKey))
                    {
                        channelMap[F_Human] = i;
                        break;
                    }
                }


            }
            if (!bFlame2Set)
                channelMap[F_Flame2] = channelMap[F_Flame1];
            if (!bRjSet)
                channelMap[F_Reject] = channelMap[F_Human];

            foreach (int chNo in channelMap)
            {
                if (chNo < 0)
                {
                    MessageBox.Show("Selected filters cannot be used by the algorithm.", "Algorithm Error");
                    throw (new Exception("FlameAlgorithm: Filter mapping failed. Algorithm will not function."));
                }
            }
        }

        /// <summary>
        /// Scans the roles in order and stops at the first whose channel is ChannelNo, so a shared
        /// channel is named by the lower role (Reject before Human, Flame 1 before Flame 2). With
        /// no match the index runs to 4 and "unknown" is returned.
        /// </summary>
        public string GetChannelType(byte ChannelNo)
        {
            byte ChannelNoIndex = 0;
            for (; ChannelNoIndex < 4; ChannelNoIndex++)
            {
                if (channelMap[ChannelNoIndex] == ChannelNo)
                    break;
            }

            switch (ChannelNoIndex)
            {
                case F_Reject: return "Reject";
                case F_Flame1: return "Flame 1";
                case F_Human: return "Human";
                case F_Flame2: return "Flame 2";
                default: return "unknown";
            }
        }

        
        /// <summary>
        /// Returns the live threshold array, indexed by channel. Writes to the reject and human
        /// slots are overwritten from detThresh at the next frame, while the flame slots keep what
        /// is written.
        /// </summary>
        public double[] ThresholdRatioArray 
        {
            get { return dblThreshold; }
        }

        /// <summary>
        /// Keeps newThresh and newGains by reference. Mapping runs first because the threshold
        /// copies index by mapped channel, and the four-element arrays require mapped channels in
        /// 0..3 and noChannels of at most 4. update is attached to inEvent only after all buffers
        /// exist.
        /// </summary>
        public FlameAlgorithmRatio(int newWindow, int newChannels, double[] newThresh, string[] newFilters, int[] newGains)
        {
            flameWindow = newWindow;
            noChannels = newChannels;
            detThresh = newThresh;
            iGains = newGains;
            MapOpticalFiltersByString(newFilters);

            // Thresholds will be seen as ratios (F/R)
            dblThreshold[channelMap[F_Reject]] = detThresh[channelMap[F_Reject]];
            dblThreshold[channelMap[F_Flame1]] = detThresh[channelMap[F_Flame1]];
            dblThreshold[channelMap[F_Flame2]] = detThresh[channelMap[F_Flame2]];
            dblThreshold[channelMap[F_Human]] = detThresh[channelMap[F_Human]];
            
            dataHistory = new CyclicBufferShort[noChannels];
            dataHistoryD = new CyclicBufferDouble[noChannels];
            dataHistoryW = new CyclicBufferDouble[noChannels];

            fftChannel = new Complex[noChannels][];
            mainFFT = new double[noChannels][];
            for (int i = 0; i < noChannels; i++)
            {
                mainFFT[i] = new double[flameWindow];

                dblMaxFFT[i] = 0;

                dblPowerFFT[i] = 1;

                dblContrastFFT[i] = (dblMaxFFT[i] / dblPowerFFT[i]);

                dataHistory[i] = new CyclicBufferShort(flameWindow);
                dataHistoryD[i] = new CyclicBufferDouble(flameWindow);
                dataHistoryW[i] = new CyclicBufferDouble(flameWindow);
            }
            inEvent = new DataArrivedEvent(update);
        }

        /// <summary>
        /// Processes one frame: data is cast to short[,] with one row per channel, and only column
        /// 0 is used. Any exception, such as a failed cast or an out-of-range bin, is swallowed and
        /// the frame produces no output.
        /// </summary>
        void update(Array data, DateTime time)
        {
            

            double onlyFlameTest = 0, fireReginTest = 0;
           
            // Only the reject and human ratios are reloaded each frame, since detection compares
            // against these two alone.
            dblThreshold[channelMap[F_Reject]] = detThresh[channelMap[F_Reject]];
            dblThreshold[channelMap[F_Human]] = detThresh[channelMap[F_Human]];

                  
            try
            {
                // Transfer data to cyclic input buffers
                short[,] dataFrame = (short[,])data;
                for (int ChannelNo = 0; ChannelNo < noChannels; ChannelNo++)
                {
                    // Only the double history is filled here; its length gates the computation
                    // below.
                    dataHistoryD[ChannelNo].add(dataFrame[ChannelNo, 0]);
                }

                // Once we have collected enough data, first perform Hamming windowing
                // and then compute FFT of all channels
                if (dataHistoryD[0].getDataLength() == flameWindow)
                {
                    for (int ChannelNo = 0; ChannelNo < noChannels; ChannelNo++)
                    {
                        // Windowing runs before the flag check, so channel 0 is still windowed
                        // when computation is restricted.
                        dataHistoryW[ChannelNo] = myHamming(dataHistoryD[ChannelNo]);

                        if (_RestictFFTCalc)
                        {
                            break;
                        }
                        // AForge's FFT works on power-of-two lengths, so flameWindow must be one.
                        fftChannel[ChannelNo] = myFFT(dataHistoryW[ChannelNo], AForge.Math.FourierTransform.Direction.Forward);
                        for (int j = 0; j < flameWindow; j++)
                        {
                            mainFFT[ChannelNo][j] = fftChannel[ChannelNo][j].Magnitude;
                        }
                    }


                    if (!_RestictFFTCalc)
                    {
                        // With N=1024 and fs=1000, low = floor(4.096) = 4 and high =
                        // ceiling(16.384) = 17, so bins 4..17, 14 in all, are summed; the ceiling
                        // can widen the band by one bin at the top.
                        iLowFrThr = (short)Math.Floor((double)flameWindow * FREQ_LOW_TH / dblSamplingF);
                        iHighFrThr = (short)Math.Ceiling((double)flameWindow * FREQ_HIGH_TH / dblSamplingF);
                        iNumSampleFr = iHighFrThr - iLowFrThr + 1;
                        for (int i = 0; i < noChannels; i++)
                        {
                            // A fresh array for each channel, so slot i starts at 0 for that
                            // channel's sum; the sum is not divided by the bin count.
                            double[] testArray = new double[4];
                            for (int FrNo = iLowFrThr; FrNo <= iHighFrThr; FrNo++)
                            {
                                    testArray[i] += mainFFT[i][FrNo];
                            }
                            test[i] += testArray[i];
                            // Old 40 and new 80 give 60, so each computation moves halfway toward
                            // the new sum.
                            test[i] /= 2;
                        }

                        string FlameFlag;
                        int currentFlame = 0;

                        display++;

                        FlameFlag = "NO FLAME";
                        FlameFlag += "> THRS";

                        // An overflowing product becomes infinity and fails <=, pinning both test
                        // and the display slot at double.MaxValue. Display slots run Human,
                        // Reject, Flame1, Flame2.
                        if (test[channelMap[F_Human]] * HumanMultiplier <= double.MaxValue)
                            SignalForDisplay[0] = test[channelMap[F_Human]] * HumanMultiplier;
                        else
                            SignalForDisplay[0] = test[channelMap[F_Human]] = double.MaxValue;

                        if (test[channelMap[F_Reject]] * RejectMultiplier <= double.MaxValue)
                            SignalForDisplay[1] = test[channelMap[F_Reject]] * RejectMultiplier;
                        else
                            SignalForDisplay[1] = test[channelMap[F_Reject]] = double.MaxValue;

                        if (test[channelMap[F_Flame1]] * Flame1Multiplier <= double.MaxValue)
                            SignalForDisplay[2] = test[channelMap[F_Flame1]] * Flame1Multiplier;
                        else
                            SignalForDisplay[2] = test[channelMap[F_Flame1]] = double.MaxValue;

                        if (test[channelMap[F_Flame2]] * Flame2Multiplier <= double.MaxValue)
                            SignalForDisplay[3] = test[channelMap[F_Flame2]] * Flame2Multiplier;
                        else
                            SignalForDisplay[3] = test[channelMap[F_Flame2]] = double.MaxValue;

                        // With four channels the larger scaled flame level is used, ties going to
                        // Flame1; otherwise Flame1 alone is used.
                        if (noChannels == 4)
                        {
                            if (test[channelMap[F_Flame1]] * Flame1Multiplier >= test[channelMap[F_Flame2]] * Flame2_Multiplier)
                            {
                                maxFlameChannel = SignalForDisplay[2];
                                // The raw scaled levels become the divisors of the ratio test
                                // below.
                                onlyFlameTest = SignalForDisplay[0];
                                fireReginTest = SignalForDisplay[1];
                            }
                            else
                            {
                                maxFlameChannel = SignalForDisplay[3];
                                onlyFlameTest = SignalForDisplay[0];
                                fireReginTest = SignalForDisplay[1];
                            }
                        }
                        else
                        {
                            maxFlameChannel = SignalForDisplay[2];
                            onlyFlameTest = SignalForDisplay[0];
                            fireReginTest = SignalForDisplay[1];

                
                        }
                        // Example: flame 300, human 100 and reject 150, with thresholds 2 and 1.5,
                        // give 3 > 2 and 2 > 1.5, so flame is detected. A zero human or reject
                        // level gives an infinite ratio, which passes, for a positive flame level,
                        // or NaN, which fails, when the flame level is also 0.
                        if (((maxFlameChannel/onlyFlameTest) > dblThreshold[channelMap[F_Human]]) && ((maxFlameChannel / fireReginTest) > dblThreshold[channelMap[F_Reject]]))
                        {
                            FlameFlag += " Flame";
                            flameOutputCounter = 5;
                            currentFlame = 1;
                            string results = currentFlame.ToString() + "," + test[channelMap[F_Flame1]] + "," + test[channelMap[F_Reject]] + "," + test[channelMap[F_Flame2]] + "," + test[channelMap[F_Human]];
                        }

                        //reset display
                        if (display == 10)
                        {
                            display = 0;
                        }

                        // Convert.ToInt16 rounds and throws outside the short range; the catch
                        // leaves that slot and later ones at 0.
                        short[,] dataToDisplay = new short[4, 1];
                        try
                        {
                            dataToDisplay[0, 0] = Convert.ToInt16(SignalForDisplay[0]);
                            dataToDisplay[1, 0] = Convert.ToInt16(SignalForDisplay[1]);
                            dataToDisplay[2, 0] = Convert.ToInt16(SignalForDisplay[2]);
                            dataToDisplay[3, 0] = Convert.ToInt16(SignalForDisplay[3]);
                        }
                        catch (OverflowException ex)
                        {
                        }
                        // Set before outEvent is raised, so a handler that clears RestrictFFTCalc
                        // gets the next computation.
                        _RestictFFTCalc = true;
                        if (outEvent != null)
                        {
                            outEvent.Invoke(dataToDisplay, time);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Copies the buffer into the real parts of a new complex array (imaginary parts stay 0)
        /// and runs AForge's FFT on it in place, giving one bin per sample.
        /// </summary>
        Complex[] myFFT(CyclicBufferDouble buffer, AForge.Math.FourierTransform.Direction dir)
        {
            Complex[] ret = new Complex[buffer.getDataLength()];
            for (int i = 0; i < ret.Length; i++)
            {
                ret[i].Re = buffer.getValue(i);
            }
 
            AForge.Math.FourierTransform.FFT(ret, dir);
            return ret;
        }
        /// <summary>
        /// Same as myFFT, except each sample is first divided by the matching franWin value.
        /// </summary>
        Complex[] myFFT2(CyclicBufferDouble buffer, AForge.Math.FourierTransform.Direction dir)
        {
            Complex[] ret = new Complex[buffer.getDataLength()];
            for (int i = 0; i < ret.Length; i++)
            {
                ret[i].Re = buffer.getValue(i) / franWin.getValue(i);
            }

            AForge.Math.FourierTransform.FFT(ret, dir);
            return ret;
        }
        /// <summary>
        /// Returns a new buffer whose first sample is 0 and whose sample i is weighted by 0.54 -
        /// 0.46*cos(2*pi*i/N); for N=4, i=1 gives 0.54 and i=2 gives 1.0.
        /// </summary>
        CyclicBufferDouble myHamming(CyclicBufferDouble buffer)
        {
            CyclicBufferDouble ret = new CyclicBufferDouble(buffer.getDataLength());
            ret.add(0);
            double multiplier = 2 * Math.PI / buffer.getDataLength();
            for (int i = 1; i < buffer.getDataLength(); i++)
            {
                ret.add((0.54 - 0.46 * Math.Cos(multiplier * i)) * buffer.getValue(i));

            }
            return ret;
        }
        /// <summary>
        /// Zero becomes 1000 because update divides by this value when turning Hz into bins; other
        /// values are stored as given.
        /// </summary>
        public void vdSetSamplingFrequency(double f)
        {
            if (f == 0)
            {
                f = 1000;
            }

            dblSamplingF = f;
        }

        /// <summary>
        /// Replaces zero entries of dblMaxFFT with 1, then copies the four display levels into a,
        /// which needs at least four elements.
        /// </summary>
        public void GetMaxFFTs(ref double[] a)
        {
            for (int i = 0; i < 4; i++)
            {
                if (dblMaxFFT[i] == 0)
                    dblMaxFFT[i] = 1;
            }

            a[0] = SignalForDisplay[0];
            a[1] = SignalForDisplay[1];
            a[2] = SignalForDisplay[2];
            a[3] = SignalForDisplay[3];

        }

        /// <summary>
        /// Returns the live mainFFT arrays, which update overwrites in place on each computation.
        /// </summary>
        public double[][] GetFFTBins()
        {
            return mainFFT;
        }

        /// <summary>
        /// Stores the caller's array by reference; update reloads only its reject and human entries
        /// at the next frame.
        /// </summary>
        public void updateTh(double[] th)
        {
            detThresh = th;
        }

        public double Human_Multiplier
        {
            get
            {
                return HumanMultiplier;
            }
            set
            {
                HumanMultiplier = value;
            }
        }
        public double Reject_Multiplier
        {
            get
            {
                return RejectMultiplier;
            }
            set
            {
                RejectMultiplier = value;
            }
        }
        public double Flame1_Multiplier
        {
            get
            {
                return Flame1Multiplier;
            }
            set
            {
                Flame1Multiplier = value;
            }
        }
        public double Flame2_Multiplier
        {
            get
            {
                return Flame2Multiplier;
            }
            set
            {
                Flame2Multiplier = value;
            }
        }

        /// <summary>
        /// True suppresses the FFT and detection in update; update sets it true after each
        /// computation.
        /// </summary>
        public bool RestrictFFTCalc
        {
            get
            {
                return _RestictFFTCalc;
            }
            set
            {
                _RestictFFTCalc = value;
            }
        }
    }
}
