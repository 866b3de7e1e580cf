/*
 * Runs a Windows Forms front end for a sensor board on a serial port. It probes the serial ports
 * for boards that answer a stop command and for an optical chopper, and lists the boards in the
 * Device menu. When a board is chosen from that menu, it wires the board's frames into five scope
 * windows, the sample converters, a settle-check, windowing and drift-removal chain, and the
 * per-frame handler update. Configure must succeed before streaming starts. The register bytes it
 * reads are shown in binary in the text boxes of whichever view is active, and copies are kept in
 * regCCPCopy and regAFECopy, indexed by DeviceSelected. While the frequency is locked, update
 * records chopper test runs to CSV files, writing statistics for the first 8192 samples of each
 * run and then stepping the chopper to its next frequency.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;
using System.Threading;
using System.Drawing;
namespace Jallatia
{
    public partial class ezPyro_Evaluation_Tool : Form
    {
        /// <summary>
        /// Builds the window: creates and embeds the scopes, fills the channel names, makes the
        /// settings folder the working directory, then probes the ports. Every control is left
        /// disabled until a board is connected.
        /// </summary>
        public ezPyro_Evaluation_Tool()
        {
            // Must run first, because the panels and numeric controls used below are created here.
            InitializeComponent();

            // Scope N plots frame channel N; panel0's scope is built like the others but the panel
            // stays hidden.
            Osc0 = new OscilloscopeWindow(0, 0);
            Osc1 = new OscilloscopeWindow(1, 0);
            Osc2 = new OscilloscopeWindow(2, 0);
            Osc3 = new OscilloscopeWindow(3, 0);
            Osc4 = new OscilloscopeWindow(4, 0);
            addOSWinToPanel(Osc0, panel0);
            addOSWinToPanel(Osc1, panel1);
            addOSWinToPanel(Osc2, panel2);
            addOSWinToPanel(Osc3, panel3);
            addOSWinToPanel(Osc4, panel4);

            // Four entries per device, device-major, as returnScopeChoice reads them.
            ChannelList = new String[16];
            for (int device = 0; device < 4; device++)
                for (int channel = 0; channel < 4; channel++)
                    ChannelList[device * 4 + channel] = "Device U" + (device + 1) + " - Channel " + (channel + 1);
            UnassignedChannelString = "Unassigned Scope";

            // The settings files live in My Documents\<company>\<application>, made the working
            // directory here; Save Default writes Default.txt there and connect loads it.
            string appFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), Brand.CompanyName(), Brand.SETAppName());
            // CreateDirectory does nothing if the folder already exists, so starting the program
            // again is harmless.
            Directory.CreateDirectory(appFolder);
            Directory.SetCurrentDirectory(appFolder);
            // The path is built from SensorConfiguration.Instance.WorkingDirectory, not from
            // appFolder, so the file's location follows that property.
            DefaultConfigFilePath = Path.Combine(SensorConfiguration.Instance.WorkingDirectory, "Default.txt");

            // The port scan runs before allDisable, so the menu already lists boards while the
            // other controls stay greyed out.
            initialPortScan();
            allDisable();
        }

        /// <summary>
        /// Lists in the Device menu, above "Rescan Ports" and "Disconnect", each serial port where a
        /// board answers the stop command; the entry text starts with the port name. A port where
        /// the optical chopper answers becomes MC2000Port.
        /// </summary>
        private void initialPortScan()
        {
            // Removes the port entries left by an earlier scan from the top of the menu. It stops
            // once the top item is Rescan or Disconnect, or once fewer than two items remain, so
            // those two entries are never removed.
            while (connectToolStripMenuItem.DropDownItems.Count >= 2
                   && !connectToolStripMenuItem.DropDownItems[0].ToString().Contains("Disconnect")
                   && !connectToolStripMenuItem.DropDownItems[0].ToString().Contains("Rescan"))
            {
                connectToolStripMenuItem.DropDownItems.RemoveAt(0);
            }

            // Counts the boards found so far, so each new entry is inserted just below the
            // previous one and the list keeps the order the ports were probed in.
            int found = 0;
            foreach (string portName in SerialPort.GetPortNames())
            {
                // Skips the port of a live board connection and the chopper's open port, so the
                // probe never reopens a port this window is already using.
                if ((Detector != null && Detector.isAlive() && Detector.comPort == portName) || (MC2000Port != null && MC2000Port.PortName == portName))
                    continue;
                if (boardAnswers(portName))
                {
                    // The port name comes first and is followed by a space, because the click
                    // handler takes the text before the first space as the port to open.
                    connectToolStripMenuItem.DropDownItems.Insert(found++, new ToolStripMenuItem(portName + " - " + Brand.SensorName() + " board"));
                }
                else if (!MC2000Present && chopperAnswers(portName))
                {
                    // Once a chopper has been found, the remaining ports are probed only for
                    // boards. chopperAnswers has already stored the open port in MC2000Port.
                    MC2000Present = true;
                }
            }
        }

        /// <summary>
        /// File > Gas Concentration: the gas screen, given its two channels (signal and reference,
        /// the rows 0 and 1 its RMS calculators take), the emitter on and off times and the sampling
        /// period, fed the board's frames while it is open. Its signal is Scope 1 and its reference
        /// Scope 2 (frame rows 1 and 2, moved to rows 0 and 1); the other rows stay as they are.
        /// </summary>
        private void gasConcentrationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The casts to short truncate, so each value must fit in 16 bits to reach the gas
            // screen unchanged.
            short[] emitterAndSampling = { (short)EmitterOnTime, (short)EmitterOffTime, (short)SampleTime };
            gasConcentrationForm gasForm = new gasConcentrationForm(2, emitterAndSampling);
            DataArrivedEvent frames = (data, time) =>
            {
                // Works on a clone, so the other delegates that receive the same frame still see
                // the original row order.
                Array scopes = (Array)data.Clone();
                // Array.Copy indexes a two-dimensional array in row-major order, so element
                // GetLength(1) is the start of row 1. With frames 4 columns wide, elements 4 to 11
                // (rows 1 and 2) are copied to elements 0 to 7 (rows 0 and 1).
                Array.Copy(data, data.GetLength(1), scopes, 0, 2 * data.GetLength(1));
                gasForm.inEvent(scopes, time);
            };
            Detector.addDelegate(frames);
            // Removes this same delegate instance when the screen closes, so frames stop reaching
            // a closed form. The null check covers a Detector that has since been cleared.
            gasForm.FormClosed += (s, args) => { if (Detector != null) Detector.removeDelegate(frames); };
            gasForm.Show();
        }

        /// <summary>
        /// A board answers the stop pair 77 88 with "ok\n" and its block check byte.
        /// </summary>
        private static bool boardAnswers(string portName)
        {
            try
            {
                // Uses 921600 baud, 8N1. The using block closes the port whichever way the probe
                // ends, so a board is never left held open.
                using (SerialPort port = new SerialPort(portName, 921600, Parity.None, 8, StopBits.One))
                {
                    // Any ReadByte that waits more than 400 ms throws TimeoutException. The catch
                    // below then reports the port as having no board, so a silent port cannot
                    // stall the scan.
                    port.ReadTimeout = 400;
                    port.WriteTimeout = 200;
                    port.Open();
                    port.DiscardInBuffer();
                    port.Write(new byte[] { 0x77, 0x88 }, 0, 2);
                    string reply = "";
                    // Bytes that come before "ok\n", such as frames still streaming, are collected
                    // and ignored until the reply ends with that text.
                    while (!reply.EndsWith("ok\n"))
                        reply += (char)port.ReadByte();
                    // Reads the block check byte only to make sure it arrives; its value is not
                    // checked. If it never comes, the timeout makes the probe fail.
                    port.ReadByte();
                    return true;
                }
            }
            catch (Exception)
            {
                // Any failure counts as "no board", whether the port is busy or missing, a write
                // or read times out, or the port cannot be opened.
                return false;
            }
        }

        /// <summary>
        /// The chopper answers "id?" with its name and its ">" prompt; the port stays open for the
        /// test sequence.
        /// </summary>
        private bool chopperAnswers(string portName)
        {
            // Not wrapped in using, because on success the open port is handed over to MC2000Port
            // and must stay open.
            SerialPort port = new SerialPort(portName, 115200, Parity.None, 8, StopBits.One);
            try
            {
                port.ReadTimeout = 1000;
                port.WriteTimeout = 200;
                // "\r" is the line ending the chopper's commands use here; the commands are
                // written with an explicit "\r".
                port.NewLine = "\r";
                port.Open();
                port.DiscardInBuffer();
                port.Write("id?\r");
                // ReadTo blocks until the ">" prompt or until the 1 s timeout. Only a reply
                // containing the chopper's identifier keeps the port.
                if (port.ReadTo(">").Contains("MC2000"))
                {
                    MC2000Port = port;
                    return true;
                }
            }
            catch (Exception)
            {
            }
            // On every failure path the port is closed here, so a port that is not kept is not
            // left open.
            if (port.IsOpen) port.Close();
            return false;
        }

        /// <summary>
        /// The chopper answers "freq?" with the frequency it runs at; it is locked once that is the
        /// frequency last sent to it (PrevFreq; Freq already names the next step's).
        /// </summary>
        private bool isMC2000FrequencyLocked()
        {
            try
            {
                // Drops any unread text first, so the reply parsed below belongs to this query.
                MC2000Port.DiscardInBuffer();
                MC2000Port.Write("freq?\r");
                // Splits on CR and LF and drops the empty pieces, so the last piece is the final
                // line before the prompt. For example, if the text were "freq?\r150\r", it would
                // split into "freq?" and "150", and 150 would be compared.
                string[] reply = MC2000Port.ReadTo(">").Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                // A non-numeric last line throws FormatException, and an empty reply gives an
                // index of -1; both are caught and reported as not locked.
                return Convert.ToInt32(reply[reply.Length - 1].Trim()) == Convert.ToInt32(PrevFreq);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Connects to the board named by the clicked entry; entries without the sensor name are
        /// ignored. The order matters: the frame delegates are wired, capture starts, the menu is
        /// trimmed, and the board is configured. Only after a successful Configure are the
        /// registers shown and the CSV converter attached, then streaming, the timers, the default
        /// settings and the analysis chain. A failed Configure or an empty port name unwires
        /// everything and disables the controls again.
        /// </summary>
        private void connectToolStripMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            string tempString = e.ClickedItem.Text;
            string[] tokens = tempString.Split(' ');
            // The port name is the text before the first space, as written by initialPortScan.
            string tempString2 = tokens[0];

            if (tempString.Contains(Brand.SensorName()))
            {
                try
                {
                    string comPortFound = tempString2;
                    if (comPortFound != "" && comPortFound != null)
                    {
                        // One Detector object is created and then reused for later connections;
                        // only its port changes.
                        if (null == Detector)
                            Detector = new PYDK_Asic_Arran_v01();
                        Detector.comPort = comPortFound;
                        // removeAllDelagates later passes a new delegate for the same method and
                        // instance, which compares equal to this one.
                        Detector.addDelegate(new DataArrivedEvent(update));
                        // A new converter is made on every connect, while toMixed is made once and
                        // kept.
                        toShorts = new ConvertSamples_Arran();
                        if (null == toMixed)
                            toMixed = new ConvertSamplesToMixedTypeArray_Arran();
                        Detector.addDelegate(toShorts.inEvent);
                        // Each scope receives every converted frame; the scope's own channel
                        // number picks the row it plots.
                        toShorts.outEvent += Osc0.updateEvent;
                        toShorts.outEvent += Osc1.updateEvent;
                        toShorts.outEvent += Osc2.updateEvent;
                        toShorts.outEvent += Osc3.updateEvent;
                        toShorts.outEvent += Osc4.updateEvent;

                        // Capture is started before Configure, which talks to the board over the
                        // connection opened here.
                        Detector.startCapture();

                        bool foundDisconnect = false;
                        // Removes the scanned board entries in the same way as initialPortScan,
                        // leaving Rescan and Disconnect.
                        while (connectToolStripMenuItem.DropDownItems.Count >= 2 && !foundDisconnect)
                        {
                            string tempstr = connectToolStripMenuItem.DropDownItems[0].ToString();
                            if (tempstr.Contains("Disconnect") || tempstr.Contains("Rescan"))
                            {
                                foundDisconnect = true;
                            }
                            else
                            {
                                connectToolStripMenuItem.DropDownItems.RemoveAt(0);
                            }
                        }

                        // Waits 300 ms before Configure is called.
                        Thread.Sleep(300);
                        bool configRetVal = Detector.Configure();
                        if (configRetVal)
                        {

                            buttonVisibilty();
                            updateBoardNumberText();
                            toolStripStatusLabelPort.Text = "Connected to : " + Detector.productString + " on " + Detector.comPort;
                            // Shows the first version byte as eight binary digits, so 5 appears as
                            // "00000101".
                            toolStripStatusLabelAsic.Text = "Asic Version : " + Convert.ToString(Detector.readAsicVersion()[0], 2).PadLeft(8, '0');
                            fillCCP(Detector.reg_CCP);
                            fillAFE(Detector.reg_AFE);
                            // A restricted device gets no wake-up controls, and its WUP register
                            // is never read into the form.
                            if (Detector.RestrictedPerformance)
                            {
                                buttonWUP.Enabled = buttonApplyWUP.Enabled = buttonRefreshWUP.Enabled = buttonGoToSleep.Enabled = buttonWakeUp.Enabled = false;
                                toolStripStatusLabelAsic.Text += "  RESTRICTED PERFORMANCE DEVICE";
                            }
                            else
                            {
                                buttonWUP.Enabled = buttonApplyWUP.Enabled = buttonRefreshWUP.Enabled = buttonGoToSleep.Enabled = buttonWakeUp.Enabled = true;
                                fillWUP(Detector.reg_WUP);
                            }

                            //select device types 
                            Detector.SelectedDevice = DeviceSelected;

                            // The CSV converter is attached only once configuration has succeeded.
                            Detector.addDelegate(toMixed.inEvent);
                            Thread.Sleep(300);

                            // The divider is AFE register 0 plus one. A register value of 3 gives
                            // 4, so update divides each raw value by 4 before subtracting 16384.
                            SampleTime = Detector.reg_AFE[0] + 1u;
                            toShorts.setDivider = SampleTime;

                            // Streaming starts only after the divider is set, so the first frames
                            // are already scaled correctly.
                            Detector.StreamingStart();
                            timerFreq.Enabled = true;
                            timerCapture.Enabled = true;

                            // The watchdog counter is reset before its timer runs, so a stale
                            // count from an earlier session does not trip it.
                            watchdog = 0;
                            timerWDog.Enabled = true;

                            // A handler is added on every successful connect, and
                            // removeAllDelagates removes one.
                            timerCSV.Tick += timerCSV_Tick;

                            fillChannelOptions();

                            disconnectToolStripMenuItem.Visible = true;

                            allEnable();
                            gUILayoutSelection();

                            // The default settings are loaded only after the controls are enabled
                            // and the layout is chosen. Each MultiView Applied call then runs for
                            // all four sensors.
                            if (System.IO.File.Exists(DefaultConfigFilePath))
                            {
                                bool goodLoad = loadConfigFileData(DefaultConfigFilePath);
                                if (goodLoad)
                                {
                                    MultiViewSensor1_Applied();
                                    MultiViewSensor2_Applied();
                                    MultiViewSensor3_Applied();
                                    MultiViewSensor4_Applied();

                                    MessageBox.Show("Loaded default configuration file.");
                                }
                                else
                                {
                                    MessageBox.Show("Problem loading default configuration file.", "Error");
                                }
                            }
                            updateGUI();
                            SettleCheck = new ezPyroTestNoiseDataSettleCheck();
                            DataWindow = new DataWindowing();
                            RemoveMeanDrift = new WindowedDataAverageDriftRemoval();
                            SettleCheck.LocalConfigArray = Detector.Config;
                            // Frames pass through SettleCheck (500 wide), then DataWindow (1000
                            // wide), then RemoveMeanDrift.
                            SettleCheck.WindowWidth = 500;
                            DataWindow.WindowWidth = 1000;
                            RemoveMeanDrift.ConfigArray = Detector.Config;
                            Detector.addDelegate(SettleCheck.inEvent);
                            SettleCheck.outEvent += DataWindow.inEvent;
                            DataWindow.outEvent += RemoveMeanDrift.inEvent;
                        }
                        else
                        {
                            MessageBox.Show(Brand.ShortName() + " hardware detected is not compatible with " + Brand.SETAppName() + " application");
                            wasActive = false;
                            // Unwires the frame handlers before stopping capture, so the board is
                            // left unconfigured and no outputs remain attached.
                            removeAllDelagates();
                            Detector.stopCapture();
                            disconnectToolStripMenuItem.Visible = false;
                            allDisable();
                        }
                    }
                    else
                    {
                        wasActive = false;
                        removeAllDelagates();
                        Detector.stopCapture();
                        disconnectToolStripMenuItem.Visible = false;
                        allDisable();
                    }
                }
                catch (Exception ex)
                {
                    // Any exception during connection is only reported. The wiring done before the
                    // exception stays in place.
                    MessageBox.Show("Exception thrown during configuration:\n" + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Reverses the wiring done on connect: scope subscriptions, the CSV timer handler, the CSV
        /// writer, the frame handlers and the analysis chain. It then clears the chain's
        /// accumulated state, so the next connection starts from empty windows.
        /// </summary>
        private void removeAllDelagates()
        {
            toShorts.outEvent -= Osc0.updateEvent;
            toShorts.outEvent -= Osc1.updateEvent;
            toShorts.outEvent -= Osc2.updateEvent;
            toShorts.outEvent -= Osc3.updateEvent;
            toShorts.outEvent -= Osc4.updateEvent;
            timerCSV.Tick -= timerCSV_Tick;
            // Unsubscribes the CSV writer from the converter before dropping it, so the dropped
            // writer receives no more frames.
            if (null != aCSVwriter)
            {
                toMixed.outEvent -= aCSVwriter.update;
                aCSVwriter = null;
            }
            writeStatus.Visible = false;
            Detector.removeDelegate(toShorts.inEvent);
            Detector.removeDelegate(new DataArrivedEvent(update));
            Detector.removeDelegate(SettleCheck.inEvent);
            SettleCheck.outEvent -= DataWindow.inEvent;
            DataWindow.outEvent -= RemoveMeanDrift.inEvent;
            SettleCheck.ResetVariables();
            DataWindow.ResetVars();
            RemoveMeanDrift.ResetVars();
        }

        /// <summary>
        /// Runs for every frame and counts it, but records only while FreqLocked is set. Each frame
        /// is a uint[,] read in column 0. noSamplesLeft and SequenceState decide between three
        /// cases: recording a sample, closing the file and moving to the next frequency, or marking
        /// an idle state once.
        /// </summary>
        private void update(System.Array data, DateTime time)
        {
            SamplesReceived++;
            Int16 c;
            if (FreqLocked)
            {
                // The time origin is the first locked frame, and every time written later is in
                // milliseconds since then.
                if (startTime == DateTime.MinValue)
                {
                    startTime = DateTime.Now;
                }
                string myOutputLine;
                uint[,] myData = (uint[,])data;
                if (noSamplesLeft > 0)  // Chopper specific testing.
                {
                    //Prepare for first sample.
                    if (0 == NumSamples)
                    {
                        // At the start of a run, min and max start from the first sample so the
                        // comparisons below have a base.
                        for (c = 0; c < 5; c++)
                        {
                            MaxValue[c] = MinValue[c] = myData[c, 0];
                        }
                    }
                    // Only the first 8192 samples are buffered; the arrays hold no more.
                    if (NumSamples < 8192)
                    {
                        // A tick is 100 ns, so dividing by 10000 gives milliseconds.
                        DateAndTime[NumSamples] = (uint)((DateTime.Now - startTime).Ticks / 10000);
                        // Row 7 of the frame holds the frame count, row 8 holds the emitter state,
                        // and rows 0-4 hold the five channels.
                        FrameCt[NumSamples] = myData[7, 0];
                        for (c = 0; c < 5; c++)
                        {
                            ChannelValue[NumSamples, c] = myData[c, 0];
                            // Sum holds raw, undivided values; the average below divides by
                            // SampleTime.
                            Sum[c] += myData[c, 0];
                            if (myData[c, 0] > MaxValue[c])
                            {
                                MaxValue[c] = myData[c, 0];
                            }
                            if (myData[c, 0] < MinValue[c])
                            {
                                MinValue[c] = myData[c, 0];
                            }
                        }
                        EmitterState[NumSamples] = (byte)myData[8, 0];
                    }
                    // A run of up to 8192 samples ends on its last sample. A longer run has its
                    // summary written at sample 8191, and the later samples are streamed raw by
                    // the block below.
                    if ((NumSamples < 8192 && 1 == noSamplesLeft) || (8191 == NumSamples && noSamplesLeft > 1))  // Last data being taken, analyse and close off the file
                    {
                        // Only a longer run gets here with samples still to come, so only its file
                        // carries this note.
                        if (noSamplesLeft > 1)
                        {
                            outFile.WriteLine("Statistics shown are derived from 1st 8192 samples only");
                        }
                        for (c = 0; c < 5; c++)
                        {
                            // Averages over NumSamples+1 samples, scaled by the divider. For
                            // example, four raw samples of 32768 each with SampleTime 2 give
                            // 131072 / 8 = 16384, which is written as 0 after the 16384 offset.
                            double Average = Sum[c] / ((NumSamples + 1) * SampleTime);
                            double myVar = 0;
                            // Accumulates squared deviations of the divided samples from the
                            // average; dividing by the count and taking the square root gives the
                            // RMS written below.
                            for (Int16 i = 0; i <= NumSamples; i++)
                            {
                                myVar += ((double)ChannelValue[i, c] / SampleTime - Average) * ((double)ChannelValue[i, c] / SampleTime - Average);
                            }
                            myOutputLine = string.Format("Average for channel {0}: {1:D5}     Peak to Peak: {2}     RMS: {3}", c, (int)Average - 16384, (MaxValue[c] - MinValue[c]) / SampleTime, (int)Math.Sqrt(myVar / (NumSamples + 1)));
                            outFile.WriteLine(myOutputLine);
                        }
                        outFile.WriteLine("#==================================================================================================");
                        outFile.WriteLine("#Time (from PC), Frame Count (from ASIC), ch0, ch1, ch2, ch3, ch4, Emitter");
                        for (Int16 i = 0; i <= NumSamples; i++)
                        {
                            myOutputLine = string.Format("{0},{1}", DateAndTime[i], FrameCt[i]);
                            for (int j = 0; j < 5; j++)
                            {
                                // D5 pads to five digits, so a value of 12 is written as "00012".
                                // Values below the 16384 midpoint come out negative.
                                myOutputLine += string.Format(",{0:D5}", ((int)ChannelValue[i, j] / SampleTime - 16384));
                            }
                            // An emitter byte of 1 is written as ON; any other value is written as
                            // OFF.
                            myOutputLine += (1 == EmitterState[i]) ? ",ON" : ",OFF";
                            outFile.WriteLine(myOutputLine);
                        }
                        // Flushes the file without closing it. It stays open for streamed samples
                        // and is closed when the run ends.
                        outFile.Flush();
                    }
                    // After sample 8191, each frame is written straight to the file with the same
                    // time, scaling and format as the buffered rows.
                    if (NumSamples >= 8192)
                    {
                        myOutputLine = string.Format("{0},{1}", (DateTime.Now - startTime).Ticks / 10000, myData[7, 0]);
                        for (int j = 0; j < 5; j++)
                        {
                            myOutputLine += string.Format(",{0:D5}", ((int)myData[j, 0] / SampleTime - 16384));
                        }
                        myOutputLine += (1 == myData[8, 0]) ? ",ON" : ",OFF";
                        outFile.WriteLine(myOutputLine);
                    }

                    // Counted after the writes, so NumSamples is the zero-based index of this
                    // sample inside the blocks above.
                    NumSamples++;
                    noSamplesLeft--;
                    OutputCounter++;
                    return;
                }
                else if ((noSamplesLeft == 0) && (SequenceState > 1))  // File being closed off and opened afresh  SequenceState = 0 is passive, 3 is test end.
                {
                    // Closes this run's file before the next is opened; SequenceState 3 means no
                    // further run follows.
                    closeOutFile();
                    if (3 != SequenceState)  // Not the last time, we test again
                    {
                        if (MC2000Present)
                        {
                            toolStripStatusLabelChopper.Text = "Setting MC2000 speed to " + Freq;
                            // Stores the frequency being sent in PrevFreq, which
                            // isMC2000FrequencyLocked compares against.
                            PrevFreq = Freq;
                            MC2000Port.DiscardOutBuffer();
                            MC2000Port.Write("freq=" + Freq + "\r");
                            // Clearing FreqLocked pauses recording in update until the lock is set
                            // again.
                            FreqLocked = false;
                            // The file name joins RootFilename, FN in decimal, the four filter
                            // setting strings and the frequency, so each step writes its own file.
                            outFile = new System.IO.StreamWriter(RootFilename + string.Format("{0:D}", FN) + FeedbackCap + HighPass + Transconductant + LowPass + " " + Freq + "Hz.csv");
                        }
                        else
                        {
                            // Without a chopper, the name omits the frequency.
                            outFile = new System.IO.StreamWriter(RootFilename + string.Format("{0:D}", FN) + FeedbackCap + HighPass + Transconductant + LowPass + ".csv");
                        }
                    }
                    else
                    {
                        toolStripStatusLabelChopper.Text = "";
                        // Marks the sequence as finished; no new file is opened.
                        ChopperTestComplete = true;
                    }
                }
                else if (0 == noSamplesLeft & 0 == SequenceState)
                {
                    noSamplesLeft--; // so this doesnt go off again
                }
            }
        }

        /// <summary>
        /// A Form can only be placed inside a panel when TopLevel is false. The plot limits are
        /// copied from the numeric controls once, at embedding time.
        /// </summary>
        private void addOSWinToPanel(OscilloscopeWindow osWind, Panel pan)
        {
            osWind.TopLevel = false;
            osWind.Size = pan.Size;
            osWind.propertiesForm.yMax = (int)numericUpDown_PlotMaxY.Value;
            osWind.propertiesForm.yMin = (int)numericUpDown_PlotMinY.Value;
            osWind.propertiesForm.xMax = (int)numericUpDown_PlotRangeX.Value;
            osWind.propertiesForm.gridSpacing = (int)numericUpDown_GridSpacing.Value;
            pan.Controls.Add(osWind);
            osWind.Show();
        }

        /// <summary>
        /// Shows the CCP register bytes as eight binary digits in the boxes of the active view and
        /// keeps a copy in regCCPCopy. Single2x2SensorView also resets the selected device to 0.
        /// Each branch then calls the matching Applied methods. For example, a byte of 0x12 is
        /// shown as "00010010".
        /// </summary>
        private void fillCCP(Byte[] tempCCP)
        {
            if (DetailedView)
            {
                // The detailed view shows all five bytes and copies them into the selected
                // device's row.
                textBoxCCP0.Text = Convert.ToString(tempCCP[0], 2).PadLeft(8, '0');
                textBoxCCP1.Text = Convert.ToString(tempCCP[1], 2).PadLeft(8, '0');
                textBoxCCP2.Text = Convert.ToString(tempCCP[2], 2).PadLeft(8, '0');
                textBoxCCP3.Text = Convert.ToString(tempCCP[3], 2).PadLeft(8, '0');
                textBoxCCP4.Text = Convert.ToString(tempCCP[4], 2).PadLeft(8, '0');
                for (int i = 0; i < 5; i++)
                {
                    regCCPCopy[DeviceSelected, i] = tempCCP[i];
                }
                textBoxCCP0.BackColor = SystemColors.Window;
                textBoxCCP1.BackColor = SystemColors.Window;
                textBoxCCP2.BackColor = SystemColors.Window;
                textBoxCCP3.BackColor = SystemColors.Window;
                textBoxCCP4.BackColor = SystemColors.Window;
                //just to correct for write button
                if (DeviceSelected == 0)
                    MultiViewSensor1_Applied();
                if (DeviceSelected == 1)
                    MultiViewSensor2_Applied();
                if (DeviceSelected == 2)
                    MultiViewSensor3_Applied();
                if (DeviceSelected == 3)
                    MultiViewSensor4_Applied();
            }
            else if (MultipleSinglePixelSensorView)
            {
                if (!MultiProgrammingMode) //NORMAL (1-4) SINGLE PIXEL PROGRAMMING AND MONITORING
                {
                    if (DeviceSelected == 0)
                    {
                        // In this view each sensor's box shows byte 2; only the selected device's
                        // box and row change.
                        MultiViewSensor1CCPTextBox.Text = Convert.ToString(tempCCP[2], 2).PadLeft(8, '0');
                        for (int i = 0; i < 5; i++)
                        {
                            regCCPCopy[DeviceSelected, i] = tempCCP[i];
                        }
                    }
                    else if (DeviceSelected == 1)
                    {
                        MultiViewSensor2CCPTextBox.Text = Convert.ToString(tempCCP[2], 2).PadLeft(8, '0');
                        for (int i = 0; i < 5; i++)
                        {
                            regCCPCopy[DeviceSelected, i] = tempCCP[i];
                        }
                    }
                    else if (DeviceSelected == 2)
                    {
                        MultiViewSensor3CCPTextBox.Text = Convert.ToString(tempCCP[2], 2).PadLeft(8, '0');
                        for (int i = 0; i < 5; i++)
                        {
                            regCCPCopy[DeviceSelected, i] = tempCCP[i];
                        }
                    }
                    else if (DeviceSelected == 3)
                    {
                        MultiViewSensor4CCPTextBox.Text = Convert.ToString(tempCCP[2], 2).PadLeft(8, '0');
                        for (int i = 0; i < 5; i++)
                        {
                            regCCPCopy[DeviceSelected, i] = tempCCP[i];
                        }
                    }
                    if (DeviceSelected == 0) MultiViewSensor1_Applied();
                    if (DeviceSelected == 1) MultiViewSensor2_Applied();
                    if (DeviceSelected == 2) MultiViewSensor3_Applied();
                    if (DeviceSelected == 3) MultiViewSensor4_Applied();
                }
                else if (MultiProgrammingMode) //MODIFIED SINGLE PIXEL PROGRAMMING (2x2 or not), SINGLE SELECTION, MULTI OUTPUT.
                {
                    // Multi programming shows byte 2 in all four boxes and copies the five bytes
                    // into the row of every available device, so all sensors share one setting.
                    MultiViewSensor1CCPTextBox.Text = Convert.ToString(tempCCP[2], 2).PadLeft(8, '0');
                    MultiViewSensor2CCPTextBox.Text = Convert.ToString(tempCCP[2], 2).PadLeft(8, '0');
                    MultiViewSensor3CCPTextBox.Text = Convert.ToString(tempCCP[2], 2).PadLeft(8, '0');
                    MultiViewSensor4CCPTextBox.Text = Convert.ToString(tempCCP[2], 2).PadLeft(8, '0');
                    for (int j = 0; j < DevicesAvailable; j++)
                    {
                        for (int i = 0; i < 5; i++)
                        {
                            regCCPCopy[j, i] = tempCCP[i];
                        }
                    }
                    MultiViewSensor1_Applied();
                    MultiViewSensor2_Applied();
                    MultiViewSensor3_Applied();
                    MultiViewSensor4_Applied();
                }
            }
            else if (Single2x2SensorView)
            {
                // This view always uses device 0, and the reset also reaches Detector, so the
                // selection stays at 0 after this call.
                DeviceSelected = 0;
                Detector.SelectedDevice = DeviceSelected;
                if (!MultiProgrammingMode)
                {
                    // In the 2x2 view, bytes 1 to 4 fill sensor boxes 1 to 4, one byte each.
                    MultiViewSensor1CCPTextBox.Text = Convert.ToString(tempCCP[1], 2).PadLeft(8, '0');
                    MultiViewSensor2CCPTextBox.Text = Convert.ToString(tempCCP[2], 2).PadLeft(8, '0');
                    MultiViewSensor3CCPTextBox.Text = Convert.ToString(tempCCP[3], 2).PadLeft(8, '0');
                    MultiViewSensor4CCPTextBox.Text = Convert.ToString(tempCCP[4], 2).PadLeft(8, '0');

                    for (int i = 0; i < 5; i++)
                    {
                        regCCPCopy[DeviceSelected, i] = tempCCP[i];
                    }
                }
                else if (MultiProgrammingMode)
                {
                    MultiViewSensor1CCPTextBox.Text = Convert.ToString(tempCCP[2], 2).PadLeft(8, '0');
                    MultiViewSensor2CCPTextBox.Text = Convert.ToString(tempCCP[2], 2).PadLeft(8, '0');
                    MultiViewSensor3CCPTextBox.Text = Convert.ToString(tempCCP[2], 2).PadLeft(8, '0');
                    MultiViewSensor4CCPTextBox.Text = Convert.ToString(tempCCP[2], 2).PadLeft(8, '0');

                    for (int j = 0; j < DevicesAvailable; j++)
                    {
                        for (int i = 0; i < 5; i++)
                        {
                            regCCPCopy[j, i] = tempCCP[i];
                        }
                    }
                }

                MultiViewSensor1_Applied();
                MultiViewSensor2_Applied();
                MultiViewSensor3_Applied();
                MultiViewSensor4_Applied();
            }
        }

        /// <summary>
        /// Shows the AFE register in binary for the active view. Byte 0 is the shared byte and byte
        /// k+1 belongs to device k. regAFECopy is set to this same array, not to a copy.
        /// </summary>
        private void fillAFE(Byte[] tempAFE)
        {
            if (DetailedView)
            {

                textBoxAFE0.Text = Convert.ToString(tempAFE[0], 2).PadLeft(8, '0').PadLeft(8, '0');
                // Device k's own byte sits at index k+1, so device 2 shows byte 3.
                textBoxAFE1.Text = Convert.ToString(tempAFE[DeviceSelected + 1], 2).PadLeft(8, '0');
                regAFECopy = tempAFE;
                textBoxAFE0.BackColor = SystemColors.Window;
                textBoxAFE1.BackColor = SystemColors.Window;
                //just to correct for write button
                if (DeviceSelected == 0)
                    MultiViewSensor1_Applied();
                if (DeviceSelected == 1)
                    MultiViewSensor2_Applied();
                if (DeviceSelected == 2)
                    MultiViewSensor3_Applied();
                if (DeviceSelected == 3)
                    MultiViewSensor4_Applied();

            }

            else if (MultipleSinglePixelSensorView)
            {
                if (!MultiProgrammingMode)//NORMAL (1-4) SINGLE PIXEL PROGRAMMING AND MONITORING
                {
                    // Each available device's boxes show the shared byte 0 and that device's own
                    // byte.
                    if (DevicesAvailable > 0)
                    {
                        MultiViewSensor1AFE0TextBox.Text = Convert.ToString(tempAFE[0], 2).PadLeft(8, '0');
                        MultiViewSensor1AFE1TextBox.Text = Convert.ToString(tempAFE[1], 2).PadLeft(8, '0');
                        regAFECopy = tempAFE;
                    }
                    if (DevicesAvailable > 1)
                    {
                        MultiViewSensor2AFE0TextBox.Text = Convert.ToString(tempAFE[0], 2).PadLeft(8, '0');
                        MultiViewSensor2AFE1TextBox.Text = Convert.ToString(tempAFE[2], 2).PadLeft(8, '0');
                        regAFECopy = tempAFE;
                    }
                    if (DevicesAvailable > 2)
                    {
                        MultiViewSensor3AFE0TextBox.Text = Convert.ToString(tempAFE[0], 2).PadLeft(8, '0');
                        MultiViewSensor3AFE1TextBox.Text = Convert.ToString(tempAFE[3], 2).PadLeft(8, '0');
                        regAFECopy = tempAFE;
                    }
                    if (DevicesAvailable > 3)
                    {
                        MultiViewSensor4AFE0TextBox.Text = Convert.ToString(tempAFE[0], 2).PadLeft(8, '0');
                        MultiViewSensor4AFE1TextBox.Text = Convert.ToString(tempAFE[4], 2).PadLeft(8, '0');
                        regAFECopy = tempAFE;
                    }
                    if (DeviceSelected == 0) MultiViewSensor1_Applied();
                    if (DeviceSelected == 1) MultiViewSensor2_Applied();
                    if (DeviceSelected == 2) MultiViewSensor3_Applied();
                    if (DeviceSelected == 3) MultiViewSensor4_Applied();
                }
                else if (MultiProgrammingMode) //MODIFIED SINGLE PIXEL PROGRAMMING (2x2 or not), SINGLE SELECTION, MULTI OUTPUT.
                {
                    // Copies the selected device's bytes to every device, but each device keeps
                    // its own bit 2 (value 4, high-pass) taken from Detector.reg_AFE. For example,
                    // a selected byte of 00010001 becomes 00010101 for a device whose register has
                    // that bit set. TEMPAFEbyte has five slots, so at most four devices fit.
                    Byte[] TEMPAFEbyte = new byte[5];
                    Byte[] tempReadBytes = new byte[2];

                    if (DeviceSelected == 0)
                    {
                        tempReadBytes[0] = tempAFE[0];
                        tempReadBytes[1] = tempAFE[DeviceSelected + 1];
                    }
                    else if (DeviceSelected == 1)
                    {
                        tempReadBytes[0] = tempAFE[0];
                        tempReadBytes[1] = tempAFE[DeviceSelected + 1];
                    }
                    else if (DeviceSelected == 2)
                    {
                        tempReadBytes[0] = tempAFE[0];
                        tempReadBytes[1] = tempAFE[DeviceSelected + 1];
                    }
                    else if (DeviceSelected == 3)
                    {
                        tempReadBytes[0] = tempAFE[0];
                        tempReadBytes[1] = tempAFE[DeviceSelected + 1];
                    }
                    Byte yup2;


                    // The loop changes the selection to each device in turn, so the user's choice
                    // is saved here and restored after the loop.
                    Byte tempDevice = DeviceSelected;
                    for (int j = 0; j < DevicesAvailable; j++)
                    {
                        DeviceSelected = Convert.ToByte(j);
                        Detector.SelectedDevice = DeviceSelected;

                        TEMPAFEbyte[0] = tempReadBytes[0];
                        TEMPAFEbyte[j + 1] = tempReadBytes[1];

                        //enables only non multi view high pass filter if clicked
                        yup2 = Detector.reg_AFE[j + 1];
                        // Bit 2 follows the device's current register, whatever the copied byte
                        // holds.
                        if ((Convert.ToInt32(yup2) & 4) != 0)
                        {
                            TEMPAFEbyte[j + 1] |= 4; //add 4 - high pass filtering
                        }
                        else
                        {
                            TEMPAFEbyte[j + 1] &= 251;//else remove high pass filtering
                        }

                        if (DeviceSelected == 0)
                        {
                            MultiViewSensor1AFE0TextBox.Text = Convert.ToString(TEMPAFEbyte[0], 2).PadLeft(8, '0');
                            MultiViewSensor1AFE1TextBox.Text = Convert.ToString(TEMPAFEbyte[j + 1], 2).PadLeft(8, '0');
                            regAFECopy = tempAFE;
                        }
                        else if (DeviceSelected == 1)
                        {
                            MultiViewSensor2AFE0TextBox.Text = Convert.ToString(TEMPAFEbyte[0], 2).PadLeft(8, '0');
                            MultiViewSensor2AFE1TextBox.Text = Convert.ToString(TEMPAFEbyte[j + 1], 2).PadLeft(8, '0');
                            regAFECopy = tempAFE;
                        }
                        else if (DeviceSelected == 2)
                        {
                            MultiViewSensor3AFE0TextBox.Text = Convert.ToString(TEMPAFEbyte[0], 2).PadLeft(8, '0');
                            MultiViewSensor3AFE1TextBox.Text = Convert.ToString(TEMPAFEbyte[j + 1], 2).PadLeft(8, '0');
                            regAFECopy = tempAFE;
                        }
                        else if (DeviceSelected == 3)
                        {
                            MultiViewSensor4AFE0TextBox.Text = Convert.ToString(TEMPAFEbyte[0], 2).PadLeft(8, '0');
                            MultiViewSensor4AFE1TextBox.Text = Convert.ToString(TEMPAFEbyte[j + 1], 2).PadLeft(8, '0');
                            regAFECopy = tempAFE;
                        }
                    }
                    // Runs all four Applied methods before the selection is restored, so they see
                    // the device the loop stopped on.
                    MultiViewSensor1_Applied();
                    MultiViewSensor2_Applied();
                    MultiViewSensor3_Applied();
                    MultiViewSensor4_Applied();
                    DeviceSelected = tempDevice;
                    Detector.SelectedDevice = DeviceSelected;
                }
            }
            else if (Single2x2SensorView)
            {
                // The 2x2 view fills only sensor 1's boxes, with bytes 0 and 1.
                MultiViewSensor1AFE0TextBox.Text = Convert.ToString(tempAFE[0], 2).PadLeft(8, '0');

                MultiViewSensor1AFE1TextBox.Text = Convert.ToString(tempAFE[1], 2).PadLeft(8, '0');
                regAFECopy = tempAFE;
                MultiViewSensor1_Applied();
                MultiViewSensor2_Applied();
                MultiViewSensor3_Applied();
                MultiViewSensor4_Applied();
            }
        }
    }
}
