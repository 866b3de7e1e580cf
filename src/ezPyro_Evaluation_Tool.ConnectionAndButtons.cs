/*
 * Implements the form's connection menu, timer-driven status handling, enable/disable of control
 * groups, and the buttons that edit and program the detector registers. A typical register edit
 * parses the binary strings from the register text boxes and shows a modal editor dialog. It then
 * points Detector.Config at one device's block of five values, writes the registers, and puts the
 * previous Config back. The watchdog timer shares state with the rest of the form:
 * SaturationCounter, the CSV writer and the watchdog count. It also disconnects through
 * disconnectDevice, which nulls Detector, so later Detector calls need a new connection. The
 * #define symbols apply to this file only.
 */
#define READ_FW_VER
#define BAUD_2000000
#define EPC_2_DEVELOPMENT

using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;


namespace Jallatia
{
    public partial class ezPyro_Evaluation_Tool : Form
    {
        //----------------------------------------------------------------------------------------------------------------------------------//
        // TOP MENU CLICKS

        private void rescanPortsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Strips the port entries from the top of the Connect drop-down until the first item's
            // text contains "Disconnect" or "Rescan", or fewer than two items remain. The scanned
            // port entries therefore sit above those fixed items, and initialPortScan can add a
            // fresh list without duplicates.
            bool cleaned = false;
            while (connectToolStripMenuItem.DropDownItems.Count >= 2 && cleaned == false)
            {
                string toDelete = connectToolStripMenuItem.DropDownItems[0].ToString();
                if (toDelete.Contains("Disconnect") || toDelete.Contains("Rescan"))
                {
                    cleaned = true;
                }
                else
                {
                    connectToolStripMenuItem.DropDownItems.RemoveAt(0);
                }
            }
            // Called only after the cleanup loop, so the rescanned ports replace the old entries
            // rather than adding to them.
            this.initialPortScan();
        }

