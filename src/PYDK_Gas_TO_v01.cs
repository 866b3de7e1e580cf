/*
 * Drives a gas-sensing data board over a serial port. While streaming, processFrame reads frames
 * of _noChannels signed 16-bit readings plus one count byte and raises newFrameEvent_out; between
 * frames it sends one-byte commands with any payload. Public members first wait until streaming is
 * running, then assign commandToSend, which stops the stream, waits for processFrame's stop
 * handshake and blocks until the reply has been handled. Each then sends 0x09 and sets isStreaming
 * to restart frames. initDetector reads the settings string before streaming, so _noChannels,
 * which sizes each frame, is known.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO.Ports;
using System.Threading;

namespace Jallatia
{
    public class PYDK_Gas_TO_v01 : Detector
    {
        SerialPort serialPort;

        /// <summary>
        /// Channel count taken from the settings string or from noChannels. It fixes the frame
        /// length in processFrame and the X size reported by noXPixels.
        /// </summary>
        int _noChannels;
        int _emitterFrequency;
        /// <summary>
        /// One gain per channel 0–3; command 3 sends the entry at currentChannel.
        /// </summary>
        int[] _gain = new int[4];
        int _dutyCycle;
        int _filterWidth;
        /// <summary>
        /// Replies to commands 0x05–0x08, one line per entry.
        /// </summary>
        string[] _msCH = new string[4];
        string _decRatio = " ";
        /// <summary>
        /// Four rows of four floats, one row per channel. Commands 0x12–0x15 fill rows 0–3 from the
        /// board, and 0x0E–0x11 send them.
        /// </summary>
        float[][] _coefficients = new float[4][];


        /// <summary>
        /// Pending command byte, nonzero until processFrame has sent it and read its reply; the
        /// caller's setter waits for it to go back to 0.
        /// </summary>
        byte _commandToSend = 0;
        public string productString;
        
        long[,] rmsSum = new long[4, 1];

        bool isStreaming = false;
        /// <summary>
        /// Starts true, so once initDetector sets isStreaming the wait loops in the public members
        /// pass as soon as the port is open.
        /// </summary>
        bool wasStreaming = true;
        int rmsCnt;
        /// <summary>
        /// Channel index read by command 3 in processFrame; it must be set before commandToSend =
        /// 3.
        /// </summary>
        int currentChannel;

        public string comPort = "";
        public string commandRecieved = "";

        public PYDK_Gas_TO_v01()
        {
           // Allocated here because processFrame writes into these rows by index for commands
           // 0x12–0x15.
           _coefficients[0] = new float[4];
            _coefficients[1] = new float[4];
            _coefficients[2] = new float[4];
            _coefficients[3] = new float[4];
        }

        public float[][] coffs
        {
            get 
        {
             // Same precondition as the other public members: wait until streaming is requested
             // and processFrame has seen it, giving up with null once disconnected.
             while (!isStreaming || !wasStreaming)
                {
                    System.Threading.Thread.Sleep(1);
                    if (!isConnected) return null;
                }
             // Each assignment blocks until that read is done. For example, 0x13 reads 16 bytes as
             // four floats into row 1, then a trailing line.
             commandToSend = 0x12;
             commandToSend = 0x13;
             commandToSend = 0x14;
             commandToSend = 0x15;
             commandToSend = 0x09;
             isStreaming = true;
                
                // The returned jagged array is the stored one, so later edits by the caller change
                // what commands 0x0E–0x11 would send.
                return _coefficients; }
            set
            {
                while (!isStreaming || !wasStreaming)
                {
                    System.Threading.Thread.Sleep(1);
                    if (!isConnected) return;
                }
                // Stores the caller's array itself. It needs at least four rows of four floats, or
                // processFrame's indexing fails and the catch disconnects.
                _coefficients = value;
                // Commands 14–17 (0x0E–0x11) each send row command − 0x0E as four 4-byte floats
                // from BitConverter.GetBytes, after reading one line and before reading another.
                commandToSend = 14;
                commandToSend = 15;
                commandToSend = 16;
                commandToSend = 17;
                //Lets enable data streaming again
                commandToSend = 0x09;
                isStreaming = true;
            }
        }

        /// <summary>
        /// Test returns error message is not streaming
        /// </summary>
        /// <returns></returns>
        public string testNull()
        {
            // Unlike the other members, this one runs the command handshake by hand rather than
            // through the commandToSend setter.
            while (!isStreaming || !wasStreaming)
            {
                System.Threading.Thread.Sleep(1);
                if (!isConnected)
                    return " ERROR - Not connected";
            }

            // Stop streaming and wait for processFrame's stop handshake, then set _commandToSend
            // directly and wait for it to be cleared. 0x05 puts its reply line in _msCH[0], and
            // 0x09 restarts the stream.
            isStreaming = false;
            while (wasStreaming)
                Thread.Sleep(1);
            _commandToSend = 0x05;
            while (_commandToSend != 0)
                Thread.Sleep(1);
            
            _commandToSend = 0x09;
            while (_commandToSend != 0)
                Thread.Sleep(1);
            
            isStreaming = true;

            return commandRecieved;
        }

        /// <summary>
        /// Number of channels that the IC should simultaniously measure
        /// </summary>
        public int noChannels
        {
            get { return _noChannels; }
            set
            {
                int oldChanVal = _noChannels;
                while (!isStreaming || !wasStreaming)
                {
                    System.Threading.Thread.Sleep(1);
                    if (!isConnected) return;
                }
                // Stored before command 2 so processFrame can send it as one byte; values outside
                // 0–255 make Convert.ToByte throw there, and the catch marks the board
                // disconnected. The next frame length follows the new count: 3 channels gives 3·2
                // + 4 + 1 = 11 bytes.
                _noChannels = value;
                commandToSend = 2;
                //Lets enable data streaming again
                commandToSend = 0x09;
                isStreaming = true;
            }
        }

        public int emmiterFrequency
        {
            get { return _emitterFrequency; }
            set
            {
                while (!isStreaming || !wasStreaming)
                {
                    System.Threading.Thread.Sleep(1);
                    if (!isConnected) return;
                }
                // Sent by command 4 as one byte, so it must fit in 0–255.
                _emitterFrequency = value;
                commandToSend = 4;
                //Lets enable data streaming again
                commandToSend = 0x09;
                isStreaming = true;
            }
        }


        public void setGain(int tmpCh, int tmpGain)
        {
            while (!isStreaming || !wasStreaming)
            {
                System.Threading.Thread.Sleep(1);
                if (!isConnected) return;
            }

            // tmpCh must be 0–3. Command 3 then sends the channel as tmpCh + 1 and the gain as one
            // byte, so channel 2 goes out as 3.
            _gain[tmpCh] = tmpGain;
            currentChannel = tmpCh;
            commandToSend = 3;
            //Lets enable data streaming again
            commandToSend = 0x09;
            isStreaming = true;
        }

        public int[] gain
        {
            get { return _gain; }
            set
            {
                while (!isStreaming || !wasStreaming)
                {
                    System.Threading.Thread.Sleep(1);
                    if (!isConnected) return;
                }

                // Takes the array itself and sends each entry in turn by setting currentChannel to
                // 0–3 before each command 3. The array needs at least four entries.
                _gain = value;
                currentChannel = 0;
                commandToSend = 3;
                currentChannel = 1;
                commandToSend = 3;
                currentChannel = 2;
                commandToSend = 3;
                currentChannel = 3;
                commandToSend = 3;

                
                //Lets enable data streaming again
                commandToSend = 0x09;
                isStreaming = true;
            }
        }

        public int dutyCycle
        {
            get { return _dutyCycle; }
            set
            {
                while (!isStreaming || !wasStreaming)
                {
                    System.Threading.Thread.Sleep(1);
                    if (!isConnected) return;
                }
                // Command 11 (0x0B) sends this as one byte; a value parsed from the settings
                // string has already been mapped to 2 or 4 by extractSettings.
                _dutyCycle = value;
                commandToSend = 11;
                //Lets enable data streaming again
                commandToSend = 0x09;
                isStreaming = true;
            }
        }

        public int filterWidth
        {
            get { return _filterWidth; }
            set
            {
                // Only stores the value; it reaches the board only when command 0x0A runs.
                _filterWidth = value;
            }
        }

        public void getSettings()
        {
            while (!isStreaming || !wasStreaming)
            {
                System.Threading.Thread.Sleep(1);
                if (!isConnected) return;
            }
            // Command 12 (0x0C) reads the settings line and passes it to extractSettings, which
            // can change _noChannels and so the frame length.
            commandToSend = 12;
            //Lets enable data streaming again
            commandToSend = 0x09;
            isStreaming = true;
        }

        public void resetMe()
        {
            while (!isStreaming || !wasStreaming)
            {
                System.Threading.Thread.Sleep(1);
                if (!isConnected) return;
            }
            // Command 13 (0x0D) only reads one reply line.
            commandToSend = 13;
            //Lets enable data streaming again
            commandToSend = 0x09;
            isStreaming = true;

        }

        public string[] getChannels()
        {
            while (!isStreaming || !wasStreaming)
            {
                System.Threading.Thread.Sleep(1);
                if (!isConnected) return null;
            }
            // Each of 0x05–0x08 reads one line into _msCH[command − 5], so the returned array
            // holds channels 0–3 in order.
            commandToSend = 0x05;
            commandToSend = 0x06;
            commandToSend = 0x07;
            commandToSend = 0x08;

            //Lets enable data streaming again
            commandToSend = 0x09;
            isStreaming = true;
            return _msCH;
        }

        public string getDecRatio()
        { 
            while (!isStreaming || !wasStreaming)
            {
                System.Threading.Thread.Sleep(1);
                if (!isConnected) return "";
            }
            // 0xFE reads one line into _decRatio.
            commandToSend = 0xFE;

            //Lets enable data streaming again
            commandToSend = 0x09;
            isStreaming = true;
            return _decRatio;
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
                        // Writes 0xFF, flushes and waits 50 ms before closing. Errors in that
                        // write are swallowed so Close still runs.
                        serialPort.Write(txBuffer, 0, 1);
                        serialPort.BaseStream.Flush();
                        Thread.Sleep(50);
                    }
                    catch (Exception ex)
                    { }
                    serialPort.Close();
                }
            }
        }

        protected override void initDetector()
        {
            try
            {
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

                        // Startup sequence, one byte and one reply line each: 0xFF (reply stored
                        // then overwritten), 0x01 product string, 0x0C settings, 0x09 streaming.
                        // The settings must come before streaming because they set _noChannels.
                        byte[] txBuffer = { 0xFF, 0x01, 0x0C, 0x09 };

                        // Read the data board ID (0xFF Response Ok )
                        serialPort.DiscardInBuffer();
                        serialPort.Write(txBuffer, 0, 1);
                        productString = serialPort.ReadLine();

                        // Read the data board ID (0x01 Response Product string)
                        serialPort.Write(txBuffer, 1, 1);
                        productString = serialPort.ReadLine();

                        // Read the settings (0x0C Response settings string)
                        serialPort.Write(txBuffer, 2, 1);
                        extractSettings(serialPort.ReadLine());

                        // Enable Normal Streaming mode (0x09)
                        serialPort.Write(txBuffer, 3, 1);
                        string my = serialPort.ReadLine();

                        // Streaming is marked on once 0x09 has been answered; wasStreaming still
                        // holds its initial true.
                        isStreaming = true;
                    }
                    catch (TimeoutException)
                    {
                        // A silent board: close the port, show a message and clear comPort.
                        if (serialPort.IsOpen)
                            serialPort.Close();
                        isConnected = false;
                        MessageBox.Show("Data board not found on port " + comPort, "Error");
                        comPort = "";
                    }
                }
            }
            catch (Exception ex)
            {
                // Other failures, including a settings value that Convert.ToInt32 cannot parse,
                // leave the detector disconnected without a message.
                if (serialPort != null)
                    if (serialPort.IsOpen)
                        serialPort.Close();
                isConnected = false;
            }
        }
        protected override void processFrame()
        {
            // Data Frame
            byte[] rxBuffer = new byte[_noChannels * 2 + 4 + 1];
            // One row per channel plus a last row for the count byte.
            short[,] out1 = new short[_noChannels + 1,1];
            int tries = 1;

            try
            {
                if (isStreaming)
                {
                    // Tells the commandToSend setter that a stop handshake is needed before any
                    // command.
                    wasStreaming = true;
                    // Wait for frame available
                    if (serialPort.BytesToRead >= rxBuffer.Length)
                    {
                        // Reads only once a full frame is buffered, so the call returns at once
                        // when fewer bytes are waiting.
                        serialPort.Read(rxBuffer, 0, rxBuffer.Length);
                        // Resync loop as for the infrared board: a good frame, a read error or a
                        // frame's length of bytes ends it.
                        while ((rxBuffer[0] != 0xFF) || (rxBuffer[1] != 0xFF) || (rxBuffer[rxBuffer.Length - 2] != 0xFF) || (rxBuffer[rxBuffer.Length - 1] != 0xFE))
                        {
                            // Push to the left
                            Array.Copy(rxBuffer, 1, rxBuffer, 0, rxBuffer.Length - 1);
                            serialPort.Read(rxBuffer, rxBuffer.Length - 1, 1);
                            if (++tries > rxBuffer.Length)
                            {
                                // Failed to get sync
                                break;
                            }

                        }
                        for (int i = 0; i < _noChannels; i++)
                        {
                            // Each reading is big-endian two's complement; for example, 0xFF 0xFE
                            // at bytes 2–3 gives −2.
                            out1[i, 0] = Convert.ToInt16(convert2sComplement(rxBuffer, 2 + i * 2));
                        }
                        // The count byte sits just before the trailer and is delivered as the last
                        // row, 0–255.
                        rmsCnt = Convert.ToInt32(rxBuffer[rxBuffer.Length - 3]);
                        out1[_noChannels,0] = (short)rmsCnt;

                        if (newFrameEvent_out != null)
                            newFrameEvent_out(out1, System.DateTime.Now);
                    }
                    
                }
                else
                {
                    // Stop handshake: drop buffered input, send 0xFF and read lines until one ends
                    // in lowercase "ok". A timeout on the first read reaches the outer catch and
                    // disconnects; one inside the loop leaves wasStreaming true for another try on
                    // the next call.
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
                            while ((my.Length < 2) || (my[my.Length - 1] != 'k') || (my[my.Length - 2] != 'o'))
                            {
                                my = serialPort.ReadLine();
                            }
                            // Ends the setter's first wait, so it may now store its command.
                            wasStreaming = false;
                        }
                        catch (TimeoutException ee)
                        { }
                    }
                    else
                    {
                        // At most one command per call. Each case reads its replies and zeroes
                        // _commandToSend to release the waiting setter.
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
                                    // ok  - should clear the system
                                    str = serialPort.ReadLine();
                                    _commandToSend = 0;
                                    break;
                                // Write-style commands follow one pattern: read a prompt line,
                                // write one byte, read a closing line. Convert.ToByte throws for
                                // values over 255 or negative, which the outer catch turns into a
                                // disconnect.
                                case 0x02:
                                    // ok  - should reply Ok
                                    str = serialPort.ReadLine();
                                    // set new value
                                    txBuffer[0] = Convert.ToByte(_noChannels);
                                    serialPort.Write(txBuffer, 0, 1);
                                    // ok  - should clear the system
                                    str = serialPort.ReadLine();
                                    _commandToSend = 0;
                                    break;
                                // Prompt line, channel number as currentChannel + 1, another line,
                                // then the gain byte and a closing line.
                                case 0x03:
                                     // ok  - should clear the system
                                    str = serialPort.ReadLine();
                                    // Write channel
                                    txBuffer[0] = Convert.ToByte(currentChannel+1);
                                    serialPort.Write(txBuffer, 0, 1);

                                    // ok  - should clear the system
                                    str = serialPort.ReadLine();
                                    // Write gain
                                    txBuffer[0] = Convert.ToByte(_gain[currentChannel]);
                                    serialPort.Write(txBuffer, 0, 1);

                                    // ok  - should clear the system
                                    str = serialPort.ReadLine();
                                    _commandToSend = 0;
                                    break;
                                case 0x04:
                                    // ok  - should clear the system
                                    str = serialPort.ReadLine();
                                    // set new value
                                    txBuffer[0] = Convert.ToByte(_emitterFrequency);
                                    serialPort.Write(txBuffer, 0, 1);
                                    // ok  - should clear the system
                                    str = serialPort.ReadLine();
                                    _commandToSend = 0;
                                    break;
                                case 0x05:
                                case 0x06:
                                case 0x07:
                                case 0x08:
                                    // 0x05–0x08 map to _msCH[0]–[3], so 0x07 fills _msCH[2].
                                    _msCH[commandToSend - 0x05] = serialPort.ReadLine();
                                    _commandToSend = 0;
                                    break;
                                // No reply is read for 0x09; the next bytes are frames.
                                case 0x09:
                                    _commandToSend = 0;
                                    break;
                                case 0x0A:
                                    // ok  - should reply Ok
                                    str = serialPort.ReadLine();
                                    // set new value
                                    txBuffer[0] = Convert.ToByte(_filterWidth);
                                    serialPort.Write(txBuffer, 0, 1);
                                    // ok  - should clear the system
                                    str = serialPort.ReadLine();
                                    _commandToSend = 0;
                                    break;
                                case 0x0B:
                                    // ok  - should reply Ok
                                    str = serialPort.ReadLine();
                                    // set new value
                                    txBuffer[0] = Convert.ToByte(_dutyCycle);
                                    serialPort.Write(txBuffer, 0, 1);
                                    // ok  - should clear the system
                                    str = serialPort.ReadLine();
                                    _commandToSend = 0;
                                    break;
                                // Parses the reply at once, so _noChannels and the frame size can
                                // change from the next processFrame call.
                                case 0x0C:
                                    // ok  - receive the settings string
                                    str = serialPort.ReadLine();
                                    extractSettings(str);
                                    _commandToSend = 0;
                                    break;

                                case 0x0D:
                                    str = serialPort.ReadLine();
                                    _commandToSend = 0;
                                    break;
                                case 0x0E:
                                case 0x0F:
                                case 0x10:
                                // Rows are chosen by command − 0x0E, so 0x10 sends row 2. Each
                                // float goes out as four bytes in the machine's byte order.
                                case 0x11:
                                    // ok  - should clear the system
                                    str = serialPort.ReadLine();
                                    // set new value
                                    // coeffs1
                                    px = System.BitConverter.GetBytes(_coefficients[commandToSend - 0x0E][0]);
                                    serialPort.Write(px, 0, 4);
                                    // Coeff 2
                                    px = System.BitConverter.GetBytes(_coefficients[commandToSend - 0x0E][1]);
                                    serialPort.Write(px, 0, 4);
                                    // coeff 3
                                    px = System.BitConverter.GetBytes(_coefficients[commandToSend - 0x0E][2]);
                                    serialPort.Write(px, 0, 4);
                                    // coeff 4
                                    px = System.BitConverter.GetBytes(_coefficients[commandToSend - 0x0E][3]);
                                    serialPort.Write(px, 0, 4);
                                    // ok  - should clear the system
                                    str = serialPort.ReadLine();
                                    _commandToSend = 0;
                                    break;
                                case 0x12:
                                case 0x13:
                                case 0x14:
                                // Sixteen single bytes are read as four floats into row command −
                                // 0x12, then a trailing line; ReadByte obeys the same read
                                // timeout.
                                case 0x15:
                                    // channel cooeffs
                                    // coeffs1
                                    px[0] = (byte)serialPort.ReadByte();
                                    px[1] = (byte)serialPort.ReadByte();
                                    px[2] = (byte)serialPort.ReadByte();
                                    px[3] = (byte)serialPort.ReadByte();
                                    _coefficients[commandToSend - 0x12][0] = ByteArrayToSingle(px);
                                    // Coeff 2
                                    px[0] = (byte)serialPort.ReadByte();
                                    px[1] = (byte)serialPort.ReadByte();
                                    px[2] = (byte)serialPort.ReadByte();
                                    px[3] = (byte)serialPort.ReadByte();
                                    _coefficients[commandToSend - 0x12][1] = ByteArrayToSingle(px);
                                    // coeff 3
                                    px[0] = (byte)serialPort.ReadByte();
                                    px[1] = (byte)serialPort.ReadByte();
                                    px[2] = (byte)serialPort.ReadByte();
                                    px[3] = (byte)serialPort.ReadByte();
                                    _coefficients[commandToSend - 0x12][2] = ByteArrayToSingle(px);
                                    // coeff 4
                                    px[0] = (byte)serialPort.ReadByte();
                                    px[1] = (byte)serialPort.ReadByte();
                                    px[2] = (byte)serialPort.ReadByte();
                                    px[3] = (byte)serialPort.ReadByte();
                                    _coefficients[commandToSend - 0x12][3] = ByteArrayToSingle(px);
                                    serialPort.ReadLine();
                                    _commandToSend = 0;
                                    break;
                                // The line is kept in _decRatio for getDecRatio.
                                case 0xFE:
                                    str = serialPort.ReadLine();
                                    _decRatio = str;
                                    _commandToSend = 0;
                                    break;
                                case 0xFF:
                                    // ok  - should clear the system
                                    str = serialPort.ReadLine();
                                    _commandToSend = 0;
                                    break;
                                default:
                                    // Unknown commands throw, and the catch below handles them
                                    // like a lost connection.
                                    throw new Exception("Error unexpected command : " + commandToSend);
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                isConnected = false;
                isStreaming = false;
                wasStreaming = false;
                // Releases a caller waiting in the commandToSend setter.
                _commandToSend = 0;
            }

        }

        /// <summary>
        /// Reads the first four bytes as a float in machine byte order, the same order
        /// BitConverter.GetBytes uses when sending.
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
            // Pixel width is the channel count, with one row.
            return _noChannels;
        }

        public override int noYPixels()
        {
            return 1;
        }



        /// <summary>
        /// The setter blocks the calling thread. It always clears isStreaming, waits for
        /// processFrame to finish the stop handshake, stores the byte and waits until processFrame
        /// or its error path sets it back to 0.
        /// </summary>
        byte commandToSend
        {
            get
            {
                return _commandToSend;
            }
            set
            {
                //Stop streaming frames from the detector
                isStreaming = false;

                //wait for this to complete
                while (wasStreaming)
                    Thread.Sleep(1);

                //Write the command so that the next time we have a chance to read and write
                // we are guaranteed not to be stepping on what the detector is sending us
                _commandToSend = value;

                while (_commandToSend != 0)
                    Thread.Sleep(1);

            }
        }

        /// <summary>
        /// Big-endian 16-bit two's complement from offset and offset+1. With the top bit set it
        /// subtracts 65536, so 0x80 0x00 gives −32768; otherwise 0x7F 0xFF gives 32767.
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


        /// <summary>
        /// Parses comma-separated key=value pairs, matching keys with their exact spaces. For
        /// example, "No channels =4, Gain 1 =3" sets _noChannels to 4 and _gain[0] to 3. Unknown
        /// keys are skipped, and Convert.ToInt32 throws on values it cannot parse.
        /// </summary>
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
                    case "No channels ":
                        _noChannels = Convert.ToInt32(spItem[1]);
                        break;
                    case " Gain 1 ":
                        _gain[0] = Convert.ToInt32(spItem[1]);
                        break;
                    case " Gain 2 ":
                        _gain[1] = Convert.ToInt32(spItem[1]);
                        break;
                    case " Gain 3 ":
                        _gain[2] = Convert.ToInt32(spItem[1]);
                        break;
                    case " Gain 4 ":
                        _gain[3] = Convert.ToInt32(spItem[1]);
                        break;
                    case " Emitter Frequency ":
                        _emitterFrequency = Convert.ToInt32(spItem[1]);
                        break;
                    case " Duty Cycle ":
                        // A duty cycle of 50 is stored as code 2 and any other value as code 4;
                        // that code is what command 0x0B sends.
                        if (Convert.ToInt32(spItem[1]) == 50)
                            _dutyCycle = 2;
                        else
                            _dutyCycle = 4;
                        break;

                    case " Filter Width ":
                        _filterWidth = Convert.ToInt32(spItem[1]);
                        break;
                }
            }

        }

    }

}
