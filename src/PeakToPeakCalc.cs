/*
 * Measures the peak-to-peak swing of each channel over one emitter period and emits it on each
 * rising edge of the emitter state. update keeps a sliding window of the last SamplesPerPeriod
 * samples for the first four channels with running minima and maxima, and on a 0-to-1 emitter
 * transition writes max minus min into the output frame, resets the extremes and raises outEvent.
 * Frames without that transition produce no output. Rows are hidden from the output by the
 * configuration array when one was passed, otherwise by a raw zero.
 */
using System;
using System.Windows.Forms;

namespace Jallatia
{
    public class PeakToPeakCalc
    {
        private byte ConfigPassed;

        public int NumberOfChannels = 0;
        public bool NewValuesReady = false;
        public int EmitterPeriod = 0;
        public int SamplePeriod = 0;
        public int SamplesPerPeriod = 0;
        public DataArrivedEvent inEvent = null;
        public DataArrivedEvent outEvent = null;

        static uint MaxNumberOfChannels = 7;
        public int[,] DataCheckArray = new int[MaxNumberOfChannels, 2000];
        public int[,] MaxArray = new int[MaxNumberOfChannels, 2];
        public int[,] MinArray = new int[MaxNumberOfChannels, 2];
        public int[,] OutputArray = new int[MaxNumberOfChannels, 1];
        private byte[] LocalLogicalChannels = new byte[7];
        public int[] NewPeaktoPeakVal = new int[7];
        public int[] EmitterState = new int[2];

        /// <summary>
        /// Clears the window, extremes and outputs but leaves EmitterState, so edge detection
        /// carries on across a reset.
        /// </summary>
        public void ResetVars()
        {
            Array.Clear(DataCheckArray, 0, DataCheckArray.Length);
            Array.Clear(MaxArray,0, MaxArray.Length);
            Array.Clear(MinArray,0, MinArray.Length);
            Array.Clear(OutputArray,0, OutputArray.Length);
            Array.Clear(NewPeaktoPeakVal,0,NewPeaktoPeakVal.Length);
        }

        /// <summary>
        /// SamplesPerPeriod is an integer quotient, so 1000 and 40 give 25, and a SamplePeriod of 0
        /// throws; it must lie between 1 and 2000, the window width. The configuration is cloned,
        /// so later changes by the caller have no effect, and it needs at least 7 entries.
        /// </summary>
        public PeakToPeakCalc(int emitterperiod, int sampleperiod, int numberofchannels, byte[] _PassedConfigSettings)
        {
            inEvent = new DataArrivedEvent(update);
            NumberOfChannels = numberofchannels;
            EmitterPeriod = emitterperiod;
            SamplePeriod = sampleperiod;
            SamplesPerPeriod = EmitterPeriod / SamplePeriod;
            LocalLogicalChannels = (byte[])_PassedConfigSettings.Clone();
            ConfigPassed = 1;
        }

        public PeakToPeakCalc(int emitterperiod, int sampleperiod, int numberofchannels)
        {
            inEvent = new DataArrivedEvent(update);
            NumberOfChannels = numberofchannels;
            EmitterPeriod = emitterperiod;
            SamplePeriod = sampleperiod;
            SamplesPerPeriod = EmitterPeriod / SamplePeriod;
            ConfigPassed = 0;
        }

        public void UpdateParameters(int emitterperiod, int sampleperiod)
        {
            EmitterPeriod = emitterperiod;
            SamplePeriod = sampleperiod;
            SamplesPerPeriod = EmitterPeriod / SamplePeriod;
        }