        private void disconnectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.disconnectDevice();
            // The rescan item is shown again only here, after disconnectDevice has already rebuilt
            // the port list.
            rescanPortsToolStripMenuItem.Visible = true;
        }

        /// <summary>
        /// Tears a connection down in a fixed order: stop streaming, clear the port menu,
        /// terminate, rescan, disable the controls, stop the timers, and only then release
        /// Detector. Any exception skips the remaining steps, because the catch is empty. For
        /// example, a second call after Detector is already null throws at isAlive and changes
        /// nothing.
        /// </summary>
        public void disconnectDevice()
        {
            try
            {
                // Delegates are removed and capture is stopped only for a live detector. wasActive
                // is cleared first so code checking it does not treat the stop as an active
                // session.
                if (Detector.isAlive() == true)
                {
                    wasActive = false;
                    this.removeAllDelagates();
                    Detector.stopCapture();
                }
                // Same menu cleanup as the rescan handler; it must run before initialPortScan so
                // the port entries are not listed twice.
                bool cleaned = false;
                while (connectToolStripMenuItem.DropDownItems.Count >= 2 && cleaned == false)
                {
                    string toDelete = connectToolStripMenuItem.DropDownItems[0].ToString();
                    if (toDelete.Contains("Disconnect") || toDelete.Contains("Rescan"))
                    {
                        cleaned = true;
                    }
                    else
                    {
                        connectToolStripMenuItem.DropDownItems.RemoveAt(0);

                    }
                }
                // Terminate is called whether or not isAlive was true, so a detector that stopped
                // on its own is still shut down.
                Detector.Terminate();
                initialPortScan();
                disconnectToolStripMenuItem.Visible = false;
                allDisable();
                // All four timers are stopped before Detector is set to null. timerWDog_Tick
                // dereferences Detector on its first line and would fail on a later tick.
                timerFreq.Enabled = false;
                timerCapture.Enabled = false;
                timerCSV.Enabled = false;
                timerWDog.Enabled = false;
                // Released last because every earlier step still uses the connection object.
                Detector = null;


            }
            catch
            {
            }
        }

        //----------------------------------------------------------------------------------------------------------------------------------//
        // GUI clicks

        private void button_PlotScaling_Click(object sender, EventArgs e)
        {
            // The same four values go to all five scopes so they stay on one scale.
            // Convert.ToInt32 of a decimal rounds half to even, so a value of 2.5 would become 2
            // and 3.5 would become 4.
            Osc0.propertiesForm.yMax = Convert.ToInt32(numericUpDown_PlotMaxY.Value);
            Osc0.propertiesForm.yMin = Convert.ToInt32(numericUpDown_PlotMinY.Value);
            Osc0.propertiesForm.xMax = Convert.ToInt32(numericUpDown_PlotRangeX.Value);
            Osc0.propertiesForm.gridSpacing = Convert.ToInt32(numericUpDown_GridSpacing.Value);
            // updateLabels runs after all four properties are set, so the axis labels are redrawn
            // once with the complete new scaling.
            Osc0.updateLabels();

            Osc1.propertiesForm.yMax = Convert.ToInt32(numericUpDown_PlotMaxY.Value);
            Osc1.propertiesForm.yMin = Convert.ToInt32(numericUpDown_PlotMinY.Value);
            Osc1.propertiesForm.xMax = Convert.ToInt32(numericUpDown_PlotRangeX.Value);
            Osc1.propertiesForm.gridSpacing = Convert.ToInt32(numericUpDown_GridSpacing.Value);
            Osc1.updateLabels();

            Osc2.propertiesForm.yMax = Convert.ToInt32(numericUpDown_PlotMaxY.Value);
            Osc2.propertiesForm.yMin = Convert.ToInt32(numericUpDown_PlotMinY.Value);
            Osc2.propertiesForm.xMax = Convert.ToInt32(numericUpDown_PlotRangeX.Value);
            Osc2.propertiesForm.gridSpacing = Convert.ToInt32(numericUpDown_GridSpacing.Value);
            Osc2.updateLabels();

            Osc3.propertiesForm.yMax = Convert.ToInt32(numericUpDown_PlotMaxY.Value);
            Osc3.propertiesForm.yMin = Convert.ToInt32(numericUpDown_PlotMinY.Value);
            Osc3.propertiesForm.xMax = Convert.ToInt32(numericUpDown_PlotRangeX.Value);
            Osc3.propertiesForm.gridSpacing = Convert.ToInt32(numericUpDown_GridSpacing.Value);
            Osc3.updateLabels();

            Osc4.propertiesForm.yMax = Convert.ToInt32(numericUpDown_PlotMaxY.Value);
            Osc4.propertiesForm.yMin = Convert.ToInt32(numericUpDown_PlotMinY.Value);
            Osc4.propertiesForm.xMax = Convert.ToInt32(numericUpDown_PlotRangeX.Value);
            Osc4.propertiesForm.gridSpacing = Convert.ToInt32(numericUpDown_GridSpacing.Value);
            Osc4.updateLabels();
        }


        //----------------------------------------------------------------------------------------------------------------------------------//
        // TIMERS

        private void timerWDog_Tick(object sender, EventArgs e)
        {         

            // Takes the status array, keeps byte 0 in temp, then clears byte 0 and writes the
            // array back. The next tick then sees 1 only if a new status packet set it again in
            // the meantime. This is what turns byte 0 into a "packet arrived since last tick"
            // flag.
            byte[] s = Detector.AsicStatus;
            byte temp = s[0];
            s[0] = 0x00;
            Detector.AsicStatus = s;

            // The menu text and the writing indicator follow the writer's isCapturing state on
            // each tick, so a capture that ends by itself is reflected within one tick.
            if (aCSVwriter != null && aCSVwriter.isCapturing == true)
            {
                writeStatus.Visible = true;
                this.saveToCSVToolStripMenuItem.Text = "Stop CSV Capture";
            }
            else
            {
                writeStatus.Visible = false;
                this.saveToCSVToolStripMenuItem.Text = "Save to CSV";
                // A writer that reached its own limit is unsubscribed and its file renamed if
                // it saw saturation, as when the capture is stopped.
                if (aCSVwriter != null)
                    stopCaptureFromSaturationWarning();
                // Cleared after the stop call, so the stop logic runs only once per finished
                // writer.
                aCSVwriter = null;
            }


            // Each SaturationCounter entry counts down one step per tick while its scope is red.
            // For example, a counter set to 3 shows red on the first two ticks (3→2, 2→1). On the
            // third tick it drops to 0 and the colour is reset to white in the same tick.
            if (SaturationCounter[0] > 0)
            {
                Osc0.BackColor = Color.Red;
                SaturationCounter[0]--;
                if (SaturationCounter[0] == 0)
                {
                    Osc0.BackColor = Color.White;
                    Scope1SaturatedText.Visible = false;
                }

            }
            else
            {
                Osc0.BackColor = Color.White;
            }

            // Same countdown for scope 1, also showing its saturation label while the counter is
            // positive and hiding it once it reaches zero.
            if (SaturationCounter[1] > 0)
            {
                Osc1.BackColor = Color.Red;
                Scope1SaturatedText.Visible = true;
                SaturationCounter[1]--;
                if (SaturationCounter[1] == 0)
                {
                    Osc1.BackColor = Color.White;
                    Scope1SaturatedText.Visible = false;
                }
            }
            else
            {
                Osc1.BackColor = Color.White;
                Scope1SaturatedText.Visible = false;
            }

            // Same countdown pattern for scope 2 and its label.
            if (SaturationCounter[2] > 0)
            {
                Osc2.BackColor = Color.Red;
                Scope2SaturatedText.Visible = true;
                SaturationCounter[2]--;
                if (SaturationCounter[2] == 0)
                {
                    Osc2.BackColor = Color.White;
                    Scope2SaturatedText.Visible = false;
                }
            }
            else
            {
                Osc2.BackColor = Color.White;
                Scope2SaturatedText.Visible = false;
            }

            // Same countdown pattern for scope 3 and its label.
            if (SaturationCounter[3] > 0)
            {
                Osc3.BackColor = Color.Red;
                Scope3SaturatedText.Visible = true;
                SaturationCounter[3]--;
                if (SaturationCounter[3] == 0)
                {
                    Osc3.BackColor = Color.White;
                    Scope3SaturatedText.Visible = false;
                }
            }
            else
            {
                Osc3.BackColor = Color.White;
                Scope3SaturatedText.Visible = false;
            }

            // Same countdown pattern for scope 4 and its label.
            if (SaturationCounter[4] > 0)
            {
                Osc4.BackColor = Color.Red;
                Scope4SaturatedText.Visible = true;
                SaturationCounter[4]--;
                if (SaturationCounter[4] == 0)
                {
                    Osc4.BackColor = Color.White;
                    Scope4SaturatedText.Visible = false;
                }
            }
            else
            {
                Osc4.BackColor = Color.White;
                Scope4SaturatedText.Visible = false;
            }

            if (temp == 1)//received status packet
            {
                labelStConn.ForeColor = Color.Green;
                // Byte 4 of the status array drives the sleep indicator: green when it equals 1,
                // red for any other value.
                if (s[4] == 1)
                    labelStSleep.ForeColor = Color.Green;
                else
                    labelStSleep.ForeColor = Color.Red;
                // Any received packet resets the miss count, so only 20 consecutive packet-less
                // ticks trigger a timeout.
                watchdog = 0;
            }
            else//no status packet
            {
                // Misses are counted only while FreqLocked is true. The count stops at 20, so the
                // timeout message and disconnect happen once, not on every later tick, until a
                // packet resets the count to zero.
                if (FreqLocked == true && watchdog < 20)
                    if ((++watchdog) == 20)
                    {
                        MessageBox.Show("Timeout since last status packet received");
                        // disconnectDevice already stops this timer and nulls Detector. The
                        // following lines only restore the menu and set every status indicator to
                        // red.
                        disconnectDevice();
                        initialPortScan();
                        rescanPortsToolStripMenuItem.Visible = true;
                        labelStConn.ForeColor = Color.Red;
                        labelStStream.ForeColor = Color.Red;
                        labelStNorm.ForeColor = Color.Red;
                        labelStSleep.ForeColor = Color.Red;
                        labelStLow.ForeColor = Color.Red;
                    }
            }
        }

        //----------------------------------------------------------------------------------------------------------------------------------//
        // GENERAL 

        private void allEnable()
        {
            // Re-enables the connected-state controls; the two capture sub-helpers are called so
            // their individual controls come back as well as their tabs.
            gasConcentrationToolStripMenuItem.Enabled = true;
            groupBoxStatus.Enabled = true;
            groupBoxRegisters.Enabled = true;
            groupBoxCommands.Enabled = true;
            tabPageScope.Enabled = true;
            tabPage1.Enabled = true; // Test data capture tab
            fastDataCaptureEnable();
            testDataCaptureEnable();
            groupBoxScopeControl.Enabled = true;
            groupBoxScopeView.Enabled = true;
        }

        private void allDisable()
        {
            // Besides the main groups, this also disables four extra group boxes that allEnable
            // does not touch.
            gasConcentrationToolStripMenuItem.Enabled = false;
            groupBoxStatus.Enabled = false;
            groupBoxRegisters.Enabled = false;
            groupBoxCommands.Enabled = false;

            groupBox3.Enabled = false;
            groupBox11.Enabled = false;
            groupBox16.Enabled = false;
            groupBox21.Enabled = false;

            tabPageScope.Enabled = false;
            tabPage1.Enabled = false; // Test data capture tab
            groupBoxScopeControl.Enabled = false;
            groupBoxScopeView.Enabled = false;
        }

        private void fastDataCaptureEnable()
        {
            // Enables the fast capture controls; button_CaptureTest_Click disables them while a
            // test capture runs and re-enables them when it stops.
            groupBoxSaveAs.Enabled = true;
            textFileName.Enabled = true;
            buttonOpenFile.Enabled = true;
            radioSamples.Enabled = true;
            textBoxMultiFast.Enabled = true;
            buttonCapture.Enabled = true;
            labelMultiStep.Enabled = true;
        }

        private void fastDataCaptureDisable()
        {
            // Mirror of fastDataCaptureEnable. It keeps the user from starting a fast capture
            // while a test capture file is open.
            groupBoxSaveAs.Enabled = false;
            textFileName.Enabled = false;
            buttonOpenFile.Enabled = false;
            radioSamples.Enabled = false;
            textBoxMultiFast.Enabled = false;
            buttonCapture.Enabled = false;
            labelMultiStep.Enabled = false;
        }

        private void testDataCaptureEnable()
        {
            // Enables every input that feeds the test-capture file name and header.
            groupBoxDirectory.Enabled = true;
            textBox_Test01Dir.Enabled = true;
            buttonOpenDir.Enabled = true;
            textTest02Num.Enabled = true;
            textTest03Freq.Enabled = true;
            textTest04Pow.Enabled = true;
            comboBoxMeasureType.Enabled = true;
            textTest06Com.Enabled = true;
            textTest7Samp.Enabled = true;
            button_CaptureTest.Enabled = true;
        }

        private void testDataCaptureDisable()
        {
            // Mirror of testDataCaptureEnable, used to block editing of the capture parameters.
            groupBoxDirectory.Enabled = false;
            textBox_Test01Dir.Enabled = false;
            buttonOpenDir.Enabled = false;
            textTest02Num.Enabled = false;
            textTest03Freq.Enabled = false;
            textTest04Pow.Enabled = false;
            comboBoxMeasureType.Enabled = false;
            textTest06Com.Enabled = false;
            textTest7Samp.Enabled = false;
            button_CaptureTest.Enabled = false;
        }

        public void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Dispose(true) runs before Close, so the form's resources are released before the
            // close request.
            this.Dispose(true);
            this.Close();
        }

        private void mainAsicCapture_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        //----------------------------------------------------------------------------------------------------------------------------------//
        // PROGRAMING BUTTON CLICKS


        private void buttonAFE_Click(object sender, EventArgs e)
        {
            try
            {
                // Parses the two AFE text boxes as binary strings; Convert.ToByte with base 2
                // turns "00000101" into 5. The check before parsing avoids the FormatException or
                // OverflowException that malformed text would raise.
                byte[] temp = new byte[2];
                byte orgSum = 0;
                byte orgSelDev = DeviceSelected;
                // Five entries: index 0 holds the shared first AFE byte, and indexes 1 to 4 hold
                // the per-device second byte. DeviceSelected + 1 must therefore be at most 4.
                byte[] regAfel = new byte[5];
                byte[] regAfelCopy = new byte[2];
                if (checkRegsString(textBoxAFE0.Text) && checkRegsString(textBoxAFE1.Text))
                {
                    temp[0] = Convert.ToByte(textBoxAFE0.Text, 2);
                    temp[1] = Convert.ToByte(textBoxAFE1.Text, 2);
                    byte[] myorg = Detector.reg_AFE;

                    DialogResult dialog_param = DialogResult.None;
                    // The dialog's label4 and comboBit1 are hidden before it is shown, so that
                    // setting cannot be edited here.
                    Arran_AFE dialog = new Arran_AFE(temp);
                    dialog.label4.Visible = false;
                    dialog.comboBit1.Visible = false;
                    dialog_param = dialog.ShowDialog();

                    if (dialog_param == DialogResult.OK)
                    {
                        // The dialog's first returned byte is the shared value and the second is
                        // the per-device value; both are copied before any write.
                        regAfelCopy[0] = dialog.returnNewAFE()[0];
                        regAfelCopy[1] = dialog.returnNewAFE()[1];

                        if (MultiProgrammingMode == false)
                        {

                            // Builds the device's Config block of five consecutive values plus two
                            // zeros. For example, DeviceSelected = 1 gives {6, 7, 8, 9, 10, 0, 0}
                            // and device 0 gives {1, 2, 3, 4, 5, 0, 0}.
                            byte[] regConfig = new byte[] { Convert.ToByte(DeviceSelected * 5 + 1),
                                                            Convert.ToByte(DeviceSelected * 5 + 2), 
                                                            Convert.ToByte(DeviceSelected * 5 + 3), 
                                                            Convert.ToByte(DeviceSelected * 5 + 4), 
                                                            Convert.ToByte(DeviceSelected * 5 + 5), 0, 0 };

                            byte[] regOriginal = new byte[7];
                            // The current Config is kept so it can be put back after the write;
                            // the freshly allocated array is replaced at once.
                            regOriginal = Detector.Config;
                            Detector.Config = regConfig;

                            regAfel[0] = regAfelCopy[0];
                            regAfel[DeviceSelected + 1] = regAfelCopy[1];

                            // fillAFE is called before writeRegAfe so the text boxes hold the new
                            // value when the write runs.
                            this.fillAFE(regAfel);
                            this.writeRegAfe();
                            // The sample divider is derived from the register the detector now
                            // reports. For example, reg_AFE[0] = 9 gives SampleTime 10, which is
                            // passed to toShorts as its divider.
                            SampleTime = Detector.reg_AFE[0] + 1u;
                            toShorts.setDivider = SampleTime;
                            Detector.Config = regOriginal;

                        }
                        else if (MultiProgrammingMode == true)
                        {
                            byte[] regOriginal = new byte[7];
                            regOriginal = Detector.Config;
                            // Programs every available device in turn, switching DeviceSelected
                            // and Config to each device's block before its write. DeviceSelected
                            // is restored to orgSelDev after the loop.
                            for (int i = 0; i < DevicesAvailable; i++)
                            {
                                DeviceSelected = Convert.ToByte(i);
                                byte[] regConfig = new byte[] { Convert.ToByte(i * 5 + 1),
                                                                Convert.ToByte(i * 5 + 2), 
                                                                Convert.ToByte(i * 5 + 3), 
                                                                Convert.ToByte(i * 5 + 4), 
                                                                Convert.ToByte(i * 5 + 5), 0, 0 };

                                Detector.Config = regConfig;
                                regAfel[0] = regAfelCopy[0];
                                regAfel[i + 1] = regAfelCopy[1];
                                // Bit 2 of each device's existing per-device AFE byte is kept,
                                // whatever the dialog returned for it. For example, dialog value
                                // 0x01 with an original of 0x04 is written as 0x05. Dialog value
                                // 0x05 with an original of 0x00 is masked by 0xFB down to 0x01.
                                orgSum = Detector.reg_AFE[i + 1];

                                if ((Convert.ToInt32(orgSum) & 0x04) != 0)
                                { 
                                    regAfel[i + 1] |= Convert.ToByte(0x04);
                                }
                                else
                                {
                                    regAfel[i + 1] &= Convert.ToByte(0x00FB);
                                }
                                // The selected device is pushed to Detector before each write so
                                // the write goes to device i.
                                Detector.SelectedDevice = DeviceSelected;
                                writeRegAfeForMulitpleDevices(regAfel[i + 1]);
                                SampleTime = Detector.reg_AFE[0] + 1u;
                                toShorts.setDivider = SampleTime;
                            }
                            // Config is restored once, after the last device, from the value saved
                            // before the loop.
                            Detector.Config = regOriginal;
                        }

                        // The selection is put back before fillAFE, so the form shows the
                        // originally selected device.
                        DeviceSelected = orgSelDev;
                        this.fillAFE(regAfel);
                        dialog.Close();
                    }
                    updateGUI();
                }
                else 
                {
                    // On unparsable input the text boxes are refilled from the detector's current
                    // AFE values, discarding the user's edit.
                    this.fillAFE(Detector.reg_AFE);                
                    return;
                }


            }
            catch
            {
            }
        }

        private void buttonCCP_Click(object sender, EventArgs e)
        {
            try
            {
                if (checkRegsString(textBoxCCP0.Text) && checkRegsString(textBoxCCP1.Text) && checkRegsString(textBoxCCP2.Text) && checkRegsString(textBoxCCP3.Text) && checkRegsString(textBoxCCP4.Text))
                {
                    byte[] regCCP = new byte[5];
                    // Bit 1 of every CCP byte is cleared with mask 0xFD before the dialog sees it.
                    // For example, "00000111" (7) becomes 5. That bit can therefore never be set
                    // from this button.
                    regCCP[0] = Convert.ToByte((Convert.ToByte(textBoxCCP0.Text, 2) & Convert.ToByte(0xFD)));
                    regCCP[1] = Convert.ToByte((Convert.ToByte(textBoxCCP1.Text, 2) & Convert.ToByte(0xFD)));
                    regCCP[2] = Convert.ToByte((Convert.ToByte(textBoxCCP2.Text, 2) & Convert.ToByte(0xFD)));
                    regCCP[3] = Convert.ToByte((Convert.ToByte(textBoxCCP3.Text, 2) & Convert.ToByte(0xFD)));
                    regCCP[4] = Convert.ToByte((Convert.ToByte(textBoxCCP4.Text, 2) & Convert.ToByte(0xFD)));

                    DialogResult dialog_param = DialogResult.None;
                    Arran_CCP dialog = new Arran_CCP(regCCP);
                    // These dialog controls and label1 are hidden before showing it, so those
                    // fields cannot be edited here.
                    dialog.ch0Bit0.Visible = false;
                    dialog.ch0Bit13.Visible = false;
                    dialog.ch0Bit45.Visible = false;
                    dialog.ch0Bit67.Visible = false;
                    dialog.label1.Visible = false;
                    dialog_param = dialog.ShowDialog();
                    if (dialog_param == DialogResult.OK)
                    {
                        if (MultiProgrammingMode == false)
                        {
                            byte[] regConfig = new byte[]   { Convert.ToByte(DeviceSelected * 5 + 1),//RESET
                                                            Convert.ToByte(DeviceSelected * 5 + 2), //COMMAND 
                                                            Convert.ToByte(DeviceSelected * 5 + 3), //STATUS
                                                            Convert.ToByte(DeviceSelected * 5 + 4), //COUNT
                                                            Convert.ToByte(DeviceSelected * 5 + 5), 0, 0 };

                            byte[] regOriginal = new byte[7];
                            regOriginal = Detector.Config;
                            Detector.Config = regConfig;
                            // The 50 ms pauses around writeRegCCP space the write from the Config
                            // change before it and the Config restore after it.
                            this.fillCCP(regCCP);
                            Thread.Sleep(50);
                            this.writeRegCCP();
                            Thread.Sleep(50);
                            Detector.Config = regOriginal;
                        }
                        else if (MultiProgrammingMode == true)
                        {
                            // Writes the same CCP bytes to each device. Config is saved and
                            // restored inside each pass, so every device starts from the same
                            // original Config.
                            for (int i = 0; i < DevicesAvailable; i++)
                            {

                                byte[] regConfig = new byte[]   { Convert.ToByte(i * 5 + 1), //RESET
                                                            Convert.ToByte(i * 5 + 2), //COMMAND 
                                                            Convert.ToByte(i * 5 + 3), //STATUS
                                                            Convert.ToByte(i * 5 + 4), //COUNT
                                                            Convert.ToByte(i * 5 + 5), 0, 0 };

                                byte[] regOriginal = new byte[7];
                                regOriginal = Detector.Config;
                                Detector.Config = regConfig;
                                this.fillCCP(regCCP);
                                Thread.Sleep(50);
                                this.writeRegCCP();
                                Thread.Sleep(50);
                                Detector.Config = regOriginal;
                            }
                        }
                    }
                    updateGUI();
                }
                else
                {
                    // On invalid input the five CCP text boxes are refilled from regCCPCopy, a
                    // two-dimensional store indexed by device and register.
                    byte[] regCCP = new byte[5];
                    for (int i = 0; i < 5; i++)
                        regCCP[i] = regCCPCopy[DeviceSelected, i];
                    this.fillCCP(regCCP);
                    return;
                }

            }
            catch
            {
            }
        }

        private void buttonWUP_Click(object sender, EventArgs e)
        {
            try
            {
                // Before any parsing, this forces device 0, single-device mode and the checkbox
                // states, so the single-device branch below is the one taken.
                byte orgSelDev = DeviceSelected;
                byte[] regWUPL = new byte[24];

                DeviceSelected = 0;
                Arran_WUP.setWUPScopeSetting(5);
                checkBox1.Checked = true;
                checkBox2.Checked = false;
                MultiProgrammingMode = false;

                // Config is cloned, not just referenced, so the restore at the end is unaffected
                // by any later change to the Detector's array.
                byte[] regConfigOrg = (byte[])Detector.Config.Clone(), regOrg = (byte[])Detector.Config.Clone();

                if (checkRegsString(textBoxWUP0.Text) && checkRegsString(textBoxWUP1.Text) && checkRegsString(textBoxWUP2.Text) && checkRegsString(textBoxWUP3.Text) && checkRegsString(textBoxWUP4.Text)
                    && checkRegsString(textBoxWUP5.Text))
                {

                    // Starts from a copy of all 24 current WUP bytes (six per device) so registers
                    // of other devices are written back unchanged.
                    for (int i = 0; i < Convert.ToInt16(regWUPL.GetLength(0)); i++)
                    {
                        regWUPL[i] = Detector.reg_WUP[i];
                    }

                    if (MultiProgrammingMode == false)
                    {
                        // Each device owns six consecutive bytes at DeviceSelected * 6. Device 0
                        // uses indexes 0 to 5, and device 2 would use 12 to 17.
                        regWUPL[DeviceSelected * 6 + 0] = Convert.ToByte(textBoxWUP0.Text, 2);
                        regWUPL[DeviceSelected * 6 + 1] = Convert.ToByte(textBoxWUP1.Text, 2);
                        regWUPL[DeviceSelected * 6 + 2] = Convert.ToByte(textBoxWUP2.Text, 2);
                        regWUPL[DeviceSelected * 6 + 3] = Convert.ToByte(textBoxWUP3.Text, 2);
                        regWUPL[DeviceSelected * 6 + 4] = Convert.ToByte(textBoxWUP4.Text, 2);
                        regWUPL[DeviceSelected * 6 + 5] = Convert.ToByte(textBoxWUP5.Text, 2);
                        Detector.SelectedDevice = DeviceSelected;
                        // TestVar keeps the low three bits of the sixth byte; "00001101" (13)
                        // gives 13 & 7 = 5.
                        TestVar = Convert.ToInt32(regWUPL[DeviceSelected * 6 + 5] & (0x07));

                        DialogResult dialog_param = DialogResult.None;
                        Arran_WUP dialog = new Arran_WUP(regWUPL, DeviceSelected);
                        // The dialog's scope window is subscribed to toShorts output only while
                        // the dialog is open and is unsubscribed after it closes. The dialog can
                        // then show live data without keeping a handler after it closes.
                        toShorts.outEvent += dialog.ScopeWindow.updateEvent;

                        dialog_param = dialog.ShowDialog();

                        // An earlier Apply in the dialog also triggers the write, even when the
                        // dialog then closes with a result other than OK.
                        if (dialog_param == DialogResult.OK || dialog.ApplyClicked == true)
                        {
                            // The dialog's edited array replaces the local copy and is shown in
                            // the text boxes before writeRegWUP runs.
                            regWUPL = dialog.myWUP;
                            this.fillWUP(regWUPL);
                            writeRegWUP();
                        }

                        toShorts.outEvent -= dialog.ScopeWindow.updateEvent;

                    }
                    else if (MultiProgrammingMode == true)
                    {
                        DialogResult dialog_param = DialogResult.None;
                        Arran_WUP dialog = new Arran_WUP(regWUPL, DeviceSelected);
                        toShorts.outEvent += dialog.ScopeWindow.updateEvent;

                        dialog_param = dialog.ShowDialog();
                        if (dialog_param == DialogResult.OK)
                        {
                            // In this branch each device's six bytes are taken from the WUP text
                            // boxes, not from the dialog's array.
                            for (int i = 0; i < DevicesAvailable; i++)
                            {
                                DeviceSelected = Convert.ToByte(i);
                                regWUPL[DeviceSelected * 6 + 0] = Convert.ToByte(textBoxWUP0.Text, 2);
                                regWUPL[DeviceSelected * 6 + 1] = Convert.ToByte(textBoxWUP1.Text, 2);
                                regWUPL[DeviceSelected * 6 + 2] = Convert.ToByte(textBoxWUP2.Text, 2);
                                regWUPL[DeviceSelected * 6 + 3] = Convert.ToByte(textBoxWUP3.Text, 2);
                                regWUPL[DeviceSelected * 6 + 4] = Convert.ToByte(textBoxWUP4.Text, 2);
                                regWUPL[DeviceSelected * 6 + 5] = Convert.ToByte(textBoxWUP5.Text, 2);

                                Detector.SelectedDevice = DeviceSelected;
                                this.fillWUP(regWUPL);
                                writeRegWUP();
                            }

                            toShorts.outEvent -= dialog.ScopeWindow.updateEvent;


                        }
                        DeviceSelected = orgSelDev;



                    }
                    // Both the selection and a clone of the saved Config are restored on every
                    // valid-input path before the GUI refresh.
                    DeviceSelected = orgSelDev;
                    Detector.Config = (byte[])regConfigOrg.Clone();
                    updateGUI();

                }
                else 
                {
                    // Invalid input discards the edit and refills the text boxes from the
                    // detector's WUP values.
                    this.fillWUP(Detector.reg_WUP);
                    return;
                }

            }
            catch
            {
            }
        }

        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires for both the button being checked and unchecked. Acting only
            // when Checked is true avoids resizing the scopes twice per switch.
            if (radioButton1.Checked == true)
            {
                Osc0.screenFull();
                Osc1.screenFull();
                Osc2.screenFull();
                Osc3.screenFull();
                Osc4.screenFull();
            }
        }

        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            // Same guard as the full-screen option, applying normal size to all five scopes.
            if (radioButton2.Checked == true)
            {
                Osc0.screenNorm();
                Osc1.screenNorm();
                Osc2.screenNorm();
                Osc3.screenNorm();
                Osc4.screenNorm();
            }
        }

        private void buttonOpenDir_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fb = new FolderBrowserDialog();

            // An existing directory is used as the browser's starting folder; an empty box leaves
            // the dialog's default.
            if (this.textBox_Test01Dir.Text != "")
            {
                fb.SelectedPath = this.textBox_Test01Dir.Text;
            }

            if (fb.ShowDialog() == DialogResult.OK)
            {
                this.textBox_Test01Dir.Text = fb.SelectedPath;
            }

        }

        private void button_CaptureTest_Click(object sender, EventArgs e)
        {
            // One button both starts and stops; its caption is the only record of which mode it is
            // in.
            if (button_CaptureTest.Text == "Stop Capture")
            {
                // Stopping closes the file and re-enables only the fast capture controls, the ones
                // disabled when the capture started.
                this.closeOutFile();
                button_CaptureTest.Text = "Start Capture";
                this.fastDataCaptureEnable();
                return;
            }

            if (textBox_Test01Dir.Text == "")
                textBox_Test01Dir.Text = "C:";

            string type = "";
            // The match needs the exact text "Noise " with a trailing space. Any other selection,
            // including "Noise" without the space, goes to the responsivity folder.
            if (comboBoxMeasureType.Text == "Noise ")
                type = @"\Noise Data";
            else
                type = @"\Responsivity Data";

            // The folder name is placed before the file name because {3} comes first in the
            // format. For example, directory C:\Data, type "Noise ", number 3 and frequency 10
            // give C:\Data\Noise Data\Noise _3_10.csv.
            string filepath = textBox_Test01Dir.Text + String.Format(@"{3}\{0}_{1}_{2}.csv", comboBoxMeasureType.Text, textTest02Num.Text, textTest03Freq.Text, type);
            string comments = String.Format(@"#Comments:,{0},{1},{2},{3},{4}", comboBoxMeasureType.Text, textTest04Pow.Text, textTest03Freq.Text, textTest02Num.Text, textTest06Com.Text);

            try
            {
                // noSamplesLeft of -1 marks no open capture. Any other value means a file is still
                // open, and it is closed before a new one is created.
                if (noSamplesLeft != -1)
                    closeOutFile();
                // An existing file is never overwritten: "I" is added before the extension until
                // the name is free. For example, ..._10.csv becomes ..._10I.csv and then
                // ..._10II.csv.
                while (File.Exists(filepath))
                {
                    filepath = filepath.Substring(0, filepath.LastIndexOf('.'));
                    filepath += "I.csv";
                }

                outFile = new StreamWriter(filepath);
                // Every header line starts with #, so a reader can tell it apart from data rows.
                // The header records the user, the local date and time, and the current register
                // text boxes.
                outFile.WriteLine("# Arran Asic Data Capture File");
                outFile.WriteLine("# Saved by " + WindowsIdentity.GetCurrent().Name);
                outFile.WriteLine("# Date " + DateTime.Now.ToString("dd/MM/yyyy") + " " + DateTime.Now.ToString("HH:mm"));
                outFile.WriteLine("#==================================================================================================");
                outFile.WriteLine("# CCP Reg : ," + textBoxCCP0.Text + "," + textBoxCCP1.Text + "," + textBoxCCP2.Text + "," + textBoxCCP3.Text + "," + textBoxCCP4.Text);
                outFile.WriteLine("# AFE Reg : ," + textBoxAFE0.Text + "," + textBoxAFE1.Text);
                outFile.WriteLine("# WUP Reg : ," + textBoxWUP0.Text + "," + textBoxWUP1.Text + "," + textBoxWUP2.Text + "," + textBoxWUP3.Text + "," + textBoxWUP4.Text + "," + textBoxWUP5.Text);
                outFile.WriteLine("#==================================================================================================");
                outFile.WriteLine(comments);
                outFile.WriteLine("#==================================================================================================");


                button_CaptureTest.Text = "Stop Capture";
                button_CaptureTest.ForeColor = Color.Red;
                // Resets the running sample count and the five per-channel sums so the new file's
                // statistics do not include the previous capture.
                NumSamples = 0;
                Sum[0] = Sum[1] = Sum[2] = Sum[3] = Sum[4] = 0.0;
                // The sample entry is in units of 1024; "4" requests 4096 samples. A non-numeric
                // entry throws here and is reported by the message box below.
                noSamplesLeft = 1024 * Convert.ToInt32(textTest7Samp.Text);
                fastDataCaptureDisable();

            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.ToString());
            }
        }

        private void buttonResetHW_Click(object sender, EventArgs e)
        {
            // After a hardware reset, the tool waits one second before reading the registers back
            // into the text boxes.
            Detector.ArranResetHW();
            System.Threading.Thread.Sleep(1000);
            fillCCP(Detector.reg_CCP);
            fillAFE(Detector.reg_AFE);
            // WUP registers are shown only when the detector is not in restricted-performance
            // mode.
            if (Detector.RestrictedPerformance == false)
                fillWUP(Detector.reg_WUP);
            // Re-selects the form's current device on the detector after the reset.
            Detector.SelectedDevice = DeviceSelected;
        }

        private void buttonGoToSleep_Click(object sender, EventArgs e)
        {
            // Config is pointed at the selected device's five-value block only for the sleep
            // command, then restored. The same pattern is used by the register writes.
            byte[] regConfig = new byte[]   { Convert.ToByte(DeviceSelected * 5 + 1),
                                                            Convert.ToByte(DeviceSelected * 5 + 2), 
                                                            Convert.ToByte(DeviceSelected * 5 + 3), 
                                                            Convert.ToByte(DeviceSelected * 5 + 4), 
                                                            Convert.ToByte(DeviceSelected * 5 + 5), 0, 0 };

            byte[] regOriginal = new byte[7];
            regOriginal = Detector.Config;
            Detector.Config = regConfig;
            Detector.ArranGoToSleep();
            Detector.Config = regOriginal;
        }

        private void buttonWakeUp_Click(object sender, EventArgs e)
        {
            // Same Config swap as the sleep button, around the wake-up command.
            byte[] regConfig = new byte[]   { Convert.ToByte(DeviceSelected * 5 + 1),
                                                            Convert.ToByte(DeviceSelected * 5 + 2), 
                                                            Convert.ToByte(DeviceSelected * 5 + 3), 
                                                            Convert.ToByte(DeviceSelected * 5 + 4), 
                                                            Convert.ToByte(DeviceSelected * 5 + 5), 0, 0 };

            byte[] regOriginal = new byte[7];
            regOriginal = Detector.Config;
            Detector.Config = regConfig;
            Detector.ArranWakeUp();
            Detector.Config = regOriginal;
        }


        private void buttonENG_Click(object sender, EventArgs e)
        {
            try
            {
                // The dialog is given a fresh one-byte array, so it starts from zero and not from
                // the device's current value.
                byte[] regENGL = new byte[1];

                DialogResult dialog_param = DialogResult.None;
                Arran_ENG dialog = new Arran_ENG(regENGL);
                dialog_param = dialog.ShowDialog();


                if (dialog_param == DialogResult.OK)
                {
                    // The device is re-selected just before writeRegENG so the write goes to the
                    // device chosen in the form.
                    Detector.SelectedDevice = DeviceSelected;
                    writeRegENG();
                }

            }
            catch
            {
            }
        }

        private void buttonFIFOReset_Click(object sender, EventArgs e)
        {
            return;
        }

        private void buttonResetSoft_Click(object sender, EventArgs e)
        {
            // Soft reset follows the same sequence as the hardware reset: wait one second, refill
            // the register boxes, then re-select the device.
            Detector.ArranResetSoft();
            Thread.Sleep(1000);
            fillCCP(Detector.reg_CCP);
            fillAFE(Detector.reg_AFE);
            if (Detector.RestrictedPerformance == false)
                fillWUP(Detector.reg_WUP);
            Detector.SelectedDevice = DeviceSelected;
        }

        private void buttonResetFull_Click(object sender, EventArgs e)
        {
            // Full reset uses the same wait, refill and re-select sequence as the other two reset
            // buttons.
            Detector.ArranResetFull();
            Thread.Sleep(1000);
            fillCCP(Detector.reg_CCP);
            fillAFE(Detector.reg_AFE);
            if (Detector.RestrictedPerformance == false)
                fillWUP(Detector.reg_WUP);
            Detector.SelectedDevice = DeviceSelected;
        }







    }
}
