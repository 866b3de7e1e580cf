/*
 * Resamples 2-D grids to a finer spacing by linear interpolation, and prepares 1-D sample
 * sequences for spectral work by mean removal, Gaussian windowing and power-of-two zero padding.
 * The interpolators keep the original points on a stride of resMulti or 2 and fill the gaps
 * between them; the byte version also times itself for averageTime. normalise reads a
 * CyclicBufferShort newest-first under that buffer's own lock.
 */
using System;
using System.Linq;

namespace Jallatia
{
    public class ImageProcessing
    {
        /// <summary>
        /// Each dimension becomes (n - 1) * resMulti + 1, so the original edge points stay on the
        /// grid. The first pass fills along dimension 0 at original column positions; the second
        /// pass then fills along dimension 1 for every output row, so it needs the first pass
        /// finished for each row to have both endpoints.
        /// </summary>
        public static short[,] interpolate(short[,] data, uint resMulti)
        {
            int w = (data.GetLength(0) - 1) * (int)resMulti + 1;
            int h = (data.GetLength(1) - 1) * (int)resMulti + 1;
            short[,] outArr = new short[w, h];

            for (int i = 0; i < (data.GetLength(0) - 1); i++)
            {
                for (int j = 0; j < (data.GetLength(1)); j++)
                {
                    int x = i * (int)resMulti;
                    int y = j * (int)resMulti;
                    short start = data[i, j];

                    outArr[x, y] = start;
                    // Example: neighbours 0 and 10 with resMulti 4 give rise 2.5, and
                    // Convert.ToInt16 rounds ties to even, so the points are 0, 2, 5, 8, 10.
                    float rise = (data[i + 1, j] - start)/(float)resMulti;
                    for (int k = 1; k < resMulti; k++)
                    {
                        outArr[x + k, y] = (short)(start + Convert.ToInt16(rise * k));
                    }
                }
            }
            // The first pass stops one row short, so the last original row is copied into the last
            // output row here.
            int m = data.GetLength(0)-1;
            for (int j = 0; j < data.GetLength(1); j++)
            {
                outArr[outArr.GetLength(0)-1 ,j * resMulti] = data[m,j];
            }

            for (int i = 0; i < outArr.GetLength(0); i++)
            {
                for (int j = 0; j < (data.GetLength(1) - 1); j++)
                {
                    int y = j * (int)resMulti;
                    short start = outArr[i, y];
                    float rise = (outArr[i, y + resMulti] - start) / (float)resMulti;
                    for (int k = 1; k < resMulti; k++)
                    {
                        outArr[i, y + k] = (short)(start + Convert.ToInt16(rise * k));
                    }
                }
            }
         return outArr;
        }

        /// <summary>
        /// Total ticks spent in the byte interpolate and its call count; averageTime throws
        /// DivideByZeroException before the first call.
        /// </summary>
        static long sumTime;
        static long count;

        /// <summary>
        /// Doubles the resolution to 2n - 1 per dimension: originals at even indices, the truncated
        /// mean of two neighbours at odd positions along one axis, and of all four neighbours at
        /// odd-odd positions, so neighbours 3 and 4 give 3. An empty array returns null.
        /// </summary>
        public static byte[,] interpolate(ref byte[,] data)
        {
            long t = DateTime.Now.Ticks;

            if (data.Length < 1)
            { return null; };

            int w = data.GetLength(0) * 2 - 1;
            int h = data.GetLength(1) * 2 - 1;

            byte[,] outArr = new byte[w,h];

            for (int i = 0; i < data.GetLength(0); i++)
            {
                for (int j = 0; j < data.GetLength(1); j++)
                {
                    outArr[i * 2, j * 2] = data[i, j];
                    if (i < data.GetLength(0) - 1)
                    {
                        outArr[i * 2 + 1,j*2]  = Convert.ToByte( (data[i,j] + data[i+1,j])/2);
                    }

                    if (j < data.GetLength(1) - 1)
                    {
                        outArr[i*2, j * 2 + 1] = Convert.ToByte((data[i, j] + data[i, j + 1])/2);
                    }

                    if (i < data.GetLength(0) -1 && j < data.GetLength(1)-1)
                    {
                        outArr[i * 2 + 1, j * 2 + 1] = Convert.ToByte((data[i, j] + data[i, j+1] + data[i + 1, j] + data[i + 1, j+1]) / 4);
                    }
                }
            }
            sumTime += DateTime.Now.Ticks - t;
            count++;
            return outArr;
        }

