using System;
using System.Linq;
using System.Windows.Forms;

namespace Jallatia
{
    /// <summary>
    /// Sums each of the first four channels over one emitter on/off cycle and emits the averages
    /// when every channel has a completed sum.
    /// </summary>
    public class Accumulation
    {
        bool DataReady = false;//used to set when the new 4 element array is ready
        int SumCount = 0;//counter for number of complete sums - if all 4 complete - set flag to true

        int[,] DataArray = new int[4,2];
        int[] PosSum = new int[4];//data point summed when emitter is high
        int[] NegSum = new int[4];//data point summed when emitter is low
        int[] OutputArray = new int[4];//array destined to have data sent to csv writing
        int[] ChannelSUMs = new int[4];//array destined for data points raised to 2^0 or 2^1 to recreate actual signal
        int[] sequence = new int[4];

        int[] DataPoints = new int[4]; //used to determine the number of data points in each components sum array
        public int[] NewSumVal = new int[4];//used to determine when a new sum is calculated
        public int[] EmitterState = new int[2]; //for checking if emitter state has switched from 0 to 1
        public int[] TestArray = new int[200];// data points needed for calculations if fft is done

        public DataArrivedEvent inEvent;
        public DataArrivedEvent outEvent;

        public Accumulation()
        {
            inEvent = new DataArrivedEvent(update);
        }

        //should take in each data point, add them for given number of samples, then return sum
        void update(System.Array data, DateTime time)
        {
            object[,] intData = (object[,])data;
            object[,] storeData = new object[data.GetLength(0), 1];
            EmitterState[0] = EmitterState[1];
            // Row 8 of the incoming frame holds the emitter state, so input needs at least nine
            // rows; only the previous and current states are kept.
            EmitterState[1] = Convert.ToInt32(intData[8, 0]);

            //storing the last two data points to check for 
            for (int k = 0; k < 4; k++)
            {
                // storeData becomes the incoming array itself, so the averages written below
                // overwrite rows 0 to 3 of the caller's frame and the other rows pass through
                // unchanged.
                storeData = intData;
                DataArray[k, 0] = DataArray[k, 1];
                DataArray[k, 1] = Convert.ToInt32(intData[k, 0]);
            }

            //send SUM to output array whenever a new sum Value is avaliable - Data points array also set back to 0 here
            for (int i = 0; i < 4; i++)
            {
                // A rising edge (0 then 1) closes a cycle: the high-phase and low-phase magnitudes
                // are combined and both sums restart for the new cycle.
                if (EmitterState[1] == 1 && EmitterState[0] == 0)
                {
                    OutputArray[i] = Math.Abs(PosSum[i]) + Math.Abs(NegSum[i]);
                    NewSumVal[i] = 1;
                    PosSum[i] = 0;//clear after magnitude stored
                    NegSum[i] = 0;//clear after magnitude stored
                }
            }


            //while signal = 1, sum all data points
            for (int i = 0; i < 4; i++)
            {
                if (EmitterState[1] == 1)
                {
                    // Samples are added as absolute values, so the sign of the reading never
                    // cancels within a phase.
                    PosSum[i] = PosSum[i] + Math.Abs(DataArray[i, 1]);
                    DataPoints[i]++;
                }

                else if (EmitterState[1] == 0)
                {
                    NegSum[i] = NegSum[i] + Math.Abs(DataArray[i,1]);
                    DataPoints[i]++;
                }
            }

            //counts the number of real sum values
            for (int i = 0; i < 4; i++)
            {
                // SumCount reaches 4 only when all four channels flagged a new sum in this same
                // frame; otherwise it is reset below.
                if (NewSumVal[i] == 1)
                {
                    SumCount++;
                }
            }
            //if all the sums have been completed - store them and get ready for next 1000 data points.
            if (SumCount == 4)
            {
                for (int i = 0; i < 4; i++)
                {
                    // Integer division truncates; for example a combined sum of 1003 over 10
                    // points gives 100. DataPoints is zero only if no frame has been counted,
                    // which cannot happen here because the edge frame itself was counted just
                    // above.
                    OutputArray[i] = OutputArray[i] / DataPoints[i];
                    storeData[i, 0] = OutputArray[i];
                    NewSumVal[i] = 0;
                }
                DataReady = true;
            }
            else
            {
                SumCount = 0;
            }

            //send the final result and reset variables
            if (DataReady){
                if (outEvent != null)
                {
                    // Output happens once per cycle, on the frame where the emitter rises,
                    // carrying that frame's time.
                    outEvent(storeData, time);
                }
                DataReady = false;
                SumCount = 0;
                for (int i = 0; i < 4; i++)
                {
                    // The point count restarts after output, but the first sample of the new high
                    // phase has already been added to PosSum and counted above.
                    DataPoints[i] = 0;
                }
            }
            
        }

        /// <summary>
        /// Clears all accumulation state, including the emitter history, so the next frame with the
        /// emitter high counts as a rising edge.
        /// </summary>
        public void ResetVars()
        {
            Array.Clear(DataArray, 0, DataArray.Length);
            Array.Clear(PosSum, 0, PosSum.Length);
            Array.Clear(NegSum, 0, NegSum.Length);
            Array.Clear(OutputArray, 0, OutputArray.Length);
            Array.Clear(ChannelSUMs, 0, ChannelSUMs.Length);
            Array.Clear(sequence, 0, sequence.Length);
            Array.Clear(DataPoints, 0, DataPoints.Length);
            Array.Clear(NewSumVal, 0, NewSumVal.Length);
            Array.Clear(EmitterState, 0, EmitterState.Length);
            Array.Clear(TestArray, 0, TestArray.Length);
        }
    }
}
