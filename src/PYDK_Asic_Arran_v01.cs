/*
 * Drives a serial-attached detector board with up to seven channels and, in its per-device arrays,
 * up to four Arran devices: it opens the port, streams 32-byte frames, decodes them into channel
 * values, and reads or writes device registers. Public calls queue a one-byte command through
 * commandToSend and block until processFrame, which must run on another thread for that wait to
 * end, pauses streaming, performs the exchange and clears the command; SendCommand then queues
 * command 9 to resume streaming. Every exchange sends the command byte, any payload, and a
 * block-check byte. Each reply ends with 111, 107, 10 and a check byte, verified by GotOKString.
 * Register values live in shadow arrays whose bit fields UploadSettings unpacks into per-channel
 * and per-device settings and DownloadSettings packs back.
 */
using System;
using System.Linq;
using System.IO.Ports;
using System.Windows.Forms;
using System.Threading;
using System.Timers;

namespace Jallatia
{
    /// <summary>
    /// Callers and processFrame share fields without locks: callers set SelectedDevice,
    /// ChannelParameter or GenericCmdData before queueing a command, and processFrame reads them
    /// while handling it. These must therefore be set before SendCommand, and result fields read
    /// only after it returns.
    /// </summary>
    public class PYDK_Asic_Arran_v01 : Detector
    {
        /// <summary>
        /// Low-power bit, read from bit 7 of the first device's AFE byte and written into every
        /// device's AFE byte by DownloadSettings.
        /// </summary>
        private bool LowPowerMode;
        /// <summary>
        /// Board table filled by AddBoards: entry k of BoardTypeArray, ArransArray and
        /// ChannelsArray, together with row k of ConfigSettingsArray, describes one accepted board;
        /// only SetBoardArraySize allocates them.
        /// </summary>
        private byte[] BoardTypeArray;
        private byte[] ArransArray;
        private int[] ChannelsArray;
        private byte[,] ConfigSettingsArray;
        /// <summary>
        /// Result slot for commands whose handler reports through a field, since SendCommand
        /// returns nothing; setters clear it before queueing so a command that never succeeds
        /// leaves false.
        /// </summary>
        private bool GenericPassFail;
        /// <summary>
        /// XOR of 0xFF, the command byte and every payload byte sent, transmitted last by
        /// SendBlockCheck; for command 26 alone it is 26 ^ 0xFF = 0xE5.
        /// </summary>
        private byte BlockCheck;
        /// <summary>
        /// Running XOR of 0xFF and every byte received in a reply, including the trailing check
        /// byte, so a consistent reply leaves it at 0.
        /// </summary>
        public byte ResponseBC;

        /// <summary>
        /// Device count reported by command 29; it bounds every device loop, and the per-device
        /// arrays hold four entries.
        /// </summary>
        private byte NumArrans;
        private byte BoardType;

        /// <summary>
        /// Set from bit 5 of the test result byte in Configure; when true UploadSettings skips
        /// reading the WUP registers.
        /// </summary>
        public bool RestrictedPerformance;
        public bool UseDarkPixels;
        /// <summary>
        /// Device index used by AFE, WUP and ENG commands; 42 selects all devices at once.
        /// </summary>
        public byte SelectedDevice;

        /// <summary>
        /// Number of channels in use, at most seven; set by Configure and bounding the CCP loops.
        /// </summary>
        public int noChannels;

        public string productString;

        private bool _noIncomingData;
        /// <summary>
        /// Becomes true when the disconnect timer sees a 1.5-second cycle with no frames, and false
        /// again as soon as 32 bytes are waiting.
        /// </summary>
        public bool noIncomingData {
            get {
                return _noIncomingData;
            }
        }

        /// <summary>
        /// Reading queues command 21 and returns the refreshed array. Setting stores the given
        /// array itself, sends its seven bytes with command 22 and mirrors it into the static
        /// definition. Each byte maps a channel to a device input: 0 marks an unused channel, and
        /// (value - 1) / 5 is the device index.
        /// </summary>
        public byte[] Config {
            get {
                SendCommand(21);
                return _Config;
            }
            set {
                _Config = value;
                SendCommand(22);
                PYDK_Asic_Arran_v01_StaticPropertiesDefinition.Config = _Config;
            }
        }
        /// <summary>
        /// Per-channel settings unpacked from the CCP bytes (seven channels) and per-device
        /// settings unpacked from the AFE bytes (four devices).
        /// </summary>
        private bool[] ChannelActive = new bool[7];
        private byte[] GainCodes = new byte[7];
        private byte[] HighPassCutoff = new byte[7];
        private byte[] Transconductant = new byte[7];
        private bool[] Channel0IsTemp = new bool[4];
        private byte[] LowPassCutoff = new byte[4];
        private bool[] HighPassFilterEnabled = new bool[4];

        /// <summary>
        /// Capacity of the board table; 0 means no table, and Configure then falls back to a
        /// five-channel default.
        /// </summary>
        public int NumberOfValidBoards = 0;
        private int BoardsLoaded = 0;

        /// <summary>
        /// Gain for each three-bit gain code: code 0 is 64 and code 6 is 1; a code of 7 read from
        /// the device is treated as 6.
        /// </summary>
        private short[] GainValues = new short[] { 64, 32, 16, 8, 4, 2, 1 };

        public SerialPort serialPort = null;

        private byte _commandToSend = 0;

        /// <summary>
        /// Queues a command for processFrame and blocks until it is done. Any command but 9 issued
        /// while streaming first clears isStreaming, raises StopStreamingRqst and waits for
        /// processFrame to stop the stream. The value is then queued only if it is 9 with streaming
        /// off, or any value other than 9 and 119. So 119 only ends streaming and never reaches the
        /// switch here, and 9 while streaming does nothing. Both waits spin until processFrame
        /// clears the flag.
        /// </summary>
        private byte commandToSend {
            get {
                return _commandToSend;
            }
            set {
                if (isStreaming & value != 9) {
                    isStreaming = false;
                    StopStreamingRqst = true;
                    while (StopStreamingRqst)
                        Thread.Sleep(1);
                }
                if ((!isStreaming & 9 == value) || (value != 9 & value != 119)) {
                    _commandToSend = value;
                    while (_commandToSend != 0)
                        Thread.Sleep(1);
                }
            }
        }
        /// <summary>
        /// isStreaming selects processFrame's branch. StopStreamingRqst is raised on every
        /// streaming pass, so once isStreaming drops, the next pass sends the stop command. It is
        /// cleared when that stop is acknowledged or abandoned, which releases the commandToSend
        /// setter.
        /// </summary>
        private bool isStreaming = false;
        private bool StopStreamingRqst = true;
        /// <summary>
        /// Attempts left for the exchange in progress, counting down from 20.
        /// </summary>
        private byte Retries = 0;
        /// <summary>
        /// Payload for generic commands 23, 24, 28 and 31, and the byte returned by command 25.
        /// </summary>
        private byte[] GenericCmdData = new byte[2];
        /// <summary>
        /// When false, a failure after all retries sets CommsFailure instead of showing a message
        /// box.
        /// </summary>
        public bool ShowCommsFailures = true;
        public bool CommsFailure = false;

        /// <summary>
        /// Shadow copies of device registers: getters refresh them with a read command and setters
        /// push them with a write command, and handlers copy received bytes in only after the
        /// reply's check passes.
        /// </summary>
        private byte[] _Config = new byte[7];
        /// <summary>
        /// Bytes 1 to 4 take bytes 4 to 7 of a status frame (marker 253), and byte 0 is set to 1 to
        /// flag that one arrived.
        /// </summary>
        private byte[] _status = new byte[24];


        /// <summary>
        /// Bit 7 of each channel's first data byte in the latest frame.
        /// </summary>
        public bool[] FastResetActive = new bool[7];

        /// <summary>
        /// CCP holds one byte per channel: bit 0 active, bits 1-3 gain code, bits 4-5 high-pass
        /// cutoff, bits 6-7 transconductance. AFE byte 0 is the sampling period minus one, and byte
        /// d+1 belongs to device d. WUP holds six bytes per device and VER one byte per device.
        /// </summary>
        public byte[] _reg_CCP = new byte[7];
        public byte[] _reg_AFE = new byte[5];
        private byte[] _reg_WUP = new byte[24];
        private byte[] _reg_ENG = new byte[4];
        private byte[] _reg_VER = new byte[4];

