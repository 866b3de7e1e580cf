// Stand-in for the AForge.Math library (no package registry serves it): only the members that
// FlameAlgorithm and FlameAlgorithmRatio call - a complex number with its magnitude, and an
// in-place radix-2 FFT whose forward transform is scaled by 1/n.
using System;

namespace AForge.Math
{
    public struct Complex
    {
        public double Re;
        public double Im;

        public double Magnitude
        {
            get { return System.Math.Sqrt(Re * Re + Im * Im); }
        }
    }

    public static class FourierTransform
    {
        public enum Direction
        {
            Forward = 1
        }

        // In-place transform; the length must be a power of two between 2 and 16384.
        public static void FFT(Complex[] data, Direction direction)
        {
            int n = data.Length;
            if (n < 2 || n > 16384 || (n & (n - 1)) != 0)
                throw new ArgumentException("Data length must be a power of 2 between 2 and 16384.");

            // bit-reversal permutation
            for (int i = 1, j = 0; i < n; i++)
            {
                int bit = n >> 1;
                for (; (j & bit) != 0; bit >>= 1)
                    j ^= bit;
                j |= bit;
                if (i < j)
                {
                    Complex t = data[i];
                    data[i] = data[j];
                    data[j] = t;
                }
            }

            for (int len = 2; len <= n; len <<= 1)
            {
                double angle = -2 * System.Math.PI / len;
                for (int start = 0; start < n; start += len)
                {
                    for (int k = 0; k < len / 2; k++)
                    {
                        double wr = System.Math.Cos(angle * k), wi = System.Math.Sin(angle * k);
                        Complex a = data[start + k], b = data[start + k + len / 2];
                        double br = b.Re * wr - b.Im * wi, bi = b.Re * wi + b.Im * wr;
                        data[start + k].Re = a.Re + br;
                        data[start + k].Im = a.Im + bi;
                        data[start + k + len / 2].Re = a.Re - br;
                        data[start + k + len / 2].Im = a.Im - bi;
                    }
                }
            }

            for (int i = 0; i < n; i++)
            {
                data[i].Re /= n;
                data[i].Im /= n;
            }
        }
    }
}
