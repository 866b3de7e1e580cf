using System;
using System.Net.Sockets;
using System.IO.Ports;
using System.Timers;

namespace Jallatia
{
    /// <summary>
    /// Holds one parsed READ_STATUS reply; the field defaults are what readStatus returns when the
    /// card is not connected, the reply does not start with 'Q', or parsing throws.
    /// </summary>
    public class TitanStatus
    {
        /// <summary>
        /// Parsed from the single character at index 1 of the status reply, so only a one-digit
        /// code fits.
        /// </summary>
        public int state = 4;        //State of the card - Run/Sleep/Stop/Unknown
        /// <summary>
        /// Parsed from five characters at index 3, so the ID is sent zero-padded to five digits.
        /// </summary>
        public int cardID = 0000;    //Card ID
        public int flagBGD = 0;      //1 if valid background file exists
        public int flagSPL = 0;      //1 if valid sample exists
        public int flagRST = 0;      //1 if previous RESET was power cycle
        /// <summary>
        /// Five digits on the wire, which caps the count at 99999; setNumberSamples uses the same
        /// zero-padded width.
        /// </summary>
        public int sampleNum = 500;  //Number of samples per measurement
        public int sampleRem = 0;    //Number samples remaining
        public int batteryStatus = 7;//Battery is low or OK

    }

    /// <summary>
    /// Line-based serial driver for the measurement card; every call except setNumberSamples checks
    /// isConnected and returns a fixed failure value instead of touching the port when it is not 1.
    /// </summary>
    public class PYDK_Titan_v01
    {
        private SerialPort serialPort;
        private string comPort = "";
        private int isConnected = 0;

        /// <summary>
        /// Returns 1 only after connectTitan saw a reply containing "CARD"; disconnectTitan resets
        /// it to 0.
        /// </summary>
        public int status()
        {
            return isConnected;
        }

        /// <summary>
        /// Connect to Titan on ComX port
        /// </summary>
        /// <param name="thisPort">ComX port</param>
        /// <returns>0-Disconnected, 1-Connected</returns>
        public int connectTitan(string thisPort)
        {
            try
            {
                // Opens a new port object on each call, after closing one that an earlier call
                // left open; a failed connect closes its port.
                if (serialPort != null && serialPort.IsOpen) serialPort.Close();
                serialPort = new SerialPort(thisPort, 115200, Parity.None, 8, StopBits.One);
                serialPort.ReadTimeout = 250;
                serialPort.WriteTimeout = 100;
                // The default reply terminator is a bare CR; readSample, readBackground and
                // setNumberSamples switch it to CR LF and then set it back to CR.
                serialPort.NewLine = "\r";
                // A 100-byte read buffer suits the short single-line replies this card sends.
                serialPort.ReadBufferSize = 100;
                if (!serialPort.IsOpen) serialPort.Open();


                if (serialPort.IsOpen)
                {
                    //  Read Card ID
                    serialPort.DiscardInBuffer();
                    serialPort.DiscardOutBuffer();
                    serialPort.Write("READ_CARD_ID\r\n");
                    // Throws TimeoutException after 250 ms with no CR; the catch below turns that
                    // into a return of 0 and leaves isConnected unchanged.
                    string receivedString = serialPort.ReadLine();
                    if (receivedString.Contains("CARD"))
                    {
                        isConnected = 1;
                        return 1;
                    }
                    else
                    {
                        serialPort.Close();
                        isConnected = 0;
                        return 0;
                    }
                }
                else
                {
                    isConnected = 0;
                    return 0;
                }
            }
            catch (System.Exception)
            {
                if (serialPort != null && serialPort.IsOpen) serialPort.Close();
            }
            // Reached only through the catch, so a failure from the port constructor, Open, Write
            // or ReadLine gives 0 without raising an error.
            return 0;
        }

        /// <summary>
        /// Disconnect from Titan
        /// </summary>
        /// <returns>0-disconnected</returns>
        public int disconnectTitan()
        {
            // Safe to call before connectTitan or twice in a row, because of the null and IsOpen
            // checks.
            if (serialPort != null && serialPort.IsOpen) serialPort.Close();
            isConnected = 0;
            return 0;
        }

