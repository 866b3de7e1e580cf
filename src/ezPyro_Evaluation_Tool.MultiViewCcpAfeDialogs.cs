/*
 * Handles the multi-view CCP and AFE buttons of the main form. Each handler points DeviceSelected
 * at its sensor, checks the binary text boxes with checkRegsString, builds register bytes from
 * them, and opens an Arran_CCP or Arran_AFE modal dialog seeded with those bytes. On OK the
 * handler writes through shared state: Detector.Config is swapped to a seven-byte address set
 * derived from the device index (index*5 + 1 to + 5, then two zeros), the fill and write helpers
 * run, and the earlier Config is put back. DeviceSelected, and for AFE also
 * Detector.SelectedDevice, return to their saved value only on that OK path. Invalid text instead
 * refills the CCP, AFE and WUP views from regCCPCopy and Detector's registers, and any exception
 * ends in a message box.
 */
using System;
using System.Windows.Forms;
using System.IO.Ports;
using System.Threading;

namespace Jallatia
{
    public partial class ezPyro_Evaluation_Tool : Form
    {
        //MultiView Sensor1 CCP

        private void multiViewSensor1CCP_Click(object sender, EventArgs e)
        {
            // Parsing and every device write run inside this try, so a parse failure or a failed
            // write ends the handler in the message box below; on that path DeviceSelected keeps
            // this button's value.
            try
            {
                //check, which CCP is selected (all 4 CCP views are updated, uploaded settings go into the selected device)
                byte SelectedDevice = DeviceSelected;
                // Index 0 is the first sensor. It feeds the dialog title, the address set and the
                // regCCPCopy row, and the earlier value in SelectedDevice is put back only after
                // an OK.
                DeviceSelected = 0x00;

                // Every CCP and AFE handler in this file forces both check boxes to this state
                // before it checks anything.
                checkBox1.Checked = true;
                checkBox2.Checked = false;

                // Set false here, ahead of every MultiProgrammingMode test later in this handler.
                MultiProgrammingMode = false;

                //checking input strings, if they are valid, nothing happens, if any of them are invalid, old strings (before any changes was made) are written
                if (checkRegsString(MultiViewSensor1CCPTextBox.Text) && checkRegsString(MultiViewSensor2CCPTextBox.Text) && checkRegsString(MultiViewSensor3CCPTextBox.Text) && checkRegsString(MultiViewSensor4CCPTextBox.Text))
                {
                    // All four text boxes must pass checkRegsString, not only this sensor's; one
                    // bad box sends the handler to the restore path. The five bytes built here are
                    // the same array later passed to Arran_CCP, fillCCP and writeRegCCPLoad.
                    byte[] ccpReg = new byte[5];

                    // Two layouts: in MultipleSinglePixelSensorView only byte 2 carries data, from
                    // this sensor's box; in Single2x2SensorView bytes 1 to 4 take boxes 1 to 4 and
                    // byte 0 stays zero. If neither flag is set, all five bytes stay zero from the
                    // allocation.
                    if (MultipleSinglePixelSensorView)
                    {
                        //turn CCP0 bit2 off
                        ccpReg[0] = 0x00;
                        // Bytes 0, 1, 3 and 4 are zero in this layout, so the dialog opens with
                        // only byte 2 set.
                        ccpReg[1] = 0x00;
                        // Convert.ToByte(text, 2) reads the box as binary and the 0xFD mask clears
                        // the bit of value 0x02. Example: '00000111' is 0x07, and 0x07 & 0xFD is
                        // 0x05. Text that Convert.ToByte can't read as an eight-bit binary number
                        // throws into the catch.
                        ccpReg[2] = Convert.ToByte(Convert.ToByte(MultiViewSensor1CCPTextBox.Text, 2) & Convert.ToByte(0xFD));
                        ccpReg[3] = 0x00;
                        ccpReg[4] = 0x00;
                    }
                    else if (Single2x2SensorView)
                    {
                        // In the 2x2 layout the four sensors fill bytes 1 to 4 in order, each with
                        // the same 0xFD mask.
                        ccpReg[0] = 0x00;

                        //turn CCP0 bit2 off
                        ccpReg[1] = Convert.ToByte(Convert.ToByte(MultiViewSensor1CCPTextBox.Text, 2) & Convert.ToByte(0xFD));

                        //turn CCP0 bit2 off
                        ccpReg[2] = Convert.ToByte(Convert.ToByte(MultiViewSensor2CCPTextBox.Text, 2) & Convert.ToByte(0xFD));

                        //turn CCP0 bit2 off
                        ccpReg[3] = Convert.ToByte(Convert.ToByte(MultiViewSensor3CCPTextBox.Text, 2) & Convert.ToByte(0xFD));

                        //turn CCP0 bit2 off
                        ccpReg[4] = Convert.ToByte(Convert.ToByte(MultiViewSensor4CCPTextBox.Text, 2) & Convert.ToByte(0xFD));
                    }

                    // No result is read from ccpSettings after it closes; the writes below pass
                    // the same ccpReg array that was handed to its constructor.
                    DialogResult dialogResult = DialogResult.None;
                    Arran_CCP ccpSettings = new Arran_CCP(ccpReg);

                    if (MultipleSinglePixelSensorView)
                    {
                        // N in '- Sensor N' is DeviceSelected + 1, so this reads 'Sensor 1'.
                        ccpSettings.Text = ccpSettings.Text + "- Sensor " + Convert.ToString(DeviceSelected + 1);

                        // Hides label1 and every ch0, ch1, ch3 and ch4 control, leaving the ch2
                        // controls as the dialog builds them.
                        ccpSettings.label1.Visible = false;
                        ccpSettings.ch0Bit0.Visible = false;
                        ccpSettings.ch0Bit13.Visible = false;
                        ccpSettings.ch0Bit45.Visible = false;
                        ccpSettings.ch0Bit67.Visible = false;
                        ccpSettings.ch1Bit0.Visible = false;
                        ccpSettings.ch1Bit13.Visible = false;
                        ccpSettings.ch1Bit45.Visible = false;
                        ccpSettings.ch1Bit67.Visible = false;
                        ccpSettings.ch3Bit0.Visible = false;
                        ccpSettings.ch3Bit13.Visible = false;
                        ccpSettings.ch3Bit45.Visible = false;
                        ccpSettings.ch3Bit67.Visible = false;
                        ccpSettings.ch4Bit0.Visible = false;
                        ccpSettings.ch4Bit13.Visible = false;
                        ccpSettings.ch4Bit45.Visible = false;
                        ccpSettings.ch4Bit67.Visible = false;
                    }
                    else if (Single2x2SensorView)
                    {
                        // With single-device 2x2 programming only label1 and the ch0 controls are
                        // hidden, so the ch1 to ch4 controls stay visible alongside the four
                        // sensor bytes.
                        if (!MultiProgrammingMode)
                        {
                            ccpSettings.Text = ccpSettings.Text + "- Sensor " + Convert.ToString(DeviceSelected + 1);

                            ccpSettings.label1.Visible = false;
                            ccpSettings.ch0Bit0.Visible = false;
                            ccpSettings.ch0Bit13.Visible = false;
                            ccpSettings.ch0Bit45.Visible = false;
                            ccpSettings.ch0Bit67.Visible = false;
                        }
                        else if (MultiProgrammingMode)
                        {
                            // Multi-device 2x2 programming hides the same set as the single-pixel
                            // layout.
                            ccpSettings.Text = ccpSettings.Text + "- Sensor " + Convert.ToString(DeviceSelected + 1);

                            ccpSettings.label1.Visible = false;
                            ccpSettings.ch0Bit0.Visible = false;
                            ccpSettings.ch0Bit13.Visible = false;
                            ccpSettings.ch0Bit45.Visible = false;
                            ccpSettings.ch0Bit67.Visible = false;
                            ccpSettings.ch1Bit0.Visible = false;
                            ccpSettings.ch1Bit13.Visible = false;
                            ccpSettings.ch1Bit45.Visible = false;
                            ccpSettings.ch1Bit67.Visible = false;
                            ccpSettings.ch3Bit0.Visible = false;
                            ccpSettings.ch3Bit13.Visible = false;
                            ccpSettings.ch3Bit45.Visible = false;
                            ccpSettings.ch3Bit67.Visible = false;
                            ccpSettings.ch4Bit0.Visible = false;
                            ccpSettings.ch4Bit13.Visible = false;
                            ccpSettings.ch4Bit45.Visible = false;
                            ccpSettings.ch4Bit67.Visible = false;
                        }
                    }

                    // ShowDialog blocks until the dialog closes; only OK leads to a device write,
                    // and any other result skips to updateGUI with DeviceSelected still on this
                    // sensor.
                    dialogResult = ccpSettings.ShowDialog();

                    if (dialogResult == DialogResult.OK)
                    {
                        //single device / multi device programming
                        if (!MultiProgrammingMode)
                        {
                            // Bytes DeviceSelected*5 + 1 to + 5, then two zeros: index 0 gives 1,
                            // 2, 3, 4, 5, 0, 0 and index 3 gives 16 to 20, 0, 0. Convert.ToByte
                            // throws once a sum passes 255, which takes an index of 51 or more.
                            byte[] adrSet1 = new byte[7] { Convert.ToByte((DeviceSelected * 5) + 0x01), Convert.ToByte((DeviceSelected * 5) + 0x02), Convert.ToByte((DeviceSelected * 5) + 0x03), Convert.ToByte((DeviceSelected * 5) + 0x04), Convert.ToByte((DeviceSelected * 5) + 0x05), 0x00, 0x00 };
                            // The array allocated here is replaced on the next line; what matters
                            // is that the earlier Config is held for restoring after the write.
                            byte[] previousConfig = new byte[7];

                            previousConfig = Detector.Config;
                            // Config holds this device's address set only for the fill and write
                            // below; a throw before the restore leaves it in place, since the
                            // catch doesn't restore Config.
                            Detector.Config = adrSet1;

                            // fillCCP takes the bytes first, then writeRegCCPLoad sends them; each
                            // step is followed by a 50 ms Thread.Sleep on the UI thread, so the
                            // form freezes about 100 ms per device written.
                            fillCCP(ccpReg);
                            Thread.Sleep(50);
                            writeRegCCPLoad(ccpReg);
                            Thread.Sleep(50);

                            Detector.Config = previousConfig;
                        }
                        else if (MultiProgrammingMode)
                        {
                            if (!Single2x2SensorView)
                            {
                                // Writes the same ccpReg to every device 0 to DevicesAvailable -
                                // 1, each with its own address set and its own Config swap and
                                // restore; four devices mean four writes and about 400 ms of
                                // sleeps.
                                for (int i = 0; i < DevicesAvailable; i++)
                                {
                                    byte[] adrSet2 = new byte[7] { Convert.ToByte((i * 5) + 0x01), Convert.ToByte((i * 5) + 0x02), Convert.ToByte((i * 5) + 0x03), Convert.ToByte((i * 5) + 0x04), Convert.ToByte((i * 5) + 0x05), 0x00, 0x00 };
                                    byte[] previousConfig = new byte[7];

                                    previousConfig = Detector.Config;
                                    Detector.Config = adrSet2;

                                    fillCCP(ccpReg);
                                    Thread.Sleep(50);
                                    writeRegCCPLoad(ccpReg);
                                    Thread.Sleep(50);

                                    Detector.Config = previousConfig;
                                }
                            }
                            else if (Single2x2SensorView)
                            {
                                // The 2x2 layout writes once, to DeviceSelected's address set,
                                // even in multi-device mode, as ccpReg carries bytes for all four
                                // sensors in this layout.
                                byte[] adrSet2 = new byte[7] { Convert.ToByte((DeviceSelected * 5) + 0x01), Convert.ToByte((DeviceSelected * 5) + 0x02), Convert.ToByte((DeviceSelected * 5) + 0x03), Convert.ToByte((DeviceSelected * 5) + 0x04), Convert.ToByte((DeviceSelected * 5) + 0x05), 0x00, 0x00 };
                                byte[] previousConfig = new byte[7];

                                previousConfig = Detector.Config;
                                Detector.Config = adrSet2;

                                fillCCP(ccpReg);
                                Thread.Sleep(50);
                                writeRegCCPLoad(ccpReg);
                                Thread.Sleep(50);

                                Detector.Config = previousConfig;
                            }
                        }

                        // DeviceSelected returns to its value from before the click, and only on
                        // this OK path.
                        DeviceSelected = SelectedDevice;
                    }

                    // Runs after OK and after a cancelled dialog alike.
                    updateGUI();
                }
                else
                {
                    //invalid CCP Strings found. Old strings are restored
                    byte[] ccpReg = new byte[5] { 0, 0, 0, 0, 0 };

                    // Reads row DeviceSelected of regCCPCopy, which is row 0 as set above, then
                    // refills the CCP, AFE and WUP views; nothing is written to a device and
                    // DeviceSelected keeps this button's value.
                    for (int i = 0; i < 5; i++)
                        ccpReg[i] = regCCPCopy[DeviceSelected, i];

                    fillCCP(ccpReg);
                    fillAFE(Detector.reg_AFE);
                    fillWUP(Detector.reg_WUP);

                    return;
                }
            }
            catch (Exception ex)
            {
                //no valid data, or a failed write: shown rather than dropped
                MessageBox.Show(ex.ToString());
            }
        }


