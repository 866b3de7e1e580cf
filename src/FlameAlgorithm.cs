/*
 * Detects flame from multi-channel optical frames using FFT energy. Filter names are first mapped
 * to four roles (reject, flame 1, human, flame 2). Each frame then adds one sample per channel.
 * Once the first channel's history reaches flameWindow samples, every channel is Hamming-windowed
 * and transformed. The bin magnitudes between FREQ_LOW_TH and FREQ_HIGH_TH Hz are averaged and
 * smoothed, and flame is declared when the stronger flame level exceeds both the human and the
 * reject level, each raised by its threshold. Display levels go out through outEvent as a 4x1
 * short frame. After one computation RestrictFFTCalc stays true, so later frames skip the FFT
 * until a caller clears it.
 */
using System;
using System.Linq;

using AForge.Math;
using System.Windows.Forms;

namespace Jallatia
{
/// <summary>
/// All fields persist between calls to update, so an instance accumulates its own sample history
/// and smoothed levels frame after frame.
/// </summary>
public class FlameAlgorithm
{
    /// <summary>
    /// Role indexes into channelMap; each maps to an actual channel number, and GetChannelType
    /// relies on this order when two roles share a channel.
    /// </summary>
    const int F_Reject = 0;
    const int F_Flame1 = 1;
    const int F_Human = 2;
    const int F_Flame2 = 3;

    /// <summary>
    /// Band edges in Hz; update turns them into FFT bin indexes using flameWindow and dblSamplingF.
    /// </summary>
    public const int FREQ_LOW_TH = 1;
    public const int FREQ_HIGH_TH = 20;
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
    /// Keys are matched as substrings with Contains, so a name can match several role lists and
    /// every match is applied.
    /// </summary>
    string[] searchFiltersFlame = { "4.3", "4.4", "4.6", "flame" };
    string[] searchFilterHuman = { "5.", "human" };

    double[] dblMaxFFT = new double[4];

    double[] dblPowerFFT = new double[4];

    double[] dblContrastFFT = new double[4];

    /// <summary>
    /// Smoothed band level per actual channel (indexed by channel, not role); each computation
    /// replaces it with the mean of its old value and the new band average.
    /// </summary>
    public double[] test = new double[4];

    /// <summary>
    /// update sets this true after each computation; while it is true, update skips the FFT and
    /// detection, so a caller must set RestrictFFTCalc to false to get the next result.
    /// </summary>
    private bool _RestictFFTCalc;

    int[] FlameCounts = new int[20];
    /// <summary>
    /// sampling frequency
    /// </summary>
    double dblSamplingF = 1000.0;
        /// <summary>
        /// number of samples for threshold calling
        /// </summary>
    int iNumSampleFr = 1;

    /// <summary>
    /// filtering 
    /// </summary>
    int iHighFrThr = 1;

    /// <summary>
    /// best filters
    /// </summary>
    int[] filters =new int[4];
    /// <summary>
    /// best gains
    /// </summary>
    int[] iGains=new int[4];
    /// <summary>
    /// best thresholds
    /// </summary>
    int[] detThresh = new int[4];

