/*
 * Talks to a data board over a serial port, reading fixed 18-byte frames while streaming and
 * sending one-byte commands between them. Callers act by assigning commandToSend, which stops
 * streaming and then blocks. Each processFrame call first does the stop handshake (0xFF until an
 * Ok line), then writes the pending command, reads its reply into fields such as _reg_Temp or
 * _reg_Status, and clears the command to release the caller. Most public methods then send 0x09
 * and set isStreaming so later processFrame calls read frames again. A 50 ms timer counts mytick
 * down between delivered frames.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.IO.Ports;
using System.Threading;

namespace Jallatia
{
    public class PYDK_Asic_Plata_v01 : Detector
    {
        SerialPort serialPort;
        short[] _keystroke = new short[2];
        /// <summary>
        /// Pending one-byte command. Nonzero means processFrame still has to send it; it goes back
        /// to 0 once the reply has been read or an error occurred.
        /// </summary>
        byte _commandToSend = 0;
        public string productString;
        /// <summary>
        /// Byte 0 is a success flag (1 when both Ok lines arrived, else 0), and bytes 1–2 hold the
        /// two raw bytes read for command 2.
        /// </summary>
        byte[] _reg_Temp = new byte[3];
        /// <summary>
        /// Byte 0 is the success flag for command 3 and bytes 1–10 hold the ten bytes read back.
        /// The same bytes 1–10 are what command 4 writes to the board.
        /// </summary>
        byte[] _reg_Status = new byte[11];

        long[,] rmsSum = new long[4, 1];
        int[,] testSample = new int[4, 200];

        /// <summary>
        /// isStreaming is what callers request; wasStreaming is what processFrame last acted on.
        /// Starting true means the first processFrame after connecting, with isStreaming still
        /// false, runs the stop handshake before any command is sent.
        /// </summary>
        bool isStreaming = false;
        bool wasStreaming = true;
        int rmsCnt;
        int currentChannel;

        /// <summary>
        /// Fires every 50 ms on a thread-pool thread and counts mytick down to 0. processFrame sets
        /// mytick back to 5 on each delivered frame, so reaching 0 means roughly 250 ms (5 × 50)
        /// without one.
        /// </summary>
        System.Timers.Timer timer1 = new System.Timers.Timer(50);
        int mytick = 5;
        public string comPort = "";
        public string commandRecieved = "";

        public short[] keys
        {
            get { return _keystroke; }
            set { _keystroke = value; }
        }
        public byte[] reg_Temp
        {
            get
            {
                // This local shadows the field of the same name and records whether streaming was
                // on before the command below stops it.
                bool wasStreaming = isStreaming;

                //Get temp of detector
                commandToSend = 2;

                //Reenable streaming mode
                if (wasStreaming)
                {
                    // The setter has blocked until processFrame read the temperature reply, so
                    // _reg_Temp is filled by here. 0x09 then restarts streaming only if it had
                    // been running.
                    commandToSend = 0x09;
                    isStreaming = true;
                }
                // Returns the array itself. Check byte 0 before using bytes 1–2: a failed read
                // sets it to 0 and keeps the old bytes.
                return _reg_Temp;
            }
            set { _reg_Temp = value; }
        }

        public byte[] reg_Status
        {
            get
            {
                bool wasStreaming = isStreaming;

                //Get status register of detector
                commandToSend = 3;

                //Reenable streaming mode
                if (wasStreaming)
                {
                    commandToSend = 0x09;
                    isStreaming = true;
                }
                return _reg_Status;
            }
            set
            {
                bool wasStreaming = isStreaming;
                // The new bytes must be in place before command 4 is queued, because processFrame
                // writes bytes 1 to Length−1 of this array; byte 0 is not sent.
                _reg_Status = value;

                //Send reg
                commandToSend = 4;

                //Reenable streaming mode
                if (wasStreaming)
                {
                    commandToSend = 0x09;
                    isStreaming = true;
                }
            }
        }

        /// <summary>
        /// Sends command 7, whose single reply line is read and dropped, then restarts streaming if
        /// it had been on.
        /// </summary>
        public void asicEnable()
        {
            bool wasStreaming = isStreaming;
            //Poke register 
            commandToSend = 7;

            //Reenable streaming mode
            if (wasStreaming)
            {
                commandToSend = 0x09;
                isStreaming = true;
            }
        }

        /// <summary>
        /// Sends 0xFF and then command 8, each answered by one line that is read and dropped, and
        /// leaves streaming off.
        /// </summary>
        public void asicDisable()
        {
            commandToSend = 255; 
            isStreaming = false;
            commandToSend = 8;
        }



        public void enableStreamPoll()
        {
            commandToSend = 0x0A;
            isStreaming = true;
        }

        public void enableStreamIrq()
        {
            commandToSend = 0x09;
            isStreaming = true;
        }

        public void disableStream()
        {
            commandToSend = 255;
            isStreaming = false;
        }

        /// <summary>
        /// Returns the last received command text
        /// </summary>
        /// <returns></returns>
        public string testNull()
        {
            return commandRecieved;
        }

        /// <summary>
        /// Force send of a packet
        /// </summary>
        public void sendMeNow()
        {
            commandToSend = 1;
            isStreaming = true;
        }

        /// <summary>
        /// Pause the streaming
        /// </summary>
        public void pauseStream()
        {
            //Wait for streaming
            while (!isStreaming || !wasStreaming)
            {
                System.Threading.Thread.Sleep(1);
                if (!isConnected) return;
            }

            // Reached only once both flags are true, that is, streaming was requested and
            // processFrame has seen it. Clearing isStreaming then lets the next processFrame run
            // the stop handshake. A dropped connection returns without pausing.
            isStreaming = false;
        }

        /// <summary>
        /// Resume the streaming automatically after peek / poke
        /// </summary>
        public void resumeStream()
        {
            commandToSend = 0x09;
            isStreaming = true;
        }

        public void resetMe()
        {
            commandToSend = 0x0D;
            commandToSend = 0x0C;
            commandToSend = 0x09;
            isStreaming = true;

        }

        public PYDK_Asic_Plata_v01()
        {
            timer1.Elapsed += new System.Timers.ElapsedEventHandler(timer1_Tick);
            timer1.Enabled = false;
        }

        void timer1_Tick(Object source, System.Timers.ElapsedEventArgs e)
        {
            lock (this)
            {
                if (mytick > 0)
                    mytick--;
            }
            
        }

        public void testReg()
        {
            commandToSend = 3;
            commandToSend = 0x09;
            isStreaming = true;

        }




        protected override void initDetector()
        {
            try
            {
                // 115200 baud, no parity, 8 data bits. The 2 s read timeout bounds every ReadLine
                // in the handshake below, and a timeout there reports the board as missing.
                serialPort = new SerialPort(comPort, 115200, Parity.None, 8);
                serialPort.ReadTimeout = 2000;
                serialPort.NewLine = "\n";
                serialPort.ReadBufferSize = 60000;

                serialPort.Open();
                if (serialPort.IsOpen)
                {
                    try
                    {
                        isConnected = true;
                        //Set streaming packet rate
                        setStreamingMode(0x02);

                        // lets turn of streaming so we can sync up
                        byte[] txBuffer = { 0xFF, 0x01, 0xFF };

                        // Read the data board ID (0xFF Response Ok )
                        serialPort.DiscardInBuffer();
                        // Each ID byte is written on its own from txBuffer and answered by one
                        // line: 0xFF, then 0x01, whose line becomes productString, then 0xFF
                        // again. The first and last replies are read and dropped.
                        serialPort.Write(txBuffer, 0, 1);
                        string my = serialPort.ReadLine();

                        // Read the data board ID (0x01 Response Product string)
                        serialPort.Write(txBuffer, 1, 1);
                        productString = serialPort.ReadLine();

                        // Read the data board ID (0xFF Response Ok )
                        serialPort.DiscardInBuffer();
                        serialPort.Write(txBuffer, 2, 1);
                        my = serialPort.ReadLine();

                        timer1.Enabled = true;
                        mytick = 5;
                    }
                    catch (TimeoutException)
                    {
                        if (serialPort.IsOpen)
                            serialPort.Close();
                        isConnected = false;
                        MessageBox.Show("Data board not found on port " + comPort, "Error");
                        comPort = "";
                    }
                }
            }
            catch (Exception)
            {
                // Any other failure, such as a port that cannot be opened, leaves the detector
                // disconnected without a message; serialPort can still be null if the constructor
                // threw.
                if (serialPort != null)
                    if (serialPort.IsOpen)
                        serialPort.Close();
                isConnected = false;
            }
        }

        /// <summary>
        /// Send command to data card to set streaming mode of the data being sent back
        /// </summary>
        /// <param name="mode">Number of samples between packets</param>
        void setStreamingMode(int mode)
        {
            // Uses a 1 s timeout for this exchange only and restores the caller's value at the
            // end.
            int origTimeout = serialPort.ReadTimeout;
            serialPort.ReadTimeout = 1000;
            bool success = false;
            byte[] txBuffer = new byte[2];
            txBuffer[0] = 0xFE;
            // Convert.ToByte throws for modes outside 0–255. That happens before the try below, so
            // the exception reaches the caller.
            txBuffer[1] = Convert.ToByte(mode);

            serialPort.DiscardInBuffer();
            // Two-step exchange: 0xFE must be answered by a line containing "Send Streaming Mode:"
            // before the mode byte is sent, and an "Ok" line confirms it. Any other reply or a
            // timeout only logs a failure.
            serialPort.Write(txBuffer, 0, 1);

            try
            {
                string str = serialPort.ReadLine();
                if (str.Contains("Send Streaming Mode:"))
                {
                    serialPort.Write(txBuffer, 1, 1);
                    str = serialPort.ReadLine();

                    if (str.Contains("Ok"))
                        success = true;
                    else
                        success = false;
                }
                else
                    success = false;

            }
            catch (TimeoutException)
            {
                success = false;
            }

            if (success)
                Console.WriteLine("Streaming mode set to {0}.", txBuffer[1].ToString());
            else
                Console.WriteLine("Problem setting streaming mode change.");

            serialPort.ReadTimeout = origTimeout;

        }


        protected override void closeDetector()
        {
            if (serialPort != null)
            {
                if (serialPort.IsOpen)
                {
                    try
                    {
                        // Do a soft shutdown of the beagle
                        byte[] txBuffer = { 0xFF };
                        // A single 0xFF is written and flushed, then a 50 ms pause lets it leave
                        // before the port closes. Write errors are ignored so Close still runs.
                        serialPort.Write(txBuffer, 0, 1);
                        serialPort.BaseStream.Flush();
                        Thread.Sleep(50);
                    }
                    catch (Exception)
                    { }
                    serialPort.Close();
                }
            }

            // shut down timer
            try
            {
                timer1.Enabled = false;
                mytick = 5;
            }
            catch (Exception)
            {
                mytick = 5;
            }


        }
        protected override void processFrame()
        {
            // Data Frame
            byte[] rxBuffer = new byte[18];
            byte[] temp = new byte[2];
            byte[] reg = new byte[10];
            short[,] out1 = new short[8, 1];
            int tries = 1;

            try
            {
                if (isStreaming)
                {
                    try
                    {
                        // Marking wasStreaming here tells the commandToSend setter that a stop
                        // handshake is needed before any command.
                        wasStreaming = true;
                        // Wait for frame available
                        if (serialPort.BytesToRead >= 18)
                        {
                            // Nothing is read until a whole 18-byte frame is buffered, so the call
                            // returns at once when fewer bytes have arrived.
                            serialPort.Read(rxBuffer, 0, rxBuffer.Length);
                            // A valid frame is 0xFF 0xFF, twelve data bytes, bytes 14–15, then
                            // 0xFF and either 0xFE or 0xFD. Until that holds, the window slides by
                            // one byte: the rest shifts left and one new byte is read into the
                            // last slot.
                            while ((rxBuffer[0] != 0xFF) || (rxBuffer[1] != 0xFF) || (rxBuffer[rxBuffer.Length - 2] != 0xFF) || ((rxBuffer[rxBuffer.Length - 1] != 0xFE) && (rxBuffer[rxBuffer.Length - 1] != 0xFD)))
                            {
                                // Push to the left
                                Array.Copy(rxBuffer, 1, rxBuffer, 0, rxBuffer.Length - 1);
                                serialPort.Read(rxBuffer, rxBuffer.Length - 1, 1);
                                if (tries > rxBuffer.Length)
                                {
                                    // Failed to get sync
                                    break;
                                }

                            }
                            for (int i = 0; i < 6; i++)
                            {
                                // Six big-endian 16-bit values from bytes 2–13. For i = 1, high is
                                // rxBuffer[4] and low is rxBuffer[5], so 0x01 0x2C gives 300. The
                                // short cast wraps 32768–65535 to negatives, so 0xFF 0xFE gives
                                // −2.
                                byte low = rxBuffer[3 + i * 2];
                                byte high = rxBuffer[2 + i * 2];
                                out1[i, 0] = (short)(high * 256 + low);
                            }

                           
                            out1[6, 0] = Convert.ToInt16(rxBuffer[14]);
                            out1[7, 0] = Convert.ToInt16(rxBuffer[15]);

                            // Only frames ending in 0xFE reach subscribers and reset mytick; 0xFD
                            // frames are consumed and dropped.
                            if ((newFrameEvent_out != null) && (rxBuffer[rxBuffer.Length - 1] == 0xFE))
                            {
                                // 5 timer reset
                                mytick = 5;
                                newFrameEvent_out(out1, System.DateTime.Now);
                            }

                        }
                    }
                    catch (TimeoutException)
                    { }
                }
                else
                {
                    // Streaming was turned off but the board may still be sending. Drop buffered
                    // input, send 0xFF and read lines until one ends in "Ok". A timeout on the
                    // first ReadLine falls to the outer catch and disconnects; one inside the loop
                    // leaves wasStreaming true, so the next call tries again.
                    if (wasStreaming)
                    {
                        // Flush the serial buffer
                        serialPort.DiscardInBuffer();
                        byte[] txBuffer = { 0xFF };
                        serialPort.Write(txBuffer, 0, 1);
                        string my = serialPort.ReadLine();
                        try
                        {
                            // Need to look for two returns for when we read a full response
                            // can rbuild some state into the timeout error.  and throw a second timeout 
                            while((my.Length < 2) || (my[my.Length - 1] != 'k') || (my[my.Length - 2] != 'O'))
                            {
                                my = serialPort.ReadLine();
                            }
                            // Only now may the setter store a command, since its wait on
                            // wasStreaming ends here.
                            wasStreaming = false;
                        }
                        catch (TimeoutException)
                        { }
                    }
                    else
                    {
                        // Runs at most one command per call. Its case reads the reply and zeroes
                        // _commandToSend, which releases the waiting setter.
                        if (commandToSend != 0)
                        {
                            byte[] txBuffer = new byte[1];
                            byte[] px = new byte[4];
                            string str = " ";
                            txBuffer[0] = commandToSend;
                            serialPort.Write(txBuffer, 0, 1);
                            switch (commandToSend)
                            {
                                case 0x01:
                                    // does core data return in normal streaming mode
                                    productString = serialPort.ReadLine();
                                    _commandToSend = 0;
                                    break;
                                case 0x2:
                                    // ok  - should clear the system
                                    str = serialPort.ReadLine();

                                    // Cleared first so that a missing Ok leaves the flag at 0 even
                                    // if an earlier read had succeeded.
                                    _reg_Temp[0] = 0x00;
                                    if (str.Contains("Ok"))
                                    {
                                        // The reply is an Ok line, exactly two raw bytes, then
                                        // another Ok line. The bytes are copied only when both
                                        // lines say Ok.
                                        for (int i = 0; i < temp.Length; i++)
                                            serialPort.Read(temp, i, 1);
                                        str = serialPort.ReadLine();
                                        if (str.Contains("Ok"))
                                        {
                                            _reg_Temp[0] = 0x01;
                                            Array.Copy(temp, 0, _reg_Temp, 1, temp.Length);
                                        }
                                    }
                                    _commandToSend = 0;
                                    break;
                                case 0x3:
                                    // ok  - should clear the system
                                    str = serialPort.ReadLine();

                                    _reg_Status[0] = 0x00;
                                    if (str.Contains("Ok"))
                                    {
                                        // Same layout as the temperature reply but with ten raw
                                        // bytes, copied to bytes 1–10 of _reg_Status.
                                        for (int i = 0; i < reg.Length; i++)
                                            serialPort.Read(reg, i, 1);
                                        str = serialPort.ReadLine();
                                        if (str.Contains("Ok"))
                                        {
                                            _reg_Status[0] = 0x01;
                                            Array.Copy(reg, 0, _reg_Status, 1, reg.Length);
                                        }
                                    }
                                    _commandToSend = 0;
                                    break;
                                // After the first reply line, bytes 1 to Length−1 of _reg_Status
                                // are written in one block and one more line is read.
                                case 0x4:

                                    // ok  - should clear the system
                                    str = serialPort.ReadLine();

                                    // send reg
                                    serialPort.Write(_reg_Status, 1, _reg_Status.Length-1);
                            
                                    str = serialPort.ReadLine();
                                    if (!str.Contains("Ok"))
                                        str = "";

                                    _commandToSend = 0;
                                    break;

                                case 0x07:
                                    // ok  - should clear the system
                                    str = serialPort.ReadLine();
                                    _commandToSend = 0;
                                    break;

                                case 0x08:
                                    // ok  - should clear the system
                                    str = serialPort.ReadLine();
                                    _commandToSend = 0;
                                    break;
                                case 0x09:
                                    _commandToSend = 0;
                                    break;
                                case 0x0A:
                                    // ok  - should clear the system
                                    str = serialPort.ReadLine();
                                    _commandToSend = 0;
                                    break;
                                case 0x0B:
                                    // ok  - should clear the system
                                    str = serialPort.ReadLine();

                                    _commandToSend = 0;
                                    break;
                                case 0xFF:
                                    // ok  - should clear the system
                                    str = serialPort.ReadLine();
                                    _commandToSend = 0;
                                    break;
                                default:
                                    // Unknown commands throw; the catch below treats this like a
                                    // lost connection.
                                    throw new Exception("Error unexpected command : " + commandToSend);
                            }

                        }
                    }
                }
            }
            catch (Exception)
            {
                isConnected = false;
                isStreaming = false;
                wasStreaming = false;
                // Releases a caller waiting in the commandToSend setter.
                _commandToSend = 0;
            }

        }

        /// <summary>
        /// Reinterprets the first four bytes as a float in the machine's byte order. It needs at
        /// least four bytes and unsafe code enabled.
        /// </summary>
        unsafe float ByteArrayToSingle(byte[] buffer)
        {
            fixed (byte* pbyte = buffer)
            {
                return *(float*)pbyte;
            }
        }

        public override int noXPixels()
        {
            return 0;
        }

        public override int noYPixels()
        {
            return 1;
        }



        /// <summary>
        /// The setter blocks the calling thread. It stops streaming if it is on and waits for
        /// processFrame's handshake to clear wasStreaming, then stores the byte and waits until
        /// processFrame zeroes it.
        /// </summary>
        byte commandToSend
        {
            get
            {
                return _commandToSend;
            }
            set
            {
                //Stop the polling or streaming
                if (isStreaming)
                {
                    //Stop streaming frames from the detector
                    isStreaming = false;

                    //wait for this to complete
                    while (wasStreaming)
                        Thread.Sleep(1);
                }

                //Write the command so that the next time we have a chance to read and write
                // we are guaranteed not to be stepping on what the detector is sending us
                _commandToSend = value;

                while (_commandToSend != 0)
                    Thread.Sleep(1);

            }
        }

        /// <summary>
        /// Reads a big-endian 16-bit two's-complement value at offset and offset+1. 0xFF 0xFE gives
        /// −65536 + 65280 + 254 = −2, and 0x01 0x2C gives 300; the result is always within
        /// −32768..32767.
        /// </summary>
        int convert2sComplement(byte[] bytes, int offset)
        {
            int rv = 0;

            // If MSB is set then it negative value 
            // Convert to 4 byte int
            if ((bytes[offset] & 0x80) != 0)
            {
                rv = -65536 + (bytes[offset] << 8) + bytes[offset + 1];
            }
            else
            {
                rv = (bytes[offset] << 8) + bytes[offset + 1];
            }
            return rv;
        }


        void extractSettings(string readSettings)
        {
            // Build list of items as comma separated
            string[] items = readSettings.Split(new Char[] { ',' });
            foreach (string item in items)
            {
                // Strip to item and  value
                string[] spItem = item.Split(new Char[] { '=' });
                // Store using switch statment
                switch (spItem[0])
                {
                }
            }

        }


        /// <summary>
        /// Keeps the newest 200 samples per channel: each of rows 0–3 moves one place left and
        /// newData[i, 0] fills column 199. newData needs at least four rows; any failure shows a
        /// message and clears the window.
        /// </summary>
        void insertData(short[,] newData)
        {
            try
            {
                for (int i = 0; i < 4; i++)
                {
                    for (int j = 0; j < 199; j++)
                    {
                        //Push values in 4 spaces to the left
                        testSample[i, j] = testSample[i, j + 1];
                    }
                    testSample[i, 199] = newData[i, 0];
                }
            }
            catch (Exception iEx)
            {
                MessageBox.Show("inserting data - " + iEx);
                // return array back to 0
                testSample = new int[4, 200];
            }
        }
    }
}