        //MultiView Sensor2 CCP....

        private void multiViewSensor2CCP_Click(object sender, EventArgs e)
        {
            // Any exception from parsing or writing ends in the message box below, with
            // DeviceSelected left at 1.
            try
            {
                //check, which CCP is selected (all 4 CCP views are updated, uploaded settings go into the selected device)
                byte SelectedDevice = DeviceSelected;
                // Index 1 is the second sensor: the title reads 'Sensor 2' and the address set is
                // 6 to 10, then 0, 0.
                DeviceSelected = 0x01;

                checkBox1.Checked = true;
                checkBox2.Checked = false;

                MultiProgrammingMode = false;

                //checking input strings, if they are valid, nothing happens, if any of them are invalid, old strings (before any changes was made) are written
                if (checkRegsString(MultiViewSensor1CCPTextBox.Text) && checkRegsString(MultiViewSensor2CCPTextBox.Text) && checkRegsString(MultiViewSensor3CCPTextBox.Text) && checkRegsString(MultiViewSensor4CCPTextBox.Text))
                {
                    // There is no layout test here, unlike the Sensor 1 handler: bytes are always
                    // built the single-pixel way, with only byte 2 set, whichever view flag is on.
                    byte[] ccpReg = new byte[5];

                    //turn CCP1 bit2 off
                    ccpReg[0] = 0x00;
                    ccpReg[1] = 0x00;
                    // Example: '11111111' becomes 0xFF & 0xFD = 0xFD. The other three boxes are
                    // validated above, but their values aren't used in this handler.
                    ccpReg[2] = Convert.ToByte(Convert.ToByte(MultiViewSensor2CCPTextBox.Text, 2) & Convert.ToByte(0xFD));
                    ccpReg[3] = 0x00;
                    ccpReg[4] = 0x00;

                    DialogResult dialogResult = DialogResult.None;
                    Arran_CCP ccpSettings = new Arran_CCP(ccpReg);

                    // Title gets '- Sensor 2' from DeviceSelected + 1.
                    ccpSettings.Text = ccpSettings.Text + "- Sensor " + Convert.ToString(DeviceSelected + 1);

                    // Same hidden set as the single-pixel layout: label1 and every ch0, ch1, ch3
                    // and ch4 control.
                    ccpSettings.label1.Visible = false;
                    ccpSettings.ch0Bit0.Visible = false;
                    ccpSettings.ch0Bit13.Visible = false;
                    ccpSettings.ch0Bit45.Visible = false;
                    ccpSettings.ch0Bit67.Visible = false;
                    ccpSettings.ch1Bit0.Visible = false;
                    ccpSettings.ch1Bit13.Visible = false;
                    ccpSettings.ch1Bit45.Visible = false;
                    ccpSettings.ch1Bit67.Visible = false;
                    ccpSettings.ch3Bit0.Visible = false;
                    ccpSettings.ch3Bit13.Visible = false;
                    ccpSettings.ch3Bit45.Visible = false;
                    ccpSettings.ch3Bit67.Visible = false;
                    ccpSettings.ch4Bit0.Visible = false;
                    ccpSettings.ch4Bit13.Visible = false;
                    ccpSettings.ch4Bit45.Visible = false;
                    ccpSettings.ch4Bit67.Visible = false;

                    //ShowDialog
                    dialogResult = ccpSettings.ShowDialog();

                    // Only OK writes, and the restore of DeviceSelected sits inside this block.
                    if (dialogResult == DialogResult.OK)
                    {
                        //single device / multi device programming
                        if (!MultiProgrammingMode)
                        {
                            // For index 1 this gives 6, 7, 8, 9, 10, 0, 0.
                            byte[] adrSet1 = new byte[7] { Convert.ToByte((DeviceSelected * 5) + 0x01), Convert.ToByte((DeviceSelected * 5) + 0x02), Convert.ToByte((DeviceSelected * 5) + 0x03), Convert.ToByte((DeviceSelected * 5) + 0x04), Convert.ToByte((DeviceSelected * 5) + 0x05), 0x00, 0x00 };
                            byte[] previousConfig = new byte[7];

                            // The earlier Config is held and put back after the fill, write and
                            // two 50 ms sleeps.
                            previousConfig = Detector.Config;
                            Detector.Config = adrSet1;

                            fillCCP(ccpReg);
                            Thread.Sleep(50);
                            writeRegCCPLoad(ccpReg);
                            Thread.Sleep(50);

                            Detector.Config = previousConfig;
                        }
                        else if (MultiProgrammingMode)
                        {
                            // This loop has no 2x2 test, so every device from 0 to
                            // DevicesAvailable - 1 gets the same array with only byte 2 set.
                            for (int i = 0; i < DevicesAvailable; i++)
                            {
                                byte[] adrSet2 = new byte[7] { Convert.ToByte((i * 5) + 0x01), Convert.ToByte((i * 5) + 0x02), Convert.ToByte((i * 5) + 0x03), Convert.ToByte((i * 5) + 0x04), Convert.ToByte((i * 5) + 0x05), 0x00, 0x00 };
                                byte[] previousConfig = new byte[7];

                                previousConfig = Detector.Config;
                                Detector.Config = adrSet2;

                                fillCCP(ccpReg);
                                Thread.Sleep(50);
                                writeRegCCPLoad(ccpReg);
                                Thread.Sleep(50);

                                Detector.Config = previousConfig;
                            }
                        }

                        // Puts back the index saved before the click.
                        DeviceSelected = SelectedDevice;
                    }

                    // Runs whether or not the dialog returned OK.
                    updateGUI();
                }
                else
                {
                    //invalid CCP Strings found. Old strings are restored
                    byte[] ccpReg = new byte[5] { 0, 0, 0, 0, 0 };

                    // Row 1 of regCCPCopy, as DeviceSelected was set to 1 above; the views are
                    // refilled and no device is written.
                    for (int i = 0; i < 5; i++)
                        ccpReg[i] = regCCPCopy[DeviceSelected, i];

                    fillCCP(ccpReg);
                    fillAFE(Detector.reg_AFE);
                    fillWUP(Detector.reg_WUP);

                    return;
                }
            }
            catch (Exception ex)
            {
                //no valid data, or a failed write: shown rather than dropped
                MessageBox.Show(ex.ToString());
            }
        }