        /// <summary>
        /// Reads and writes use ChannelParameter, one channel or 42 for all, to choose which bytes
        /// are exchanged.
        /// </summary>
        public byte[] reg_CCP
        {
            get {
                  SendCommand(3);
                  return _reg_CCP;
            }
            set {
                _reg_CCP = value;
                SendCommand(4);
                PYDK_Asic_Arran_v01_StaticPropertiesDefinition.CCP = _reg_CCP;
            }
        }
        /// <summary>
        /// Uses SelectedDevice, one device or 42 for all; both read and write also exchange byte 0,
        /// the sampling period, in a second step.
        /// </summary>
        public byte[] reg_AFE
        {
            get
            {
                SendCommand(5);
                return _reg_AFE;
            }
            set
            {
                _reg_AFE = value;
                SendCommand(6);
                PYDK_Asic_Arran_v01_StaticPropertiesDefinition.AFE = _reg_AFE;
            }
        }
        /// <summary>
        /// Uses SelectedDevice; a read moves six bytes per device, while a write sends only the
        /// six-byte block at 6 * SelectedDevice.
        /// </summary>
        public byte[] reg_WUP
        {
            get
            {
                SendCommand(7);
                return _reg_WUP;
            }
            set
            {
                _reg_WUP = value;
                SendCommand(8);
                PYDK_Asic_Arran_v01_StaticPropertiesDefinition.WUP = _reg_WUP;
            }
        }
        /// <summary>
        /// One byte per device, addressed by SelectedDevice; an index at or above NumArrans reads
        /// as 0, and a write to it sends nothing.
        /// </summary>
        public byte reg_ENG
        {
            get {
                if (SelectedDevice < NumArrans) {
                    SendCommand(10);
                    return _reg_ENG[SelectedDevice];
                } else {
                    return 0;
                }
            }
            set {
                if (SelectedDevice < NumArrans) {
                    _reg_ENG[SelectedDevice] = value;
                    SendCommand(11);
                }
            }
        }


        /// <summary>
        /// Filled by command 27 from two bytes, low byte first.
        /// </summary>
        public ushort UnitID = 0;

        /// <summary>
        /// Divisor applied to raw frame values, from 1 to 256; stored on the device as
        /// SamplingPeriod - 1 in AFE byte 0.
        /// </summary>
        public short SamplingPeriod = 1;
        /// <summary>
        /// Channel addressed by CCP commands; 42 means all channels.
        /// </summary>
        public byte ChannelParameter = 42;

        /// <summary>
        /// Latest per-channel value: the raw 24-bit value divided by SamplingPeriod, minus 16384.
        /// </summary>
        public long[] ChannelData = new long[7];

        /// <summary>
        /// Set when a channel's fast-reset flag goes from false to true between two frames; nothing
        /// here clears it.
        /// </summary>
        public bool[] NewSaturationEvent = new bool[7];

        public string comPort = "";

        /// <summary>
        /// Cleared when a frame is delivered to a newFrameEvent_out subscriber.
        /// </summary>
        private bool _DetectorSleeping = false;
        public bool detectorSleeping {
            get {
                return _DetectorSleeping;
            }
            set {
                _DetectorSleeping = value;
            }
        }

        private bool InitialisedTimer = false;
        /// <summary>
        /// Fires every 250 ms once the first frame arrives; six ticks make up the 1.5-second
        /// disconnect check.
        /// </summary>
        private System.Timers.Timer timeoutTimer = new System.Timers.Timer(250);

        /// <summary>
        /// Frames counted by processFrame and ticks counted by the timer; both are reset at each
        /// 1.5-second check.
        /// </summary>
        private uint countSamplesForUSBDisconnect = 0;
        private uint USBDisconnectTimerCounter = 0;

        public byte[] AsicStatus
        {
            get
            {
                return _status;
            }
            set
            {
                _status = value;
            }
        }
            
        private bool Diag = false;
        public bool GetLowPowerMode()
        {
            return(LowPowerMode);
        }
        /// <summary>
        /// Changing the mode pushes all CCP and AFE settings through DownloadSettings, keeping
        /// channel active states because UpdateActiveState is false; setting the current value
        /// again sends nothing.
        /// </summary>
        public void SetLowPowerMode(bool State)
        {
            if (LowPowerMode != State)
            {
                LowPowerMode = State;
                DownloadSettings(false, false); 
            }
        }

        public PYDK_Asic_Arran_v01() : base() {
        }

        /// <summary>
        /// Disposes the port, swallowing an I/O error from a port that has already gone away.
        /// </summary>
        public void Terminate()
        {
            try
            {
                serialPort.Dispose();
            }
            catch (System.IO.IOException)
            {

            }
        }

        /// <summary>
        /// The streaming state is captured first because the setter clears isStreaming when it
        /// pauses the stream. If streaming was on, command 9 is then queued to restart it and
        /// isStreaming is set again.
        /// </summary>
        public void SendCommand(Byte Command)
        {
            bool TempStreamingState = isStreaming;
            commandToSend = Command;
            if(TempStreamingState) {
                commandToSend = 9;
                isStreaming = true;
            }
            
        }
        
