/*
 * Converts raw sensor frames, each holding one uint per row in a single column, into signed
 * readings, and passes them on through outEvent with the same time.
 * ConvertSamplesToMixedTypeArray_Arran builds an object array in which normal readings become
 * short, saturated readings become text, rows switched off in sensorConfig become null, and the
 * last two rows stay unsigned. ConvertSamples_Arran applies a plainer conversion to every row and
 * emits shorts. To wire up a class, give its inEvent to the source and set outEvent to the next
 * stage.
 */
using System;
using System.Windows.Forms;

namespace Jallatia
{
    public class ConvertSamplesToMixedTypeArray_Arran
    {
        //delegates
        public DataArrivedEvent inEvent;
        /// <summary>
        /// Receives the converted frame. When it is null, the result is dropped.
        /// </summary>
        public DataArrivedEvent outEvent;
        //Class variables
        bool _saturationFlagPermanent = false;
        /// <summary>
        /// Each masked data row is divided by this value. The default of 1 leaves readings
        /// unscaled.
        /// </summary>
        uint _divider = 1;
        /// <summary>
        /// Holds one byte per row, and a zero byte blanks that row's output. The default array is
        /// all zeros, so every data row stays null until sensorConfig is set.
        /// </summary>
        byte[] _sensorConfig = new byte[7];

        public ConvertSamplesToMixedTypeArray_Arran()
        {
            inEvent = new DataArrivedEvent(update);
        }

        //functions for variable declaration
        public uint setDivider
        {
            set { _divider = value; }
        }
        public byte[] sensorConfig
        {
            set { _sensorConfig = value; }
        }
        /// <summary>
        /// Latches to true on the first saturated row seen and stays true for the life of the
        /// object.
        /// </summary>
        public bool saturationFlagPermanent
        {
            get { return _saturationFlagPermanent; }
        }


        //update function kinda
        void update(System.Array data, DateTime time)
        {
            uint[,] DataArray;
            int[,] ConvertedData = new int[data.GetLength(0), 1];
            object[,] NewObject = new object[data.GetLength(0), 1];
            bool _saturationFlagUpdate = false;

            // The cast needs the incoming frame to be a uint[,]. Working on a clone leaves the
            // source array unchanged by the masking below.
            DataArray = (uint[,])data.Clone();

            for (int i = 0; i < data.GetLength(0); i++)
            {
                _saturationFlagUpdate = false;
                //convert whole array
                if ((DataArray[i, 0] & 0x800000) != 0)
                {
                    _saturationFlagPermanent = true;
                    _saturationFlagUpdate = true;
                }
                // The last two rows are neither masked nor divided.
                if (i < (data.GetLength(0) - 2))
                {
                    // The mask clears bit 23 before dividing; _divider must not be zero.
                    DataArray[i, 0] = ((DataArray[i, 0] & 0xFF7FFFFF) / _divider);
                }

                // Rows 0 to 6 are offset by 0x4000. A raw 16128 becomes 16128 - 16384 = -256, and
                // a saturated raw 0x804100 becomes 0x4100 = 16640 and then 256, which is written
                // as (Saturated)256.
                if (i < 7)//data pixels
                {
                    // shift down and make signed
                    ConvertedData[i, 0] = (int)(DataArray[i, 0] - 0x4000);
                }
                else
                {
                    // The other rows keep only their low 16 bits.
                    ConvertedData[i, 0] = (ushort)(DataArray[i, 0]);
                }
                //copy to object array - cast to necessary types
                if (i < (data.GetLength(0) - 2))
                {
                    // A saturated row is written as text, so the flag appears in the output next
                    // to its value.
                    if (_saturationFlagUpdate == false)
                    {
                        NewObject[i, 0] = (short)(ConvertedData[i, 0]);
                    }
                    else
                    {
                        NewObject[i, 0] = "(Saturated)" + Convert.ToString((short)(ConvertedData[i, 0]));
                    }
                }
                else
                {
                    // The last two rows are stored as ushort, and sensorConfig never blanks them.
                    NewObject[i, 0] = (ushort)(ConvertedData[i, 0]);
                }
            }

            //log blocked pixels as blank spaces
            for (uint i = 0; i <  data.GetLength(0)-2; i++)
            {
                if (_sensorConfig[i] == 0)
                {
                    NewObject[i, 0] = null;
                }
            }

            //return
            if (outEvent != null)
            {
                outEvent(NewObject, time);
            }
        }
    }

    /// <summary>
    /// Applies the same scaling as the class above, without saturation tracking or blanking. Every
    /// row, including the last two, is offset by 0x4000 and cast to short.
    /// </summary>
    public class ConvertSamples_Arran
    {
        public DataArrivedEvent inEvent;
        public DataArrivedEvent outEvent;
        uint _divider = 1;

        public ConvertSamples_Arran()
        {
            inEvent = new DataArrivedEvent(update);
        }

        public uint setDivider
        {
            set { _divider = value; }
        }


        void update(System.Array data, DateTime time)
        {
            uint[,] DataArray = (uint[,])data.Clone();
            int[,] ConvertedData = new int[data.GetLength(0), 1];
            short[,] FinalData = new short[data.GetLength(0), 1];

            for (int i = 0; i < data.GetLength(0); i++)
            {
                //convert whole array
                if (i < (data.GetLength(0) - 2))
                {
                    DataArray[i, 0] = ((DataArray[i, 0] & 0xFF7FFFFF) / _divider);
                }
                // Subtracting from a uint wraps around in the default unchecked context, and the
                // int cast turns the result back into a signed value, so 16128 gives -256.
                ConvertedData[i, 0] = (int)(DataArray[i, 0] - 0x4000);

                FinalData[i, 0] = (short)(ConvertedData[i, 0]);
            }

            //return
            if (outEvent != null)
            {
                outEvent(FinalData, time);
            }
        }
    }
}