        //MultiView Sensor3 CCP....

        private void multiViewSensor3CCP_Click(object sender, EventArgs e)
        {
            // Any exception from parsing or writing ends in the message box below, with
            // DeviceSelected left at 2.
            try
            {
                //check, which CCP is selected (all 4 CCP views are updated, uploaded settings go into the selected device)
                byte SelectedDevice = DeviceSelected;
                // Index 2 is the third sensor: the title reads 'Sensor 3' and the address set is
                // 11 to 15, then 0, 0.
                DeviceSelected = 0x02;

                checkBox1.Checked = true;
                checkBox2.Checked = false;

                MultiProgrammingMode = false;

                //checking input strings, if they are valid, nothing happens, if any of them are invalid, old strings (before any changes was made) are written
                if (checkRegsString(MultiViewSensor1CCPTextBox.Text) && checkRegsString(MultiViewSensor2CCPTextBox.Text) && checkRegsString(MultiViewSensor3CCPTextBox.Text) && checkRegsString(MultiViewSensor4CCPTextBox.Text))
                {
                    // Built the single-pixel way whichever view flag is on: only byte 2 is set,
                    // from box 3.
                    byte[] ccpReg = new byte[5];

                    //turn CCP0 bit2 off
                    ccpReg[0] = 0x00;
                    ccpReg[1] = 0x00;
                    // Same 0xFD mask as the other sensors: '00000010' gives 0x02 & 0xFD = 0x00.
                    ccpReg[2] = Convert.ToByte(Convert.ToByte(MultiViewSensor3CCPTextBox.Text, 2) & Convert.ToByte(0xFD));
                    ccpReg[3] = 0x00;
                    ccpReg[4] = 0x00;

                    DialogResult dialogResult = DialogResult.None;
                    Arran_CCP ccpSettings = new Arran_CCP(ccpReg);

                    // Title gets '- Sensor 3' from DeviceSelected + 1.
                    ccpSettings.Text = ccpSettings.Text + "- Sensor " + Convert.ToString(DeviceSelected + 1);

                    // Hides label1 and every ch0, ch1, ch3 and ch4 control.
                    ccpSettings.label1.Visible = false;
                    ccpSettings.ch0Bit0.Visible = false;
                    ccpSettings.ch0Bit13.Visible = false;
                    ccpSettings.ch0Bit45.Visible = false;
                    ccpSettings.ch0Bit67.Visible = false;
                    ccpSettings.ch1Bit0.Visible = false;
                    ccpSettings.ch1Bit13.Visible = false;
                    ccpSettings.ch1Bit45.Visible = false;
                    ccpSettings.ch1Bit67.Visible = false;
                    ccpSettings.ch3Bit0.Visible = false;
                    ccpSettings.ch3Bit13.Visible = false;
                    ccpSettings.ch3Bit45.Visible = false;
                    ccpSettings.ch3Bit67.Visible = false;
                    ccpSettings.ch4Bit0.Visible = false;
                    ccpSettings.ch4Bit13.Visible = false;
                    ccpSettings.ch4Bit45.Visible = false;
                    ccpSettings.ch4Bit67.Visible = false;

                    //ShowDialog
                    dialogResult = ccpSettings.ShowDialog();

                    // Only OK writes, and DeviceSelected is restored inside this block.
                    if (dialogResult == DialogResult.OK)
                    {
                        //single device / multi device programming
                        if (!MultiProgrammingMode)
                        {
                            // For index 2 this gives 11, 12, 13, 14, 15, 0, 0.
                            byte[] adrSet1 = new byte[7] { Convert.ToByte((DeviceSelected * 5) + 0x01), Convert.ToByte((DeviceSelected * 5) + 0x02), Convert.ToByte((DeviceSelected * 5) + 0x03), Convert.ToByte((DeviceSelected * 5) + 0x04), Convert.ToByte((DeviceSelected * 5) + 0x05), 0x00, 0x00 };
                            byte[] previousConfig = new byte[7];

                            // Config is held so it can be put back after the fill, write and two
                            // 50 ms sleeps.
                            previousConfig = Detector.Config;
                            Detector.Config = adrSet1;

                            fillCCP(ccpReg);
                            Thread.Sleep(50);
                            writeRegCCPLoad(ccpReg);
                            Thread.Sleep(50);

                            Detector.Config = previousConfig;
                        }
                        else if (MultiProgrammingMode)
                        {
                            // Every device 0 to DevicesAvailable - 1 gets the same byte-2-only
                            // array, each under its own address set.
                            for (int i = 0; i < DevicesAvailable; i++)
                            {
                                byte[] adrSet2 = new byte[7] { Convert.ToByte((i * 5) + 0x01), Convert.ToByte((i * 5) + 0x02), Convert.ToByte((i * 5) + 0x03), Convert.ToByte((i * 5) + 0x04), Convert.ToByte((i * 5) + 0x05), 0x00, 0x00 };
                                byte[] previousConfig = new byte[7];

                                previousConfig = Detector.Config;
                                Detector.Config = adrSet2;

                                fillCCP(ccpReg);
                                Thread.Sleep(50);
                                writeRegCCPLoad(ccpReg);
                                Thread.Sleep(50);

                                Detector.Config = previousConfig;
                            }
                        }

                        // Puts back the index saved before the click.
                        DeviceSelected = SelectedDevice;
                    }

                    // Runs whether or not the dialog returned OK.
                    updateGUI();
                }
                else
                {
                    //invalid CCP Strings found. Old strings are restored
                    byte[] ccpReg = new byte[5] { 0, 0, 0, 0, 0 };

                    // Row 2 of regCCPCopy, as DeviceSelected was set to 2 above; nothing is
                    // written to a device.
                    for (int i = 0; i < 5; i++)
                        ccpReg[i] = regCCPCopy[DeviceSelected, i];

                    fillCCP(ccpReg);
                    fillAFE(Detector.reg_AFE);
                    fillWUP(Detector.reg_WUP);

                    return;
                }
            }
            catch (Exception ex)
            {
                //no valid data, or a failed write: shown rather than dropped
                MessageBox.Show(ex.ToString());
            }
        }

