/*
 * Holds a fixed-capacity ring of 16-bit samples that overwrites its oldest entry once full, and
 * derives the mean, standard deviation and largest value from what it holds. currentPos and isFull
 * together give the count of valid samples that every reader uses, and getValue counts backwards
 * from the newest. Most methods lock on the instance, so a caller that locks the buffer holds it
 * steady across several calls.
 */
using System;

namespace Jallatia
{
    public class CyclicBufferShort
    {
        private int currentPos = 0;
        private bool isFull = false;
        private short[] data = new short[100];

        /// <summary>
        /// Capacity equals the input length, so after the loop the buffer is exactly full with
        /// currentPos back at 0. Convert.ToInt16 rounds ties to even (2.5 becomes 2) and throws
        /// outside the short range; such values are stored as 0.
        /// </summary>
        public CyclicBufferShort (double[] someData)
        {
            data = new short[someData.Length];

            double toAdd;

            foreach (double i in someData)
            {
                toAdd = i;
               
                try
                {
                    add(Convert.ToInt16(toAdd));
                }
                catch (Exception e)
                {
                    add(0);
                }
            }
        }

        public CyclicBufferShort(int[] someData)
        {
            data = new short[someData.Length];

            double toAdd;

            foreach (int i in someData)
            {
                toAdd = i;

                try
                {
                    add(Convert.ToInt16(toAdd));
                }
                catch (Exception e)
                {
                    add(0);
                }
            }
        }
        public CyclicBufferShort(int size)
        {
            data = new short[size];
        }

        public void add(Int16 value)
        {
            lock (this)
            {
                data[currentPos] = value;
                currentPos++;
                if (currentPos >= data.Length)
                {
                    currentPos = 0;
                    isFull = true;
                }
            }
        }

        /// <summary>
        /// Adds the value once per slot, so from any position it wraps exactly once: every slot
        /// holds the value, isFull is set and currentPos ends where it started.
        /// </summary>
        public void fillBuffer(Int16 value)
        {
            for (int i = 0; i < data.Length; i++)
            {
                add(value);
            }
        }

        public int getDataLength()
        {
            lock (this)
            {
                if (isFull)
                {
                    return data.Length;
                }
                else
                {
                    return currentPos;
                }
            }
        }

        /// <summary>
        /// Index 0 is the newest sample. With capacity 5 and currentPos 2, index 0 reads slot 1 and
        /// index 2 reads slot -1 + 5 = 4. An index at or past the valid count throws.
        /// </summary>
        public Int16 getValue(int index)
        {
            lock (this)
            {
                if (index + 1 > getDataLength())
                {
                    throw new Exception("Index Out Of Bounds, Cyclic Buffer");
                }

                int indexUse = currentPos - (index + 1);

                if (indexUse < 0) //if the index goes below 0
                {
                    indexUse += data.Length;
                }

                return data[indexUse];
            }
        }

        /// <summary>
        /// Keeps the newest samples, written oldest-first from slot 0, and leaves the buffer not
        /// full; getValue runs before data is replaced, so it reads the old array. Example: 4
        /// samples resized to 10 put the newest in slot 3 with currentPos 4, while 5 samples
        /// resized to 3 keep only the two newest.
        /// </summary>
        public void setBufferLength(int length)
        {
            if (data.Length != length)
            {
                lock (this)
                {
                    Int16[] newData = new Int16[length];

                    int limit = getDataLength();
                    
                    if (limit >= length)
                    {
                        limit = length - 1;
                    }

                    for (int i = 0; i < limit; i++)
                    {
                        newData[limit - (1 + i)] = getValue(i);
                    }
                    isFull = false;
                    currentPos = limit;
                    data = newData;
                }
            }
        }

        public int getBufferSize()
        {
            return data.Length;
        }

        /// <summary>
        /// Old values stay in the array, but the count drops to 0 and writes restart at slot 0, so
        /// readers never reach them.
        /// </summary>
        public void clear()
        {
            lock (this)
            {
                currentPos = 0;
                isFull = false;
            }
        }

        /// <summary>
        /// Summing slots 0 to count - 1 by position is correct whether full or not, because an
        /// unfilled buffer is written from slot 0 upward. Division truncates toward zero (3 and 4
        /// give 3), and an empty buffer throws DivideByZeroException.
        /// </summary>
        public Int16 getMean()
        {
            lock (this)
            {
                int count = getDataLength();
                Int64 avg = 0;

                for (int i = 0; i < count; i++)
                {
                    avg += data[i];
                }

                return (Int16)(avg / count);
            }
        }

        /// <summary>
        /// Gives the population standard deviation about the truncated mean rather than the raw
        /// root mean square.
        /// </summary>
        public double getRMS()
        {
            lock (this)
            {
                int count = getDataLength();
                int mean = getMean();
                Int64 sumSq = 0;

                for (int i = 0; i < count; i++)
                {
                    // The difference is at most about 65535, so its square is taken as Int64.
                    sumSq += (Int64)(data[i] - mean) * (data[i] - mean);
                }

                return Math.Sqrt((double)sumSq / (double)count);
            }
        }

        /// <summary>
        /// Returns the largest signed value, so samples -5 and 2 give 2; an empty buffer gives 0.
        /// </summary>
        public double getMaxMagnitude()
        {
            lock (this)
            {
                int count = getDataLength();
                Int64 max = 0;

                if (count > 0)
                {
                    max = data[0];
                }

                if (count > 1)
                {
                    for (int i = 1; i < count; i++)
                    {
                        if (data[i] > max)
                        {
                            max = data[i];
                        }
                    }
                }
                return max;
            }
        }
    }
}