        /// <summary>
        /// Read Titan Status - Card ID, Run State, Battery, Background Exists, Sample Exists, Samples per run, Samples remaining, Power Reset.
        /// </summary>
        /// <returns>TitanStatus with all entries</returns>
        public TitanStatus readStatus()
        {
            TitanStatus retVal = new TitanStatus();
            string retStr = "null";
            if ( isConnected == 1)
            {

                try
                {
                    // Clearing both buffers first drops stale bytes so that ReadLine returns the
                    // reply to this command and not an earlier one.
                    serialPort.DiscardInBuffer();
                    serialPort.DiscardOutBuffer();
                    serialPort.Write("READ_STATUS\r\n");
                    retStr = serialPort.ReadLine();
                    // An empty reply throws IndexOutOfRange here, and the catch then returns the
                    // defaults.
                    if (retStr[0] == 'Q') //Status reply starts with Q
                    {
                        // Fixed-column reply: single-character fields sit at 1, 9, 11, 13 and 27,
                        // five-digit fields at 3, 15 and 21, so the reply must be at least 28
                        // characters long.
                        retVal.state = Convert.ToInt32(retStr.Substring(1, 1));
                        retVal.cardID = Convert.ToInt32(retStr.Substring(3, 5));
                        retVal.flagBGD = Convert.ToInt32(retStr.Substring(9,1));
                        retVal.flagSPL = Convert.ToInt32(retStr.Substring(11, 1));
                        retVal.flagRST = Convert.ToInt32(retStr.Substring(13, 1));
                        retVal.sampleNum = Convert.ToInt32(retStr.Substring(15, 5));
                        retVal.sampleRem = Convert.ToInt32(retStr.Substring(21, 5));
                        retVal.batteryStatus = Convert.ToInt32(retStr.Substring(27, 1));
                    }
                }
                catch (System.Exception)
                {

                }
            }
            return retVal;
        }

        /// <summary>
        /// Read the Card ID number from the Titan
        /// </summary>
        /// <returns>CardID in string or Fail</returns>
        public string readCardID()
        {
            // This method has no try block, so a read timeout or port error reaches the caller as
            // an exception.
            if (isConnected == 1)
            {
                serialPort.DiscardInBuffer();
                serialPort.DiscardOutBuffer();
                serialPort.Write("READ_CARD_ID\r\n");
                string retStr = serialPort.ReadLine();
                // Returns the raw reply line without parsing, unlike connectTitan, which only
                // checks it for "CARD".
                return retStr;
            }
            else
            {
                return "Fail";
            }
        }

        /// <summary>
        /// Read the sample data
        /// </summary>
        /// <returns>Values of the four channels, negative values if errors</returns>
        public int[] readSample()
        {
            // Four lines come back, one per channel; each value is the five characters at index 5
            // of its line.
            string[] retStr = new string[4];
            int[] retVal = new int[4];
            // -1 in every slot means the card was not connected; -2 in slot 0 means a read or
            // parse step failed, and the later slots may then still hold -1.
            retVal[0] = -1; retVal[1] = -1; retVal[2] = -1; retVal[3] = -1;
            if (isConnected == 1)
            {
                try
                {
                    // Channel lines end in CR LF, so the terminator changes for this exchange
                    // only.
                    serialPort.NewLine = "\r\n";
                    serialPort.DiscardInBuffer();
                    serialPort.DiscardOutBuffer();
                    serialPort.Write("READ_SAMPLE\r\n");
                    retStr[0] = serialPort.ReadLine();
                    retStr[1] = serialPort.ReadLine();
                    retStr[2] = serialPort.ReadLine();
                    retStr[3] = serialPort.ReadLine();
                    //Convert to integer
                    retVal[0] = Convert.ToInt32(retStr[0].Substring(5, 5));
                    retVal[1] = Convert.ToInt32(retStr[1].Substring(5, 5));
                    retVal[2] = Convert.ToInt32(retStr[2].Substring(5, 5));
                    retVal[3] = Convert.ToInt32(retStr[3].Substring(5, 5));
                }
                catch (System.Exception)
                {
                    retVal[0] = -2;
                }
            }
            // Puts back the CR terminator even after an exception, so later single-line calls are
            // not left waiting for an LF.
            if (serialPort != null) serialPort.NewLine = "\r";
            return retVal;
        }