        //MultiView Sensor4 CCP....

        private void multiViewSensor4CCP_Click(object sender, EventArgs e)
        {
            // Any exception from parsing or writing ends in the message box below, with
            // DeviceSelected left at 3.
            try
            {
                //check, which CCP is selected (all 4 CCP views are updated, uploaded settings go into the selected device)
                byte SelectedDevice = DeviceSelected;
                // Index 3 is the fourth sensor: the title reads 'Sensor 4' and the address set is
                // 16 to 20, then 0, 0.
                DeviceSelected = 0x03;

                checkBox1.Checked = true;
                checkBox2.Checked = false;

                MultiProgrammingMode = false;

                //checking input strings, if they are valid, nothing happens, if any of them are invalid, old strings (before any changes was made) are written
                if (checkRegsString(MultiViewSensor1CCPTextBox.Text) && checkRegsString(MultiViewSensor2CCPTextBox.Text) && checkRegsString(MultiViewSensor3CCPTextBox.Text) && checkRegsString(MultiViewSensor4CCPTextBox.Text))
                {
                    // Built the single-pixel way whichever view flag is on: only byte 2 is set,
                    // from box 4.
                    byte[] ccpReg = new byte[5];

                    //turn CCP0 bit2 off
                    ccpReg[0] = 0x00;
                    ccpReg[1] = 0x00;
                    // Same 0xFD mask: '00000110' gives 0x06 & 0xFD = 0x04.
                    ccpReg[2] = Convert.ToByte(Convert.ToByte(MultiViewSensor4CCPTextBox.Text, 2) & Convert.ToByte(0xFD));
                    ccpReg[3] = 0x00;
                    ccpReg[4] = 0x00;

                    DialogResult dialogResult = DialogResult.None;
                    Arran_CCP ccpSettings = new Arran_CCP(ccpReg);

                    // Title gets '- Sensor 4' from DeviceSelected + 1.
                    ccpSettings.Text = ccpSettings.Text + "- Sensor " + Convert.ToString(DeviceSelected + 1);

                    // Hides label1 and every ch0, ch1, ch3 and ch4 control.
                    ccpSettings.label1.Visible = false;
                    ccpSettings.ch0Bit0.Visible = false;
                    ccpSettings.ch0Bit13.Visible = false;
                    ccpSettings.ch0Bit45.Visible = false;
                    ccpSettings.ch0Bit67.Visible = false;
                    ccpSettings.ch1Bit0.Visible = false;
                    ccpSettings.ch1Bit13.Visible = false;
                    ccpSettings.ch1Bit45.Visible = false;
                    ccpSettings.ch1Bit67.Visible = false;
                    ccpSettings.ch3Bit0.Visible = false;
                    ccpSettings.ch3Bit13.Visible = false;
                    ccpSettings.ch3Bit45.Visible = false;
                    ccpSettings.ch3Bit67.Visible = false;
                    ccpSettings.ch4Bit0.Visible = false;
                    ccpSettings.ch4Bit13.Visible = false;
                    ccpSettings.ch4Bit45.Visible = false;
                    ccpSettings.ch4Bit67.Visible = false;

                    //ShowDialog
                    dialogResult = ccpSettings.ShowDialog();

                    // Only OK writes, and DeviceSelected is restored inside this block.
                    if (dialogResult == DialogResult.OK)
                    {
                        //single device / multi device programming
                        if (!MultiProgrammingMode)
                        {
                            // For index 3 this gives 16, 17, 18, 19, 20, 0, 0.
                            byte[] adrSet1 = new byte[7] { Convert.ToByte((DeviceSelected * 5) + 0x01), Convert.ToByte((DeviceSelected * 5) + 0x02), Convert.ToByte((DeviceSelected * 5) + 0x03), Convert.ToByte((DeviceSelected * 5) + 0x04), Convert.ToByte((DeviceSelected * 5) + 0x05), 0x00, 0x00 };
                            byte[] previousConfig = new byte[7];

                            // Config is held so it can be put back after the fill, write and two
                            // 50 ms sleeps.
                            previousConfig = Detector.Config;
                            Detector.Config = adrSet1;

                            fillCCP(ccpReg);
                            Thread.Sleep(50);
                            writeRegCCPLoad(ccpReg);
                            Thread.Sleep(50);

                            Detector.Config = previousConfig;
                        }
                        else if (MultiProgrammingMode)
                        {
                            // Every device 0 to DevicesAvailable - 1 gets the same byte-2-only
                            // array, each under its own address set.
                            for (int i = 0; i < DevicesAvailable; i++)
                            {
                                byte[] adrSet2 = new byte[7] { Convert.ToByte((i * 5) + 0x01), Convert.ToByte((i * 5) + 0x02), Convert.ToByte((i * 5) + 0x03), Convert.ToByte((i * 5) + 0x04), Convert.ToByte((i * 5) + 0x05), 0x00, 0x00 };
                                byte[] previousConfig = new byte[7];

                                previousConfig = Detector.Config;
                                Detector.Config = adrSet2;

                                fillCCP(ccpReg);
                                Thread.Sleep(50);
                                writeRegCCPLoad(ccpReg);
                                Thread.Sleep(50);

                                Detector.Config = previousConfig;
                            }
                        }

                        // Puts back the index saved before the click.
                        DeviceSelected = SelectedDevice;
                    }

                    // Runs whether or not the dialog returned OK.
                    updateGUI();
                }
                else
                {
                    //invalid CCP Strings found. Old strings are restored
                    byte[] ccpReg = new byte[5] { 0, 0, 0, 0, 0 };

                    // Row 3 of regCCPCopy, as DeviceSelected was set to 3 above; nothing is
                    // written to a device.
                    for (int i = 0; i < 5; i++)
                        ccpReg[i] = regCCPCopy[DeviceSelected, i];

                    fillCCP(ccpReg);
                    fillAFE(Detector.reg_AFE);
                    fillWUP(Detector.reg_WUP);

                    return;
                }
            }
            catch (Exception ex)
            {
                //no valid data, or a failed write: shown rather than dropped
                MessageBox.Show(ex.ToString());
            }
        }