    /// <summary>
    /// Thresholds indexed by actual channel number, refreshed from detThresh at the start of every
    /// update.
    /// </summary>
    double[] dblThreshold = new double[4];
    public DataArrivedEvent inEvent;
    /// <summary>
    /// Receives a 4x1 short frame of display levels after each computation; it may be left null.
    /// </summary>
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
        /// window, number of channels, maximize flame channel, flame counter sum of tests,flame output counter for every frame that we get a flame
        /// </summary>
    int flameWindow;
    int noChannels;
    double maxFlameChannel;
    int FlameCounter;
    int display;
    int iLowFrThr; //the number of samples
    /// <summary>
    /// Set to 5 on each detection; volatile so a read on another thread sees the latest write.
    /// </summary>
    public volatile int flameOutputCounter;   
        /// <summary>
        /// Assigns each role the index of a filter name that contains one of its keys. Reject and
        /// human take the last matching name; the first flame match becomes Flame1 and any later
        /// one Flame2. Example: {"3.9 rejection","4.3 flame","5.0 human","4.6 flame"} maps Reject
        /// 0, Flame1 1, Human 2, Flame2 3. A missing Flame2 falls back to Flame1 and a missing
        /// Reject to Human; any role still at -1 shows a message box and throws.
        /// </summary>
        public  void MapOpticalFiltersByString(string[] filterNames)
    {            
        int noFilters = filterNames.Length;
        // Reset to -1 so that a role no name matched is caught by the final check.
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
    /// Returns the first role whose mapped channel equals ChannelNo. Because Flame2 may share
    /// Flame1's channel and Reject may share Human's, the lower role index wins: a shared
    /// Reject/Human channel reads "Reject". With no match the index runs to 4 and "unknown" is
    /// returned.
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
    /// Keeps the caller's newThresh and newGains arrays by reference, so later changes to them are
    /// seen. Mapping must succeed first because the threshold copies index by mapped channel, and
    /// the four-element arrays require mapped channels in 0..3 and noChannels of at most 4. update
    /// is attached to inEvent only after every buffer exists.
    /// </summary>
    public FlameAlgorithm(int newWindow, int newChannels, int[] newThresh, string[] newFilters, int[] newGains)
        {
            flameWindow = newWindow;
            noChannels = newChannels;
            detThresh = newThresh;
            iGains = newGains;
            MapOpticalFiltersByString(newFilters);
            
            // dblThreshold is indexed by actual channel, so each role's threshold lands in its
            // channel's slot.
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

                dblContrastFFT[i] = (dblMaxFFT[i]/dblPowerFFT[i]);
                
                dataHistory[i] = new CyclicBufferShort(flameWindow);
                dataHistoryD[i] = new CyclicBufferDouble(flameWindow);
                dataHistoryW[i] = new CyclicBufferDouble(flameWindow);
            }
            inEvent = new DataArrivedEvent(update);
        }
        /// <summary>
        /// calculation of the fast fourier transform
        /// </summary>
    void update(Array data, DateTime time)
        {
            double[] testArray = new double[4];
            double onlyFlameTest = 0, fireReginTest = 0;
            // Reloaded each frame so thresholds passed through updateTh apply from the next frame
            // on.
            dblThreshold[channelMap[F_Reject]] = detThresh[channelMap[F_Reject]];
            dblThreshold[channelMap[F_Flame1]] = detThresh[channelMap[F_Flame1]];
            dblThreshold[channelMap[F_Flame2]] = detThresh[channelMap[F_Flame2]];
            dblThreshold[channelMap[F_Human]] = detThresh[channelMap[F_Human]];

            try
            {
                // Transfer data to cyclic input buffers
                short[,] dataFrame = (short[,])data;
                for (int ChannelNo = 0; ChannelNo < noChannels; ChannelNo++)
                {
                    dataHistory[ChannelNo].add(dataFrame[ChannelNo, 0]);
                    dataHistoryD[ChannelNo].add(dataFrame[ChannelNo, 0]);
                }

                // Once we have collected enough data, first perform Hamming windowing
                // and then compute FFT of all channels
                if (dataHistory[0].getDataLength() == flameWindow)
                {
                    for (int ChannelNo = 0; ChannelNo < noChannels; ChannelNo++)
                    {
                        // Windowing runs before the flag check, so channel 0 is still windowed on
                        // restricted frames.
                        dataHistoryW[ChannelNo] = myHamming(dataHistoryD[ChannelNo]);

                        if(_RestictFFTCalc)
                        {
                            break;
                        }
                        
                            // AForge's FFT works on power-of-two lengths, so flameWindow must be
                            // one.
                            fftChannel[ChannelNo] = myFFT(dataHistoryW[ChannelNo], AForge.Math.FourierTransform.Direction.Forward);
                            for (int j = 0; j < flameWindow; j++)
                            {
                                // The magnitude of every bin is kept in the public mainFFT for
                                // display.
                                mainFFT[ChannelNo][j] = fftChannel[ChannelNo][j].Magnitude;
                                
                            }
                    }

                    if(!_RestictFFTCalc)
                    {
                        // Bin k stands for k*fs/N Hz. With N=1024 and fs=1000, low = floor(1.024)
                        // = 1 and high = floor(20.48) = 20, so 20 bins are averaged per channel.
                        iLowFrThr = (short)Math.Floor(flameWindow * (double)FREQ_LOW_TH / dblSamplingF);
                        iHighFrThr = (short)Math.Floor(flameWindow * (double)FREQ_HIGH_TH / dblSamplingF);
                        iNumSampleFr = iHighFrThr - iLowFrThr + 1;
                        for (int i = 0; i < noChannels; i++)
                        {
                            int count = 0;
                            for (int FrNo = iLowFrThr; FrNo <= iHighFrThr; FrNo++)
                            {
                                count++;
                                testArray[i] += fftChannel[i][FrNo].Magnitude;

                            }
                            testArray[i] /= count;
                            // Old 10 and new 30 give 20, so each computation moves halfway toward
                            // the new average; since test starts at 0, the first result is half
                            // the band average.
                            test[i] += testArray[i];
                            test[i] /= 2;
                        }

                        string FlameFlag;
                        int currentFlame = 0;

                        display++;

                        FlameFlag = "NO FLAME";
                        FlameFlag += "> THRS";


                        // A product too large for a double becomes infinity and fails <=, so the
                        // level is pinned at double.MaxValue in both test and the display slot.
                        // Display slots run Human, Reject, Flame1, Flame2, which differs from the
                        // role constants.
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
                                onlyFlameTest = SignalForDisplay[0] + dblThreshold[channelMap[F_Human]];
                                fireReginTest = SignalForDisplay[1] + dblThreshold[channelMap[F_Reject]];
                            }
                            else
                            {
                                maxFlameChannel = SignalForDisplay[3];
                                onlyFlameTest = SignalForDisplay[0] + dblThreshold[channelMap[F_Human]];
                                fireReginTest = SignalForDisplay[1] + dblThreshold[channelMap[F_Reject]];
                            }
                        }
                        else
                        {
                            maxFlameChannel = SignalForDisplay[2];
                            onlyFlameTest = SignalForDisplay[0] + dblThreshold[channelMap[F_Human]];
                            fireReginTest = SignalForDisplay[1] + dblThreshold[channelMap[F_Reject]];
                        }

                        // Flame needs the flame level to exceed the human and the reject level,
                        // each raised by its threshold. Example: human 100 with threshold 50 and
                        // reject 80 with threshold 60 give 150 and 140; a flame level of 200
                        // detects, 145 does not.
                        if ((maxFlameChannel > onlyFlameTest) && (maxFlameChannel > fireReginTest))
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

                        // Convert.ToInt16 rounds to the nearest short and throws outside
                        // -32768..32767; the catch leaves that slot and any later ones at 0.
                        short[,] dataToDisplay = new short[4, 1];
                        try
                        {
                            dataToDisplay[0, 0] = Convert.ToInt16(SignalForDisplay[0]);
                            dataToDisplay[1, 0] = Convert.ToInt16(SignalForDisplay[1]);
                            dataToDisplay[2, 0] = Convert.ToInt16(SignalForDisplay[2]);
                            dataToDisplay[3, 0] = Convert.ToInt16(SignalForDisplay[3]);
                        }
                        catch(OverflowException ex)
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
    /// Copies the buffer into the real parts of a new complex array (imaginary parts stay 0) and
    /// transforms it in place with AForge, giving one bin per sample.
    /// </summary>
    Complex[] myFFT (CyclicBufferDouble  buffer, AForge.Math.FourierTransform.Direction dir )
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
    /// Builds a new buffer whose first sample is 0 and whose sample i is weighted by 0.54 -
    /// 0.46*cos(2*pi*i/N). Example: N=4, i=1 gives 0.54, and i=2 gives 0.54 + 0.46 = 1.0.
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
        /// setting sampling frequency
        /// </summary>
        /// <param name="f"></param>
    public void vdSetSamplingFrequency (double f)
    {
        // Zero is replaced by 1000 because the bin calculation in update divides by this value;
        // every other value is stored as given.
        if(f == 0)
        {
            f = 1000;
        }

        dblSamplingF = f;
    }

    /// <summary>
    /// Replaces zero entries of dblMaxFFT with 1, then copies the four display levels into a, which
    /// must hold at least four elements.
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
        /// Stores the caller's array by reference; update copies it into dblThreshold at the next
        /// frame, so it must cover every mapped channel.
        /// </summary>
        public void updateTh(int[] th)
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
    /// True suppresses the FFT and detection in update; update sets it back to true after each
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