        /// <summary>
        /// To process a sample measurement
        /// </summary>
        /// <param name="samples">Number of samples</param>
        /// <returns>0 if failure, 1 for success</returns>
        public int takeSample(int samples)
        {
            string retStr = "null";
            if (isConnected == 1)
            {
                // Sets the sample count on the card before asking for the measurement; if the card
                // does not echo the count back, no measurement is started.
                if (setNumberSamples(samples) == 1)
                {
                    try
                    {
                        serialPort.DiscardInBuffer();
                        serialPort.DiscardOutBuffer();
                        serialPort.Write("TAKE_SAMPLE\r\n");
                        retStr = serialPort.ReadLine();
                        // Success means only that the card acknowledged the command; the values
                        // themselves are fetched later with readSample.
                        if (retStr.Contains("ACK"))
                        {
                            return 1;
                        }
                    }
                    catch (System.Exception)
                    {
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// To process measurement as background
        /// </summary>
        /// <param name="samples">Number of samples</param>
        /// <returns>0 if failure, 1 for success</returns>
        public int takeBackground(int samples)
        {
            string retStr = "null";
            if (isConnected == 1)
            {
                // Same sequence as takeSample, but the card stores the result as the background,
                // which is read back with readBackground.
                if (setNumberSamples(samples) == 1)
                {
                    try
                    {
                        serialPort.DiscardInBuffer();
                        serialPort.DiscardOutBuffer();
                        serialPort.Write("TAKE_BACKGROUND\r\n");
                        retStr = serialPort.ReadLine();
                        if (retStr.Contains("ACK"))
                        {
                            return 1;
                        }
                    }
                    catch (System.Exception)
                    {
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Read the background data
        /// </summary>
        /// <returns>Values of the four channels, negative values if errors</returns>
        public int[] readBackground()
        {
            // Reply format and error codes match readSample: four lines, five digits at index 5,
            // -1 when not connected, -2 in slot 0 on failure.
            string[] retStr = new string[4];
            int[] retVal = new int[4];
            retVal[0] = -1; retVal[1] = -1; retVal[2] = -1; retVal[3] = -1;
            if (isConnected == 1)
            {
                try
                {
                    serialPort.NewLine = "\r\n";
                    serialPort.DiscardInBuffer();
                    serialPort.DiscardOutBuffer();
                    serialPort.Write("READ_BACKGROUND\r\n");
                    retStr[0] = serialPort.ReadLine();
                    retStr[1] = serialPort.ReadLine();
                    retStr[2] = serialPort.ReadLine();
                    retStr[3] = serialPort.ReadLine();
                    //Convert to integer
                    retVal[0] = Convert.ToInt32(retStr[0].Substring(5, 5));
                    retVal[1] = Convert.ToInt32(retStr[1].Substring(5, 5));
                    retVal[2] = Convert.ToInt32(retStr[2].Substring(5, 5));
                    retVal[3] = Convert.ToInt32(retStr[3].Substring(5, 5));
                }
                catch (System.Exception)
                {
                    retVal[0] = -2;
                }
            }
            if (serialPort != null) serialPort.NewLine = "\r";
            return retVal;
        }

        /// <summary>
        /// Get the current set number of samples
        /// </summary>
        /// <returns>Placeholder string</returns>
        public string readNumberSamples()
        {
            return "test";
        }

        /// <summary>
        /// Configure the current number of samples.
        /// </summary>
        /// <param name="newSamples">Number of samples</param>
        /// <returns>1 if success, else 0</returns>
        public int setNumberSamples(int newSamples)
        {
            try
            {
                // Zero-padded to five digits, for example 1500 becomes "01500"; a value of 100000
                // or more yields more digits than the status reply can hold.
                string nSamples = newSamples.ToString("00000"); // Returns "01500"
                string retStr = "";
                serialPort.NewLine = "\r\n";
                serialPort.DiscardInBuffer();
                serialPort.DiscardOutBuffer();
                serialPort.Write("SET_N_SAMPLES=" + nSamples + "\r\n");
                retStr = serialPort.ReadLine();
                serialPort.NewLine = "\r";
                // The card confirms the setting by echoing the padded number, so success means the
                // reply contains that text.
                if (retStr.Contains(nSamples)) return 1;
            }
            catch (System.Exception)
            {
                // Restores the CR terminator on failure, because line 310 was skipped.
                serialPort.NewLine = "\r";
            }
            return 0;
        }

    }
}
