/*
 * Computes a per-channel rolling standard deviation over a window of whole emitter periods and
 * forwards it with the frame number and emitter state. update measures the period as the number of
 * frames between 0-to-1 emitter transitions, keeps up to 5000 samples per channel in DataValues
 * with a running sum for the mean, and grows or shrinks the window toward rmsWindowSize periods.
 * Nothing is computed until SamplesPerEmitterPeriod is non-zero, either measured or set.
 * ControlOutEvent decides when to emit: the base class on every frame, RMSPerPeriodCalculator only
 * on edge frames.
 */
using System;
using System.Windows.Forms;

namespace Jallatia
{
    public class RMSCalculator2
    {
        protected ushort SamplesPerEmitterPeriod;
        protected ushort SamplesThisEmitterPeriod;
        protected ushort FrameNumber;

        protected short DataIdx;
        /// <summary>
        /// Current window width in samples; DataIdx is the slot the next sample overwrites.
        /// </summary>
        protected short RMSWindowWidth;
        protected byte NumChannels;
        protected bool HardCodedWindowSizeWarning;

        protected short[] PrevEmitterState = new short[2]; 
        protected short[,] DataValues = new short[4, 5000];
        /// <summary>
        /// Target window length in emitter periods; the width aims for this times
        /// SamplesPerEmitterPeriod.
        /// </summary>
        protected int rmsWindowSize = 1;

        public DataArrivedEvent inEvent;
        public DataArrivedEvent outEvent;

        /// <summary>
        /// A sum of up to 5000 shorts stays within int.
        /// </summary>
        protected int[] RMSSum = new int[4];
        protected int[] RMSMean = new int[4];

        protected double[] tempRMS = new double[4];
        protected double[] displayRMS = new double[4];

        public RMSCalculator2()
        {
            inEvent = new DataArrivedEvent(update);
        }

