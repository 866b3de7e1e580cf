/*
 * Computes per-channel RMS levels from incoming frames in one of two modes fixed by the
 * constructor. The parameterless constructor wires update, which accumulates squared samples and
 * emits a block RMS after the last row has read 0 filterWidth times; the width constructor wires
 * updateRMS, which pushes each sample into a CyclicBufferShort per channel and emits the rolling
 * standard deviation every frame. Both handle up to four channels.
 */
using System;

namespace Jallatia
{
    public class RMSCalculator
    {
        public byte NumChannels = 0;
        private int rmsCnt;
        private int dataCnt;
        private int filterCnt;
        private Int64[,] rmsSum = new Int64[4, 1];
        private Int64[,] rmsRes = new Int64[4, 1];
        public DataArrivedEvent inEvent;
        public DataArrivedEvent outEvent;
        private DateTime lastUpdate = DateTime.MinValue;
        private int _filterWidth = 1;

        public RMSCalculator()
        {
            inEvent = new DataArrivedEvent(update);
        }

        public RMSCalculator(int width)
        {
            _filterWidth = width;
            NumChannels = 1;
            rmsBuffer[0] = new CyclicBufferShort(width);
            rmsBuffer[1] = new CyclicBufferShort(width);
            rmsBuffer[2] = new CyclicBufferShort(width);
            rmsBuffer[3] = new CyclicBufferShort(width);

            inEvent = new DataArrivedEvent(updateRMS);
        }

        public Int64[,] rmsShow
        {
            get { return rmsRes; }
        }

        /// <summary>
        /// Only the width constructor creates the buffers, so setting this after the parameterless
        /// constructor throws NullReferenceException.
        /// </summary>
        public int filterWidth
        {
            get 
            {
                return _filterWidth;
            }
            set
            {
                lock (this)
                {
                    _filterWidth = value;
                    rmsBuffer[0].setBufferLength(value);
                    rmsBuffer[1].setBufferLength(value);
                    rmsBuffer[2].setBufferLength(value);
                    rmsBuffer[3].setBufferLength(value);
                }
            }
        }

        /// <summary>
        /// Rows before the last are channels and the last is a counter. A squared short fits in int
        /// (at most 32768 squared), and rmsSum has four rows, so frames may have at most five rows.
        /// </summary>
        private void update(System.Array dta, DateTime time)
        {
            lock (this)
            {
            short[,] ret = new short[dta.GetLength(0), 1];
            short[,] shortDta = (short[,])dta;
            for (int i = 0; i < dta.GetLength(0) - 1; i++)
            {
                ret[i, 0] = shortDta[i, 0];
                rmsSum[i, 0] += ret[i, 0] * ret[i, 0];
            }
            ret[dta.GetLength(0) - 1, 0] = shortDta[dta.GetLength(0) - 1, 0];

            dataCnt++;

            rmsCnt = ret[dta.GetLength(0) - 1, 0];

            if (rmsCnt == 0)
            {
                filterCnt++;

                // Example: with filterWidth 2, results go out on every second frame whose counter
                // reads 0, as the square root of the mean square over all frames since the last
                // emission, rounded by Convert.ToInt64.
                if ((dataCnt != 0 ) && filterCnt >= filterWidth)
                {
                    int i = 0;
                    for (; i < dta.GetLength(0) - 1; i++)
                    {
                        rmsRes[i, 0] = Convert.ToInt64(Math.Sqrt(Convert.ToDouble(rmsSum[i, 0]) / dataCnt));
                    }

                    // Rows absent from the frame report 0, so all four results are set on each
                    // emission.
                    for (; i < 4; i++)
                    {
                        rmsRes[i, 0] = 0;
                    }

                    rmsSum[0, 0] = 0;
                    rmsSum[1, 0] = 0;
                    rmsSum[2, 0] = 0;
                    rmsSum[3, 0] = 0;

                    dataCnt = 0;
                    filterCnt = 0;
                    if (outEvent != null)
                    {
                        outEvent(rmsRes, time);
                    }
                }
            }
            }
        }

        private CyclicBufferShort[] rmsBuffer = new CyclicBufferShort[4];

        private double[,] rmsRolling = new double[4,1];
        public double[,] rmsShowRolling
        {
            get { return rmsRolling; }
        }

        /// <summary>
        /// A frame of more than four rows is cut to NumChannels rows, which the width constructor
        /// sets to 1; otherwise every row, including any marker rows, is treated as a channel.
        /// </summary>
        private void updateRMS(System.Array dta, DateTime time)
        {
            try
            {
                short[,] shorts = (short[,])dta;

                byte cn = (byte)dta.GetLength(0);
                if (cn > 4)
                {
                    cn = NumChannels;
                }

                int i = 0;
                for (; i < cn; i++)
                {
                    rmsBuffer[i].add(shorts[i, 0]);
                    rmsRolling[i, 0] = rmsBuffer[i].getRMS();
                }
                // Unused buffers receive 0 so all four advance together.
                for (; i < 4; i++)
                {
                    rmsBuffer[i].add(0);
                    rmsRolling[i, 0] = 0;
                }
                if (outEvent != null)
                {
                    outEvent(rmsRolling, time);
                }
            }
            catch (Exception e)
            {
                // Any exception ends the frame without raising outEvent.
                return;
            }
        }
    }
}
