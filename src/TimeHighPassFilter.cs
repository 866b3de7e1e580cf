/*
 * Removes the slow baseline from each value of an incoming frame by comparing it with an integer
 * running level, then forwards the result plus offset. data holds that level scaled by
 * noFilterFrames; a frame whose shape differs from the stored arrays resets the level to that
 * frame and produces no output.
 */
using System;

namespace Jallatia
{
    public class TimeHighPassFilter
    {
        public DataArrivedEvent inEvent;
        public DataArrivedEvent outEvent;

        public int offset = 0;
        public int noFilterFrames = 10;

        private int[,] data = new int[4, 4];
        private short[,] dataOut = new short[4, 4];

        public TimeHighPassFilter()
        {
            inEvent = new DataArrivedEvent(update);
        }

        private void update(System.Array dta, DateTime now)
        {
            try
            {
                short[,] shorts = (short[,])dta;

                if (data.GetLength(0) != shorts.GetLength(0) || data.GetLength(1) != shorts.GetLength(1))
                {
                    data = new int[shorts.GetLength(0), shorts.GetLength(1)];
                    dataOut = new short[shorts.GetLength(0), shorts.GetLength(1)];
                    for (int i = 0; i < data.GetLength(0); i++)
                    {
                        for (int j = 0; j < data.GetLength(1); j++)
                        {
                            data[i, j] = shorts[i, j] * noFilterFrames;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < data.GetLength(0); i++)
                    {
                        for (int j = 0; j < data.GetLength(1); j++)
                        {
                            // Output is the level minus the new sample, clamped to the short range
                            // so Convert.ToInt16 cannot throw; a sample above the level gives a
                            // negative value.
                            int outVal = ((data[i, j] - shorts[i, j] * noFilterFrames) / noFilterFrames) + offset;
                            if (outVal > Int16.MaxValue)
                            {
                                outVal = Int16.MaxValue;
                            }
                            else if (outVal < Int16.MinValue)
                            {
                                outVal = Int16.MinValue;
                            }
                            {
                                dataOut[i, j] = Convert.ToInt16(outVal);
                            }

                            // Example: noFilterFrames 10 and a steady 100 give a level of 1000 and
                            // an output equal to offset; a step to 110 gives -10 + offset and
                            // moves the level to 1009, which settles at 1100.
                            data[i, j] = (data[i, j] + shorts[i, j]) * noFilterFrames / (noFilterFrames + 1);

                        }
                    }

                    // The same dataOut array is sent each frame and overwritten by the next.
                    if (outEvent != null)
                    {
                        outEvent(dataOut, now);
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception, including one from a noFilterFrames of 0, ends the frame without
                // output.
                return;
            }
        }
    }
}
