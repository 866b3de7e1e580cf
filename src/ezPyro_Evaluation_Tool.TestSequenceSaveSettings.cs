/*
 * Runs a stepped capture sequence over sensor register settings and saves, loads and shows those
 * settings for the form. processTestSequence is called once per step. When SequenceState is 0 it
 * derives the starting CCP and AFE values from a file number; each call then loads the registers,
 * writes a commented header to the CSV writer, resets the sample counters and moves to the next
 * setting until the state reaches 3. updateStrings turns SequencedCCP, SequencedAFEP and
 * SequencedFreq into the text used in file names and headers. The save handler writes each
 * device's CCP, AFE and WUP registers and the scope choices in a fixed four-device layout,
 * switching the Detector's selected device as it goes; two check-box handlers keep single-device
 * and all-device programming modes exclusive and recolour the device buttons.
 */
namespace Jallatia
{
    using Microsoft.Win32;
    using System;
    using System.Drawing;
    using System.IO;
    using System.IO.Ports;
    using System.Security.Principal;
    using System.Windows.Forms;

    public partial class ezPyro_Evaluation_Tool : Form
    {
        // Methods
        private void processTestSequence(ushort FileNo)
        {
            // Only a fresh sequence (state 0) runs this setup: FileNo chooses where in the sweep
            // to start, and FN keeps the number used in output file names.
            if (this.SequenceState == 0)
            {
                // FileNo 0 starts at the first setting: bit 0 is set in both register bytes and
                // every field is zero.
                if (FileNo == 0)
                {
                    this.SequencedAFEP = 1;
                    this.SequencedCCP = 1;
                    this.CCPSequenceCtr = 0;
                    this.FN = 0;
                }
                else
                {
                    // Bits 1-3 of CCP take FileNo % 7, so the feedback field runs 0 to 6 every
                    // seven file numbers, with bit 0 set; for FileNo 10 this gives 3 * 2 + 1 = 7.
                    this.SequencedCCP = (byte)((FileNo % 7) * 2 + 1);
                    // File numbers from 112 (0x70) up set AFE bit 6, which updateStrings reads as
                    // high-pass enabled; below 112 bit 6 stays clear.
                    if (FileNo > 0x6f)
                    {
                        this.SequencedAFEP = 0x41;
                        // num counts groups of seven above 112. Its low four bits go to CCP bits
                        // 4-7 and its bits 4-5 go straight to AFE bits 4-5; for FileNo 120, CCP =
                        // 1 * 2 + 1 = 3, num = 1, CCP becomes 0x13 and AFE stays 0x41.
                        byte num = (byte)((FileNo - 0x70) / 7);
                        this.SequencedCCP = (byte)(this.SequencedCCP | (byte)((num & 15) << 4));
                        this.SequencedAFEP = (byte)(this.SequencedAFEP | ((byte)(num & 0x30)));
                        // The counter is the position within a 112-step AFE group, e.g. 120 % 112
                        // = 8.
                        this.CCPSequenceCtr = (byte)(FileNo % 0x70);
                    }
                    else
                    {
                        this.SequencedAFEP = 1;
                        // num2 counts groups of seven. Bits 0-1 go to CCP bits 6-7 and bits 2-3
                        // are shifted into AFE bits 4-5, while CCP bits 4-5 are forced to 11; for
                        // FileNo 10, num2 = 1, CCP becomes 0x77 and AFE stays 0x01.
                        byte num2 = (byte)(FileNo / 7);
                        this.SequencedCCP = (byte)(this.SequencedCCP | (byte)(((byte)(num2 & 3)) << 6 | 0x30));
                        this.SequencedAFEP = (byte)(this.SequencedAFEP | (byte)(((byte)(num2 & 12)) << 2));
                        // For FileNo 10: 10 % 28 = 10 and 10 / 7 = 1, so (1 + 1) * 21 + 10 = 52.
                        // The largest result, for FileNo % 28 = 27, is 4 * 21 + 27 = 111, which is
                        // still below 112, the point where the sweep below wraps.
                        this.CCPSequenceCtr = (byte)((((byte)((FileNo % 0x1c) / 7)) + 1) * 0x15 + (FileNo % 0x1c));
                    }
                    this.FN = FileNo;
                }
                // The frequency index restarts at 0, which is the "1" entry in updateStrings. The
                // strings are refreshed before the file name is built from them.
                this.SequencedFreq = 0;
                this.updateStrings();
                if (this.MC2000Present)
                {
                    // With the chopper present the frequency goes into the name, e.g. FileNo 10
                    // gives RootFilename + "10 400fF Disabled 0.6TOhm 180Hz 1Hz.csv".
                    // StreamWriter(string) replaces an existing file.
                    this.outFile = new StreamWriter(this.RootFilename + String.Format("{0:D}", this.FN) + this.FeedbackCap + this.HighPass + this.Transconductant + this.LowPass + " " + this.Freq + "Hz.csv");
                }
                else
                {
                    // Without the chopper the name ends at the low-pass text, e.g. RootFilename +
                    // "10 400fF Disabled 0.6TOhm 180Hz.csv".
                    this.outFile = new StreamWriter(this.RootFilename + String.Format("{0:D}", this.FN) + this.FeedbackCap + this.HighPass + this.Transconductant + this.LowPass + ".csv");
                }

            }
            // Runs on every call when the chopper is present. It enables the chopper, then waits
            // for its '>' prompt; ReadTo blocks until the prompt arrives or the port's read
            // timeout throws. It then sends the frequency for the current SequencedFreq.
            if (this.MC2000Present)
            {
                this.MC2000Port.Write("enable=1\r"); 
                    this.MC2000Port.ReadTo(">");
                    this.toolStripStatusLabelChopper.Text = "Setting MC2000 speed to " + this.Freq;
                    this.PrevFreq = this.Freq;
                    this.MC2000Port.DiscardOutBuffer();
                    this.MC2000Port.Write("freq=" + this.Freq + "\r");
                    // Clears the lock flag and restarts a 25-count dead time for the newly
                    // requested frequency.
                    this.FreqLocked = false;
                    this.LockingDeadtime = 25;
            }
            // Without the chopper every call reloads the registers. With it they are loaded only
            // while SequenceState is 0, so later calls change only the frequency.
            if (!this.MC2000Present || (this.SequenceState == 0))
            {
                // Streaming is stopped while the registers change and started again at the end of
                // the method.
                ezPyro_Evaluation_Tool.Detector.StreamingStop();
                this.SequenceState = 1;
                // All five CCP channel entries get the same value.
                byte[] buffer = new byte[] { this.SequencedCCP, this.SequencedCCP, this.SequencedCCP, this.SequencedCCP, this.SequencedCCP };
                ezPyro_Evaluation_Tool.Detector.reg_CCP = buffer;
                // The selected device's AFE register takes the step's value; the sample period and
                // the other devices keep theirs.
                byte[] registerArray = (byte[])ezPyro_Evaluation_Tool.Detector._reg_AFE.Clone();
                // Working on a clone means reg_AFE is handed a new array instead of _reg_AFE being
                // changed in place.
                registerArray[ezPyro_Evaluation_Tool.Detector.SelectedDevice + 1] = this.SequencedAFEP;
                ezPyro_Evaluation_Tool.Detector.reg_AFE = registerArray;
                this.fillCCP(ezPyro_Evaluation_Tool.Detector.reg_CCP);
                this.fillAFE(ezPyro_Evaluation_Tool.Detector.reg_AFE);
                // After loading, a feedback field of 6 (bits 1-3 = 0xC) is raised to 7 (0xE).
                // updateStrings shows both values as 3200fF, and the later +2 step starts from the
                // raised value.
                if ((this.SequencedCCP & 14) == 0xc)
                {
                    this.SequencedCCP = (byte)(this.SequencedCCP & 0xf1);
                    this.SequencedCCP = (byte)(this.SequencedCCP | 14);
                }
            }
            // If no writer is open, for instance on a call that starts with SequenceState already
            // past 0, one is opened with the same naming rules as above.
            if (this.outFile == null)
            {
                if (this.MC2000Present)
                {
                    this.outFile = new StreamWriter(this.RootFilename + String.Format("{0:D}", this.FN) + this.FeedbackCap + this.HighPass + this.Transconductant + this.LowPass + " " + this.Freq + "Hz.csv");
                }
                else
                {
                    this.outFile = new StreamWriter(this.RootFilename + String.Format("{0:D}", this.FN) + this.FeedbackCap + this.HighPass + this.Transconductant + this.LowPass + ".csv");
                }
                if (this.outFile == null)
                {
                    MessageBox.Show("Null file pointer");
                }
            }
            // Each call appends a '#' header describing the settings loaded above. The strings it
            // uses come from updateStrings, run either in state 0 or at the end of the previous
            // call.
            this.outFile.WriteLine("# " + Brand.SensorName() + " Data Capture File");
            this.outFile.WriteLine("# Saved by " + WindowsIdentity.GetCurrent().Name);
            this.outFile.WriteLine("# Date " + DateTime.Now.ToString("dd/MM/yyyy") + " " + DateTime.Now.ToString("HH:mm"));
            this.outFile.WriteLine("#==================================================================================================");
            this.outFile.WriteLine("# Feedback capacitor : " + this.FeedbackCap);
            this.outFile.WriteLine("# High Pass Filter : " + this.HighPass);
            this.outFile.WriteLine("# Feedback transconductant : " + this.Transconductant);
            this.outFile.WriteLine("# Low Pass Filter : " + this.LowPass);
            if (this.MC2000Present)
            {
                this.outFile.WriteLine("# Frequency : " + this.Freq + "Hz");
            }
            this.outFile.WriteLine("#==================================================================================================");
            // Resets the sample counters for the new step. noSamplesLeft is 1024 times the number
            // in textBoxMultiFast, so "4" gives 4096; Convert.ToInt32 throws if the text is not a
            // whole number.
            this.NumSamples = 0;
            this.Sum[0] = this.Sum[1] = this.Sum[2] = this.Sum[3] = this.Sum[4] = 0.0;
            this.noSamplesLeft = 0x400 * Convert.ToInt32(this.textBoxMultiFast.Text);
            this.labelCountdownT.Visible = true;
            this.labelCountdownD.Visible = true;
            // State 2 keeps later calls from repeating the state 0 setup.
            this.SequenceState = 2;
            // When AFE bit 6 is clear and CCP bits 1-5 are all zero, bits 4-5 are forced to 11 and
            // the counter jumps by 21, the same 21-per-group spacing used for FileNo below 112;
            // for example CCP 0x01 becomes 0x31 and counter 0 becomes 21.
            if (((this.SequencedAFEP & 0x40) == 0) && ((this.SequencedCCP & 0x3e) == 0))
            {
                this.SequencedCCP = (byte)(this.SequencedCCP | 0x30);
                this.CCPSequenceCtr = (byte)(this.CCPSequenceCtr + 0x15);
            }
            if (this.MC2000Present)
            {
                // Chopper mode sweeps the 17 frequencies in updateStrings (indices 0 to 16). FN
                // grows by 560 per frequency, and the sequence ends when the index reaches 17.
                this.FN = (ushort)(this.FN + 560);
                if (++this.SequencedFreq == 0x11)
                {
                    this.SequenceState = 3;
                }
            }
            else
            {
                // Without the chopper, FN counts steps one at a time.
                this.FN = (ushort)(this.FN + 1);
                // Restricted mode leaves the register bytes unchanged in this branch and ends once
                // FN reaches 7; starting from FileNo 0, that gives seven steps with FN 0 to 6.
                if (Detector.RestrictedPerformance == true) 
                {
                    if (this.FN >= 7)
                    {
                        this.SequenceState = 3;
                    }
                }
                else
                {
                    // Adding 2 moves the feedback field (bits 1-3) up by one. From field 7 the
                    // addition carries into bit 4, so 0x0F becomes 0x11.
                    this.SequencedCCP = (byte)(this.SequencedCCP + 2);
                    this.CCPSequenceCtr = (byte)(this.CCPSequenceCtr + 1);
                    // After 112 steps in one AFE setting, CCP and the counter restart and AFE bits
                    // 4-7 go up by one. Starting from AFE 0x01 the values run 0x11, 0x21 up to
                    // 0x71, and reaching 0x81 ends the sequence.
                    if (this.CCPSequenceCtr >= 0x70)
                    {
                        this.SequencedCCP = 1;
                        this.CCPSequenceCtr = 0;
                        this.SequencedAFEP = (byte)(this.SequencedAFEP + 0x10);
                        if (this.SequencedAFEP >= 0x81)
                        {
                            this.SequenceState = 3;
                        }
                    }
                }
            }
            // Streaming resumes with the new registers. The strings are then refreshed so that the
            // next call's header describes the settings that call will load.
            ezPyro_Evaluation_Tool.Detector.StreamingStart();
            this.updateStrings();
        }

                
        /// <summary>
        /// Decodes the sequence bytes into text: CCP bits 1-3 give the feedback capacitance, CCP
        /// bits 4-5 the high-pass (only when AFE bit 6 is set), CCP bits 6-7 the transconductance,
        /// AFE bits 4-5 the low-pass and SequencedFreq the chopper frequency. For CCP 0x77 and AFE
        /// 0x01 the result is 400fF, Disabled, 0.6TOhm and 180Hz.
        /// </summary>
        private void updateStrings()
        {
            // Masking with 14 drops bit 0. Field values 12 and 14 both fall to the default,
            // 3200fF.
            int CCPSeq = this.SequencedCCP & 14;
            switch (CCPSeq)
            {
                case 0:
                    this.FeedbackCap = " 50fF ";
                    break;

                case 2:
                    this.FeedbackCap = " 100fF ";
                    break;

                case 4:
                    this.FeedbackCap = " 200fF ";
                    break;

                case 6:
                    this.FeedbackCap = " 400fF ";
                    break;

                case 8:
                    this.FeedbackCap = " 800fF ";
                    break;

                case 10:
                    this.FeedbackCap = " 1600fF ";
                    break;

                default:
                    this.FeedbackCap = " 3200fF ";
                    break;
            }
            // AFE bit 6 decides whether the high-pass field is shown at all; when the bit is
            // clear, CCP bits 4-5 are ignored here.
            if ((0x40 == (this.SequencedAFEP & 0x40)) ==  (true))
            {
                int HPSeq = this.SequencedCCP & 0x30;
                switch (HPSeq)
                {
                    case 0:
                        this.HighPass = "1Hz ";
                        break;

                    case 0x10:
                        this.HighPass = "2Hz ";
                        break;

                    case 0x20:
                        this.HighPass = "4Hz ";
                        break;

                    default:
                        this.HighPass = "8Hz ";
                        break;
                }
            }
            else
            {
                this.HighPass = "Disabled ";
            }
            int TransSeq = this.SequencedCCP & 0xc0;
            switch (TransSeq)
            {
                case 0:
                    this.Transconductant = "1.2TOhm ";
                    break;

                case 0x40:
                    this.Transconductant = "0.6TOhm ";
                    break;

                case 0x80:
                    this.Transconductant = "0.3TOhm ";
                    break;

                default:
                    this.Transconductant = "0.15TOhm ";
                    break;
            }
            // The low-pass setting halves from 180Hz with each step of AFE bits 4-5.
            switch (this.SequencedAFEP & 0x30)
            {
                case 0:
                    this.LowPass = "180Hz";
                    break;

                case 0x10:
                    this.LowPass = "90Hz";
                    break;

                case 0x20:
                    this.LowPass = "45Hz";
                    break;

                default:
                    this.LowPass = "22.5Hz";
                    break;
            }
            // Indices above 16 match no case and leave Freq at its previous text.
            // processTestSequence ends its sweep when the index reaches 17.
            switch (this.SequencedFreq)
            {
                case 0:
                    this.Freq = "1";
                    break;

                case 1:
                    this.Freq = "2";
                    break;

                case 2:
                    this.Freq = "3";
                    break;

                case 3:
                    this.Freq = "4";
                    break;

                case 4:
                    this.Freq = "6";
                    break;

                case 5:
                    this.Freq = "8";
                    break;

                case 6:
                    this.Freq = "10";
                    break;

                case 7:
                    this.Freq = "12";
                    break;

                case 8:
                    this.Freq = "14";
                    break;

                case 9:
                    this.Freq = "18";
                    break;

                case 10:
                    this.Freq = "22";
                    break;

                case 11:
                    this.Freq = "26";
                    break;

                case 12:
                    this.Freq = "30";
                    break;

                case 13:
                    this.Freq = "40";
                    break;

                case 14:
                    this.Freq = "50";
                    break;

                case 15:
                    this.Freq = "75";
                    break;

                case 0x10:
                    this.Freq = "99";
                    break;
            }
        }