        /// <summary>
        /// Each frame holds one sample per row; the last row carries the emitter state offset by
        /// -16384, and row 7 is read for the value stored beside each extreme, so frames need at
        /// least 8 rows.
        /// </summary>
        private void update(System.Array data, DateTime time)
        {
            short[,] dataShort = (short[,])data.Clone();
            object[,] outBuffer = new object[data.GetLength(0), 1];

            EmitterState[0] = EmitterState[1];
            // A raw -16383 becomes 1 and -16384 becomes 0; the previous value is shifted in first,
            // so the two entries form an edge detector.
            EmitterState[1] = Convert.ToInt16(dataShort[(data.GetLength(0)-1), 0]) + 16384;

            for (int i = 0; i < data.GetLength(0); i++)
            {
                // Every row starts as the raw sample boxed as short; rows replaced later hold a
                // boxed int instead.
                outBuffer[i,0] = dataShort[i,0];
            }

            for (int i = 0; i < 4; i++)
            {
                // Shifting the window left revisits every stored sample, so the extremes are
                // compared against the whole window each frame; <= and >= let the latest frame's
                // row-7 value win ties.
                for (int j = 0; j < (SamplesPerPeriod - 1); j++)
                {
                    DataCheckArray[i, j] = DataCheckArray[i, (j + 1)];
                    if (DataCheckArray[i, j] <= MinArray[i, 0])
                    {
                        MinArray[i, 0] = DataCheckArray[i, j];
                        MinArray[i, 1] = Convert.ToInt32(dataShort[7, 0]);
                    }

                    if (DataCheckArray[i, j] >= MaxArray[i, 0])
                    {
                        MaxArray[i, 0] = DataCheckArray[i, j];
                        MaxArray[i, 1] = Convert.ToInt32(dataShort[7, 0]);
                    }
                }

                DataCheckArray[i, (SamplesPerPeriod - 1)] = Convert.ToInt16(dataShort[i, 0]);

                if (DataCheckArray[i, (SamplesPerPeriod - 1)] <= MinArray[i, 0])
                {
                    MinArray[i, 0] = DataCheckArray[i, (SamplesPerPeriod - 1)];
                    MinArray[i, 1] = Convert.ToInt16(dataShort[7, 0]);
                }

                if (DataCheckArray[i, (SamplesPerPeriod - 1)] >= MaxArray[i, 0])
                {
                    MaxArray[i, 0] = DataCheckArray[i, (SamplesPerPeriod - 1)];
                    MaxArray[i, 1] = Convert.ToInt16(dataShort[7, 0]);
                }
            }

            // On a rising edge, emit and reset. MinArray and MaxArray are reset to the newest
            // sample, so a period of only positive or only negative values is measured as it is.
            if (EmitterState[0] == 0 && EmitterState[1] == 1)
            {
                if (EmitterState[1] == 1)
                {
                    for (int i = 0; i < NumberOfChannels; i++)
                    {
                        OutputArray[i, 0] = MaxArray[i, 0] - MinArray[i, 0];
                        outBuffer[i, 0] = OutputArray[i, 0];
                        MinArray[i, 0] = DataCheckArray[i, (SamplesPerPeriod - 1)];
                        MaxArray[i, 0] = DataCheckArray[i, (SamplesPerPeriod - 1)];
                    }
                }

                // With a configuration, any of the 7 rows whose entry is 0 becomes null; without
                // one, rows from NumberOfChannels to 6 become null only when their raw sample is
                // 0.
                if (ConfigPassed == 1)
                {
                    for (int i = 0; i < MaxNumberOfChannels; i++)
                    {
                        if (LocalLogicalChannels[i] == 0)
                        {
                            outBuffer[i, 0] = null;
                        }
                    }
                }
                else if (ConfigPassed == 0)
                {
                    for (int i = NumberOfChannels; i < 7; i++)
                    {
                        if (Convert.ToInt16(dataShort[i, 0]) == 0)
                        {
                            outBuffer[i, 0] = null;
                        }
                    }
                }


                // Restores the frame counter and the emitter state (+16384 each) into the last
                // two output rows.
                outBuffer[data.GetLength(0)-2, 0] = dataShort[data.GetLength(0)-2, 0] + 16384;
                outBuffer[data.GetLength(0)-1, 0] = dataShort[data.GetLength(0)-1, 0] + 16384;

                if (outEvent != null)
                {
                    outEvent(outBuffer, time);
                }
            }
        }
    }
}