        /// <summary>
        /// Opens the port at 921600 baud, 8 data bits, no parity and one stop bit, then makes up to
        /// three handshake attempts. sendCmd holds three commands: 119 with its check byte 136 (119
        /// ^ 0xFF) stops any stream; 1 reads the firmware string and sends its own check byte; 9
        /// with 246 (9 ^ 0xFF) starts streaming.
        /// </summary>
        protected override void initDetector()
        {
            Byte InitRetries = 3;
            try {
                if (serialPort != null) Terminate();

                serialPort = new SerialPort(comPort, 921600, Parity.None, 8, StopBits.One);
                serialPort.ReadTimeout = 400;
                serialPort.WriteTimeout = 200;
                serialPort.NewLine = "\n";
                serialPort.ReadBufferSize = 4096;
                serialPort.Open();
                
                if (serialPort.IsOpen) {
                    while (InitRetries > 0) {
                        try {
                            // isConnected is set before the handshake and cleared again if every
                            // attempt fails.
                            isConnected = true;
                            byte[] sendCmd = new byte[5] { 119, 136, 1, 9, 246 };

                            //Command 1: where are you?
                            serialPort.DiscardInBuffer();
                            serialPort.DiscardOutBuffer();
                            // For this stop command the check byte of the reply is not verified;
                            // any acknowledgement GotOKString accepts will do.
                            serialPort.Write(sendCmd, 0, 2);//command 1's deal with only 2 bytes
                            if (GotOKString(false)) {
                                //Command 2: read the firmware version
                                serialPort.Write(sendCmd, 2, 1);
                                // The check state must be seeded here because this exchange
                                // bypasses processFrame: 1 ^ 0xFF = 0xFE goes out after the
                                // command, and the reply XOR starts from 0xFF.
                                BlockCheck = (byte)(1 ^ 0xFF);
                                ResponseBC = 0xFF;
                                if (com_fw_read()) { 
                                    serialPort.DiscardInBuffer();
                                    // Leftover bytes are discarded before starting the stream so
                                    // GotOKString reads only the reply to command 9.
                                    serialPort.Write(sendCmd, 3, 2);
                                    if(GotOKString(false))
                                    {
                                        // Success hands control to processFrame's streaming
                                        // branch.
                                        isStreaming = true;
                                        break;
                                    }
                                } 
                            }
                            // A failed handshake without an exception closes the port quietly
                            // after the third attempt and clears comPort; only the exception path
                            // below shows a message.
                            if ((--InitRetries) == 0) {
                                if (serialPort.IsOpen) serialPort.Close();
                                isConnected = false;
                                comPort = "";
                                break;
                            }
                        }
                        catch (Exception) {
                            // Exceptions such as read timeouts also use up an attempt; on the last
                            // one the port is closed and released, and a message names the port.
                            if ((--InitRetries) == 0) {
                                if (serialPort.IsOpen) {
                                    serialPort.Close();
                                    serialPort = null;
                                }
                                isConnected = false;
                                MessageBox.Show(Branding.Instance.ShortName() + " hardware not found on port " + comPort, "Error");
                                comPort = "";
                            }
                        }
                    }
                }
            }
            catch (Exception ex2)
            {
                // Failures while creating, configuring or opening the port land here.
                MessageBox.Show("initDetector() threw exception");
                MessageBox.Show(ex2.ToString());
                if (serialPort != null && serialPort.IsOpen) serialPort.Close();
                isConnected = false;
            }
        }
        /// <summary>
        /// Sends 119 and its check byte 136 to stop the stream and waits 50 ms for it to go out,
        /// then closes the port; write errors are ignored so the port is still closed.
        /// </summary>
        protected override void closeDetector() {
            if (serialPort != null) {
                if (serialPort.IsOpen) {
                    try {
                        //we close the connection on the board
                        byte[] sendCommand = new byte[] { 119, 136 };
                        serialPort.Write(sendCommand, 0, 2);
                        serialPort.BaseStream.Flush();
                        System.Threading.Thread.Sleep(50);
                    } catch(Exception) // any exception, don't do anything
                    { 
                        
                    }
                    serialPort.Close();
                }
            }
        }
        /// <summary>
        /// Performs one unit of serial work per call. In streaming mode it decodes at most one
        /// 32-byte frame, and only when at least 32 bytes are waiting. Otherwise it stops the
        /// stream if asked, then carries out the queued command with up to 20 attempts. Serial
        /// traffic outside initDetector and closeDetector goes through here, which is what lets the
        /// blocking commandToSend setter work.
        /// </summary>
        protected override void processFrame() {
            byte[] bulkData;
            byte commandToPerform = 0;
            bool read_OK;
            int i;
            

            // Rows 0-6 hold raw channel values, row 7 the 16-bit value from bytes 25-26, and row 8
            // byte 27.
            uint[,] frameData = new uint[9, 1];

            if (isStreaming)
            {
                // Counts the bytes shifted while searching for a frame boundary.
                int overweight = 1;
                try
                {
                    // Re-armed on every streaming pass so that once the setter drops isStreaming,
                    // the other branch sends the stop command.
                    StopStreamingRqst = true;
                    Retries = 0;
                    // With fewer than 32 bytes waiting, the call returns at once without blocking
                    // on a read.
                    if (serialPort.BytesToRead >= 32) { //we have stuff to decode
                        // The disconnect timer starts only with the first frame, so missing data
                        // is never reported before any has arrived.
                        if (!InitialisedTimer) {
                            initialiseTimer();
                            InitialisedTimer = true;
                        }

                        _noIncomingData = false;

                        //count the samples received, checked by the disconnect timer
                        countSamplesForUSBDisconnect++;

                        bulkData = new byte[32];

                        // Reads wait up to ReadTimeout (400 ms); a TimeoutException is caught
                        // below.
                        serialPort.Read(bulkData, 0, bulkData.Length);

                        // Scans forward one byte at a time until the 32-byte window starts with
                        // four 255s, has three 255s at 28-30 and a 254 or 253 marker at 31, or
                        // gives up after a window's length of bytes, so that queued commands get
                        // their turn.
                        while (!frameCheck(bulkData))
                        {
                            Array.Copy(bulkData, 1, bulkData, 0, bulkData.Length - 1);
                            serialPort.Read(bulkData, bulkData.Length - 1, 1);
                            if (++overweight > bulkData.Length)
                            {
                                break;
                            }
                        }

                        // Marker 254 carries data and 253 carries status; a window that never
                        // passed frameCheck usually matches neither and is dropped.
                        if (bulkData[31] == 254) { //good data!
                            // A copy of the previous flags is kept so a saturation event is raised
                            // only on a false-to-true change.
                            bool[] TempFFState = (bool[])FastResetActive.Clone();
                            i = 0;
                            FastResetActive[i] = false;
                            for (; i < 7; i++) {
                                //decode
                                frameData[i, 0] = ((uint)bulkData[4 + (3 * i)] << 16) + ((uint)bulkData[5 + (3 * i)] << 8) + bulkData[6 + (3 * i)];
                                ChannelData[i] = (long)frameData[i, 0] / SamplingPeriod - 16384L;
                                FastResetActive[i] = 128 == (bulkData[4 + (3 * i)] & 128);
                                if (FastResetActive[i] && !(TempFFState[i])) NewSaturationEvent[i] = true; 
                            }

                            // Bytes 25 and 26 form a big-endian 16-bit value; 0x01, 0x2C gives
                            // 300.
                            frameData[7, 0] = Convert.ToUInt32((bulkData[25]*256)+bulkData[26]);
                            frameData[8, 0] = bulkData[27];
                            // The frame is handed to subscribers with the local receive time;
                            // without a subscriber it is decoded but not delivered.
                            if(newFrameEvent_out != null) {
                                newFrameEvent_out(frameData, DateTime.Now);
                                if (detectorSleeping) {
                                    detectorSleeping = false;//if we were sleeping, now we're not. Controller will know.
                                }
                            }
                        }else if (bulkData[31] == 253) { //not even a frame
                            // A status frame updates the AsicStatus bytes instead of the channel
                            // data.
                            for (i = 1; i < 5; i++) _status[i] = bulkData[i + 3];
                            _status[0] = 1;
                        }
                    }
                }
                catch(TimeoutException)
                {
                    // A timeout while reading is reported, and the next call tries again.
                    MessageBox.Show("Timeout streaming");
                }
            }
            else
            {
                // Runs once isStreaming has been cleared; no queued command is sent until the stop
                // is acknowledged or abandoned.
                if (StopStreamingRqst) {
                    Retries = 20;
                    GenericPassFail = false;
                    // This tries up to 20 times to get an acknowledgement for stopping, a missing
                    // one counted as a timeout, then gives up so that a waiting caller goes on. An
                    // I/O error is treated as a disconnect and the loop gives up at once.
                    while (Retries != 0) {
                        try {
                            // Buffers are cleared on each try so stale stream bytes cannot be
                            // mistaken for the acknowledgement.
                            serialPort.DiscardInBuffer();
                            serialPort.DiscardOutBuffer();
                            // 119 followed by its check byte 136 (119 ^ 0xFF).
                            byte[] cmdBytes = new byte[] { 119, 136 };
                            serialPort.Write(cmdBytes,0,2);
                            if (GotOKString(false)) {
                                StopStreamingRqst = false;
                                break;
                            }
                            // A missing acknowledgement is turned into a timeout so both cases
                            // share one retry count.
                            throw new TimeoutException();
                        } catch(System.IO.IOException) {
                            //Disconnect
                            StopStreamingRqst = false;
                            isConnected = false;
                            break;
                        } catch(TimeoutException) {
                            if (0 == --Retries) {
                                MessageBox.Show("Timeout trying to stop streaming");
                                StopStreamingRqst = false;
                            }
                        }
                    }
                }
                if (!StopStreamingRqst)
                {
                    // 0 means nothing is queued.
                    commandToPerform = commandToSend;
                    if (commandToPerform != 0) //got something to do
                    {
                        Retries = 20;
                        while (Retries > 0) {
                            try {
                                byte[] txBuffer = new byte[]{commandToPerform};
                                serialPort.DiscardInBuffer();
                                serialPort.DiscardOutBuffer();
                                serialPort.Write(txBuffer,0,1);
                                // Seeds the check state for this exchange; handlers XOR any
                                // payload into BlockCheck and every received byte into ResponseBC.
                                // Example: command 26 with reply byte 3 needs a trailing byte of
                                // 0xFF ^ 3 ^ 111 ^ 107 ^ 10 = 0xF2 for ResponseBC to reach 0.
                                BlockCheck = (byte)(commandToPerform ^ 0xFF);
                                ResponseBC = 0xFF;
                                // Commands 9 and 3 wait 10 ms after the command byte before their
                                // exchange continues.
                                if (commandToPerform == 9 || commandToPerform == 3) System.Threading.Thread.Sleep(10);
                                // Reads pass true to GotOKString and so require the reply's check
                                // byte to match. Writes and the bare commands pass false and
                                // accept any well-formed acknowledgement.
                                switch (commandToPerform) {
                                    case 1: read_OK = com_fw_read(); break;
                                    case 2: read_OK = com_asic_read(); break;
                                    case 3: read_OK = com_CCP_read(ChannelParameter); break;
                                    case 4: read_OK = com_CCP_write(ChannelParameter); break;
                                    case 5: read_OK = com_AFE_read(); break;
                                    case 6: read_OK = com_AFE_write(); break;
                                    case 7: read_OK = com_WUP_read(); break;
                                    case 8: read_OK = com_WUP_write(); break;
                                    case 9: SendBlockCheck(); read_OK = GotOKString(false); break;
                                    case 10: read_OK = com_ENG_read(); break;
                                    case 11: read_OK = com_ENG_write(); break;
                                    case 14: SendBlockCheck(); read_OK = GotOKString(false); break;
                                    case 15: SendBlockCheck(); read_OK = GotOKString(false); break;
                                    case 16: SendBlockCheck(); read_OK = GotOKString(false); break;
                                    case 17: SendBlockCheck(); read_OK = GotOKString(false); break;
                                    case 18: SendBlockCheck(); read_OK = GotOKString(false); break;
                                    case 19: read_OK = com_SamplePeriodRead(); break;
                                    case 20: read_OK = com_SamplePeriodWrite(); break;
                                    case 21: read_OK = com_Config_read(); break;
                                    case 22: read_OK = com_Config_write(); break;
                                    case 23: read_OK = com_GenericWrite(2); break;
                                    case 24: read_OK = com_GenericWrite(1);break;
                                    // Command 25 returns one byte, stored in GenericCmdData[0] for
                                    // GetTestResults and folded into the reply check.
                                    case 25: SendBlockCheck(); GenericCmdData[0] = (byte)serialPort.ReadByte(); ResponseBC ^= GenericCmdData[0]; read_OK = GotOKString(true); break;
                                    case 26: read_OK = com_BoardType_read(); break;
                                    case 27: read_OK = com_UnitID_read(); break;
                                    case 28: read_OK = com_GenericWrite(2); break;
                                    case 29: read_OK = com_GetNumArrans(); break;
                                    case 30: read_OK = com_UseDarkPixels_read(); break;
                                    case 31: read_OK = com_GenericWrite(1); break;
                                    case 119: SendBlockCheck(); read_OK = GotOKString(false); break;
                                    // An unknown command throws inside the try, so it is caught
                                    // below and retried; after 20 attempts it is reported as timed
                                    // out.
                                    default: throw new Exception("Error unexpected command : " + commandToSend);
                                }
                                if (read_OK)
                                {
                                    // Clearing the backing field, not the property, releases the
                                    // caller waiting in the setter without queueing anything.
                                    _commandToSend = 0;
                                    break;                            
                                } else {
                                    // After the last failed attempt the command is dropped either
                                    // way so the caller returns; result fields then hold whatever
                                    // the last attempt's handler left there.
                                    if (0 == --Retries) {
                                        if(ShowCommsFailures) {
                                            MessageBox.Show(String.Format("Command {0} failed after retries",commandToPerform));
                                        } else {
                                            CommsFailure = true;
                                        }
                                        _commandToSend = 0;
                                    }
                                }
                            }catch(Exception) {
                                // Exceptions, including read timeouts inside handlers, use the
                                // same 20-attempt count.
                                if (0 == --Retries) {
                                    if (ShowCommsFailures) {
                                        MessageBox.Show(String.Format("Command {0} timed out after retries", commandToPerform));
                                    } else {
                                        CommsFailure = true;
                                    }
                                    _commandToSend = 0;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Ignored until SetBoardArraySize has set a capacity; a board beyond that capacity is
        /// refused with a message. ConfigSettings must hold at least seven bytes, and the first
        /// seven are copied.
        /// </summary>
        public void AddBoards(byte BoardType, byte Arrans, int Channels, byte[] ConfigSettings)
        {
            if (NumberOfValidBoards != 0)
            {
                if (BoardsLoaded < NumberOfValidBoards)
                {
                    BoardTypeArray[BoardsLoaded] = BoardType;
                    ArransArray[BoardsLoaded] = Arrans;
                    ChannelsArray[BoardsLoaded] = Channels;
                    for (int i = 0; i < 7; i++)
                    {
                        ConfigSettingsArray[BoardsLoaded, i] = ConfigSettings[i];
                    }
                    BoardsLoaded++;
                }
                else MessageBox.Show("Boards Loaded has exceeded the number of Valid Boards for the Application");
            }
        }

        /// <summary>
        /// A nonzero size allocates the board table only when none exists, so a second call is
        /// ignored until a call with 0 resets the counts. That reset keeps the old arrays, which
        /// the next nonzero call replaces.
        /// </summary>
        public void SetBoardArraySize(int ApplicationBoards)
        {
            if(ApplicationBoards!=0)
            {
                if (NumberOfValidBoards == 0)
                {
                    NumberOfValidBoards = ApplicationBoards;
                    BoardTypeArray = new byte[ApplicationBoards];
                    ArransArray = new byte[ApplicationBoards];
                    ChannelsArray = new int[ApplicationBoards];
                    ConfigSettingsArray = new byte[ApplicationBoards, 7];
                }
            }
            else
            {
                NumberOfValidBoards = BoardsLoaded = 0;
            }
        }

        
        /// <summary>
        /// Copies the first seven bytes into a new array before assigning Config, so the caller's
        /// array is not kept and a longer one is accepted.
        /// </summary>
        public void UpdateConfigSetting(byte[] NewConfig)
        {
            byte[] temp = new byte[7];
            temp[0] = NewConfig[0];
            temp[1] = NewConfig[1];
            temp[2] = NewConfig[2];
            temp[3] = NewConfig[3];
            temp[4] = NewConfig[4];
            temp[5] = NewConfig[5];
            temp[6] = NewConfig[6];
            Config = temp;
        }

        public byte ReturnBoardType()
        {
            return BoardType;
        }

        public byte ReturnNumberOfDevices()
        {
            return NumArrans;
        }

        /// <summary>
        /// Identifies the board and loads its channel map. Without a board table it reads the board
        /// type and device count and assumes five channels mapped to device inputs 1 to 5. With a
        /// table it takes the first entry whose board type and device count both match the
        /// hardware. Either way, bit 5 of the test results sets RestrictedPerformance, and settings
        /// are read from the device only when bits 0 and 1 are both clear. A failed query or no
        /// matching entry returns false after a message.
        /// </summary>
        public bool Configure()
        {
            byte[] temp = new byte[7];
            byte TestResults;

            //in the event that .app files have not been loaded, we will run with this. Essentially this will only allow 5 channel boards to be read
            if(0==NumberOfValidBoards)
            {
                if(GetBoardType())
                {
                    if(GetNumberOfArrans())
                    {                        
                        noChannels = 5;
                        temp[0] = 1;
                        temp[1] = 2;
                        temp[2] = 3;
                        temp[3] = 4;
                        temp[4] = 5;
                        temp[5] = 0;
                        temp[6] = 0;
                        Config = temp;
                        
                    }
                    else
                    {
                        MessageBox.Show("An error occurred in reading the number of devices");
                        return false;
                    }
                }
                else
                {
                    MessageBox.Show("An error occurred in reading the board type");
                    return false;
                }

                TestResults = GetTestResults();
                if (32 == (TestResults & 32)) RestrictedPerformance = true;
                else RestrictedPerformance = false;
                if (0 == (TestResults & 3)) UploadSettings();
                return true;

            }
            
            //in the event that we have loaded .app files, we will use this mode to configure our board
            else
            {
                if (GetBoardType())
                {
                    // The device count is queried again for each entry whose board type matches.
                    for (int i = 0; i < BoardsLoaded; i++)
                    {
                        if (BoardType == BoardTypeArray[i])
                        {
                            if (GetNumberOfArrans())
                            {
                                if (NumArrans == ArransArray[i])
                                {
                                    noChannels = ChannelsArray[i];
                                    for (int j = 0; j < 7; j++)
                                    {
                                        temp[j] = ConfigSettingsArray[i, j];
                                    }
                                    Config = temp;
                                    TestResults = GetTestResults();
                                    if (32 == (TestResults & 32)) RestrictedPerformance = true;
                                    else RestrictedPerformance = false;
                                    if (0 == (TestResults & 3)) UploadSettings();
                                    return true;
                                }
                            }
                        }
                    }
                    MessageBox.Show("No accecptable board types found.");
                    return false; 
                }
                else
                {
                    MessageBox.Show("An error occurred in reading the board type");
                    return false;
                }
            }
        }


        public void UploadSettings()
        {
            
            byte i;
            byte[] myCCP = new byte[7];
            byte[] myAFE = new byte[5];
            byte[] myWUP = new byte[24];
            // 42 addresses all devices and all channels at once for the register reads below.
            SelectedDevice = ChannelParameter = 42;
            // The getters return the shadow arrays themselves after refreshing them, so myCCP,
            // myAFE and myWUP refer to the register fields.
            myCCP = reg_CCP;
            myAFE = reg_AFE;
            if (!RestrictedPerformance) myWUP = reg_WUP;

            for(i=0;i<noChannels;i++)
            {
                // Example: a CCP byte of 103 unpacks to active, gain code 3 (gain 8), high-pass
                // cutoff 2 and transconductance 1.
                ChannelActive[i] = 1 == (myCCP[i] & 1);
                GainCodes[i] = (byte)((myCCP[i]>>1)&7);
                if (7 == GainCodes[i]) GainCodes[i] = 6;
                HighPassCutoff[i] = (byte)((myCCP[i] >> 4) & 3);
                Transconductant[i] = (byte)((myCCP[i] >> 6) & 3);
            }

            // AFE byte 0 holds the period minus one, so 0 gives 1 and 255 gives 256.
            SamplingPeriod = (short)(myAFE[0]+1);
            for (i=0;i<NumArrans;i++)
            {
                Channel0IsTemp[i] = 2 == (myAFE[i + 1] & 2);
                LowPassCutoff[i] = (byte)((myAFE[i + 1] >> 4) & 3);
                HighPassFilterEnabled[i] = 64 == (myAFE[i + 1] & 64);
            }
            // The low-power state comes from the first device's byte only.
            LowPowerMode = 128 == (myAFE[1] & 128);
            // Also refreshes UseDarkPixels from the device.
            GetUseDarkPixelsState();
        }

        /// <summary>
        /// Packs the per-channel and per-device settings back into CCP and AFE bytes and writes
        /// them to all channels and devices. When UpdateActiveState is true, every channel's active
        /// flag is first set to Active. Example: gain code 3, cutoff 2 and transconductance 1 give
        /// 6 + 32 + 64 = 102, and active makes it 103.
        /// </summary>
        public void DownloadSettings(bool Active,bool UpdateActiveState)
        {
            byte i;
            byte[] myCCP = new byte[7];
            byte[] myAFE = new byte[5];


            for (i = 0; i < noChannels; i++)
            {
                if (UpdateActiveState) ChannelActive[i] = Active;
                myCCP[i] = (byte)((GainCodes[i]<<1) + (HighPassCutoff[i]<<4) + (Transconductant[i]<<6));
                if (ChannelActive[i]) myCCP[i] |=1;
            }

            for (i = 0; i < NumArrans; i++)
            { 
                // Each device byte always has bits 0 and 3 set (9), bit 2 for every device but
                // device 0, then the temperature, low-pass, high-pass-enable and low-power fields;
                // with all fields clear, device 0 gives 9 and device 1 gives 13.
                myAFE[i+1] = (byte)( 9 | (i==0?0:4) | (Channel0IsTemp[i] ? 2 : 0) | (LowPassCutoff[i] << 4) | (HighPassFilterEnabled[i] ? 64 : 0) | (LowPowerMode ? 128 : 0));
            }
            myAFE[0] = (byte)(SamplingPeriod-1);


            
            // Both writes address all channels and devices, and the AFE write also sends byte 0 as
            // the sampling period.
            SelectedDevice = ChannelParameter = 42;
            // The setters keep these local arrays themselves as the new register shadows.
            reg_CCP = myCCP;
            reg_AFE = myAFE;
        }


        /// <summary>
        /// This and the other helpers below return GenericPassFail after SendCommand returns, which
        /// is meaningful only because SendCommand blocks until processFrame has finished the
        /// command.
        /// </summary>
        public bool GetNumberOfArrans()
        {
            SendCommand(29);
            return GenericPassFail;
        }

        public bool GetUnitID()
        {
            SendCommand(27);
            return GenericPassFail;
        }

        /// <summary>
        /// Sends the ID low byte first with command 28; UnitID itself is not updated, so GetUnitID
        /// is needed to read it back.
        /// </summary>
        public bool SetUnitID(ushort IDToSet)
        {
            GenericCmdData[0] = (byte)(IDToSet & 0xFF);
            GenericCmdData[1] = (byte)((IDToSet >> 8) & 0xFF);
            GenericPassFail = false;
            SendCommand(28);
            return GenericPassFail;
        }

        public bool GetUseDarkPixelsState() {
            SendCommand(30);
            return GenericPassFail;
        }

        /// <summary>
        /// UseDarkPixels changes only after the device acknowledges.
        /// </summary>
        public bool SetUseDarkPixels(bool StateToSet) {
            GenericCmdData[0] = (byte)( StateToSet ? 1 : 0);
            GenericPassFail = false;
            SendCommand(31);
            if (GenericPassFail) UseDarkPixels = StateToSet;
            return GenericPassFail;
        }
        
        
        
        public void StreamingStart() {
            commandToSend = 9;
            isStreaming = true;        
        }

        public void StreamingStop() {
            commandToSend = 119;
            
        }
        /// <summary>
        /// Returns the internal version array, one byte per device, refreshed by command 2; entries
        /// beyond NumArrans are left as they were.
        /// </summary>
        public byte[] readAsicVersion() 
        {
            SendCommand(2);
            return _reg_VER;
        }

       


        /// <summary>
        /// Returns GenericCmdData[0], which command 25 overwrites only once its byte has been read.
        /// </summary>
        public byte GetTestResults() {
            SendCommand(25);
            return GenericCmdData[0];            
        }
        /// <summary>
        /// Commands 14 to 18 carry no payload: the command byte, its check byte, then an
        /// acknowledgement.
        /// </summary>
        public void ArranResetHW() {
            SendCommand(18);
        }
        public void ArranResetSoft() {
            SendCommand(16);
        }
        public void ArranResetFull() {
            SendCommand(17);
        }
        public void ArranGoToSleep() {
            SendCommand(14);
        }
        public void ArranWakeUp() {
            SendCommand(15);
        }

        /// <summary>
        /// A zero on-time or off-time sends nothing and returns false.
        /// </summary>
        public bool SetEmitterTimings(Byte OnTime, Byte OffTime)
        {
            GenericPassFail = false;
            if (OnTime != 0 && OffTime != 0)
            {
                GenericCmdData[0] = OnTime;
                GenericCmdData[1] = OffTime;
                SendCommand(23);
            }
            return GenericPassFail;
        }

        /// <summary>
        /// Encodes 0 for disabled, 1 for enabled and 2 for enabled with Internal set, sent as one
        /// byte with command 24.
        /// </summary>
        public bool SetEmitterState(bool Enable, bool Internal)
        {
            GenericPassFail = false;
            GenericCmdData[0] = (byte)(Enable ? (Internal?2:1) : 0);
            SendCommand(24);
            return GenericPassFail;
        }

        public bool SetEmitterState(byte State)
        {
            GenericPassFail = false;
            GenericCmdData[0] = State;
            SendCommand(24);
            return GenericPassFail;
        }


        /// <summary>
        /// Channels at or beyond noChannels report inactive instead of indexing the arrays.
        /// </summary>
        public bool GetChannelActiveState(byte Channel) {
            bool toReturn;
            bool syntax = Channel >= noChannels;
            if (!syntax) toReturn = ChannelActive[Channel];
            else toReturn = false;
            return toReturn;
        }

        /// <summary>
        /// Translates the cached gain code to its gain, or gives 0 for a channel out of range; no
        /// device read is made.
        /// </summary>
        public int ReadGain(byte Channel)
        {
            if (Channel < noChannels) return GainValues[GainCodes[Channel]];
            else return 0;
        }

        /// <summary>
        /// Maps the channel to its device through _Config; a config byte of 7 gives device (7 - 1)
        /// / 5 = 1. Returns 0 when that device's high-pass filter is off and the channel's cutoff
        /// plus one when it is on; an unmapped or out-of-range channel gives -1.
        /// </summary>
        public int GetHPFIndex(Byte Channel)
        {
            if (Channel < 7 && _Config[Channel] != 0)
            {
                Byte device = (byte)((_Config[Channel] - 1) / 5);
                if (HighPassFilterEnabled[device]) return HighPassCutoff[Channel] + 1;
                else return 0;
            }
            else return -1;
        }

        /// <summary>
        /// Returns the device-wide low-pass cutoff for the channel's device, found as in
        /// GetHPFIndex.
        /// </summary>
        public int GetLPFIndex(Byte Channel)
        {
            if (Channel < 7 && _Config[Channel] != 0)
            {
                Byte device = _Config[Channel];
                device--;
                device /= 5;
                return LowPassCutoff[device];
            }
            else return -1;
        }

        /// <summary>
        /// Transconductance is per channel, so _Config is used only to reject unmapped channels.
        /// </summary>
        public int GetTransIndex(Byte Channel)
        {
            if (Channel < 7 && _Config[Channel] != 0)
            {
                return Transconductant[Channel];
            }
            else return -1;
        }

        /// <summary>
        /// Index 0 turns off the high-pass filter for the whole device of this channel; 1 to 4
        /// selects cutoff 0 to 3 for this channel, turning the device filter on first if it was
        /// off. afedata and data refer to _reg_AFE and _reg_CCP, so bits change in the shadows
        /// before the setters send them. Example: index 1 on a CCP byte of 103 gives 103 &amp; 0xCF
        /// = 71, then ORs in 0 &lt;&lt; 4, leaving 71.
        /// </summary>
        public void SetHPFIndex(int NewIndex, Byte Channel)
        {
            Byte[] data = new Byte[7];
            Byte[] afedata = new Byte[5];
            if (Channel < noChannels && NewIndex <= 4)
            {
                Byte device = _Config[Channel];
                device--;
                device /= 5;
                afedata = _reg_AFE;
                data = _reg_CCP;
                if (HighPassFilterEnabled[device])
                {
                    // Only the device's enable bit (bit 6, cleared by 0xBF) is written; the
                    // channel's cutoff is kept for when the filter is turned on again.
                    if (0 == NewIndex)
                    {
                        afedata[device + 1] &= 0xBF;
                        SelectedDevice = device;
                        reg_AFE = afedata;
                        HighPassFilterEnabled[device] = false;
                    }
                    else
                    {
                        data[Channel] = (byte)(_reg_CCP[Channel] & 0xCF);
                        NewIndex--;
                        data[Channel] |= (byte)(NewIndex << 4);
                        ChannelParameter = Channel;
                        reg_CCP = data;
                        HighPassCutoff[Channel] = (byte)NewIndex;
                    }
                }
                else
                {
                    // With the filter off, index 0 changes nothing and sends nothing.
                    if (0 != NewIndex)
                    {
                        afedata[device + 1] |= 0x40;
                        SelectedDevice = device;
                        reg_AFE = afedata;
                        HighPassFilterEnabled[device] = true;
                        data[Channel] = (byte)(_reg_CCP[Channel] & 0xCF);
                        NewIndex--;
                        data[Channel] |= (byte)(NewIndex << 4);
                        ChannelParameter = Channel;
                        reg_CCP = data;
                        HighPassCutoff[Channel] = (byte)NewIndex;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the cutoff into bits 4-5 of the AFE byte of the channel's device, so every
        /// channel on that device changes; index 1 on a byte of 9 gives 9 | 16 = 25.
        /// </summary>
        public void SetLPFIndex(int NewIndex, Byte Channel)
        {
            Byte[] data = new Byte[5];

            if (Channel < noChannels && NewIndex <= 3)
            {
                Byte device = _Config[Channel];
                device--;
                device /= 5;
                data = _reg_AFE;
                data[device + 1] &= 0xCF;
                data[device + 1] |= (byte)(NewIndex << 4);
                SelectedDevice = device;
                reg_AFE = data;
                LowPassCutoff[device] = (byte)NewIndex;
            }
        }

        /// <summary>
        /// Edits bits 6-7 of the channel's CCP shadow byte directly, then writes that single
        /// channel with command 4.
        /// </summary>
        public void SetTransIndex(int NewIndex, Byte Channel)
        {
            if (Channel < noChannels && NewIndex <= 3)
            {
                _reg_CCP[Channel] &= 0x3F;
                _reg_CCP[Channel] |= (byte)(NewIndex << 6);
                ChannelParameter = Channel;
                SendCommand(4);
                Transconductant[Channel] = (byte)NewIndex;
            }
        }

        /// <summary>
        /// Picks the gain code whose gain is nearest to Gain by ratio and writes it to one channel,
        /// or to all channels with 42. The loop stops at the first table gain below Gain, then
        /// steps back when the next higher gain is relatively closer. Example: 20 stops at 16 and
        /// stays, since 16 / 20 = 0.8 is not below 20 / 32 = 0.625, while 28 stops at 16 and steps
        /// back to 32, since 0.57 &lt; 0.875. Gains above 64 give 64; 1 or less gives 1.
        /// </summary>
        public void setGain(byte Channel, int Gain)
        {

            if (42 == Channel || Channel < noChannels)
            {
                int i;
                byte TargetGainCode = 0;

                for (i = 0; i < 7; i++) //calculate the required setting
                {
                    if (Gain > GainValues[i]) break;
                }
                if (i > 0 && i < 7)
                {
                    if (((double)GainValues[i] / Gain) < ((double)Gain / GainValues[i - 1])) i--;
                }
                else  // if Gain was outside the available range, set accordingly
                {
                    if (7 == i) i--;
                }

                TargetGainCode = (byte)(i);

                if (42 == Channel)
                {
                    for (i = 0; i < noChannels; i++)
                    {
                        // 0xF1 clears bits 1-3 before the new code is ORed in.
                        _reg_CCP[i] &= 0xF1;
                        _reg_CCP[i] |= (byte)(TargetGainCode << 1);
                    }
                }
                else
                {
                    _reg_CCP[Channel] &= 0xF1;
                    _reg_CCP[Channel] |= (byte)(TargetGainCode << 1);
                }
                // The shadow bytes change before the write, and GainCodes is updated once
                // SendCommand returns.
                ChannelParameter = Channel;
                SendCommand(4);
                if (42 == Channel)
                {
                    for (i = 0; i < noChannels; i++)
                    {
                        GainCodes[i] = TargetGainCode;
                    }
                }
                else
                {
                    GainCodes[Channel] = TargetGainCode;
                }
            }
        }

        /// <summary>
        /// Sets or clears bit 0 of one channel's CCP byte, or of every channel's with 42, writes
        /// them with command 4 and then updates ChannelActive.
        /// </summary>
        public void SetChannelActiveState(byte Channel, bool Active)
        {

            if (42 == Channel || Channel < noChannels)
            {
                int i;
                if (42 == Channel)
                {
                    for (i = 0; i < noChannels; i++)
                    {
                        _reg_CCP[i] &= 0xFE;
                        if (Active) _reg_CCP[i] |= 1;
                    }
                }
                else
                {
                    _reg_CCP[Channel] &= 0xFE;
                    if (Active) _reg_CCP[Channel] |= 1;
                }
                ChannelParameter = Channel;
                SendCommand(4);
                if (42 == Channel)
                {
                    for (i = 0; i < noChannels; i++)
                    {
                        ChannelActive[i] = Active;
                    }
                }
                else
                {
                    ChannelActive[Channel] = Active;
                }
            }
        }

        /// <summary>
        /// Accepts 1 to 256 and stores the period minus one in AFE byte 0, so 256 is sent as 255;
        /// any other value is ignored.
        /// </summary>
        public void SetSamplingPeriod(short NewSamplingPeriod)
        {
            if (NewSamplingPeriod > 0 && NewSamplingPeriod <= 256)
            {
                _reg_AFE[0] = (byte)(NewSamplingPeriod - 1); //samplingPeriod should never be 0
                SendCommand(20);
                SamplingPeriod = NewSamplingPeriod;
            }
        }

        /// <summary>
        /// Sets every channel to the lowest gain, 1, then deactivates every channel, as two
        /// separate writes.
        /// </summary>
        public void Reset()
        {
            setGain(42, GainValues[6]);
            SetChannelActiveState(42, false);
        }

        public override int noXPixels() {
            return 0;
        }
        public override int noYPixels() {
            return 1;
        }
        
        /// <summary>
        /// Reads up to five bytes through a four-byte shift register. From the fourth byte on, it
        /// checks whether the second-newest byte is 10. If it is, the two bytes before it must be
        /// 111 and 107, and with CheckBlockCheck set, ResponseBC, which now includes the newest
        /// byte as the check byte, must be 0. On that newline it discards the remaining input and
        /// returns the verdict; five bytes without the newline in place, or a read timeout, return
        /// false.
        /// </summary>
        public bool GotOKString(bool CheckBlockCheck) {
            bool bACK = false;
            int[] rBuffer = new int[4];
            byte i = 0;
            byte cnt = 5;
            while (cnt > 0) {
                try
                {
                    rBuffer[0] = rBuffer[1];
                    rBuffer[1] = rBuffer[2];
                    rBuffer[2] = rBuffer[3];
                    rBuffer[3] = serialPort.ReadByte(); //throws timeout exception after port.ReadTimeout milliseconds
                    // Every byte, including the acknowledgement and the trailing check byte, is
                    // folded into ResponseBC.
                    ResponseBC ^= (byte)rBuffer[3];
                    if (i < 4) i++; //go through the loop 4 times before we start checking out 
                    if (4 == i)
                    {
                        if (10 == rBuffer[2]) //still a decent, really cheap check
                        {
                            if (111 == rBuffer[0] && 107 == rBuffer[1] && (ResponseBC == 0 || !CheckBlockCheck)) bACK = true;
                            
                            serialPort.DiscardInBuffer();
                            return bACK;
                        } 
                    }
                }
                catch {//timeout exception from serialPort.ReadByte - no point in trying multiple times for that matter
                    return bACK;   
                }
                cnt--;
            }
                    
            return bACK;
        }
        
        /// <summary>
        /// Sends the accumulated BlockCheck, so the caller must have XORed every payload byte into
        /// it first.
        /// </summary>
        public void SendBlockCheck() {
            byte[] txBuffer = new byte[1];
            txBuffer[0] = BlockCheck;
            serialPort.Write(txBuffer,0,1);
        }
        /// <summary>
        /// ReadLine drops the newline terminator, so UpdateBlockCheck XORs the string's characters
        /// and the 10 back into ResponseBC before the check.
        /// </summary>
        private bool com_fw_read() {
            try {
                SendBlockCheck();
                productString = serialPort.ReadLine();
                UpdateBlockCheck(productString);
                productString = Branding.Instance.ConvertFirmwareVersionDigital(productString);
                return GotOKString(true);
            } catch {
                MessageBox.Show("Exception from com_fw_read()");
                return false;
            }
        }
        /// <summary>
        /// Reads one version byte per device, at most four; they reach _reg_VER only if the reply
        /// check passes.
        /// </summary>
        private bool com_asic_read() {
            byte[] temp = new byte[4];
            SendBlockCheck();
            for (int i = 0; i < NumArrans; i++) {
                serialPort.Read(temp, i, 1);
                ResponseBC ^= temp[i];
            }
            if (GotOKString(true)) {
                Array.Copy(temp, 0, _reg_VER, 0, NumArrans);
                return true;
            }
            return false;
        }
        /// <summary>
        /// BoardType is stored even when the check fails; GenericPassFail reports whether it
        /// passed.
        /// </summary>
        private bool com_BoardType_read() {
            bool returnResult = false;
            SendBlockCheck();
            BoardType = (byte)serialPort.ReadByte();
            ResponseBC ^= BoardType;
            if (GotOKString(true)) {
                returnResult = true;
            }

            GenericPassFail = returnResult;
            return returnResult;
        }
        /// <summary>
        /// NumArrans is overwritten with the received byte before the check, as BoardType is.
        /// </summary>
        private bool com_GetNumArrans() {
            SendBlockCheck();
            NumArrans = (byte)serialPort.ReadByte();
            ResponseBC ^= NumArrans;
            GenericPassFail = GotOKString(true);

            return GenericPassFail;
        }
        /// <summary>
        /// Example: bytes 0x34 then 0x12 give UnitID 0x1234.
        /// </summary>
        private bool com_UnitID_read() {
            int value;

            SendBlockCheck();
            value = serialPort.ReadByte();
            ResponseBC ^= (byte)value;
            UnitID = (ushort)value;
            value = serialPort.ReadByte();
            ResponseBC ^= (byte)value;
            UnitID += (ushort)(value << 8);
            GenericPassFail = GotOKString(true);

            return GenericPassFail;
        }
        /// <summary>
        /// Only 0 or 1 with a good check are accepted; anything else leaves UseDarkPixels and
        /// GenericPassFail unchanged.
        /// </summary>
        private bool com_UseDarkPixels_read() {
            int readback;
            SendBlockCheck();
            readback = serialPort.ReadByte();
            ResponseBC ^= (byte)readback;
            if (GotOKString(true) && (0 == readback || 1 == readback)) {
                UseDarkPixels = 1==readback;
                GenericPassFail = true;
            }
            return GenericPassFail;
        }
        /// <summary>
        /// Reads seven bytes and replaces _Config only after the check passes.
        /// </summary>
        private bool com_Config_read() {
            byte[] temp = new byte[_Config.Length];
            SendBlockCheck();
            for(int i=0;i<temp.Length;i++) {
                serialPort.Read(temp,i,1);
                ResponseBC ^= temp[i];
            }
            if(GotOKString(true)) {
                Array.Copy(temp,0,_Config,0,temp.Length);
                return true;
            } 
            return false;
        }
        /// <summary>
        /// The payload bytes go into BlockCheck before it is sent after them.
        /// </summary>
        private bool com_Config_write()
        {
            for (int i = 0; i < _Config.Length; i++)
            {
                BlockCheck ^= _Config[i];
            }
            serialPort.Write(_Config, 0, _Config.Length);
            SendBlockCheck();
            return GotOKString(false);
        }


        /// <summary>
        /// Sends the channel selector and its check, then reads one byte for that channel, or
        /// noChannels bytes for 42. The shadow is updated only after GotOKString verifies the
        /// check, and a read timeout returns false so processFrame retries.
        /// </summary>
        private bool com_CCP_read(byte ChannelParameter) {
            bool returnResult = false;
            byte[] tempResult = new byte[_reg_CCP.Length];
            byte[] tempBuffer = new byte[1];

            tempBuffer[0] = ChannelParameter;
            BlockCheck ^= ChannelParameter;
            serialPort.Write(tempBuffer, 0, 1);
            SendBlockCheck();

            try
            {
                if (42 == ChannelParameter) //global
                {

                    for (int i = 0; i < noChannels; i++)
                    {
                        tempResult[i] = (byte)serialPort.ReadByte();
                        ResponseBC ^= tempResult[i];
                    }

                }

                else
                {
                    tempResult[ChannelParameter] = (byte)serialPort.ReadByte();
                    ResponseBC ^= tempResult[ChannelParameter];
                }
                Diag = true;
                if (GotOKString(true)) //response code is zero
                {
                    if (42 == ChannelParameter) //global
                    {
                        Array.Copy(tempResult, 0, _reg_CCP, 0, noChannels);
                    }
                    else
                    {
                        _reg_CCP[ChannelParameter] = tempResult[ChannelParameter];
                    }
                    returnResult = true;
                }
                return returnResult;
            }
            catch
            {
                return returnResult;
            }
        }
        /// <summary>
        /// For 42 the selector and noChannels bytes go out in one write; otherwise the selector and
        /// the channel's single byte go out, each XORed into BlockCheck first.
        /// </summary>
        private bool com_CCP_write(byte ChannelParameter) {
            bool returnResult = false;
            byte i;
            byte[] tempBuffer = new byte[8];

            tempBuffer[0] = ChannelParameter;
            BlockCheck ^= ChannelParameter;
            if (42 == ChannelParameter) //this is global
            {
                for (i = 0; i < noChannels; i++)
                {
                    tempBuffer[1 + i] = _reg_CCP[i];
                    BlockCheck ^= _reg_CCP[i];
                }
                serialPort.Write(tempBuffer, 0, 1 + noChannels);
                SendBlockCheck();
                if (GotOKString(false)) returnResult = true;
            }
            else
            {
                serialPort.Write(tempBuffer, 0, 1);
                BlockCheck ^= _reg_CCP[ChannelParameter];
                serialPort.Write(_reg_CCP, ChannelParameter, 1);
                SendBlockCheck();
                if (GotOKString(false)) returnResult = true;
            }
            return returnResult;
        }
        /// <summary>
        /// Two exchanges in one: first the selected device byte or bytes under the current command,
        /// then command 19 to read the sampling period into byte 0. The second exchange reseeds
        /// both checks itself, since processFrame seeded them only for the first; 0xEC is 19 ^
        /// 0xFF. The shadow changes only if both replies check out.
        /// </summary>
        private bool com_AFE_read()
        {
            bool returnResult = false;
            byte[] tempResult = new byte[_reg_AFE.Length];
            byte[] tempBuffer = new byte[1];
            
            tempBuffer[0] = SelectedDevice;
            BlockCheck ^= SelectedDevice;
            serialPort.Write(tempBuffer, 0, 1);
            SendBlockCheck();
            if (42 == SelectedDevice) //this is global
            {
                for (int i = 0; i < NumArrans; i++)
                {
                    serialPort.Read(tempResult, 1 + i, 1);
                    ResponseBC ^= tempResult[1 + i];   
                }
            }
            else
            {
                tempResult[SelectedDevice + 1] = (byte)serialPort.ReadByte();
                ResponseBC ^= tempResult[SelectedDevice + 1];
            }
            if (GotOKString(true))
            {
                ResponseBC = 0xFF;
                tempBuffer[0] = 19;
                BlockCheck = (byte)0xEC;
                serialPort.Write(tempBuffer, 0, 1);
                SendBlockCheck();
                tempResult[0] = (byte)serialPort.ReadByte();
                ResponseBC ^= tempResult[0];
                if (GotOKString(true))
                {
                    if (42 == SelectedDevice) //this is global
                    {
                        Array.Copy(tempResult, 0, _reg_AFE, 0, tempResult.Length);
                    }
                    else
                    {
                        _reg_AFE[0] = tempResult[0];
                        _reg_AFE[SelectedDevice + 1] = tempResult[SelectedDevice + 1];
                    }
                    returnResult = true;
                }
            }
            return returnResult;
        }

        /// <summary>
        /// Writes the device byte or bytes, then in a second exchange sends command 20 with AFE
        /// byte 0. That exchange's check byte is 20 ^ byte 0 ^ 0xFF, so a period of 1 (byte 0)
        /// gives 0xEB. The second acknowledgement decides the result.
        /// </summary>
        private bool com_AFE_write()
        {
            bool returnResult = false;
            byte[] txBuffer = new byte[5];
            if (42 == SelectedDevice) //this is global
            {
                txBuffer[0] = 42;
                BlockCheck ^= 42;
                for (int i = 0; i < NumArrans; i++)
                {
                    txBuffer[i + 1] = _reg_AFE[i + 1];
                    BlockCheck ^= _reg_AFE[i + 1];
                }
                serialPort.Write(txBuffer, 0, 1 + NumArrans);
                SendBlockCheck();
            }
            else
            {
                txBuffer[0] = SelectedDevice;
                BlockCheck ^= SelectedDevice;
                txBuffer[1] = _reg_AFE[SelectedDevice + 1];
                BlockCheck ^= _reg_AFE[SelectedDevice + 1];
                serialPort.Write(txBuffer, 0, 2);
                SendBlockCheck();
            }
            if (GotOKString(false))
            {
                txBuffer[0] = 20;
                ResponseBC = 0xFF;
                txBuffer[1] = _reg_AFE[0];
                BlockCheck = (byte)(20 ^ _reg_AFE[0] ^ 0xFF);
                serialPort.Write(txBuffer, 0, 2);
                SendBlockCheck();
                returnResult = GotOKString(false);
            }
            return returnResult;
        }
        /// <summary>
        /// A device index must be 42 or below NumArrans; device d occupies bytes 6d to 6d+5 of the
        /// shadow.
        /// </summary>
        private bool com_WUP_read()
        {
            byte[] tempResult = new byte[_reg_WUP.Length];
            byte[] tempBuffer = new byte[1];

            if ((42 == SelectedDevice) || (SelectedDevice < NumArrans)) //Legitimate
            {
                tempBuffer[0] = SelectedDevice;
                BlockCheck ^= SelectedDevice;
                serialPort.Write(tempBuffer, 0, 1);
                SendBlockCheck();
                if (42 == SelectedDevice) //this is global
                {
                    for (int i = 0; i < 6 * NumArrans; i++)
                    {
                        serialPort.Read(tempResult, i, 1);
                        ResponseBC ^= tempResult[i];
                    }
                }
                else
                {
                    for (int i = 0; i < 6; i++)
                    {
                        serialPort.Read(tempResult, 6 * SelectedDevice + i, 1);
                        ResponseBC ^= tempResult[6 * SelectedDevice + i];
                    }
                }
                if (GotOKString(true))
                {
                    if (42 == SelectedDevice) //this is global
                    {
                        Array.Copy(tempResult, 0, _reg_WUP, 0, tempResult.Length);
                    }
                    else
                    {
                        Array.Copy(tempResult, 6 * SelectedDevice, _reg_WUP, 6 * SelectedDevice, 6);
                    }
                    return true;
                }
                
            }
            return false;
        }
        /// <summary>
        /// Sends the selector and the six-byte block at 6 * SelectedDevice, with the check covering
        /// all seven bytes.
        /// </summary>
        private bool com_WUP_write()
        {
            byte[] A = new byte[1];
            A[0] = SelectedDevice;
            BlockCheck ^= SelectedDevice;
            serialPort.Write(A, 0, 1);
            serialPort.Write(_reg_WUP, 6 * SelectedDevice, 6);
            for (int i = 0; i < 6; i++)
            {
                BlockCheck ^= _reg_WUP[6 * SelectedDevice + i];
            }

            SendBlockCheck();
            return GotOKString(false);
        }
        /// <summary>
        /// Reads one byte for a valid device; an invalid index sends nothing and returns false,
        /// which processFrame retries.
        /// </summary>
        private bool com_ENG_read()
        {
            byte B = 0x00;
            byte[] A = new byte[1];

            if (SelectedDevice < NumArrans) //Legitimate
            {
                A[0] = SelectedDevice;
                BlockCheck ^= SelectedDevice;
                serialPort.Write(A, 0, 1);
                SendBlockCheck();
                B = (byte)serialPort.ReadByte();
                ResponseBC ^= B;
                if (GotOKString(true))
                {
                    _reg_ENG[SelectedDevice] = B;
                    return true;
                }
            }
            return false;
        }

        private bool com_ENG_write()
        {
            byte[] A;
            byte[] B = new byte[2];

            B[0] = _reg_ENG[SelectedDevice];
            A = new byte[1];
            if (SelectedDevice < NumArrans) //Legitimate
            {
                A[0] = SelectedDevice;
                BlockCheck ^= SelectedDevice;
                BlockCheck ^= B[0];
                serialPort.Write(A, 0, 1);
                serialPort.Write(B, 0, 1);
                SendBlockCheck();

                return GotOKString(false);
            }
            else return false;
        }

        /// <summary>
        /// Sends the first NumBytes of GenericCmdData and sets GenericPassFail from the
        /// acknowledgement.
        /// </summary>
        private bool com_GenericWrite(byte NumBytes)
        {
            bool passFail = false;
            for (int i = 0; i < NumBytes; i++) BlockCheck ^= GenericCmdData[i];
            serialPort.Write(GenericCmdData, 0, NumBytes);
            SendBlockCheck();
            if (GotOKString(false))
            {
                passFail = true;
                GenericPassFail = true;
            }
            else
            {
                GenericPassFail = false;
            }
            return passFail;
        }

        /// <summary>
        /// Updates only AFE byte 0, and only after the check passes; SamplingPeriod itself is not
        /// changed here.
        /// </summary>
        private bool com_SamplePeriodRead()
        {
            byte result;
            SendBlockCheck();
            result = (byte)serialPort.ReadByte();
            ResponseBC ^= result;
            if (GotOKString(true))
            {
                _reg_AFE[0] = result;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sends AFE byte 0, which SetSamplingPeriod has already set.
        /// </summary>
        private bool com_SamplePeriodWrite()
        {
            byte[] toWrite = new byte[1];

            toWrite[0] = _reg_AFE[0];
            BlockCheck ^= _reg_AFE[0];
            serialPort.Write(toWrite, 0, 1);
            SendBlockCheck();
            return GotOKString(false);
        }

        /// <summary>
        /// Example: the string "A1" XORs 65 and 49 into ResponseBC, then 10.
        /// </summary>
        private void UpdateBlockCheck(string StringToInclude)
        {
            int i;
            for (i = 0; i < StringToInclude.Length; i++)
            {
                ResponseBC ^=(byte)StringToInclude[i];
            }
            ResponseBC ^= 10; //\n always at the end of a string
        }

        /// <summary>
        /// Command 26 stores the type in BoardType; the return value says whether the reply checked
        /// out.
        /// </summary>
        private bool GetBoardType() {
            SendCommand(26);
            return GenericPassFail;
        }

        
        /// <summary>
        /// A valid window has 255 in bytes 0-3 and 28-30, and 254 or 253 in byte 31.
        /// </summary>
        private bool frameCheck(byte[] buf) {
            if (buf.Length == 32) {
                if( buf[0] == 255 && buf[1] == 255 && buf[2] == 255 && buf[3] == 255 && buf[28] == 255 && buf[29] == 255 && buf[30] == 255 && (buf[31] == 254 || buf[31] == 253)) return true;
            }
            return false;
        }


        /// <summary>
        /// processFrame guards this call with InitialisedTimer, so the handler is attached once.
        /// </summary>
        private void initialiseTimer() {
            timeoutTimer.Elapsed += new ElapsedEventHandler(timeoutTimer_Tick);
            timeoutTimer.Enabled = true;
        }

        /// <summary>
        /// Runs on a timer thread, separate from processFrame, and shares the two counters with it
        /// without locking.
        /// </summary>
        private void timeoutTimer_Tick(object source, ElapsedEventArgs e) {
            //increment timer counter, reset after 6 ticks
            USBDisconnectTimerCounter++;

            //if no samples arrived in 1.5 seconds, assume the board has been disconnected
            if (USBDisconnectTimerCounter >= 6) {
                //reset counter
                USBDisconnectTimerCounter = 0;

                //if there were no samples in the last cycle, set bool so situation can be handled
                if (countSamplesForUSBDisconnect < 1) {
                    countSamplesForUSBDisconnect = 0;
                    _noIncomingData = true;
                }
                //reset counter
                countSamplesForUSBDisconnect = 0;
            }
        }
    }
}
