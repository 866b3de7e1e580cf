/*
 * Holds back sample frames until the sensor output has settled. Column 0 of each frame enters a
 * sliding window of up to 29,999 frames, and frames are passed on only after a full window of
 * frames in a row shows no saturated channel, or after a timeout. Windowing runs only once
 * WindowWidth, LocalConfigArray and IncomingData have all been set; until then, frames are
 * dropped. The timer and its flag are static, so all instances share one deadline, and
 * ResetVariables on any instance restarts it for all of them.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.Timers;

namespace Jallatia
{
    public class ezPyroTestNoiseDataSettleCheck
    {
        public DataArrivedEvent inEvent;
        public DataArrivedEvent outEvent;

        double[] OldAverageChannelValues = new double[7];
        double[] NewAverageChannelValues = new double[7];
        double[] RateOfChangeArray = new double[7];
        /// <summary>
        /// Saturation hits for the current frame only; update clears them after each check.
        /// </summary>
        uint[] SaturationCheckCounters = new uint[7];

        bool SaturationsInRecord;
        bool RateOfChangeOverLimit;

        bool EmitterActive;
        bool EmitterActiveAllowDataOutput;
        uint PrevEmitterState;
        /// <summary>
        /// Rows per frame: rows 0 to 6 are checked for saturation, row 7 is not, and the last row,
        /// 8, is read as the emitter state.
        /// </summary>
        static uint NumberOfDataLocations = 9;
        byte[] _LocalConfigArray = new byte[7];
        /// <summary>
        /// One column per frame, with the newest at column WindowWidth - 1. It is reallocated, and
        /// so zeroed, whenever WindowWidth is set.
        /// </summary>
        uint[,] WindowedData;
        /// <summary>
        /// Counts clean frames in a row, capped at WindowWidth; any saturated frame sets it back to
        /// 0.
        /// </summary>
        uint DataCounter;

        bool WindowSizeSet;
        bool DataWindowFull;
        bool ConfigArrayPassed;

        uint _WindowWidth;

        static int MaxWindowWidth = 30000;

        private bool _IncomingData;

        static bool _MaxStablelizationTimeReached = false;
        static System.Timers.Timer aTimer;
        static bool TimerSetup = false;
        static uint _MaxMilliSeconds = 2000;

        public ezPyroTestNoiseDataSettleCheck()
            : base()
        {
            inEvent = new DataArrivedEvent(this.update);
        }
        public byte[] LocalConfigArray
        {
            get
            {
                return _LocalConfigArray;
            }
            set
            {
                _LocalConfigArray = value;
                ConfigArrayPassed = true;
            }
        }

  
        public uint WindowWidth
        {
            get
            {
                return _WindowWidth;
            }
            // Values from 0 to 29999 are accepted and allocate a fresh 9-row window, with 0
            // leaving windowing off. A value of 30000 or more shows a message box and keeps the
            // old width. DataCounter is not reset here.
            set
            {
                if (value < MaxWindowWidth)
                {
                    _WindowWidth = value;
                    WindowedData = new uint[NumberOfDataLocations, _WindowWidth];

                    if (_WindowWidth > 0)
                    {
                        WindowSizeSet = true;
                    }

                    else
                    {
                        _WindowWidth = 0;
                        WindowSizeSet = false;
                    }
                   
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("Values must be in the range 1 and 30000.", "Unsuitable value entered");
                }
            }
        }

        public bool IncomingData
        {
            get
            {
                return _IncomingData;
            }
            set
            {
                _IncomingData = value;
            }
        }

        /// <summary>
        /// Returns to the pre-capture state: width, config array and IncomingData must all be set
        /// again before windowing resumes, and the next update starts a new timer. WindowedData
        /// keeps its contents until WindowWidth is set again.
        /// </summary>
        public void ResetVariables()
        {
            _WindowWidth = 0;
            WindowSizeSet = false;
            ConfigArrayPassed = false;
            _IncomingData = false;
            DataWindowFull = false;
            TimerSetup = false;
            _MaxStablelizationTimeReached = false;

            if (aTimer != null)
            {
                aTimer.Dispose();
            }
            DataCounter = 0;
            EmitterActive = false;
            PrevEmitterState = 0;
            EmitterActiveAllowDataOutput = false;
        }

        static private bool MaxStablelizationTimeReached
        {
            get
            {
                return _MaxStablelizationTimeReached;
            }
        }

        static public uint MaxMilliSeconds
        {
            get
            {
                return _MaxMilliSeconds;
            }
            // Read only when SetTimer builds a timer, so a change takes effect after the next
            // ResetVariables.
            set
            {
                _MaxMilliSeconds = value;
            }
        }

        private static void SetTimer()
        {
            // Create a timer with the maximum stabilisation interval.
            aTimer = new System.Timers.Timer(_MaxMilliSeconds);
            // Hook up the Elapsed event for the timer. 
            aTimer.Elapsed += OnTimedEvent;
            // AutoReset is on, but OnTimedEvent disables the timer on its first tick, so the flag
            // is raised only once.
            aTimer.AutoReset = true;
            aTimer.Enabled = true;
        }

        private static void OnTimedEvent(Object source, ElapsedEventArgs e)
        {
            _MaxStablelizationTimeReached = true;
            aTimer.Elapsed -= OnTimedEvent;
            aTimer.Enabled = false;
        }
        /// <summary>
        /// Before settling, frames fill the window and only the frame that completes it is passed
        /// on. After the window fills or the timeout fires, the else branch passes frames on.
        /// </summary>
        protected void update(System.Array data, DateTime time)
        {
            uint[,] ArrayData = (uint[,])data.Clone();

            //Setup timer once and only once - reset by calling ResetVariables 
            if (TimerSetup == false && DataWindowFull == false && _MaxStablelizationTimeReached == false)
            {
                SetTimer();
                TimerSetup = true;

            }

            if ((DataWindowFull == false) && _MaxStablelizationTimeReached == false)
            {
                // Without all three prerequisites the frame is dropped while the timer keeps
                // running.
                if (WindowSizeSet == true && ConfigArrayPassed == true && _IncomingData == true)
                {
                    /*Move data along 1 position, data lost at window width length (left most position in array)*/
                    for (int j = 0; j < WindowWidth - 1; j++)
                    {
                        for (int i = 0; i < NumberOfDataLocations; i++)
                        {
                            WindowedData[i, j] = WindowedData[i, j + 1];
                        }
                    }

                     for (int i = 0; i < NumberOfDataLocations; i++)
                    {
                        //Add in new data element to the right most position in array
                        WindowedData[i, WindowWidth - 1] = ArrayData[i, 0];
                        

                        if(PrevEmitterState != ArrayData[(NumberOfDataLocations-1),0])
                            {
                            EmitterActive = true;
                            }

                        /*Data saturation check on data for all channels but not the counter or the emitter*/
                        if (i < 7)
                        {
                            // A channel counts as saturated when bit 0x800000 of its value is set.
                            if ((ArrayData[i, 0] & 0x800000) == 0x800000)
                            {
                                SaturationCheckCounters[i]++;
                            }
                        }
                    }
                    PrevEmitterState = ArrayData[(NumberOfDataLocations - 1), 0];

                    // DataCounter counts frames and stops at WindowWidth, so it never exceeds the
                    // window size.
                    if (DataCounter < WindowWidth)
                    {
                        DataCounter = DataCounter + 1;
                    }

                    // Covers channels 0 to 6 (NumberOfDataLocations - 2 = 7). Any saturated
                    // channel marks the record and resets DataCounter, so the window must refill.
                    SaturationsInRecord = false;
                    for (int i = 0; i < NumberOfDataLocations - 2; i++)
                    {
                        if (SaturationCheckCounters[i] != 0)
                        {
                            SaturationsInRecord = true;
                            DataCounter = 0;
                        }

                        SaturationCheckCounters[i] = 0;

                    }

                    // Reached after WindowWidth clean frames in a row, for example 100 frames for
                    // a width of 100. The timer is stopped here so the timeout can no longer fire.
                    if (DataCounter == WindowWidth)
                    {
                        aTimer.Elapsed -= OnTimedEvent;
                        aTimer.Enabled = false;
                        DataWindowFull = true;
                    }


                        // The frame that completes the window is passed on at once.
                        // SaturationsInRecord is false at that point, because a saturated frame
                        // would have reset DataCounter.
                        if ((outEvent != null) && (DataWindowFull == true) && (SaturationsInRecord == false))
                        {
                        outEvent(ArrayData, time);
                        }



                }
            }

                else if ((outEvent != null) && (((DataWindowFull == true) && (SaturationsInRecord == false)) || (_MaxStablelizationTimeReached == true)))
                {
                // SaturationsInRecord keeps its value from the last windowed frame, which was
                // false when the window filled, so every later frame passes. After a timeout,
                // frames pass even if they are saturated.
                outEvent(ArrayData, time);
            }
        }
    }
}