              /// <summary>
              /// Shows the About box modally; the call returns when the box is closed.
              /// </summary>
              private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutBox box = new AboutBox();
            box.ShowDialog();
        }


        /// <summary>
        /// checkBox1 and checkBox2 always end up opposite: checking this box selects single-device
        /// mode and unchecks the other. Setting the other box's Checked raises its change events
        /// only when the value actually changes, which stops any back-and-forth between the two
        /// handlers.
        /// </summary>
        private void programmingModeSingleDeviceCheckStateChanged(object sender, EventArgs e)
        {
            if (this.checkBox1.Checked ==  (true))
            {
                this.MultiProgrammingMode=false;
                this.checkBox2.Checked=false;
            }
            else
            {
                this.MultiProgrammingMode=true;
                this.checkBox2.Checked=true;
            }
            // In single-device mode only the button for DeviceSelected (0 to 3) turns green; any
            // other value leaves the colours as they were.
            if (this.MultiProgrammingMode == false)
            {
                if (this.DeviceSelected == 0)
                {
                    this.button1.BackColor = Color.Green;
                    this.button2.BackColor = Color.Crimson;
                    this.button3.BackColor = Color.Crimson;
                    this.button4.BackColor = Color.Crimson;
                }
                else if (this.DeviceSelected == 1)
                {
                    this.button1.BackColor = Color.Crimson;
                    this.button2.BackColor = Color.Green;
                    this.button3.BackColor = Color.Crimson;
                    this.button4.BackColor = Color.Crimson;
                }
                else if (this.DeviceSelected == 2)
                {
                    this.button1.BackColor = Color.Crimson;
                    this.button2.BackColor = Color.Crimson;
                    this.button3.BackColor = Color.Green;
                    this.button4.BackColor = Color.Crimson;
                }
                else if (this.DeviceSelected == 3)
                {
                    this.button1.BackColor = Color.Crimson;
                    this.button2.BackColor = Color.Crimson;
                    this.button3.BackColor = Color.Crimson;
                    this.button4.BackColor = Color.Green;
                }
            }
            else if (this.MultiProgrammingMode ==  (true))
            {
                // All four buttons turn green because every device is being programmed.
                this.button1.BackColor = Color.Green;
                this.button2.BackColor = Color.Green;
                this.button3.BackColor = Color.Green;
                this.button4.BackColor = Color.Green;
            }
        }

