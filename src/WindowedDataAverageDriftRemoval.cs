/*
 * Removes slow baseline drift from the first seven rows of a frame of uint samples that follow a
 * repeating emitter cycle. Each row is averaged over every full emitter period, and those averages
 * are joined by straight lines into a baseline. Rows flagged non-zero in ConfigArray get the
 * baseline subtracted and 16384 added; unflagged rows are copied with the same shift. The result
 * is one period narrower than the input, and any rows past the seventh stay zero. It is sent
 * through outEvent as a new array.
 */
using System;
using System.Windows.Forms;


namespace Jallatia
{
    public class WindowedDataAverageDriftRemoval
    {

        private int _EmitterPeriod_ms = 100;
        /// <summary>
        /// The static count of 9 is initialised before instance fields, so this holds seven flags,
        /// one per processed row.
        /// </summary>
        private byte[] _ConfigArray = new byte[NumberOfDataLocations - 2];
        private static int NumberOfDataLocations = 9;

        private bool ConfigPassed = false;


        public DataArrivedEvent inEvent;
        public DataArrivedEvent outEvent;

        public void ResetVars()
        {

        }

        public int EmitterPeriod_ms
        {
            get { return _EmitterPeriod_ms; }
            set { _EmitterPeriod_ms = value; }
        }

        public byte[] ConfigArray
        {
            set
            {
                // Arrays of any other length are ignored without error, leaving the previous flags
                // in place.
                if (value.GetLength(0) == NumberOfDataLocations - 2)
                {
                    _ConfigArray = value;
                    ConfigPassed = true;
                }
            }
        }

        /// <summary>
        /// Create new processor and link its update method to the input event
        /// </summary>
        public WindowedDataAverageDriftRemoval()
        {

            inEvent = new DataArrivedEvent(update);
        }


        


        /// <summary>
        /// Processes data when a new line is acquired by the camera
        /// </summary>
        private void update(Array data, DateTime time)
        {

            uint[,] dataAcquired = (uint[,])data.Clone();
            // Output loses one period of columns because each output sample reads half a period
            // ahead: with period 100 and 1000 columns, output has 900 columns and column 250 reads
            // input column 300.
            uint[,] sinefit = new uint[dataAcquired.GetLength(0), dataAcquired.GetLength(1) - _EmitterPeriod_ms];
            uint[,] dataCorrected = new uint[dataAcquired.GetLength(0), dataAcquired.GetLength(1) - _EmitterPeriod_ms];

            int data_length = dataAcquired.GetLength(1);
            // Integer division drops a trailing partial period, so 1050 columns at period 100 give
            // 10 averages.
            int EmitterCycles = data_length / _EmitterPeriod_ms;
            float[,] ImageDataAveragesArray = new float[NumberOfDataLocations - 2, EmitterCycles];
            float Sum = 0.0f;

            //Start creation of Vector representing Average of data over one cycle of the EM4
            for (int sgCounter = 0; sgCounter < (NumberOfDataLocations - 2); sgCounter++)
            {
                for (int _CurrentEmitterCycle = 0; _CurrentEmitterCycle < EmitterCycles; _CurrentEmitterCycle++)
                {

                    for (int _CurrentEmitterCycleSample = 0; _CurrentEmitterCycleSample < _EmitterPeriod_ms; _CurrentEmitterCycleSample++)
                    {
                        // Each sample is divided in uint arithmetic before being added, so
                        // fractions are lost per sample: at period 100, a sample of 150
                        // contributes 1.
                        Sum += dataAcquired[sgCounter, (_CurrentEmitterCycle * _EmitterPeriod_ms + _CurrentEmitterCycleSample)] / EmitterPeriod_ms;
                    }
                    ImageDataAveragesArray[sgCounter, _CurrentEmitterCycle] = Sum;
                    Sum = 0.0f;
                }
            }




            //apply sinefit over the dark current data
            for (int sgCounter = 0; sgCounter < (NumberOfDataLocations - 2); sgCounter++)
            {
                if (_ConfigArray[sgCounter] != 0)
                {

                    for (int i = 0; i < (dataCorrected.GetLength(1)); i++)
                    {
                        int emitterCycle = i / _EmitterPeriod_ms;
                        int cycleOffset = i % _EmitterPeriod_ms;
                        // A trailing partial period has no following average: the last one is held.
                        int nextCycle = Math.Min(emitterCycle + 1, EmitterCycles - 1);
                        // Linear interpolation from this period's average toward the next: for
                        // column 250 at period 100, the baseline is period 2's average plus half
                        // the difference to period 3.
                        sinefit[sgCounter, i] = (uint)(ImageDataAveragesArray[sgCounter, emitterCycle] + (ImageDataAveragesArray[sgCounter, nextCycle] - ImageDataAveragesArray[sgCounter, emitterCycle]) / _EmitterPeriod_ms * cycleOffset);

                        dataCorrected[sgCounter, i] = dataAcquired[sgCounter, i + _EmitterPeriod_ms / 2] + 16384 - sinefit[sgCounter, i];

                    }

                }
                else
                {
                    // Rows with a zero flag are passed through with the same half-period shift but
                    // without drift removal.
                    for (int i = 0; i < (dataCorrected.GetLength(1)); i++)
                    {
                        dataCorrected[sgCounter, i] = dataAcquired[sgCounter, i + _EmitterPeriod_ms / 2];

                    }
                }
            }

            if (outEvent != null)
            {
                outEvent(dataCorrected, time);
            }
        }
    }
}