        //MultiView Sensor1 AFE
        private void multiViewSensor1AFE_Click(object sender, EventArgs e)
        {
            // Any exception, including a parse failure, ends in the message box below;
            // DeviceSelected and Detector.SelectedDevice are then left at 0.
            try
            {
                // regAFE holds the two bytes shown in the dialog, and tempReg receives the two it
                // returns.
                byte[] regAFE = new byte[2];
                byte[] tempReg = new byte[2];

                // Both DeviceSelected and Detector.SelectedDevice are put back from this saved
                // index only after an OK.
                byte SelectedDevice = DeviceSelected;

                checkBox1.Checked = true;
                checkBox2.Checked = false;

                MultiProgrammingMode = false;

                byte[] tempRegisterReg = new byte[5];

                // The copy covers indices 0 to DevicesAvailable - 1, so it needs DevicesAvailable
                // of at most five and a reg_AFE at least that long.
                for (int i = 0; i < DevicesAvailable; i++)
                    tempRegisterReg[i] = Detector.reg_AFE[i];

                byte[] tempRegisterReg1 = new byte[2];

                // Sensor 1 is index 0, and Detector gets the same index before the dialog opens.
                DeviceSelected = 0x00;

                Detector.SelectedDevice = DeviceSelected;

                // Only this sensor's two AFE boxes are validated here; failing either leads to the
                // restore path at the end.
                if (checkRegsString(MultiViewSensor1AFE0TextBox.Text) && checkRegsString(MultiViewSensor1AFE1TextBox.Text))
                {
                    // Both boxes are read as binary, so '00001010' gives 0x0A; unlike the CCP
                    // bytes, no bit is masked.
                    regAFE[0] = Convert.ToByte(MultiViewSensor1AFE0TextBox.Text, 2);
                    regAFE[1] = Convert.ToByte(MultiViewSensor1AFE1TextBox.Text, 2);

                    // Clone on a byte array gives a separate array, so later changes to reg_AFE
                    // don't show in prevRegValue.
                    byte[] prevRegValue = (byte[])Detector.reg_AFE.Clone();

                    DialogResult dialogResult = DialogResult.None;
                    Arran_AFE afeSettings = new Arran_AFE(regAFE);

                    // Title gets '- Sensor 1' from DeviceSelected + 1.
                    afeSettings.Text = afeSettings.Text + "- Sensor " + Convert.ToString(DeviceSelected + 1);

                    // Hides label4 and comboBit1 for this per-sensor edit.
                    afeSettings.label4.Visible = false;
                    afeSettings.comboBit1.Visible = false;

                    dialogResult = afeSettings.ShowDialog();

                    if (dialogResult == DialogResult.OK)
                    {
                        // Index 0 of the returned bytes becomes reg_AFE byte 0 below, and index 1
                        // becomes this sensor's own byte.
                        tempReg[0] = afeSettings.returnNewAFE()[0];
                        tempReg[1] = afeSettings.returnNewAFE()[1];

                        //single device / multi device programming
                        if (!Single2x2SensorView)
                        {
                            // The single-device branch only runs outside Single2x2SensorView; the
                            // 2x2 case has its own branch further down.
                            if (!MultiProgrammingMode)
                            {
                                // For index 0: 1, 2, 3, 4, 5, 0, 0.
                                byte[] adrSet1 = new byte[7] { Convert.ToByte((DeviceSelected * 5) + 0x01), Convert.ToByte((DeviceSelected * 5) + 0x02), Convert.ToByte((DeviceSelected * 5) + 0x03), Convert.ToByte((DeviceSelected * 5) + 0x04), Convert.ToByte((DeviceSelected * 5) + 0x05), 0x00, 0x00 };
                                byte[] previousConfig = new byte[7];

                                previousConfig = Detector.Config;
                                Detector.Config = adrSet1;

                                // Starts from a Clone of reg_AFE so other sensors' bytes carry
                                // over; byte 0 takes the dialog's first byte and byte
                                // DeviceSelected + 1, here 1, the second. Example: {0x09, 0x11,
                                // 0x22, 0x33, 0x44} with result {0x0F, 0x55} becomes {0x0F, 0x55,
                                // 0x22, 0x33, 0x44}.
                                tempRegisterReg1 = (byte[])Detector.reg_AFE.Clone();

                                tempRegisterReg1[0] = tempReg[0];
                                tempRegisterReg1[DeviceSelected + 1] = tempReg[1];

                                // fillAFE is given the merged array before writeRegAfe, which
                                // takes no argument here.
                                fillAFE(tempRegisterReg1);
                                writeRegAfe();

                                // SampleTime is read back from Detector.reg_AFE[0] after the write
                                // and is one more than it: 0x09 gives 10, and 255 gives 256.
                                // toShorts takes it as its divider.
                                SampleTime = Convert.ToUInt32(Detector.reg_AFE[0]) + 1;
                                toShorts.setDivider = SampleTime;

                                Detector.Config = previousConfig;
                            }
                            else if (MultiProgrammingMode)
                            {
                                // Config is saved once before the loop and restored once after it,
                                // while each pass installs a Clone of that device's address set.
                                byte[] adrSet1, previousConfig = new byte[7];

                                previousConfig = Detector.Config;

                                tempRegisterReg1 = (byte[])Detector.reg_AFE.Clone();

                                // Byte 0 is set once; each pass then sets byte i + 1 from the
                                // dialog's second byte, so after the last pass every sensor's byte
                                // carries it.
                                tempRegisterReg1[0] = tempReg[0];

                                for (int i = 0; i < DevicesAvailable; i++)
                                {
                                    // The loop moves DeviceSelected to i on each pass; the saved
                                    // index is restored after the loop.
                                    DeviceSelected = Convert.ToByte(i);
                                    adrSet1 = new byte[7] { Convert.ToByte((i * 5) + 0x01), Convert.ToByte((i * 5) + 0x02), Convert.ToByte((i * 5) + 0x03), Convert.ToByte((i * 5) + 0x04), Convert.ToByte((i * 5) + 0x05), 0x00, 0x00 };
                                    Detector.Config = (byte[])adrSet1.Clone();

                                    tempRegisterReg1[i + 1] = tempReg[1];

                                    // Detector.SelectedDevice is set to i before reg_AFE[i + 1] is
                                    // read and again just before fillAFE.
                                    Detector.SelectedDevice = DeviceSelected;
                                    Detector.SelectedDevice = DeviceSelected;
                                    Detector.SelectedDevice = DeviceSelected;
                                    byte tempSelectorValue = Detector.reg_AFE[i + 1];

                                    // Bit 0x04 of each sensor's byte comes from that sensor's
                                    // current reg_AFE value, not from the dialog. Example: a
                                    // dialog byte of 0x03 with a current 0x06 gives 0x07; with a
                                    // current 0x02 it stays 0x03.
                                    if ((Convert.ToUInt16(tempSelectorValue) & 0x04) != 0)
                                        tempRegisterReg1[i + 1] = tempRegisterReg1[i + 1] |= Convert.ToByte(0x04);
                                    else
                                        tempRegisterReg1[i + 1] = tempRegisterReg1[i + 1] &= Convert.ToByte(0xFB);

                                    Detector.SelectedDevice = DeviceSelected;

                                    // Each pass sends the whole merged array and recomputes
                                    // SampleTime, so the value left after the loop comes from the
                                    // last device's write.
                                    fillAFE(tempRegisterReg1);
                                    writeRegAfe();

                                    SampleTime = Convert.ToUInt32(Detector.reg_AFE[0]) + 1;
                                    toShorts.setDivider = SampleTime;
                                }

                                // Restores the Config saved before the loop.
                                Detector.Config = previousConfig;
                            }
                        }
                        else
                        {
                            // In Single2x2SensorView the write goes to one device whatever the
                            // programming mode, and both the saved Config and the new address set
                            // are Clones.
                            byte[] adrSet1 = new byte[7] { Convert.ToByte((DeviceSelected * 5) + 0x01), Convert.ToByte((DeviceSelected * 5) + 0x02), Convert.ToByte((DeviceSelected * 5) + 0x03), Convert.ToByte((DeviceSelected * 5) + 0x04), Convert.ToByte((DeviceSelected * 5) + 0x05), 0x00, 0x00 };
                            byte[] previousConfig = new byte[7];

                            previousConfig = (byte[])Detector.Config.Clone();
                            Detector.Config = (byte[])adrSet1.Clone();

                            tempRegisterReg1 = (byte[])Detector.reg_AFE.Clone();

                            tempRegisterReg1[0] = tempReg[0];
                            // Byte DeviceSelected + 1, here 1, takes the dialog's second byte;
                            // byte 0 takes its first.
                            tempRegisterReg1[DeviceSelected + 1] = tempReg[1];

                            fillAFE(tempRegisterReg1);
                            writeRegAfe();

                            SampleTime = Convert.ToUInt32(Detector.reg_AFE[0]) + 1;
                            toShorts.setDivider = SampleTime;

                            // Restores a Clone of the saved Config.
                            Detector.Config = (byte[])previousConfig.Clone();
                        }

                        // After the multi-device loop this also undoes the loop's last index.
                        DeviceSelected = SelectedDevice;

                        Detector.SelectedDevice = DeviceSelected;

                        // The dialog is closed explicitly after its result has been read.
                        afeSettings.Close();
                    }

                    // Runs whether or not the dialog returned OK.
                    updateGUI();
                }
                else
                {
                    //invalid CCP Strings found. Old strings are restored
                    byte[] ccpReg = new byte[5] { 0, 0, 0, 0, 0 };

                    // This AFE restore path also refills the CCP view, from row 0 of regCCPCopy,
                    // along with the AFE and WUP views; no device is written.
                    for (int i = 0; i < 5; i++)
                        ccpReg[i] = regCCPCopy[DeviceSelected, i];

                    fillCCP(ccpReg);
                    fillAFE(Detector.reg_AFE);
                    fillWUP(Detector.reg_WUP);

                    return;
                }
            }
            catch (Exception ex)
            {
                //no valid data, or a failed write: shown rather than dropped
                MessageBox.Show(ex.ToString());
            }
        }

