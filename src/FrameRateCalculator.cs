/*
 * Measures the rate at which frames reach InEvent and forwards it through outEvent. Each call
 * records a stopwatch timestamp in a 100-slot window, turns the span over its 99 intervals into a
 * rate, and averages the last 20 rates.
 */
using System;
using System.Diagnostics;

namespace Jallatia
{
    public class FrameRateCalculator
    {
        public DataArrivedEvent InEvent;
        public DataArrivedEvent outEvent;

        private Stopwatch stopWatch = new Stopwatch();
        private long[] times = new long[100];
        private double[] FrequencyArray = new double[20];

        public long averageSize = 100;
        public FrameRateCalculator()
        {
            InEvent = new DataArrivedEvent(this.update);
            stopWatch.Start();
        }

        void update(Array data, DateTime time)
        {
            long freq = Stopwatch.Frequency;

            double tempTime = 1 / (double)freq;
            double sum;
            lock (times)
            {
                for (int i = 0; i < times.GetLength(0) - 1; i++)
                    times[i] = times[i + 1];
                // Until 100 frames have arrived the oldest slot is still 0, so the span runs from
                // stopwatch start and the rate reads low.
                times[times.GetLength(0) - 1] = stopWatch.ElapsedTicks;
                sum = (double)(times[times.GetLength(0) - 1] - times[0]);
                sum *= (1 / (double)freq);
            }
            // 100 timestamps span 99 intervals.
            sum /= times.GetLength(0) - 1;

            double tempFrq = 1 / sum;
            double averageFrq = 0;

            for (int i = 0; i < FrequencyArray.GetLength(0) - 1; i++)
            {
                FrequencyArray[i] = FrequencyArray[i + 1];
                averageFrq += FrequencyArray[i];
            }
            FrequencyArray[FrequencyArray.GetLength(0) - 1] = tempFrq;
            averageFrq += FrequencyArray[FrequencyArray.GetLength(0) - 1];
            averageFrq /= FrequencyArray.GetLength(0);

            string avgFrq = averageFrq.ToString("#.###");

            // Writing row 1 needs data to have at least two rows. "#.###" gives at most three
            // decimals and an empty string for 0.
            object[,] newData = new object[data.GetLength(0), 1];
            newData[0, 0] = DateTime.Now;
            newData[1, 0] = avgFrq;
            if (outEvent != null)
            {
                outEvent(newData, time);
            }
        }
    }
}