        public static short[,] interpolate(short[,] data)
        {
            if (data.Length < 1)
            { return null; };

            int w = data.GetLength(0) * 2 - 1;
            int h = data.GetLength(1) * 2 - 1;

            short[,] outArr = new short[w, h];

            for (int i = 0; i < data.GetLength(0); i++)
            {
                for (int j = 0; j < data.GetLength(1); j++)
                {
                    outArr[i * 2, j * 2] = data[i, j];
                    if (i < data.GetLength(0) - 1)
                    {
                        // The sums are taken in int and their means stay inside the short range,
                        // so Convert.ToInt16 cannot throw; division truncates toward zero, so -3
                        // and -4 give -3.
                        outArr[i * 2 + 1, j * 2] = Convert.ToInt16((data[i, j] + data[i + 1, j]) / 2);
                    }

                    if (j < data.GetLength(1) - 1)
                    {
                        outArr[i * 2, j * 2 + 1] = Convert.ToInt16((data[i, j] + data[i, j + 1]) / 2);
                    }

                    if (i < data.GetLength(0) - 1 && j < data.GetLength(1) - 1)
                    {
                        outArr[i * 2 + 1, j * 2 + 1] = Convert.ToInt16((data[i, j] + data[i, j + 1] + data[i + 1, j] + data[i + 1, j + 1]) / 4);
                    }
                }
            }
            return outArr;
        }

        public static long averageTime()
        {
            return sumTime / count;
        }


        /// <summary>
        /// Element i goes to [i % width, i / width], so with width 3 element 4 lands at [1, 1].
        /// </summary>
        public static short[,] gen2dArray(short[] data, int width)
        {
            short[,] outArr = new short[width, data.Length/width];

            for(int i = 0; i < data.Length; i++)
            {
                outArr[i % width, i / width] = data[i];
            }

            return outArr;
        }

        /// <summary>
        /// ret[0] is the newest sample minus the truncated mean. Locking cb takes the same monitor
        /// as the buffer's own methods, so adds from other threads wait for the whole pass. An
        /// empty buffer throws from getMean.
        /// </summary>
        public static double[] normalise(CyclicBufferShort cb)
        {
            lock (cb)
            {
                double[] ret = new double[cb.getDataLength()];
                short m = cb.getMean();

                for (int i = 0; i < cb.getDataLength(); i++)
                {
                    try
                    {
                        ret[i] = cb.getValue(i) - m;
                    }
                    catch (Exception e)
                    {
                        continue;
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// Multiplies in place by a Gaussian centred at maxIndex / 2 (integer division) with
        /// standard deviation 0.15 * maxIndex. Example: length 11 gives centre 5 and deviation 1.5,
        /// so index 5 keeps factor 1 and index 0 gets about 0.0039.
        /// </summary>
        public static void window(ref double[] data)
        {
            double a = 0.3;

            int maxIndex = data.Length - 1;

            for(int i = 0; i < data.Length; i ++)
            {
                double x = i - (maxIndex/2);
                x = x / ((a * maxIndex) / 2);
                x = (x * x) / 2;
                double factor = Math.Pow(Math.E, -x);

                data[i] = data[i] * factor;
            }
        }

        /// <summary>
        /// The length rounds up to a power of two (5 gives 8, 8 stays 8). The whole array is then
        /// reversed, so the zeros come first and the data sits reversed at the tail: [1, 2, 3]
        /// becomes [0, 3, 2, 1].
        /// </summary>
        public static double[] zeroPadToIntPow2(ref double[] data)
        {
            double l = Math.Log(data.Length, 2);

            int len = (int)Math.Truncate(l);

            len = (1 << len);
            if (l - Math.Truncate(l) > 0)
            {
                len = len << 1;
            }

            double[] ret = new double[len];
            
            Array.Copy(data, ret, data.Length);
            Array.Reverse(ret);

            return ret;
        }

        public static double[] fFT(ref double[] data)
        {
            throw new Exception("FFT CODE NOT YET IMPLEMENTED");
        }

    }
}