        //MultiView Sensor2 AFE
        private void multiViewSensor2AFE_Click(object sender, EventArgs e)
        {
            // Any exception, including a parse failure, ends in the message box below;
            // DeviceSelected and Detector.SelectedDevice are then left at 1.
            try
            {
                byte[] regAFE = new byte[2];
                byte[] tempReg = new byte[2];

                // Both DeviceSelected and Detector.SelectedDevice are put back from this saved
                // index only after an OK.
                byte SelectedDevice = DeviceSelected;

                checkBox1.Checked = true;
                checkBox2.Checked = false;

                MultiProgrammingMode = false;

                // Index 1: title 'Sensor 2', address set 6 to 10, and the dialog's second byte
                // lands in reg_AFE byte 2.
                DeviceSelected = 0x01;

                Detector.SelectedDevice = DeviceSelected;

                // Only this sensor's two AFE boxes are validated; failing either leads to the
                // restore path.
                if (checkRegsString(MultiViewSensor2AFE0TextBox.Text) && checkRegsString(MultiViewSensor2AFE1TextBox.Text))
                {
                    regAFE[0] = Convert.ToByte(MultiViewSensor2AFE0TextBox.Text, 2);
                    regAFE[1] = Convert.ToByte(MultiViewSensor2AFE1TextBox.Text, 2);

                    // This partial copy needs DevicesAvailable of at most five; both OK paths
                    // replace the array with a Clone of reg_AFE before using it.
                    byte[] tempRegisterReg1 = new byte[5];

                    for (int i = 0; i < DevicesAvailable; i++)
                        tempRegisterReg1[i] = Detector.reg_AFE[i];

                    DialogResult dialogResult = DialogResult.None;
                    Arran_AFE afeSettings = new Arran_AFE(regAFE);

                    afeSettings.Text = afeSettings.Text + "- Sensor " + Convert.ToString(DeviceSelected + 1);

                    afeSettings.label4.Visible = false;
                    afeSettings.comboBit1.Visible = false;

                    dialogResult = afeSettings.ShowDialog();

                    // Only OK writes; a cancelled dialog goes straight to updateGUI with
                    // DeviceSelected still at 1.
                    if (dialogResult == DialogResult.OK)
                    {
                        tempReg[0] = afeSettings.returnNewAFE()[0];
                        tempReg[1] = afeSettings.returnNewAFE()[1];

                        //single device / multi device programming
                        if (!MultiProgrammingMode)
                        {
                            // There is no Single2x2SensorView test in this handler, so the
                            // single-device branch writes to index 1 in every view; for index 1
                            // the set is 6 to 10, 0, 0.
                            byte[] adrSet1 = new byte[7] { Convert.ToByte((DeviceSelected * 5) + 0x01), Convert.ToByte((DeviceSelected * 5) + 0x02), Convert.ToByte((DeviceSelected * 5) + 0x03), Convert.ToByte((DeviceSelected * 5) + 0x04), Convert.ToByte((DeviceSelected * 5) + 0x05), 0x00, 0x00 };
                            byte[] previousConfig = new byte[7];

                            previousConfig = Detector.Config;
                            Detector.Config = adrSet1;

                            tempRegisterReg1 = (byte[])Detector.reg_AFE.Clone();

                            tempRegisterReg1[0] = tempReg[0];
                            // Byte DeviceSelected + 1 is byte 2 for this sensor. Example: {0x09,
                            // 0x11, 0x22, 0x33, 0x44} with result {0x0F, 0x66} becomes {0x0F,
                            // 0x11, 0x66, 0x33, 0x44}.
                            tempRegisterReg1[DeviceSelected + 1] = tempReg[1];

                            fillAFE(tempRegisterReg1);
                            writeRegAfe();

                            SampleTime = Convert.ToUInt32(Detector.reg_AFE[0]) + 1;
                            // SampleTime is one more than reg_AFE[0] after the write: 0x0F gives
                            // 16.
                            toShorts.setDivider = SampleTime;

                            Detector.Config = previousConfig;
                        }
                        else if (MultiProgrammingMode)
                        {
                            // Unlike the Sensor 1 loop, byte 0 keeps the value cloned from
                            // reg_AFE, so the dialog's first byte isn't used in this branch.
                            byte[] adrSet1, previousConfig = new byte[7];

                            previousConfig = Detector.Config;

                            tempRegisterReg1 = (byte[])Detector.reg_AFE.Clone();

                            for (int i = 0; i < DevicesAvailable; i++)
                            {
                                DeviceSelected = Convert.ToByte(i);
                                adrSet1 = new byte[7] { Convert.ToByte((i * 5) + 0x01), Convert.ToByte((i * 5) + 0x02), Convert.ToByte((i * 5) + 0x03), Convert.ToByte((i * 5) + 0x04), Convert.ToByte((i * 5) + 0x05), 0x00, 0x00 };
                                // Each pass installs that device's address set before building and
                                // writing its byte.
                                Detector.Config = adrSet1;

                                tempRegisterReg1[i + 1] = tempReg[1];

                                // Bit 0x04 comes from the sensor's current value as in the Sensor
                                // 1 loop, but Detector.SelectedDevice is only set to i after this
                                // read.
                                byte tempSelectorValue = Detector.reg_AFE[i + 1];

                                if ((Convert.ToUInt16(tempSelectorValue) & 0x04) != 0)
                                    tempRegisterReg1[i + 1] = tempRegisterReg1[i + 1] |= Convert.ToByte(0x04);
                                else
                                    tempRegisterReg1[i + 1] = tempRegisterReg1[i + 1] &= Convert.ToByte(0xFB);

                                Detector.SelectedDevice = DeviceSelected;

                                // Each pass sends the whole array; the SampleTime left after the
                                // loop comes from the last device's write.
                                fillAFE(tempRegisterReg1);
                                writeRegAfe();

                                SampleTime = Convert.ToUInt32(Detector.reg_AFE[0]) + 1;
                                toShorts.setDivider = SampleTime;
                            }
                            // Restores the Config saved before the loop.
                            Detector.Config = previousConfig;
                        }

                        // After the loop this also undoes the loop's last index.
                        DeviceSelected = SelectedDevice;

                        Detector.SelectedDevice = DeviceSelected;

                        afeSettings.Close();
                    }
                    // Runs whether or not the dialog returned OK.
                    updateGUI();
                }
                else
                {
                    //invalid CCP Strings found. Old strings are restored
                    byte[] ccpReg = new byte[5] { 0, 0, 0, 0, 0 };

                    // Row 1 of regCCPCopy, as DeviceSelected was set to 1 above; the CCP, AFE and
                    // WUP views are refilled and nothing is written.
                    for (int i = 0; i < 5; i++)
                        ccpReg[i] = regCCPCopy[DeviceSelected, i];

                    fillCCP(ccpReg);
                    fillAFE(Detector.reg_AFE);
                    fillWUP(Detector.reg_WUP);

                    return;
                }
            }
            catch (Exception ex)
            {
                //no valid data, or a failed write: shown rather than dropped
                MessageBox.Show(ex.ToString());
            }
        }

    
    }

}