        /// <summary>
        /// Does the same as the single-device handler but starts from checkBox2.
        /// </summary>
        private void programmingModeAllDevicesCheckStateChanged(object sender, EventArgs e)
        {
            if (this.checkBox2.Checked ==  (true))
            {
                this.MultiProgrammingMode=true;
                this.checkBox1.Checked=false;
            }
            else
            {
                this.MultiProgrammingMode=false;
                this.checkBox1.Checked=true;
            }
            if (this.MultiProgrammingMode == false)
            {
                if (this.DeviceSelected == 0)
                {
                    this.button1.BackColor = Color.Green;
                    this.button2.BackColor = Color.Crimson;
                    this.button3.BackColor = Color.Crimson;
                    this.button4.BackColor = Color.Crimson;
                }
                else if (this.DeviceSelected == 1)
                {
                    this.button1.BackColor = Color.Crimson;
                    this.button2.BackColor = Color.Green;
                    this.button3.BackColor = Color.Crimson;
                    this.button4.BackColor = Color.Crimson;
                }
                else if (this.DeviceSelected == 2)
                {
                    this.button1.BackColor = Color.Crimson;
                    this.button2.BackColor = Color.Crimson;
                    this.button3.BackColor = Color.Green;
                    this.button4.BackColor = Color.Crimson;
                }
                else if (this.DeviceSelected == 3)
                {
                    this.button1.BackColor = Color.Crimson;
                    this.button2.BackColor = Color.Crimson;
                    this.button3.BackColor = Color.Crimson;
                    this.button4.BackColor = Color.Green;
                }
                // In the 2x2 view, the CCP boxes for sensors 2-4 are editable only in
                // single-device mode. The single-device handler above does not change these boxes.
                if (this.Single2x2SensorView ==  (true))
                {
                    this.MultiViewSensor2CCPTextBox.Enabled=true;
                    this.MultiViewSensor3CCPTextBox.Enabled = true;
                    this.MultiViewSensor4CCPTextBox.Enabled=true;
                }
            }
            else if (this.MultiProgrammingMode ==  (true))
            {
                this.button1.BackColor = Color.Green;
                this.button2.BackColor = Color.Green;
                this.button3.BackColor = Color.Green;
                this.button4.BackColor = Color.Green;
                if (this.Single2x2SensorView ==  (true))
                {
                    this.MultiViewSensor2CCPTextBox.Enabled = false;
                    this.MultiViewSensor3CCPTextBox.Enabled = false;
                    this.MultiViewSensor4CCPTextBox.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Opens the save dialog in the configured working directory. If OK returns an empty name,
        /// an error is shown and nothing is written.
        /// </summary>
        private void saveSettingsClick(object sender, EventArgs e)
        {
            string initialPath = SensorConfiguration.Instance.WorkingDirectory;
            SaveFileDialog dialog = new SaveFileDialog();

            dialog.Filter = "*.txt|*.txt";
            dialog.InitialDirectory = initialPath;

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                if ((dialog.FileName != null) && (dialog.FileName != ""))
                {
                    this.saveConfigFileData(dialog.FileName);
                }
                else
                {
                    MessageBox.Show("Invalid File path", "Error!");
                }
            }
        }

        /// <summary>
        /// Writes a fixed-layout text file: CCP blocks, then AFE blocks, then WUP blocks for each
        /// sensor, followed by the scope choices and an "End of Config" line. Devices beyond
        /// DevicesAvailable get placeholder values, so the file has four sensor blocks per section
        /// whenever DevicesAvailable is at most 4.
        /// </summary>
        private void saveConfigFileData(string Filename)
        {
            int i;
            int numDevicesSupported = 4; //array dimensioning constant
            // FileMode.Create replaces an existing file, and disposing the StreamWriter also
            // closes this stream.
            FileStream fileStream = new FileStream(Filename, FileMode.Create, FileAccess.ReadWrite);

            using (StreamWriter w = new StreamWriter(fileStream))
            {
                try
                {
                    // The current selection and Detector.Config are kept here so they can be
                    // restored after the loops below switch devices.
                    byte i_DeviceSelected = this.DeviceSelected;
                    byte[] DefaultConfig = new byte[7];
                    DefaultConfig = ezPyro_Evaluation_Tool.Detector.Config;

                    w.WriteLine(Brand.SensorName() + " register values");
                    w.WriteLine("To make this a default configuration file, to be loaded upon connection to a board, name it 'Default.txt' and store it in the " + Brand.CompanyName() + "\\" + Brand.SETAppName() + " folder in My Documents");

                    w.WriteLine("");
                    w.WriteLine("Number of devices = " + Convert.ToString(this.DevicesAvailable));

                    string stringValue;

                    for (i = 0; i < this.DevicesAvailable; i++)
                    {
                        this.DeviceSelected = Convert.ToByte(i);
                        ezPyro_Evaluation_Tool.Detector.SelectedDevice = this.DeviceSelected;
                        // The per-device config bytes are 5n+1 to 5n+5 followed by two zeros, e.g.
                        // device 2 gives 11, 12, 13, 14, 15, 0, 0. The selection and Config are
                        // set before that device's registers are read.
                        byte[] LocalConfig = { Convert.ToByte((this.DeviceSelected * 5) + 1), Convert.ToByte((this.DeviceSelected * 5) + 2), Convert.ToByte((this.DeviceSelected * 5) + 3), Convert.ToByte((this.DeviceSelected * 5) + 4), Convert.ToByte((this.DeviceSelected * 5) + 5), 0, 0 };
                        ezPyro_Evaluation_Tool.Detector.Config = LocalConfig;
                        w.WriteLine("Sensor" + Convert.ToString(i) + "CCP");
                        for (int j = 0; j < 5; j++)
                        {
                            // Each register is written as eight binary digits, so 5 becomes
                            // 00000101.
                            stringValue = "Channel " + Convert.ToString(j) + " = " + Convert.ToString(ezPyro_Evaluation_Tool.Detector.reg_CCP[j], 2).PadLeft(8, '0');
                            w.WriteLine(stringValue);
                        }
                    }
                    // Absent devices, up to the fourth, get five zero channels.
                    for (i = this.DevicesAvailable; i < numDevicesSupported; i++)
                    {
                        w.WriteLine("Sensor" + Convert.ToString(i) + "CCP");
                        for (int j = 0; j < 5; j++)
                        {
                            stringValue = "Channel " + Convert.ToString(j) + " = " + "00000000";
                            w.WriteLine(stringValue);
                        }
                    }
                    w.WriteLine("");

                    for (i = 0; i < this.DevicesAvailable; i++)
                    {
                        this.DeviceSelected = Convert.ToByte(i);
                        ezPyro_Evaluation_Tool.Detector.SelectedDevice = this.DeviceSelected;
                        byte[] LocalConfig = { Convert.ToByte((this.DeviceSelected * 5) + 1), Convert.ToByte((this.DeviceSelected * 5) + 2), Convert.ToByte((this.DeviceSelected * 5) + 3), Convert.ToByte((this.DeviceSelected * 5) + 4), Convert.ToByte((this.DeviceSelected * 5) + 5), 0, 0 };
                        ezPyro_Evaluation_Tool.Detector.Config = LocalConfig;
                        w.WriteLine("Sensor" + Convert.ToString(i) + "AFE");
                        // reg_AFE[0] is written as each device's sample-rate byte. The device's
                        // own AFE byte sits at index i + 1, the same layout processTestSequence
                        // uses.
                        stringValue = "Device " + Convert.ToString(i) + " Sample Rate Reg = " + Convert.ToString(ezPyro_Evaluation_Tool.Detector.reg_AFE[0], 2).PadLeft(8, '0');
                        w.WriteLine(stringValue);
                        stringValue = "Device " + Convert.ToString(i) + " AFE Reg = " + Convert.ToString(ezPyro_Evaluation_Tool.Detector.reg_AFE[i + 1], 2).PadLeft(8, '0');
                        w.WriteLine(stringValue);
                    }
                    for (i = this.DevicesAvailable; i < numDevicesSupported; i++)
                    {
                        w.WriteLine("Sensor" + Convert.ToString(i) + "AFE");
                        stringValue = "Device " + Convert.ToString(i) + " Sample Rate Reg = " + "00000000";
                        w.WriteLine(stringValue);
                        // Absent devices get a sample rate of 0 and the AFE placeholder 00001101.
                        stringValue = "Device " + Convert.ToString(i) + " AFE Reg = " + "00001101";
                        w.WriteLine(stringValue);
                    }
                    w.WriteLine("");

                    for (i = 0; i < this.DevicesAvailable; i++)
                    {
                        this.DeviceSelected = Convert.ToByte(i);
                        ezPyro_Evaluation_Tool.Detector.SelectedDevice = this.DeviceSelected;
                        byte[] LocalConfig = { Convert.ToByte((this.DeviceSelected * 5) + 1), Convert.ToByte((this.DeviceSelected * 5) + 2), Convert.ToByte((this.DeviceSelected * 5) + 3), Convert.ToByte((this.DeviceSelected * 5) + 4), Convert.ToByte((this.DeviceSelected * 5) + 5), 0, 0 };
                        string ChannelName = "";
                        int WUPOffset = 0;
                        ezPyro_Evaluation_Tool.Detector.Config = LocalConfig;
                        w.WriteLine("Sensor" + Convert.ToString(i) + "WUP");
                        for (int j = 0; j < 6; j++)
                        {
                            switch (j)
                            {
                                case 0:
                                    ChannelName = " UHT = ";
                                    break;

                                case 1:
                                    ChannelName = " ULT = ";
                                    break;

                                case 2:
                                    ChannelName = " LHT = ";
                                    break;

                                case 3:
                                    ChannelName = " LLT = ";
                                    break;

                                case 4:
                                    ChannelName = " WT = ";
                                    break;

                                case 5:
                                    ChannelName = " Ch Setting = ";
                                    break;
                            }
                            // reg_WUP holds six bytes per device, so device 1's WT entry (j = 4)
                            // is reg_WUP[10].
                            WUPOffset = (i * 6) + j;
                            stringValue = "Device " + Convert.ToString(i) + ChannelName + Convert.ToString(ezPyro_Evaluation_Tool.Detector.reg_WUP[WUPOffset], 2).PadLeft(8, '0');
                            w.WriteLine(stringValue);
                        }
                        w.WriteLine("");
                    }
                    // Absent devices get six zero WUP lines and a blank separator.
                    for (i = this.DevicesAvailable; i < numDevicesSupported; i++)
                    {
                        string ChannelName = "";
                        w.WriteLine("Sensor" + Convert.ToString(i) + "WUP");
                        for (int j = 0; j < 6; j++)
                        {
                            switch (j)
                            {
                                case 0:
                                    ChannelName = " UHT = ";
                                    break;

                                case 1:
                                    ChannelName = " ULT = ";
                                    break;

                                case 2:
                                    ChannelName = " LHT = ";
                                    break;

                                case 3:
                                    ChannelName = " LLT = ";
                                    break;

                                case 4:
                                    ChannelName = " WT = ";
                                    break;

                                case 5:
                                    ChannelName = " Ch Setting = ";
                                    break;
                            }
                            stringValue = "Device " + Convert.ToString(i) + ChannelName + "00000000";
                            w.WriteLine(stringValue);
                        }
                        w.WriteLine("");
                    }
                    w.WriteLine(Brand.SETAppName() + " scope settings");
                    // Each of the four scope combo boxes is saved as the number returnScopeChoice
                    // gives for its text.
                    stringValue = "Scope 2 Channel = " + Convert.ToString(this.returnScopeChoice(this.comboBox2.Text));
                    w.WriteLine(stringValue);
                    stringValue = "Scope 3 Channel = " + Convert.ToString(this.returnScopeChoice(this.comboBox3.Text));
                    w.WriteLine(stringValue);
                    stringValue = "Scope 4 Channel = " + Convert.ToString(this.returnScopeChoice(this.comboBox4.Text));
                    w.WriteLine(stringValue);
                    stringValue = "Scope 5 Channel = " + Convert.ToString(this.returnScopeChoice(this.comboBox5.Text));
                    w.WriteLine(stringValue);

                    w.WriteLine("");
                    w.WriteLine("End of Config");
                    // Restores the selection and config saved at the start. This runs only if
                    // every write above succeeded, so an exception leaves the last device
                    // selected.
                    this.DeviceSelected = i_DeviceSelected;
                    ezPyro_Evaluation_Tool.Detector.SelectedDevice = this.DeviceSelected;
                    ezPyro_Evaluation_Tool.Detector.Config = DefaultConfig;
                }
                finally
                {
                    if (w != null)
                    {
                        ((IDisposable)w).Dispose();
                    }
                }
            }
        }


        /// <summary>
        /// Loading requires the working directory to exist; if it does not, the user is told to
        /// save a config file first.
        /// </summary>
        private void loadSettingsClick(object sender, EventArgs e)
        {
            string initialPath = SensorConfiguration.Instance.WorkingDirectory;
            if (!Directory.Exists(initialPath))
            {
                MessageBox.Show("You must create a config file before loading one", "Error!");
            }
            else if (Directory.Exists(initialPath))
            {
                OpenFileDialog dialog = new OpenFileDialog();

                dialog.Filter = "*.txt|*.txt";
                dialog.InitialDirectory = initialPath;

                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // Only a file that exists when the dialog closes is passed to
                    // loadConfigFileData.
                    if (File.Exists(dialog.FileName) == true)
                    {
                        this.loadConfigFileData(dialog.FileName);
                    }
                    else
                    {
                        MessageBox.Show("Invalid File path", "Error!");
                    }
                }
            }
        }
    }
}
