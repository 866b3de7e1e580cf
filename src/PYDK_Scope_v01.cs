/*
 * Drives a serial board that streams fixed-length frames and also takes one-byte commands.
 * processFrame either decodes streamed frames into a 6×1 array passed to newFrameEvent_out, or,
 * once streaming is switched off, stops the board with a 0xFF byte and then writes any pending
 * command. Public methods queue commands through the commandToSend setter, which blocks the caller
 * until processFrame has stopped the stream and sent the byte. isStreaming is the caller's request
 * and wasStreaming is processFrame's acknowledgement of it.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.IO.Ports;
using System.Timers;

namespace Jallatia
{
    public class PYDK_Scope_v01 : Detector
    {
        /// <summary>
        /// Pending command byte, where 0x00 means none; the property setter fills it and
        /// processFrame clears it after writing it to the port.
        /// </summary>
        private byte _commandToSend = 0x00;

        public string testNull()
        {
            return commandRecieved;
        }

        private System.Timers.Timer timer1 =new System.Timers.Timer( 50 );
        /// <summary>
        /// Counts down once per 50 ms tick to a floor of 0; each published frame puts it back to 5,
        /// so it reaches 0 about 250 ms after the last frame.
        /// </summary>
        private int mytick = 5;
        private void timer1_Tick(Object source, System.Timers.ElapsedEventArgs e)
        {
            lock (this)
            {
                if (mytick > 0) mytick--;

            }
        }
        public void sendMeNow()
        {
            commandToSend = 0x01;
            isStreaming = true;
        }
        public void pauseStream()
        {
            // Waits until streaming is both requested and confirmed by processFrame, or gives up
            // if the connection drops; it returns without waiting for the stop to be acknowledged.
            while (!isStreaming || !wasStreaming)
            {
                Thread.Sleep(1);
                if (!isConnected) return;
            }
            isStreaming = false;
        }
        public void resumeStream()
        {
            // When streaming is already off, the setter skips its stop wait and only waits for
            // processFrame to write the byte.
            commandToSend = 0x09;
            isStreaming = true;
        }
        public void resetMe()
        {
            // Each assignment blocks until processFrame has written that byte, so the board gets
            // 0x0D, 0x0C and 0x09 in this order before streaming is requested again.
            commandToSend = 0x0D;
            commandToSend = 0x0C;
            commandToSend = 0x09;
            isStreaming = true;

        }

        public void testReg()
        {
            commandToSend = 0x03;
            commandToSend = 0x09;
            isStreaming = true;
        }

        private int[,] testSample = new int[4, 200];
        /// <summary>
        /// Set by callers to ask for streaming; processFrame reads frames only while it is true.
        /// </summary>
        private bool isStreaming = false;
        /// <summary>
        /// Becomes true once processFrame runs in stream mode, and false after the board answers
        /// the 0xFF stop byte with a line ending in Ok, or after an error.
        /// </summary>
        private bool wasStreaming = true;
        private SerialPort serialPort;
        public string comPort = "";
        public string productString;
        public string commandRecieved = "";

        public void setBaud(int newSpeed)
        {
            // The port is created by initDetector, so before that serialPort is null and this
            // throws.
            serialPort.BaudRate = newSpeed;
        }
        public PYDK_Scope_v01()
        {
            timer1.Elapsed += new ElapsedEventHandler(timer1_Tick);
            timer1.Enabled = false;


        }
        /// <summary>
        /// Frame length in bytes: 16 for the default layout, 18 for the debug layout; commandBuffer
        /// in processFrame is sized for the larger.
        /// </summary>
        int _size = 16;
        protected override void initDetector()
        {
            try
            {
                serialPort = new SerialPort(comPort, 115200, Parity.None, 8, StopBits.One);
                // Bounds each blocking read, including the Ok handshake and the one-byte resync
                // reads in processFrame.
                serialPort.ReadTimeout = 2000;
                serialPort.NewLine = "\n";
                serialPort.ReadBufferSize = 60000;
                serialPort.Open();
                if (serialPort.IsOpen)
                {
                    try
                    {
                        isConnected = true;
                        // Starts in stream mode, so the first processFrame call reads frames
                        // rather than sending a command.
                        isStreaming = true;
                        timer1.Enabled = true;
                        mytick = 5;
                    }
                    catch (TimeoutException)
                    {
                        if (serialPort.IsOpen) serialPort.Close();
                        isConnected = false;
                        comPort = "";
                    }
                }
            }
            catch (System.Exception)
            {
                // Any failure to create or open the port lands here and leaves the detector
                // disconnected.
                if (serialPort != null)
                    if (serialPort.IsOpen) serialPort.Close();
                isConnected = false;
            }
        }
        // returns number of X pixels
        public override int noXPixels()
        {
            return 0;
        }
        // returns number of Y pixels
        public override int noYPixels()
        {
            return 1;
        }
        protected override void closeDetector()
        {
            if (serialPort != null)
            {
                if (serialPort.IsOpen)
                {
                    try
                    {
                        Thread.Sleep(50);
                    }
                    catch (System.Exception)
                    { }
                    serialPort.Close();
                }
            }
            try
            {
                // Stops the tick timer and restores the countdown for the next initDetector.
                timer1.Enabled = false;
                mytick = 5;
            }
            catch (System.Exception)
            {
                mytick = 5;
            }
        }



        public void setStreamingDefault(int mode)
        {
            // Selects 16-byte frames carrying five signed 16-bit values.
            _size = 16;
        }

        public void setStreamingDebug()
        {
            // Selects 18-byte frames carrying six 16-bit words, the first five read as 14-bit
            // signed values.
            _size = 18;
        }

        /// <summary>
        /// The setter stops streaming, waits for processFrame to confirm it has stopped, publishes
        /// the command, then spins on the calling thread until the frame loop has sent it and
        /// reset it to 0.
        /// </summary>
        private byte commandToSend
        {
            get
            {
                return _commandToSend;
            }
            set
            {
                // The waits below end only when processFrame clears wasStreaming or
                // _commandToSend, so calling this from within processFrame would never return.
                if (isStreaming)
                {
                    isStreaming = false;
                    while (wasStreaming)
                        Thread.Sleep(1);
                }
                _commandToSend = value;
                // processFrame zeroes the field after writing the byte, or on any exception, which
                // ends this wait.
                while (_commandToSend != 0x00)
                    Thread.Sleep(1);
            }
        }

        /// <summary>
        /// To process the most recently captured frame
        /// </summary>
        protected override void processFrame()
        {
            byte[] commandBuffer = new byte[18];
            short[,] readVals = new short[6, 1];

            // Counts resync shifts; the loop stops after _size shifts, e.g. 16 for the default
            // layout, even without a match.
            int pixelNum = 1;

            try
            {
                if (isStreaming)
                {
                    try
                    {
                        wasStreaming = true;
                        // Nothing is read until a whole frame is buffered.
                        if (serialPort.BytesToRead >= _size)
                        {

                            serialPort.Read(commandBuffer, 0, _size);

                            //Read until FFFF --- FFFE  OR
                            // FFFF --- FFFF --- FFFE
                            while (!(commandBuffer[0] == 0xFF && commandBuffer[1] == 0xFF
                                    && commandBuffer[_size - 2] == 0xFF && commandBuffer[_size - 1] == 0xFE))
                            {
                                // Slides the window one byte left and reads one new byte into the
                                // last slot, so a misaligned stream is realigned byte by byte.
                                Array.Copy(commandBuffer, 1, commandBuffer, 0, _size - 1);
                                serialPort.Read(commandBuffer, _size - 1, 1);
                                if (++pixelNum > _size)
                                {
                                    break;
                                }
                            }


                            if (_size == 16)
                            {
                                readVals[0, 0] = 0;
                                // Big-endian pairs at offsets 2, 4, 6, 8 and 10 fill
                                // readVals[1..5], while readVals[0] is set to 0.
                                for (Int16 i = 0; i < 5; i++)
                                {
                                    readVals[i + 1, 0] = Convert.ToInt16(convert2sComplement(commandBuffer, 2 + i * 2));
                                }

                            }
                            else
                            {
                                for (Int16 i = 0; i < 6; i++)
                                {
                                    Byte lowByte = commandBuffer[3 + i * 2];
                                    Byte highByte = commandBuffer[2 + i * 2];
                                    readVals[i, 0] = (Int16)(highByte * 256 + lowByte);
                                }
                                for (Int16 i = 0; i < 5; i++)
                                {
                                    // Sign-extends 14 bits: masking and shifting left by 2 puts
                                    // bit 13 in the Int16 sign bit, and dividing by 4 shifts back,
                                    // e.g. 0x3FFF becomes 0xFFFC (-4), then -1, while 0x1FFF
                                    // becomes 0x7FFC, then 8191. The sixth word is left as read.
                                    readVals[i, 0] = (Int16)((Int16)((readVals[i, 0] & 0x3FFF) << 2) / 4);
                                }
                            }
                            if (newFrameEvent_out != null)
                            {
                                // After a sync match this is true; it drops frames whose resync
                                // stopped early without an 0xFE last byte.
                                if (commandBuffer[_size - 1] == 0xFE)
                                {
                                    mytick = 5;
                                    newFrameEvent_out(readVals, DateTime.Now);
                                }
                            }
                        }
                    }
                    catch (TimeoutException) { }
                }
                else
                {
                    #region mode
                    // Stop handshake: flush stale stream bytes, send 0xFF, then read lines until
                    // one ends in Ok.
                    if (wasStreaming)
                    {
                        serialPort.DiscardInBuffer();
                        commandBuffer = new byte[] { 0xFF };
                        serialPort.Write(commandBuffer, 0, 1);
                        string receivedString = serialPort.ReadLine();
                        try
                        {
                            while (receivedString.Length < 2 ||
                                receivedString[receivedString.Length - 1] != 'k' ||
                                receivedString[receivedString.Length - 2] != 'O')
                            {
                                receivedString = serialPort.ReadLine();
                            }
                            // Reached only after Ok arrives; a timeout leaves wasStreaming true,
                            // so the next call repeats the handshake.
                            wasStreaming = false;
                        }
                        catch (TimeoutException) { }

                        serialPort.DiscardInBuffer();
                    }
                    else
                    {

                        // Commands are written only after the stop handshake has finished.
                        if (commandToSend != 0x00)
                        {
                            commandBuffer = new byte[4];
                            commandBuffer[0] = commandToSend;
                            serialPort.Write(commandBuffer, 0, 1);
                            // The board answers no command; sending it releases the caller.
                            _commandToSend = 0x00;
                        }
                    }
                    #endregion
                }
            }
            catch (System.Exception)
            {
                // Any other failure, e.g. a closed port, marks the detector disconnected and
                // clears both stream flags.
                isConnected = false;
                isStreaming = false;
                wasStreaming = false;
                // Releases a caller waiting in the commandToSend setter.
                _commandToSend = 0x00;
            }
        }

        private unsafe float ByteArrayToSingle(byte[] buffer)
        {
            fixed (byte* _buffer = buffer)
            {
                // Reads the first four bytes as a float in the machine's native byte order, so the
                // buffer needs at least four bytes.
                return *(float*)_buffer;
            }
        }

        private int convert2sComplement(byte[] bytes, int offset)
        {
            int retVal = 0;
            // Reads a big-endian 16-bit value at offset and offset+1 as signed: FF FE gives -65536
            // + 65280 + 254 = -2, and 01 02 gives 258.
            if ((bytes[offset] & 0x80) != 0)
            {
                retVal = -65536 + (bytes[offset] << 8) + bytes[offset + 1];
            }
            else
            {
                retVal = (bytes[offset] << 8) + bytes[offset + 1];
            }

            return retVal;
        }
    }

}