        protected void update(System.Array data, DateTime time)
        {
            short[,] OutValues = new short[data.GetLength(0), 1];
            short k, i;

            short[,] inValues = (short[,])data.Clone();
            object[,] outBuffer = new object[data.GetLength(0), 1];

            
            // The second-to-last row carries the frame number and the last row the emitter state,
            // each offset by -16384.
            FrameNumber = (ushort)(inValues[data.GetLength(0) - 2, 0] + 16384);
            
            PrevEmitterState[0] = PrevEmitterState[1];
            PrevEmitterState[1] = (short)(inValues[data.GetLength(0) - 1, 0] + 16384);

            if (PrevEmitterState[0] == 0 && PrevEmitterState[1] == 1)
            {
                SamplesPerEmitterPeriod = SamplesThisEmitterPeriod;
                SamplesThisEmitterPeriod = 0;
            }
            SamplesThisEmitterPeriod++;

            if (SamplesPerEmitterPeriod > 0)
            {
                for (k = 0; k < NumChannels; k++)
                {
                    // Running sum: take out the value leaving the slot, store the new one, add it
                    // in.
                    RMSSum[k] -= DataValues[k,DataIdx];
                    DataValues[k, DataIdx] = inValues[k,0];
                    RMSSum[k] += DataValues[k, DataIdx];
                }

                // Example: rmsWindowSize 2 and 25 samples per period give a target of 50; the
                // width grows 1, 2, ... over the first 50 frames, DataIdx resets to 0 on the 50th,
                // and later frames overwrite the oldest slot.
                if ((DataIdx = (short)(DataIdx + 1)) >= RMSWindowWidth)
                {
                    // The window grows one slot per frame until it reaches periods * samples. While
                    // it grows, DataIdx keeps counting up into the fresh slots; it wraps once the
                    // window is full.
                    if (RMSWindowWidth < (this.rmsWindowSize * this.SamplesPerEmitterPeriod) )
                    {
                        RMSWindowWidth++;
                        if (RMSWindowWidth > 5000)
                        {
                            // MessageBox.Show blocks this thread until the box is closed; the flag
                            // limits that to the first time.
                            if (HardCodedWindowSizeWarning == false)
                            {
                                MessageBox.Show("RMSWindowWidth exceeded hard limit (5000)");
                                HardCodedWindowSizeWarning = true;
                            }
                            RMSWindowWidth = 5000;
                        }
                    }
                    // A window held at the 5000 limit wraps there too.
                    if (RMSWindowWidth >= (this.rmsWindowSize * this.SamplesPerEmitterPeriod) || DataIdx >= 5000)
                    {
                        DataIdx = 0;
                        // A shrunk target takes effect here, at the next wrap: the width is cut
                        // and the sums are rebuilt from the slots that remain.
                        if (RMSWindowWidth > rmsWindowSize * SamplesPerEmitterPeriod)
                        {
                            RMSWindowWidth = (short)(rmsWindowSize * SamplesPerEmitterPeriod);
                            for (k = 0; k < NumChannels; k++)
                            {
                                RMSSum[k] = 0;
                                for (i = 0; i < RMSWindowWidth; i++)
                                {
                                    RMSSum[k] += DataValues[k, i];
                                }
                            }

                        }
                    }
                }

                for (k = 0; k < NumChannels; k++)
                {
                    // The mean is truncated to an int and the deviation is taken about it over the
                    // whole window, so each frame costs one pass over the window per channel.
                    RMSMean[k] = RMSSum[k]/RMSWindowWidth;
                    tempRMS[k] = 0;
                    for (i = 0; i < RMSWindowWidth; i++)
                    {
                        tempRMS[k] += ((double)DataValues[k, i] - RMSMean[k]) * ((double)DataValues[k, i] - RMSMean[k]);
                    }
                    tempRMS[k] /= (double)RMSWindowWidth;
                    tempRMS[k] = Math.Sqrt(tempRMS[k]);

                    OutValues[k, 0] = (short)(tempRMS[k]);
                }
                OutValues[data.GetLength(0) - 1, 0] = PrevEmitterState[1];

                for (i = 0; i < data.GetLength(0); i++)
                {
                    outBuffer[i, 0] = OutValues[i, 0];
                    // Only channel rows are nulled past NumChannels, so the last two marker rows
                    // are kept.
                    if ((i > NumChannels - 1) && (i < data.GetLength(0) - 2))
                    {
                        outBuffer[i, 0] = null;
                    }
                    // Both marker rows are written when i reaches the second-to-last row; the last
                    // pass then copies the emitter state again from OutValues.
                    if (i == data.GetLength(0) - 2)
                    {
                        outBuffer[data.GetLength(0) - 2, 0] = FrameNumber;
                    }
                    if (i == data.GetLength(0) - 2)
                    {
                        outBuffer[data.GetLength(0) - 1, 0] = PrevEmitterState[1];
                    }
                }
                ControlOutEvent( outBuffer, time);
            }
        }

        /// <summary>
        /// Lets a caller start output before the first period has been measured; the next rising
        /// edge replaces the value.
        /// </summary>
        public void SetSamplesPerEmitterPeriod(ushort value)
        {
            SamplesPerEmitterPeriod = value;
        }
        public void SetSamplesThisEmitterPeriod(ushort value)
        {
            SamplesThisEmitterPeriod = value;
        }
        public void SetNumChannels(byte value)
        {
            NumChannels = value;
        }
        /// <summary>
        /// Index 0 is the previous frame's state and 1 the current one.
        /// </summary>
        public short EmitterStates(int i)
        {
            return PrevEmitterState[i];
        }
        public void SetRMSWindowSize(short i)
        {
            this.rmsWindowSize = i;
         }

         protected virtual void ControlOutEvent(Object[,] OutValues, DateTime time)
         {
            if (outEvent != null)
            {
                outEvent(OutValues, time);
            }
         }
    }

    /// <summary>
    /// Emits only on frames where the emitter state rises from 0 to 1, so one value per emitter
    /// period, taken from the window as it stands at that frame.
    /// </summary>
    public class RMSPerPeriodCalculator : RMSCalculator2
    {
        protected override void ControlOutEvent(Object[,] OutValues, DateTime time)
        {
            if(PrevEmitterState[0] == 0 && PrevEmitterState[1] == 1)
            if (outEvent != null)
            {
                outEvent(OutValues, time);
            }
        } 
    }

}
