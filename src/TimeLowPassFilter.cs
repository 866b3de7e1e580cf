/*
 * Smooths a stream of two-dimensional frames by averaging each cell over the last noSamples
 * frames. Each frame arriving through inEvent is converted to int and written into a circular
 * buffer of frames. A running per-cell sum makes each update one subtraction and one addition per
 * cell. The average goes out as shorts through outEvent and as doubles through outEventDouble.
 * noSamples must be set before the first frame, because the buffer only exists once that setter
 * has run.
 */
using System;


namespace Jallatia
{
    public class TimeLowPassFilter
    {

        /// <summary>
        /// Create new filter using the delegate method
        /// </summary>
        public TimeLowPassFilter()
        {
            inEvent = new DataArrivedEvent(update);
        }


        //Instances of the delegate method, assigned in application
        public DataArrivedEvent inEvent;
        public DataArrivedEvent outEventDouble;
        public DataArrivedEvent outEvent;

        /// <summary>
        /// Circular buffer with one int frame per slot, indexed by pos; its length is the averaging
        /// window and the divisor for every average.
        /// </summary>
        private int[][,] _data;
        /// <summary>
        /// Output buffers are reused on every update, so subscribers receive the same array
        /// instances, overwritten by the next frame.
        /// </summary>
        private short[,] tmpData;
        private double[,] tmpDataDouble;
        /// <summary>
        /// Per-cell sum of every frame held in _data; it stays correct only because each update
        /// subtracts a slot's old value before storing the new one.
        /// </summary>
        private long[,] sumData;

        private int pos;
        private bool isFirstUpdate = true;

        /// <summary>
        /// Time in number of updates that the filter averages over
        /// </summary>
        public int noSamples
        {
            get
            {
                return _data.Length;
            }
            set
            {
                // Locking on the instance stops a window change from interleaving with update,
                // which takes the same lock.
                lock (this)
                {
                    // The new buffer has every slot null, so later updates allocate zeroed frames;
                    // zeroing sumData below keeps the sum equal to that empty buffer.
                    _data = new int[value][,];
                    pos = 0;
                    if (sumData != null)
                    {
                        for (int i = 0; i < sumData.GetLength(0); i++)
                        {
                            for (int j = 0; j < sumData.GetLength(1); j++)
                            {
                                sumData[i, j] = 0;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The fresh sumData is all zero, matching slots that are reallocated as zeros because
        /// their shape no longer fits.
        /// </summary>
        private void resize(int x, int y)
        {
            tmpData = new short[x, y];
            tmpDataDouble = new double[x, y];
            sumData = new long[x, y];

        }

        /// <summary>
        /// Handler of the delegate method
        /// </summary>
        private void update(Array dta, DateTime time)
        {
            lock (this)
            {
                try
                {

                    if (isFirstUpdate)
                    {
                        resize(dta.GetLength(0), dta.GetLength(1));
                        isFirstUpdate = false;
                    }


                    if ((tmpData.GetLength(0) != dta.GetLength(0)) || (tmpData.GetLength(1) != dta.GetLength(1)))
                    {
                        //array size has changed, need to update averaging array to fit
                        resize(dta.GetLength(0), dta.GetLength(1));
                    }

                    //create new data buffer if not existing or not right size.
                    if (_data[pos] == null)
                    {
                        // A missing or differently shaped slot is replaced by zeros, so
                        // subtracting it from sumData removes nothing.
                        _data[pos] = new int[dta.GetLength(0), dta.GetLength(1)];
                    }
                    else if ((_data[pos].GetLength(0) != dta.GetLength(0)) || (_data[pos].GetLength(1) != dta.GetLength(1)))
                    {
                        _data[pos] = new int[dta.GetLength(0), dta.GetLength(1)];
                    }
                    // The element type is read once from cell [0,0] and applied to every cell; an
                    // empty frame makes this throw, and the catch below skips the update.
                    object a = dta.GetValue(0, 0);
                    Type CT = a.GetType();
                    int tmp = 0;

                    //add data to binned circular buffer
                    for (int i = 0; i < dta.GetLength(0); i++)
                    {
                        for (int j = 0; j < dta.GetLength(1); j++)
                        {

                            a = dta.GetValue(i, j);

                            if (CT == typeof(int))
                            {
                                tmp = (int)a;
                            }
                            else if (CT == typeof(Int16))
                            {
                                tmp = (Int16)a;
                            }
                            else if (CT == typeof(double))
                            {
                                tmp = (int)(double)a;
                            }
                            else if (CT == typeof(long))
                            {
                                tmp = (int)(long)a;
                            }
                            else
                            {
                                throw new Exception("Type not supported in time low pass filter");
                            }

                            sumData[i, j] -= _data[pos][i, j];
                            //store the data-i-e subtract the old data from the sum of remaining older data
                            sumData[i, j] += tmp;
                            //add the newly acquired data to the sum
                            _data[pos][i, j] = tmp;
                            //save the new data to the circular buffer location

                            double data_Average = Convert.ToDouble(sumData[i, j]) / Convert.ToDouble(_data.Length);

                            // The average divides by the full window even before it has filled:
                            // with noSamples 4 and one frame of 100, the average is 25.
                            if (!double.IsNaN(data_Average) && (data_Average >= Int16.MinValue) && (data_Average <= Int16.MaxValue))
                            {
                                // Convert.ToInt16 rounds halves to even, so 2.5 gives 2 and 3.5
                                // gives 4; NaN or out-of-range averages give 0, while the double
                                // output keeps the raw value.
                                tmpData[i, j] = Convert.ToInt16(data_Average);
                            }
                            else
                            {
                                tmpData[i, j] = 0;
                            }

                            tmpDataDouble[i, j] = data_Average;
                        }
                    }
                    pos++;
                    //move position within buffer to next location
                    if (pos >= _data.Length)
                    {
                        //end of buffer reached, go back to start
                        pos = 0;
                    }
                }
                catch (Exception)
                { }
            }


            // Events are raised after the lock is released, and also when the update above failed,
            // in which case the output arrays are sent with whatever they currently hold.
            try
            {
                if (outEvent != null)
                {
                    outEvent(tmpData, time);
                    //call attached methods
                }

                if (outEventDouble != null)
                {
                    outEventDouble(tmpDataDouble, time);
                    //call attached methods
                }
            }
            catch (Exception)
            { }


        }


        /// <summary>
        /// Utility function
        /// </summary>
        public void arrayCopy(short[,] origional, ref int[,] dataOut)
        {

            // dataOut is passed by ref so a newly allocated array reaches the caller; an existing
            // array of the right shape is reused and overwritten.
            if (dataOut == null)
            {
                dataOut = new int[origional.GetLength(0), origional.GetLength(1)];
            }
            else if ((origional.GetLength(0) != dataOut.GetLength(0)) || (origional.GetLength(1) != dataOut.GetLength(1)))
            {
                dataOut = new int[origional.GetLength(0), origional.GetLength(1)];
            }


            for (int i = 0; i < origional.GetLength(0); i++)
            {
                for (int j = 0; j < origional.GetLength(1); j++)
                {
                    dataOut[i, j] = origional[i, j];

                }
            }
        }
    }
}
