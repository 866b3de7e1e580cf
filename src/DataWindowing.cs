using System;
using System.Windows.Forms;

namespace Jallatia
{
    /// <summary>
    /// Collects a fixed number of frames into a window, starting at the first emitter rising edge
    /// whose frame counter follows on by exactly one, and emits the window once it is full.
    /// </summary>
    public class DataWindowing
    {
        static int NumberOfDataLocations = 9;
        static int MaxWindowWidth = 30000;
        public uint WindowWidth //property storing the user defined preferred max widow width defined by the TD agent
        {
            get { return _WindowWidth; }
            set
            {
                // Zero is accepted despite the message, and setting the width reallocates the
                // window, discarding collected samples without resetting the count.
                if (value < MaxWindowWidth)
                {
                    _WindowWidth = value;
                    // WindowedData exists only after the width is set; ResetVars before that
                    // throws on the null array.
                    WindowedData = new uint[NumberOfDataLocations, _WindowWidth];
                    WindowSizeSet = true;
                }
                else
                {
                    MessageBox.Show("Values must be in the range 1 and 30000.", "Unsuitable value entered");
                }
            }
        }
        //Variables
        uint _WindowWidth = 1000; //default window width - recreates the original used for TC

        uint SamplesCollected; //data samples recorded 
        uint[,] WindowedData; //Array with width of (designated by user) width

        uint PrevEmitterValue; //bool to state emitter high or low
        uint PrevFrameCount;


        bool WindowSizeSet;
        bool StartRecordingData;

        public DataArrivedEvent inEvent;
        public DataArrivedEvent outEvent;


        //constructor
        public DataWindowing()
        {
            inEvent = new DataArrivedEvent(update);
        }


        void update(System.Array data, DateTime time)
        {
            //take in data
            // Cleared below when the width was never set: a source that still holds this
            // delegate goes on calling it, and is ignored.
            if (inEvent == null)
                return;

            uint[,] uintData = (uint[,])data.Clone();

            //check for when emitter transitions to high
            if ((PrevEmitterValue == 0) && (uintData[NumberOfDataLocations - 1, 0] == 1) && 
                (StartRecordingData == false) && (uintData[NumberOfDataLocations - 2, 0] - PrevFrameCount == 1))
            {
                StartRecordingData = true;
            }

            //Window Data
            if ((StartRecordingData == true) && ((SamplesCollected < WindowWidth)))
            {
                if (WindowSizeSet == true) // only true if user value has been accepted
                {
                    //outen data if the designated data window has not been filled with samples
                    if (SamplesCollected < WindowWidth)
                    {
                        for (int i = 0; i < NumberOfDataLocations; i++)
                        {
                            WindowedData[i, SamplesCollected] = uintData[i, 0];
                        }
                        SamplesCollected++;
                    }

                    //export the windowed data
                    if ((SamplesCollected == WindowWidth) && (outEvent != null))
                    {
                        // The same array is emitted and is reused by later windows, so receivers
                        // must copy it if they keep it.
                        outEvent(WindowedData, time);
                    }
                }
                else
                {
                    MessageBox.Show("Window width must be set before using as delegate", "Warning");
                    inEvent = null;
                }
            }

            // The previous values are updated on every frame, even while not recording.
            PrevEmitterValue = uintData[NumberOfDataLocations - 1, 0];
            PrevFrameCount = uintData[NumberOfDataLocations - 2, 0];
        }

        public void ResetVars()
        {
            SamplesCollected = 0;
            StartRecordingData = false;
            for (int j = 0; j < (int)_WindowWidth; j++)
            {
                for (int i = 0; i < NumberOfDataLocations; i++)
                {
                    WindowedData[i, j] = 0;
                }
            }
        }
    }
}
