/*
 * Records detector frames to a CSV file and lets other forms reach the shared Detector settings
 * through static methods. saveToCSV builds the header from Detector.Config and creates aCSVwriter.
 * It then either subscribes the writer's update to toMixed.outEvent at once or leaves
 * timerCSV_Tick to subscribe and unsubscribe it in repeating windows. Stopping, from the menu or
 * from stopCaptureFromSaturationWarning, closes the writer, unsubscribes it, lets
 * cSVSaturationUpdate rename the file when SaturationFlagForCSVFileHeader is set, and then nulls
 * aCSVwriter. timerCSV_Tick treats a null writer as idle and restores the controls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using System.IO;

namespace Jallatia
{
    public partial class ezPyro_Evaluation_Tool : Form
    {
        /// <summary>
        /// Asks the user for a file name and limit, then starts a new capture. The label table is
        /// built first, and any earlier writer's update is passed to Detector's removeDelegate
        /// before aCSVwriter is replaced. If the dialog returns Abort nothing further changes. If
        /// creating the writer throws, the exception text is shown and the menu keeps its old text,
        /// because the text is the last thing set in the try block.
        /// </summary>
        private void saveToCSV(int noSamples)
        {
            // Count of configured frame slots. It decides how many label columns the header gets
            // and is passed to SetToUseNumChannels as the number of configured channels.
            byte ValidDevices = Convert.ToByte(Detector.Config.GetLength(0));
            string[] DetectorConfigCopy = new string[Detector.Config.GetLength(0)];

            //array divider value grabbed to allow for use with other csv file methods
            toMixed.setDivider = Detector._reg_AFE[0] + 1u;
            // The header below has a column for each of the seven frame channels, unassigned ones
            // included, so none is blanked.
            toMixed.sensorConfig = new byte[] { 1, 1, 1, 1, 1, 1, 1 };

            // Each config code becomes a column label. Codes 1, 6, 11 and 16 are a sensor's test
            // channel, and the four codes after each are that sensor's Ch1 to Ch4, so code 9 gives
            // "Sensor 2 Ch3". Code 0 gives "Unassigned".
            for (int i = 0; i < Convert.ToInt16(Detector.Config.GetLength(0)); i++)
            {
                switch (Convert.ToInt16(Detector.Config[i]))
                {
                    case 0:
                        DetectorConfigCopy[i] = "Unassigned";
                        break;
                    case 1:
                        DetectorConfigCopy[i] = "Sensor 1 Test Channel";
                        break;
                    case 2:
                        DetectorConfigCopy[i] = "Sensor 1 Ch1";
                        break;
                    case 3:
                        DetectorConfigCopy[i] = "Sensor 1 Ch2";
                        break;
                    case 4:
                        DetectorConfigCopy[i] = "Sensor 1 Ch3";
                        break;
                    case 5:
                        DetectorConfigCopy[i] = "Sensor 1 Ch4";
                        break;
                    case 6:
                        DetectorConfigCopy[i] = "Sensor 2 Test Channel";
                        break;
                    case 7:
                        DetectorConfigCopy[i] = "Sensor 2 Ch1";
                        break;
                    case 8:
                        DetectorConfigCopy[i] = "Sensor 2 Ch2";
                        break;
                    case 9:
                        DetectorConfigCopy[i] = "Sensor 2 Ch3";
                        break;
                    case 10:
                        DetectorConfigCopy[i] = "Sensor 2 Ch4";
                        break;
                    case 11:
                        DetectorConfigCopy[i] = "Sensor 3 Test Channel";
                        break;
                    case 12:
                        DetectorConfigCopy[i] = "Sensor 3 Ch1";
                        break;
                    case 13:
                        DetectorConfigCopy[i] = "Sensor 3 Ch2";
                        break;
                    case 14:
                        DetectorConfigCopy[i] = "Sensor 3 Ch3";
                        break;
                    case 15:
                        DetectorConfigCopy[i] = "Sensor 3 Ch4";
                        break;
                    case 16:
                        DetectorConfigCopy[i] = "Sensor 4 Test Channel";
                        break;
                    case 17:
                        DetectorConfigCopy[i] = "Sensor 4 Ch1";
                        break;
                    case 18:
                        DetectorConfigCopy[i] = "Sensor 4 Ch2";
                        break;
                    case 19:
                        DetectorConfigCopy[i] = "Sensor 4 Ch3";
                        break;
                    case 20:
                        DetectorConfigCopy[i] = "Sensor 4 Ch4";
                        break;
                    // Codes the table does not list, such as 21, get the same label as code 0.
                    default:
                        DetectorConfigCopy[i] = "Unassigned";
                        break;
                }
            }

            if (Detector == null)
            {
                MessageBox.Show("Cannot start data capture before the detector is connected", "Error!");
                return;
            }

            // A writer left from an earlier capture is detached from Detector here, before
            // aCSVwriter is overwritten below and the old reference is lost.
            if (aCSVwriter != null)
            { ((Detector)Detector).removeDelegate(aCSVwriter.update); }

            // The form's own SuppressCSVSaturationWarning check box is placed on the dialog and
            // preset from SuppressSatCSVWarning. Its state can then be read back from the same
            // field after the dialog closes.
            CSVDialogueFile dialog = new CSVDialogueFile();
            dialog.Height = 200;
            this.SuppressCSVSaturationWarning.Location = new Point(16, 135);
            this.SuppressCSVSaturationWarning.AutoSize = true;
            this.SuppressCSVSaturationWarning.Checked = SuppressSatCSVWarning;
            this.SuppressCSVSaturationWarning.Name = "CSV Saturation Warning";
            this.SuppressCSVSaturationWarning.Size = new System.Drawing.Size(118, 17);
            this.SuppressCSVSaturationWarning.TabIndex = 0;
            this.SuppressCSVSaturationWarning.Text = "Suppress Saturation Warning Box";
            this.SuppressCSVSaturationWarning.UseVisualStyleBackColor = true;
            dialog.Controls.Add(this.SuppressCSVSaturationWarning);

            // Only Abort cancels. Any other result goes on to build the header and the writer.
            if (dialog.ShowDialog() == DialogResult.Abort)
            { return; }

            // Saved before the writer is created, so the choice is kept even if creation below
            // fails.
            SuppressSatCSVWarning = SuppressCSVSaturationWarning.Checked;

            // The first header line is the marker that cSVSaturationUpdate later replaces, so its
            // text must stay in step with that method. Label columns follow Time and Approximate
            // Time, one per config slot up to seven. With ValidDevices 3 that gives slots 0 to 2,
            // then Frame and Emitter. Every field, the last one included, is followed by
            // tempSplit.
            String DerivedHeaderRow = "No Saturation Detected\n"
                            + "Time" + tempSplit
                            + "Approximate Time (ms)" + tempSplit
                            + DetectorConfigCopy[0] + tempSplit
                            + ((ValidDevices > 1) ? DetectorConfigCopy[1] + tempSplit : "")
                            + ((ValidDevices > 2) ? DetectorConfigCopy[2] + tempSplit : "")
                            + ((ValidDevices > 3) ? DetectorConfigCopy[3] + tempSplit : "")
                            + ((ValidDevices > 4) ? DetectorConfigCopy[4] + tempSplit : "")
                            + ((ValidDevices > 5) ? DetectorConfigCopy[5] + tempSplit : "")
                            + ((ValidDevices > 6) ? DetectorConfigCopy[6] + tempSplit : "")
                            + "Frame" + tempSplit
                            + "Emitter" + tempSplit;

            try
            {
                // The file always goes into the configured working directory. The dialog supplies
                // only the name, which is joined to the directory with a backslash.
                CSVFileNameCopy = SensorConfiguration.Instance.WorkingDirectory + "\\" + dialog.FileName;

                // A maxNoSamples of 0 selects the constructor without a limit. Otherwise isTime
                // decides how the number is read: either as milliseconds, so 5000 becomes a
                // five-second TimeSpan, or as a sample count.
                if (dialog.maxNoSamples == 0)
                    aCSVwriter = new CSVFileWriter(CSVFileNameCopy, DerivedHeaderRow);
                else if (dialog.isTime == true)
                    aCSVwriter = new CSVFileWriter(CSVFileNameCopy, DerivedHeaderRow, TimeSpan.FromMilliseconds(dialog.maxNoSamples));
                else
                    aCSVwriter = new CSVFileWriter(CSVFileNameCopy, DerivedHeaderRow, dialog.maxNoSamples);

                aCSVwriter.setSeperator(tempSplit);  //sets comma or semi colon as the seperator before writing any samples
                // Seven frame channels, of which ValidDevices are configured. This matches the
                // seven-entry sensorConfig set above.
                aCSVwriter.SetToUseNumChannels(7, ValidDevices);

                // Without timing features the writer is attached to every frame from now on and
                // the timer is stopped. With them, timerCSV_Tick attaches and detaches the writer
                // in windows, so nothing is attached here.
                if (!MainUseTimingFeatures)
                {
                    toMixed.outEvent += aCSVwriter.update;
                    timerCSV.Enabled = false;
                }
                else
                {
                    timerCSV.Enabled = true;
                }
                // The menu click handler compares this text to choose between starting and
                // stopping.
                saveToCSVToolStripMenuItem.Text = "Stop CSV Capture";
            }
            catch (Exception e)
            {
                MessageBox.Show("Error: " + e.ToString());
            }
        }

        /// <summary>
        /// Toggles capture by comparing the menu text. "Save to CSV" starts a new capture, and any
        /// other text stops the current one. Without a connected detector only an error box is
        /// shown.
        /// </summary>
        private void saveToCSVToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (Detector != null)
            {
                if (saveToCSVToolStripMenuItem.Text == "Save to CSV")
                {
                    saveToCSV(0);
                }
                else
                {
                    // close is called only while the writer reports isCapturing as true.
                    if ((aCSVwriter != null) && (aCSVwriter.isCapturing == true))
                        aCSVwriter.close();

                    // Stopping is only offered while a capture has a writer: the menu goes back
                    // to "Save to CSV" as soon as it is dropped below.
                    toMixed.outEvent -= aCSVwriter.update;

                    // Renames the finished file when saturation was flagged. cSVSaturationUpdate
                    // returns false in every case, which clears the flag for the next capture.
                    SaturationFlagForCSVFileHeader = cSVSaturationUpdate(CSVFileNameCopy, SaturationFlagForCSVFileHeader);

                    // A null writer also tells timerCSV_Tick to show the idle state and re-enable
                    // the combo boxes on its next tick.
                    aCSVwriter = null;
                    saveToCSVToolStripMenuItem.Text = "Save to CSV";
                }
            }
            else
            {
                MessageBox.Show("Cannot save to file before connected to device.", "Error!");
            }
        }

        /// <summary>
        /// Runs on each timer tick. While a writer exists it shows the writing status, keeps the
        /// menu at "Stop CSV Capture" and locks the five combo boxes. Once the writer is null it
        /// reverses all three. With timing features on, it also opens and closes the write windows.
        /// </summary>
        private void timerCSV_Tick(object sender, EventArgs e)
        {
            if (aCSVwriter != null)
            {
                writeStatus.Visible = true;
                saveToCSVToolStripMenuItem.Text = "Stop CSV Capture";

                //both setting the combo boxes without update and reset and setting with applied clicked
                //leads to interesting readings due to reset not occuring instantly on the truly simultaneous
                //buttons clicked method

                // due to this the timing may not start until after the reset of the device upon first opening
                //this therefore disables combo boxes whilst csv file is being written rather than just warns the user
                // as occurs with other display options to change

                comboBox1.Enabled = false;
                comboBox2.Enabled = false;
                comboBox3.Enabled = false;
                comboBox4.Enabled = false;
                comboBox5.Enabled = false;

                // WaitCSVWritingCounter counts every tick, while WriteCSVWritingCounter counts
                // only inside a write window. Windows therefore start a fixed number of ticks
                // apart, measured start to start, and each lasts its own fixed number of ticks.
                if (MainUseTimingFeatures == true)
                {
                    if (TimedWriteToCSV == true)
                    {
                        WriteCSVWritingCounter++;
                        WaitCSVWritingCounter++;
                    }
                    else
                    {
                        WaitCSVWritingCounter++;
                    }

                    // A window opens once TotalTimePeriod * 4 ticks have passed; with
                    // TotalTimePeriod 90 that is every 360th tick. AppendRowWithDateandTime is
                    // raised just as the writer is attached again.
                    if (WaitCSVWritingCounter >= TotalTimePeriod * 4)
                    {
                        WaitCSVWritingCounter = 0;
                        TimedWriteToCSV = true;
                        AppendRowWithDateandTime = true;

                        toMixed.outEvent += aCSVwriter.update;
                    }

                    // The window closes after MainTimeSamples * 4 ticks of writing;
                    // MainTimeSamples 5 gives 20 ticks. The writer is then detached until the next
                    // window opens.
                    if (WriteCSVWritingCounter >= MainTimeSamples * 4)
                    {
                        WriteCSVWritingCounter = 0;
                        TimedWriteToCSV = false;

                        toMixed.outEvent -= aCSVwriter.update;
                    }
                }
            }
            else
            {
                // With no writer, capture has ended or never started, so the status, the menu text
                // and the combo boxes go back to their idle state.
                writeStatus.Visible = false;
                saveToCSVToolStripMenuItem.Text = "Save to CSV";
                comboBox1.Enabled = true;
                comboBox2.Enabled = true;
                comboBox3.Enabled = true;
                comboBox4.Enabled = true;
                comboBox5.Enabled = true;
            }
        }

        /// <summary>
        /// Lets the user edit the timed capture settings. It is refused without a detector or while
        /// a capture is running, so the window lengths cannot change mid-capture. After OK, the
        /// period is recomputed from the static hour, minute and second fields as they are once the
        /// dialog returns. For example, 1 h 2 min 3 s gives 3600 + 120 + 3 = 3723.
        /// </summary>
        private void cSVFileOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A snapshot of the current fields, handed to the options form.
            ushort[] MainTimingPeriod = { MainHours, MainMinutes, MainSeconds };
            DialogResult result = System.Windows.Forms.DialogResult.None;

            if (Detector == null)
            { MessageBox.Show("Cannot enter csv file options before detector connected", "Error!"); return; }

            if (aCSVwriter != null)
            { MessageBox.Show("Cannot enter csv file options while writing a csv file", "Error!"); return; }

            ET_CSV_File_Writer_Options Options = new ET_CSV_File_Writer_Options(MainUseTimingFeatures, MainTimingPeriod, MainTimeSamples);
            result = Options.ShowDialog();

            if (result == DialogResult.Abort)
            {
                Options.Close();
                return;
            }

            if (result == DialogResult.OK)
            {
                // The sum is worked in int from the ushort fields, so even 65535 hours fits before
                // the conversion to UInt32.
                TotalTimePeriod = Convert.ToUInt32((MainHours * 60 * 60) + (MainMinutes * 60) + (MainSeconds));
                Options.Close();
            }
        }

        /// <summary>
        /// Writes MainHours, MainMinutes and MainSeconds into period[0] to period[2]. An array
        /// shorter than three throws IndexOutOfRangeException.
        /// </summary>
        public static void setCSVFileOptions(bool Use, ushort[] period, UInt32 CSVSamples)
        {
            Use = MainUseTimingFeatures;
            period[0] = MainHours;
            period[1] = MainMinutes;
            period[2] = MainSeconds;
            CSVSamples = MainTimeSamples;
        }

        /// <summary>
        /// Overwrites the static timing settings with the given values, reading period[0] to
        /// period[2] as hours, minutes and seconds. TotalTimePeriod is not recomputed here;
        /// cSVFileOptionsToolStripMenuItem_Click does that after its dialog returns OK.
        /// </summary>
        public static void getCSVFileOptions(bool Use, ushort[] period, UInt32 CSVSamples)
        {
            MainUseTimingFeatures = Use;
            MainHours = period[0];
            MainMinutes = period[1];
            MainSeconds = period[2];
            MainTimeSamples = CSVSamples;
        }

        /// <summary>
        /// Turns a scope menu text into the channel numbering that saveToCSV reads from
        /// Detector.Config. Device Un matches Sensor n there, so "Device U2 - Channel 3" gives 9,
        /// which saveToCSV labels "Sensor 2 Ch3". Test channel codes 1, 6, 11 and 16 are never
        /// produced. "Unassigned Scope" and any unlisted text give 0.
        /// </summary>
        private byte returnScopeChoice(string ScopeChoice)
        {
            byte ScopeChoiceReg = 0;

            switch (ScopeChoice)
            {
                case "Unassigned Scope":
                    ScopeChoiceReg = 0;
                    break;
                case "Device U1 - Channel 1":
                    ScopeChoiceReg = 2;
                    break;
                case "Device U1 - Channel 2":
                    ScopeChoiceReg = 3;
                    break;
                case "Device U1 - Channel 3":
                    ScopeChoiceReg = 4;
                    break;
                case "Device U1 - Channel 4":
                    ScopeChoiceReg = 5;
                    break;
                case "Device U2 - Channel 1":
                    ScopeChoiceReg = 7;
                    break;
                case "Device U2 - Channel 2":
                    ScopeChoiceReg = 8;
                    break;
                case "Device U2 - Channel 3":
                    ScopeChoiceReg = 9;
                    break;
                case "Device U2 - Channel 4":
                    ScopeChoiceReg = 10;
                    break;
                case "Device U3 - Channel 1":
                    ScopeChoiceReg = 12;
                    break;
                case "Device U3 - Channel 2":
                    ScopeChoiceReg = 13;
                    break;
                case "Device U3 - Channel 3":
                    ScopeChoiceReg = 14;
                    break;
                case "Device U3 - Channel 4":
                    ScopeChoiceReg = 15;
                    break;
                case "Device U4 - Channel 1":
                    ScopeChoiceReg = 17;
                    break;
                case "Device U4 - Channel 2":
                    ScopeChoiceReg = 18;
                    break;
                case "Device U4 - Channel 3":
                    ScopeChoiceReg = 19;
                    break;
                case "Device U4 - Channel 4":
                    ScopeChoiceReg = 20;
                    break;

            }

            return ScopeChoiceReg;
        }

        /// <summary>
        /// Turns a channel code, given as text, into a position from 0 to 15 counted as (sensor -
        /// 1) * 4 + (channel - 1). For example, "14" is Sensor 3 Ch3 and gives 2 * 4 + 2 = 10.
        /// Codes 0 and 2, the test channel codes 1, 6, 11 and 16, and any unlisted text all give 0,
        /// so these cannot be told apart from the result.
        /// </summary>
        private byte returnScopeIndexChoice(String ConfigString)
        {
            byte ScopeChoiceReg = 0;

            switch (ConfigString)
            {
                case "0":
                    ScopeChoiceReg = 0;
                    break;
                case "1":
                    ScopeChoiceReg = 0;
                    break;
                case "2":
                    ScopeChoiceReg = 0;
                    break;
                case "3":
                    ScopeChoiceReg = 1;
                    break;
                case "4":
                    ScopeChoiceReg = 2;
                    break;
                case "5":
                    ScopeChoiceReg = 3;
                    break;
                case "6":
                    ScopeChoiceReg = 0;
                    break;
                case "7":
                    ScopeChoiceReg = 4;
                    break;
                case "8":
                    ScopeChoiceReg = 5;
                    break;
                case "9":
                    ScopeChoiceReg = 6;
                    break;
                case "10":
                    ScopeChoiceReg = 7;
                    break;
                case "11":
                    ScopeChoiceReg = 0;
                    break;
                case "12":
                    ScopeChoiceReg = 8;
                    break;
                case "13":
                    ScopeChoiceReg = 9;
                    break;
                case "14":
                    ScopeChoiceReg = 10;
                    break;
                case "15":
                    ScopeChoiceReg = 11;
                    break;
                case "16":
                    ScopeChoiceReg = 0;
                    break;
                case "17":
                    ScopeChoiceReg = 12;
                    break;
                case "18":
                    ScopeChoiceReg = 13;
                    break;
                case "19":
                    ScopeChoiceReg = 14;
                    break;
                case "20":
                    ScopeChoiceReg = 15;
                    break;
            }
            return ScopeChoiceReg;
        }

        /// <summary>
        /// Finds the master device and sets the stream and power labels from the cached register
        /// copies. It shows one warning box for each state that stops data reaching the PC. On
        /// every path, whatever ApplyAllClicked was on entry, the method ends with WarningCounter
        /// at zero and ApplyAllClicked false.
        /// </summary>
        public void updateGUI()
        {

            //Updates GUI with a warning whenever the any combination arrangements of connected devices
            //is going to result in no data being read back to the pc

            bool MasterCCPExceptionOff = false;
            bool MasterCCPExceptionNotStreaming = false;
            bool MasterCCPExceptionLowPower = false;

            // 255 marks that no master has been found.
            byte MasterDevice = 255;

            // Device i's AFE copy sits at regAFECopy[i + 1]. A device with bit 2 (0x4) clear
            // counts as master, and the loop keeps the last such device: if devices 0 and 2 both
            // qualify, device 2 is used.
            for (int i = 0; i < DevicesAvailable; i++)
            {
                if ((Convert.ToInt32(regAFECopy[i + 1]) & 0x4) == 0)
                {
                    MasterDevice = Convert.ToByte(i);
                }
            }

            if (MasterDevice != 255)
            {

                // The master needs at least one of its five CCP copies with bit 0 set. If none has
                // it, the master is reported as having no channels enabled.
                if (((regCCPCopy[MasterDevice, 0] & 0x1) == 0x1) || ((regCCPCopy[MasterDevice, 1] & 0x1) == 0x1) ||
                    ((regCCPCopy[MasterDevice, 2] & 0x1) == 0x1) || ((regCCPCopy[MasterDevice, 3] & 0x1) == 0x1) ||
                    ((regCCPCopy[MasterDevice, 4] & 0x1) == 0x1))
                {
                    // With channels enabled, AFE bit 0 must also be set, or the interrupt warning
                    // is shown. Bit 3 (0x8) then decides between Streaming and the clock output
                    // warning.
                    if ((regAFECopy[MasterDevice + 1] & 1) == 1)
                    {
                        if ((regAFECopy[MasterDevice + 1] & 8) == 8)
                        {
                            this.labelStStream.Text = "Streaming";
                            this.labelStStream.ForeColor = Color.Green;
                            this.ApplyAllClicked = false;
                        }
                        else
                        {
                            this.labelStStream.Text = "Not Streaming";
                            this.labelStStream.ForeColor = Color.Red;
                            MasterCCPExceptionNotStreaming = true;
                            this.WarningCounter++;

                            if (ApplyAllClicked == false)
                            {
                                MessageBox.Show("Master device clock output is disabled", "Warning");
                                this.WarningCounter = 0;
                            }

                            if (ApplyAllClicked == true)
                            {
                                MessageBox.Show("Master device clock output is disabled", "Warning");
                                this.WarningCounter = 0;
                                this.ApplyAllClicked = false;
                            }
                        }
                    }
                    else
                    {
                        this.labelStStream.Text = "Not Streaming";
                        this.labelStStream.ForeColor = Color.Red;
                        MasterCCPExceptionOff = true;
                        this.WarningCounter++;

                        if (ApplyAllClicked == false)
                        {
                            MessageBox.Show("Master device interrupt output disabled", "Warning");
                            this.WarningCounter = 0;
                        }

                        if (ApplyAllClicked == true)
                        {
                            MessageBox.Show("Master device interrupt output disabled", "Warning");
                            this.WarningCounter = 0;
                            this.ApplyAllClicked = false;
                        }
                    }
                }
                else
                {
                    this.labelStStream.Text = "Not Streaming";
                    this.labelStStream.ForeColor = Color.Red;
                    MasterCCPExceptionLowPower = true;
                    this.WarningCounter++;

                    if (ApplyAllClicked == false)
                    {
                        MessageBox.Show("Master device has no channels enabled", "Warning");
                        this.WarningCounter = 0;
                    }

                    if (ApplyAllClicked == true)
                    {
                        MessageBox.Show("Master device has no channels enabled", "Warning");
                        this.WarningCounter = 0;
                        this.ApplyAllClicked = false;
                    }
                }

                // Bit 7 (0x80) of the master's AFE copy selects the power label. It is checked
                // whatever the streaming result was.
                if ((regAFECopy[MasterDevice + 1] & 0x80) == 0x80)
                {
                    this.labelStNorm.Text = "Low Power";
                    this.labelStNorm.ForeColor = Color.Blue;
                    this.ApplyAllClicked = false;
                }
                else
                {
                    this.labelStNorm.Text = "Normal Power";
                    this.labelStNorm.ForeColor = Color.Green;
                    this.ApplyAllClicked = false;
                }
            }
            else
            {
                // No device had bit 2 clear, so the stream label shows Not Streaming and the
                // no-master box appears.
                if (MasterDevice == 255)
                {
                    this.labelStStream.Text = "Not Streaming";
                    this.labelStStream.ForeColor = Color.Red;

                    //If there is no master
                    this.WarningCounter++;

                    if (ApplyAllClicked == false)
                    {
                        MessageBox.Show("No devices set as master", "Warning");
                        this.WarningCounter = 0;
                    }

                    if (ApplyAllClicked == true)
                    {
                        MessageBox.Show("No devices set as master", "Warning");
                        this.WarningCounter = 0;
                        this.ApplyAllClicked = false;
                    }
                }
            }

            // Reached on every path. When none of the three master warnings was raised, which
            // includes the no-master case, the flag and the counter are cleared here.
            if ((MasterCCPExceptionOff == false) && (MasterCCPExceptionNotStreaming == false) && (MasterCCPExceptionLowPower == false))
            {
                ApplyAllClicked = false;
                this.WarningCounter = 0;
            }

        }

        /// <summary>
        /// Accepts only a non-empty string made of '0' and '1' characters. The first failure shows
        /// one error box and returns false; for example, "1021" stops at the '2'. A null argument
        /// throws at ToCharArray before any box appears.
        /// </summary>
        public static Boolean checkRegsString(string TextField)
        {
            //converts text field to character array
            char[] CharArray = TextField.ToCharArray();

            //counts number of iterations required by checking through length of this array
            //message box appears if not a string made up of only 0's and 1's, or if it is empty
            //error check here so its only done once
            if (CharArray.Length == 0)
            {
                MessageBox.Show("Only binary values may be entered into registers", "Error");
                return false;
            }
            for (int k = 0; k < CharArray.GetLength(0); k++)
            {
                if (CharArray[k] != '0' && CharArray[k] != '1')
                {
                    MessageBox.Show("Only binary values may be entered into registers", "Error");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Stores a copy, so later changes to the caller's array do not reach Detector.Config. A
        /// null array throws when Clone is called on it.
        /// </summary>
        public static void setDetectorConfig(Byte[] NewConfig)
        {
            Detector.Config = (Byte[])(NewConfig.Clone());
        }

        /// <summary>
        /// Returns a copy, so callers cannot change Detector.Config through the returned array.
        /// </summary>
        public static Byte[] getDetectorConfig()
        {
            return (Byte[])(Detector.Config.Clone());
        }

        /// <summary>
        /// Follows the same copying rule as the config pair, applied to reg_WUP.
        /// </summary>
        public static void setDetectorWUP(Byte[] NewWUP)
        {
            Detector.reg_WUP = (Byte[])(NewWUP.Clone());
        }

        public static Byte[] getDetectorWUP()
        {
            return (Byte[])(Detector.reg_WUP.Clone());
        }

        /// <summary>
        /// Static, like the other accessors here, so other forms can reach the shared Detector
        /// without holding a reference to this form.
        /// </summary>
        public static void sleepFromOtherForm()
        {
            Detector.ArranGoToSleep();
        }

        public static void wakeupFromOtherForm()
        {
            Detector.ArranWakeUp();
        }

        /// <summary>
        /// Returns an upper threshold pair, UHT first. When UHT is at least ULT the given values
        /// come back, and equal values are accepted. Otherwise the current reg_WUP[0] and
        /// reg_WUP[1] come back with an error box. For example, UHT 10 with ULT 20 returns the old
        /// values.
        /// </summary>
        public static Byte[] checkUpperWUP(Byte Passed_UHT, Byte Passed_ULT)
        {
            Byte[] returnArray = new byte[2];

            if (Passed_UHT >= Passed_ULT)
            {
                returnArray[0] = Passed_UHT;
                returnArray[1] = Passed_ULT;
            }
            else
            {
                returnArray[0] = Detector.reg_WUP[0];
                returnArray[1] = Detector.reg_WUP[1];
                MessageBox.Show("Ensure that UHT is greater than ULT for a wake up condition to be possible.\n" +
                    "To ensure device will not wake up set UHT equal to ULT", "Error");
                return returnArray;
            }

            return returnArray;
        }

        /// <summary>
        /// Applies the same rule to the lower pair, falling back to reg_WUP[2] and reg_WUP[3].
        /// </summary>
        public static Byte[] checkLowerWUP(Byte Passed_LHT, Byte Passed_LLT)
        {
            Byte[] returnArray = new byte[2];

            if (Passed_LHT >= Passed_LLT)
            {
                returnArray[0] = Passed_LHT;
                returnArray[1] = Passed_LLT;
            }
            else
            {
                returnArray[0] = Detector.reg_WUP[2];
                returnArray[1] = Detector.reg_WUP[3];
                MessageBox.Show("Ensure that LHT is greater than LLT for a wake up condition to be possible.\n" +
                    "To ensure device will not wake up set LHT equal to LLT", "Error");
                return returnArray;
            }

            return returnArray;
        }

        /// <summary>
        /// When OkToUpdate is true and the file exists, this copies the file to a name prefixed
        /// with Saturation_Occurred_. The first-line marker written by saveToCSV is swapped for a
        /// notice, and the original is then deleted. It returns false in every case, so callers
        /// clear their flag by storing the result.
        /// </summary>
        private static bool cSVSaturationUpdate(String FinishedCSV, bool OkToUpdate)
        {
            if (OkToUpdate == true)
            {
                // Only the file name is prefixed, not a folder whose name holds the same text.
                int nameStart = FinishedCSV.LastIndexOf("\\", StringComparison.OrdinalIgnoreCase) + 1;
                // LastIndexOf gives -1 when there is no backslash, so nameStart is 0 and the
                // prefix goes at the front. "dir\run.csv" becomes
                // "dir\Saturation_Occurred_run.csv".
                string NewFileName = FinishedCSV.Substring(0, nameStart) + "Saturation_Occurred_" + FinishedCSV.Substring(nameStart);

                if (File.Exists(FinishedCSV))
                {
                    // Creating and then closing leaves an empty file. This step is needed because
                    // the FileMode.Open stream below fails on a missing file and does not truncate
                    // an existing one.
                    File.Create(NewFileName).Close();

                    using (FileStream OrgStream = new FileStream(FinishedCSV, FileMode.Open, FileAccess.Read))
                    using (StreamReader readSteam = new StreamReader(OrgStream))
                    using (FileStream NewStream = new FileStream(NewFileName, FileMode.Open, FileAccess.Write))
                    using (StreamWriter writeSteam = new StreamWriter(NewStream))
                    {
                        // Only the first line gets the replacement, since that is where saveToCSV
                        // puts the marker.
                        string Copying = readSteam.ReadLine();
                        writeSteam.WriteLine(Copying.Replace("No Saturation Detected", "Saturation Detected - File has been renamed to \'Saturation_Occurred\' + Filename"));

                        while (Copying != null)
                        {
                            Copying = readSteam.ReadLine();
                            writeSteam.WriteLine(Copying);
                        }
                    }

                    // The original is deleted only after the using blocks have closed both
                    // streams.
                    File.Delete(FinishedCSV);

                }
            }

            return false;
        }

        /// <summary>
        /// This static getter and setter let other forms read and change the suppress choice that
        /// saveToCSV shows in its dialog.
        /// </summary>
        public static bool getSaturationChecked()
        {
            return SuppressSatCSVWarning;
        }

        public static void setSaturationChecked(bool SaturationWarn)
        {
            SuppressSatCSVWarning = SaturationWarn;
        }

        public static void setAllowWarningBox(bool SaturationWarn)
        {
            WarningDisplayed = SaturationWarn;
        }

        /// <summary>
        /// Stops capture from outside this form. It runs the same close, detach and rename steps as
        /// the menu's stop path but leaves the menu text alone; timerCSV_Tick resets that once
        /// aCSVwriter is null.
        /// </summary>
        public static void stopCaptureFromSaturationWarning()
        {
            if ((aCSVwriter != null) && (aCSVwriter.isCapturing == true))
                aCSVwriter.close();

            toMixed.outEvent -= aCSVwriter.update;

            SaturationFlagForCSVFileHeader = cSVSaturationUpdate(CSVFileNameCopy, SaturationFlagForCSVFileHeader);
            aCSVwriter = null;
        }

        /// <summary>
        /// Saves the current configuration to a chosen text file and makes that file the working
        /// directory's Default.txt. Cancelling the save dialog after agreeing to overwrite leaves
        /// the existing default in place.
        /// </summary>
        private void SaveDefault_Click(object sender, EventArgs e)
        {
            string workingDir = SensorConfiguration.Instance.WorkingDirectory;
            DialogResult choice;

            // An existing default file is replaced only after the user agrees and has chosen
            // where to save.
            if (File.Exists(Path.Combine(workingDir, "Default.txt")))
            {
                choice = MessageBox.Show("Default file already exists.\n\nOverwrite default file?\n\n'Yes' Will delete current default file.", "Warning!", MessageBoxButtons.YesNo);

                if (choice == DialogResult.No)
                { return; }
            }

            // Created before the dialog, so the dialog can open in this folder.
            if (!Directory.Exists(workingDir))
            {
                Directory.CreateDirectory(workingDir);
            }

            SaveFileDialog saveGeneralFile = new SaveFileDialog();

            saveGeneralFile.Filter = "*.txt|*.txt";
            saveGeneralFile.InitialDirectory = workingDir;

            if (saveGeneralFile.ShowDialog() != DialogResult.OK) return;

            if (saveGeneralFile.FileName != null && saveGeneralFile.FileName != "")
            {
                this.saveConfigFileData(saveGeneralFile.FileName);

                // FileName is a full path, and Path.Combine returns a rooted second argument
                // unchanged, so the copy reads the file just saved. File.Delete does nothing when
                // Default.txt is absent, so a first save also works.
                if (saveGeneralFile.FileName != Path.Combine(workingDir, "Default.txt"))
                { File.Delete(Path.Combine(workingDir, "Default.txt")); File.Copy(Path.Combine(workingDir, saveGeneralFile.FileName), Path.Combine(workingDir, "Default.txt")); }
            }
            else
            {
                MessageBox.Show("Invalid File path", "Error!");
            }
        }

        /// <summary>
        /// Restores the normal background on sensor 1's register boxes. The TextChanged handlers
        /// below shade them ControlLight, so a shaded box marks text changed since this method last
        /// ran.
        /// </summary>
        private void MultiViewSensor1_Applied()
        {
            this.MultiViewSensor1CCPTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.MultiViewSensor1AFE0TextBox.BackColor = System.Drawing.SystemColors.Window;
            this.MultiViewSensor1AFE1TextBox.BackColor = System.Drawing.SystemColors.Window;
            this.MultiViewSensor1WUP_UHT_TextBox.BackColor = System.Drawing.SystemColors.Window;
            this.MultiViewSensor1WUP_ULT_TextBox.BackColor = System.Drawing.SystemColors.Window;
            this.MultiViewSensor1WUP_LHT_TextBox.BackColor = System.Drawing.SystemColors.Window;
            this.MultiViewSensor1WUP_LLT_TextBox.BackColor = System.Drawing.SystemColors.Window;
            this.MultiViewSensor1WUP_WT_TextBox.BackColor = System.Drawing.SystemColors.Window;
            this.MultiViewSensor1WUP_Settings_TextBox.BackColor = System.Drawing.SystemColors.Window;
        }

        /// <summary>
        /// Does the same for sensor 2's boxes.
        /// </summary>
        private void MultiViewSensor2_Applied()
        {
            this.MultiViewSensor2CCPTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.MultiViewSensor2AFE0TextBox.BackColor = System.Drawing.SystemColors.Window;
            this.MultiViewSensor2AFE1TextBox.BackColor = System.Drawing.SystemColors.Window;
            this.MultiViewSensor2WUP_UHT_TextBox.BackColor = System.Drawing.SystemColors.Window;
            this.MultiViewSensor2WUP_ULT_TextBox.BackColor = System.Drawing.SystemColors.Window;
            this.MultiViewSensor2WUP_LHT_TextBox.BackColor = System.Drawing.SystemColors.Window;
            this.MultiViewSensor2WUP_LLT_TextBox.BackColor = System.Drawing.SystemColors.Window;
            this.MultiViewSensor2WUP_WT_TextBox.BackColor = System.Drawing.SystemColors.Window;
            this.MultiViewSensor2WUP_Settings_TextBox.BackColor = System.Drawing.SystemColors.Window;
        }

        /// <summary>
        /// Does the same for sensor 3's boxes.
        /// </summary>
        private void MultiViewSensor3_Applied()
        {
            this.MultiViewSensor3CCPTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.MultiViewSensor3AFE0TextBox.BackColor = System.Drawing.SystemColors.Window;
            this.MultiViewSensor3AFE1TextBox.BackColor = System.Drawing.SystemColors.Window;
            this.MultiViewSensor3WUP_UHT_TextBox.BackColor = System.Drawing.SystemColors.Window;
            this.MultiViewSensor3WUP_ULT_TextBox.BackColor = System.Drawing.SystemColors.Window;
            this.MultiViewSensor3WUP_LHT_TextBox.BackColor = System.Drawing.SystemColors.Window;
            this.MultiViewSensor3WUP_LLT_TextBox.BackColor = System.Drawing.SystemColors.Window;
            this.MultiViewSensor3WUP_WT_TextBox.BackColor = System.Drawing.SystemColors.Window;
            this.MultiViewSensor3WUP_Settings_TextBox.BackColor = System.Drawing.SystemColors.Window;
        }

        /// <summary>
        /// Does the same for sensor 4's boxes.
        /// </summary>
        private void MultiViewSensor4_Applied()
        {
            this.MultiViewSensor4CCPTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.MultiViewSensor4AFE0TextBox.BackColor = System.Drawing.SystemColors.Window;
            this.MultiViewSensor4AFE1TextBox.BackColor = System.Drawing.SystemColors.Window;
            this.MultiViewSensor4WUP_UHT_TextBox.BackColor = System.Drawing.SystemColors.Window;
            this.MultiViewSensor4WUP_ULT_TextBox.BackColor = System.Drawing.SystemColors.Window;
            this.MultiViewSensor4WUP_LHT_TextBox.BackColor = System.Drawing.SystemColors.Window;
            this.MultiViewSensor4WUP_LLT_TextBox.BackColor = System.Drawing.SystemColors.Window;
            this.MultiViewSensor4WUP_WT_TextBox.BackColor = System.Drawing.SystemColors.Window;
            this.MultiViewSensor4WUP_Settings_TextBox.BackColor = System.Drawing.SystemColors.Window;
        }

        /// <summary>
        /// Shades the edited box; MultiViewSensor1_Applied clears it again.
        /// </summary>
        private void MultiViewSensor1CCPTextBox_TextChanged(object sender, EventArgs e)
        {
            this.MultiViewSensor1CCPTextBox.BackColor = System.Drawing.SystemColors.ControlLight;
        }

        /// <summary>
        /// A change in either AFE box shades both, so the pair shows as one edit.
        /// </summary>
        private void MultiViewSensor1AFETextBox_TextChanged(object sender, EventArgs e)
        {
            this.MultiViewSensor1AFE0TextBox.BackColor = System.Drawing.SystemColors.ControlLight;
            this.MultiViewSensor1AFE1TextBox.BackColor = System.Drawing.SystemColors.ControlLight;
        }

        /// <summary>
        /// A change in any WUP box shades all six of sensor 1's WUP boxes.
        /// </summary>
        private void MultiViewSensor1WUP_TextBox_TextChanged(object sender, EventArgs e)
        {
            this.MultiViewSensor1WUP_UHT_TextBox.BackColor = System.Drawing.SystemColors.ControlLight;
            this.MultiViewSensor1WUP_ULT_TextBox.BackColor = System.Drawing.SystemColors.ControlLight;
            this.MultiViewSensor1WUP_LHT_TextBox.BackColor = System.Drawing.SystemColors.ControlLight;
            this.MultiViewSensor1WUP_LLT_TextBox.BackColor = System.Drawing.SystemColors.ControlLight;
            this.MultiViewSensor1WUP_WT_TextBox.BackColor = System.Drawing.SystemColors.ControlLight;
            this.MultiViewSensor1WUP_Settings_TextBox.BackColor = System.Drawing.SystemColors.ControlLight;
        }

        /// <summary>
        /// The sensor 2 handlers follow the same shading rules as sensor 1.
        /// </summary>
        private void MultiViewSensor2CCPTextBox_TextChanged(object sender, EventArgs e)
        {
            this.MultiViewSensor2CCPTextBox.BackColor = System.Drawing.SystemColors.ControlLight;
        }

        private void MultiViewSensor2AFETextBox_TextChanged(object sender, EventArgs e)
        {
            this.MultiViewSensor2AFE0TextBox.BackColor = System.Drawing.SystemColors.ControlLight;
            this.MultiViewSensor2AFE1TextBox.BackColor = System.Drawing.SystemColors.ControlLight;
        }

        private void MultiViewSensor2WUP_TextBox_TextChanged(object sender, EventArgs e)
        {
            this.MultiViewSensor2WUP_UHT_TextBox.BackColor = System.Drawing.SystemColors.ControlLight;
            this.MultiViewSensor2WUP_ULT_TextBox.BackColor = System.Drawing.SystemColors.ControlLight;
            this.MultiViewSensor2WUP_LHT_TextBox.BackColor = System.Drawing.SystemColors.ControlLight;
            this.MultiViewSensor2WUP_LLT_TextBox.BackColor = System.Drawing.SystemColors.ControlLight;
            this.MultiViewSensor2WUP_WT_TextBox.BackColor = System.Drawing.SystemColors.ControlLight;
            this.MultiViewSensor2WUP_Settings_TextBox.BackColor = System.Drawing.SystemColors.ControlLight;
        }

        /// <summary>
        /// The sensor 3 handlers follow the same shading rules as sensor 1.
        /// </summary>
        private void MultiViewSensor3CCPTextBox_TextChanged(object sender, EventArgs e)
        {
            this.MultiViewSensor3CCPTextBox.BackColor = System.Drawing.SystemColors.ControlLight;
        }

        private void MultiViewSensor3AFETextBox_TextChanged(object sender, EventArgs e)
        {
            this.MultiViewSensor3AFE0TextBox.BackColor = System.Drawing.SystemColors.ControlLight;
            this.MultiViewSensor3AFE1TextBox.BackColor = System.Drawing.SystemColors.ControlLight;
        }

        private void MultiViewSensor3WUP_TextBox_TextChanged(object sender, EventArgs e)
        {
            this.MultiViewSensor3WUP_UHT_TextBox.BackColor = System.Drawing.SystemColors.ControlLight;
            this.MultiViewSensor3WUP_ULT_TextBox.BackColor = System.Drawing.SystemColors.ControlLight;
            this.MultiViewSensor3WUP_LHT_TextBox.BackColor = System.Drawing.SystemColors.ControlLight;
            this.MultiViewSensor3WUP_LLT_TextBox.BackColor = System.Drawing.SystemColors.ControlLight;
            this.MultiViewSensor3WUP_WT_TextBox.BackColor = System.Drawing.SystemColors.ControlLight;
            this.MultiViewSensor3WUP_Settings_TextBox.BackColor = System.Drawing.SystemColors.ControlLight;
        }

        /// <summary>
        /// The sensor 4 handlers follow the same shading rules as sensor 1.
        /// </summary>
        private void MultiViewSensor4CCPTextBox_TextChanged(object sender, EventArgs e)
        {
            this.MultiViewSensor4CCPTextBox.BackColor = System.Drawing.SystemColors.ControlLight;
        }

        private void MultiViewSensor4AFETextBox_TextChanged(object sender, EventArgs e)
        {
            this.MultiViewSensor4AFE0TextBox.BackColor = System.Drawing.SystemColors.ControlLight;
            this.MultiViewSensor4AFE1TextBox.BackColor = System.Drawing.SystemColors.ControlLight;
        }

        private void MultiViewSensor4WUP_TextBox_TextChanged(object sender, EventArgs e)
        {
            this.MultiViewSensor4WUP_UHT_TextBox.BackColor = System.Drawing.SystemColors.ControlLight;
            this.MultiViewSensor4WUP_ULT_TextBox.BackColor = System.Drawing.SystemColors.ControlLight;
            this.MultiViewSensor4WUP_LHT_TextBox.BackColor = System.Drawing.SystemColors.ControlLight;
            this.MultiViewSensor4WUP_LLT_TextBox.BackColor = System.Drawing.SystemColors.ControlLight;
            this.MultiViewSensor4WUP_WT_TextBox.BackColor = System.Drawing.SystemColors.ControlLight;
            this.MultiViewSensor4WUP_Settings_TextBox.BackColor = System.Drawing.SystemColors.ControlLight;
        }

    }
}
