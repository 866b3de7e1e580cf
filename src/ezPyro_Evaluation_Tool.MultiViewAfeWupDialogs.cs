using System;
using System.IO.Ports;
using System.Resources;
using System.Windows.Forms;

namespace Jallatia
{
    /**
     * @brief In this module functions and variable handles of EvalTool multiviev are defined
     * @file MultiView.cs
     */

    public partial class ezPyro_Evaluation_Tool : Form
    {

        /**
         * @brief since the Button Field of Sensor 3 is clicked while Multiview is running, this Method 
         * opens a new Pop Up Window to edit the AFE Registers,this module creates a new Arran_AFE object
         * and waits for return values from the new created window (OK or Cancel)
         * @param object sender object who has called this method
         * @param EventArgs e event handle variables
         * @return void
         */
        private void multiViewSensor3AFE_Click(object sender, EventArgs e)
        {
            try
            {
                byte[] retVal = new byte[2];
                byte numAFE = 0;
                byte oldDeviceSelected = DeviceSelected;
                byte[] oldAFE = new byte[5];


                // These checkboxes and MultiProgrammingMode are set together here, before the
                // branch below reads the mode.
                checkBox1.Checked = true;
                checkBox2.Checked = false;
                MultiProgrammingMode = false;

                //save old values 
                for (int i = 0; i < DevicesAvailable; i++)
                    oldAFE[i] = Detector.reg_AFE[i];


                byte[] newAFE = new byte[2];
               


               
                // Sensor numbers are zero-based here, so this handler edits the sensor shown as
                // number 3.
                DeviceSelected = 2;
                Detector.SelectedDevice = DeviceSelected;

                //check inputs for valid characters
                if (checkRegsString(MultiViewSensor3AFE0TextBox.Text) && checkRegsString(MultiViewSensor3AFE1TextBox.Text))
                {
                    //create temp AFE buffer and display AFE-Window
                    retVal[0] = Convert.ToByte(MultiViewSensor3AFE0TextBox.Text, 2);
                    retVal[1] = Convert.ToByte(MultiViewSensor3AFE1TextBox.Text, 2);
                    byte[] tempAFE = Detector.reg_AFE;
                    oldAFE = (byte[])Detector.reg_AFE.Clone();

                    DialogResult retval = DialogResult.None;
                    // The dialog starts from the values typed in the multiview boxes, not from the
                    // stored registers.
                    Arran_AFE myAFE = new Arran_AFE(retVal);
                    myAFE.Text = myAFE.Text + "- Sensor " + Convert.ToString(DeviceSelected + 1);
                    // These two controls are hidden for the multiview edit, so the dialog shows
                    // only the fields this handler writes back.
                    myAFE.label4.Visible = false;
                    myAFE.comboBit1.Visible = false;
                    retval = myAFE.ShowDialog();

                    if (retval == DialogResult.OK)
                    {
                        //save new settings back
                        newAFE[0] = myAFE.returnNewAFE()[0];
                        newAFE[1] = myAFE.returnNewAFE()[1];

                        if (MultiProgrammingMode == false)
                        {
                            //fill newAFE into tempAFE copy
                                byte[] tempConfig = new byte[7] { Convert.ToByte((DeviceSelected * 5) + 1), Convert.ToByte((DeviceSelected * 5) + 2), Convert.ToByte((DeviceSelected * 5) + 3), Convert.ToByte((DeviceSelected * 5) + 4), Convert.ToByte((DeviceSelected * 5) + 5), 0, 0, };
                                // Each sensor owns five consecutive Config entries after the
                                // first, so sensor 3 (DeviceSelected 2) gets 11 to 15 and sensor 4
                                // gets 16 to 20. The two trailing zeros fill the remaining slots
                                // of the seven-byte block.
                                byte[] backup = new byte[7];
                                // backup holds the Config array that was active before the switch.
                                // Config is put back after the write so the rest of the tool keeps
                                // seeing the selection it had.
                                backup = Detector.Config;
                                Detector.Config = tempConfig;
                                // The write is prepared on a clone, so Detector.reg_AFE is changed
                                // only through fillAFE and not by assigning into this buffer.
                                tempAFE = (byte[])Detector.reg_AFE.Clone();
                                // Index 0 of the AFE image is the byte shared by all sensors.
                                // Indexes 1 to 4 are the per-sensor bytes, which is why the sensor
                                // byte goes to DeviceSelected + 1.
                                tempAFE[0] = newAFE[0];
                                tempAFE[DeviceSelected + 1] = newAFE[1];
                                // fillAFE must run before writeRegAfe, because the write sends
                                // whatever the fill step has just loaded.
                                fillAFE(tempAFE);
                                writeRegAfe();
                                // The divider is one more than the shared AFE byte, so a stored
                                // value of 0 gives 1 and 255 gives 256. Because it is a uint, 255
                                // + 1 does not wrap to 0. It is read back after the write so it
                                // follows the value now stored.
                                SampleTime = (uint)Detector.reg_AFE[0] + 1;
                                toShorts.setDivider = SampleTime;
                                // Restoring Config here undoes the five-entry selection made for
                                // this write.
                                Detector.Config = backup;
                        }
                        else if (MultiProgrammingMode == true)
                        {
                            byte[] backup = new byte[7];
                            backup = Detector.Config;
                            tempAFE = (byte[])Detector.reg_AFE.Clone();

                            for (int i = 0; i < DevicesAvailable; i++)
                            {
                                DeviceSelected = Convert.ToByte(i);
                                // This is the same five-entry Config block as the single-sensor
                                // write, taken for each sensor in turn: i = 0 gives 1 to 5, and i
                                // = 3 gives 16 to 20.
                                byte[] tempConfig = new byte[7] { Convert.ToByte((i * 5) + 1), Convert.ToByte((i * 5) + 2), Convert.ToByte((i * 5) + 3), Convert.ToByte((i * 5) + 4), Convert.ToByte((i * 5) + 5), 0, 0, };
                                Detector.Config = tempConfig;
                                // Every sensor receives the same per-sensor byte from the dialog.
                                // Bit 2 is then taken from that sensor's current register, so the
                                // shared edit never changes bit 2 of any sensor.
                                tempAFE[i+1] = newAFE[1];

                                numAFE = Detector.reg_AFE[i+1];
                                // 0x04 tests bit 2, and 0xFB is every bit except bit 2. For
                                // example, with a current byte of xxxxx1xx and a new byte of
                                // 00000000, the result is 00000100.
                                if ((Convert.ToUInt16(numAFE) & 0x04) != 0)
                                    tempAFE[i+1] |= (Convert.ToByte(4)); //set Bit 2 back
                                else
                                    tempAFE[i+1] &= (Convert.ToByte(0xFB));

                                // SelectedDevice must match the loop index before the fill and
                                // write, so each pass targets its own sensor.
                                Detector.SelectedDevice = DeviceSelected;
                                fillAFE(tempAFE);
                                writeRegAfe();
                                SampleTime = (uint)Detector.reg_AFE[0] + 1;
                                toShorts.setDivider = SampleTime;
                            }
                            // Config is restored once, after all sensors are written. During the
                            // loop it always holds the block of the sensor being written.
                            Detector.Config = backup;
                        }
                        // The previously selected sensor is restored only after an accepted
                        // dialog. After a cancel, DeviceSelected stays on this sensor.
                        DeviceSelected = oldDeviceSelected;
                        Detector.SelectedDevice = DeviceSelected;
                        myAFE.Close();
                    }
                    // The display is refreshed after OK and after cancel, so the boxes show the
                    // stored registers again.
                    updateGUI();
                }
                else
                {
                    //in case of bad inputs restore all data
                    byte[] retVal1 = new byte[5];
                    // The restore takes the five saved bytes of the selected sensor's row in
                    // regCCPCopy. It then reloads the stored AFE and WUP images, so invalid text
                    // is replaced by the last stored values.
                    for (int i = 0; i < 5; i++)
                        retVal1[i] = regCCPCopy[DeviceSelected, i];
                    fillCCP(retVal1);
                    fillAFE(Detector.reg_AFE);
                    fillWUP(Detector.reg_WUP);
                }
            }
            catch (Exception ex)
            {
                // A failure is shown rather than dropped.
                MessageBox.Show(ex.ToString());
            }
        }

        /**
         * @brief since the Button Field of Sensor 4 is clicked while Multiview is running, this Method 
         * opens a new Pop Up Window to edit the AFE Registers,this module creates a new Arran_AFE object
         * and waits for return values from the new created window (OK or Cancel)
         * @param object sender object who has called this method
         * @param EventArgs e event handle variables
         * @return void
         */
        private void multiViewSensor4AFE_Click(object sender, EventArgs e)
        {
            try
            {
                byte[] retVal = new byte[2];
                byte numAFE = 0;
                byte oldDeviceSelected = DeviceSelected;
                byte[] oldAFE = new byte[5];


                checkBox1.Checked = true;
                checkBox2.Checked = false;
                MultiProgrammingMode = false;

                //save old values
                for (int i = 0; i < DevicesAvailable; i++)
                    oldAFE[i] = Detector.reg_AFE[i];


                byte[] newAFE = new byte[2];
               
                // Zero-based index 3 is the sensor shown as number 4. The steps below match the
                // sensor 3 handler, with this index in place of 2.
                DeviceSelected = 3;
                Detector.SelectedDevice = DeviceSelected;

                //check inputs for valid characters
                if (checkRegsString(MultiViewSensor4AFE0TextBox.Text) && checkRegsString(MultiViewSensor4AFE1TextBox.Text))
                {
                    //create temp AFE buffer and display AFE-Window
                    retVal[0] = Convert.ToByte(MultiViewSensor4AFE0TextBox.Text, 2);
                    retVal[1] = Convert.ToByte(MultiViewSensor4AFE1TextBox.Text, 2);
                    byte[] tempAFE = Detector.reg_AFE;
                    oldAFE = (byte[])Detector.reg_AFE.Clone();

                    DialogResult retval = DialogResult.None;
                    Arran_AFE myAFE = new Arran_AFE(retVal);
                    myAFE.Text = myAFE.Text + "- Sensor " + Convert.ToString(DeviceSelected + 1);
                    myAFE.label4.Visible = false;
                    myAFE.comboBit1.Visible = false;
                    retval = myAFE.ShowDialog();

                    if (retval == DialogResult.OK)
                    {
                        //save new settings back
                        newAFE[0] = myAFE.returnNewAFE()[0];
                        newAFE[1] = myAFE.returnNewAFE()[1];

                        if (MultiProgrammingMode == false)
                        {
                            //fill newAFE into tempAFE copy
                           
                                byte[] tempConfig = new byte[7] { Convert.ToByte((DeviceSelected * 5) + 1), Convert.ToByte((DeviceSelected * 5) + 2), Convert.ToByte((DeviceSelected * 5) + 3), Convert.ToByte((DeviceSelected * 5) + 4), Convert.ToByte((DeviceSelected * 5) + 5), 0, 0, };
                                byte[] backup = new byte[7];
                                backup = Detector.Config;
                                Detector.Config = tempConfig;
                                tempAFE = (byte[])Detector.reg_AFE.Clone();
                                tempAFE[0] = newAFE[0];
                                // For sensor 4 the per-sensor byte sits at index 4, the last entry
                                // of the five-byte AFE image.
                                tempAFE[DeviceSelected + 1] = newAFE[1];


                                fillAFE(tempAFE);
                                writeRegAfe();
                                SampleTime = (uint)Detector.reg_AFE[0] + 1;
                                toShorts.setDivider = SampleTime;
                                Detector.Config = backup;
                        }
                        else if (MultiProgrammingMode == true)
                        {
                            byte[] backup = new byte[7];
                            backup = Detector.Config;
                            tempAFE = (byte[])Detector.reg_AFE.Clone();

                            for (int i = 0; i < DevicesAvailable; i++)
                            {
                                DeviceSelected = Convert.ToByte(i);
                                byte[] tempConfig = new byte[7] { Convert.ToByte((i * 5) + 1), Convert.ToByte((i * 5) + 2), Convert.ToByte((i * 5) + 3), Convert.ToByte((i * 5) + 4), Convert.ToByte((i * 5) + 5), 0, 0, };
                                Detector.Config = tempConfig;
                                tempAFE[i+1] = newAFE[1];

                                numAFE = Detector.reg_AFE[i+1];
                                // Bit 2 of each sensor keeps its stored state, while the other
                                // bits take the dialog value.
                                if ((Convert.ToUInt16(numAFE) & 0x04) != 0)
                                    tempAFE[i+1] |= (Convert.ToByte(4)); //set Bit 2 back
                                else
                                    tempAFE[i+1] &= (Convert.ToByte(0xFB));

                                Detector.SelectedDevice = DeviceSelected;
                                fillAFE(tempAFE);
                                writeRegAfe();
                                SampleTime = (uint)Detector.reg_AFE[0] + 1;
                                toShorts.setDivider = SampleTime;
                            }
                            Detector.Config = backup;
                        }
                        DeviceSelected = oldDeviceSelected;
                        Detector.SelectedDevice = DeviceSelected;
                        myAFE.Close();
                    }
                    updateGUI();
                }
                else
                {
                    //in case of bad inputs restore all data
                    byte[] retVal1 = new byte[5];
                    for (int i = 0; i < 5; i++)
                        retVal1[i] = regCCPCopy[DeviceSelected, i];
                    fillCCP(retVal1);
                    fillAFE(Detector.reg_AFE);
                    fillWUP(Detector.reg_WUP);
                }
            }
            catch (Exception ex)
            {
                // A failure is shown rather than dropped.
                MessageBox.Show(ex.ToString());
            }
        }




        /**
         * @brief since the Button Field of Sensor 1 is clicked while Multiview is running, this Method 
         * opens a new Pop Up Window to edit the WUP Registers,this module creates a new Arran_WUP object
         * and waits for return values from the new created window (OK or Cancel)
         * @param object sender object who has called this method
         * @param EventArgs e event handle variables
         * @return void
         */
        private void multiViewSensor1WUP_Click(object sender, EventArgs e)
        {
            try
            {
                byte oldDeviceSelected = DeviceSelected;
                byte[] oldWUP = new byte[24];
               
                DeviceSelected = 0;
                Arran_WUP.setWUPScopeSetting(5);

                //check inputs for valid characters and create temp WUP object for WUP-Screen
                checkBox1.Checked = true;
                checkBox2.Checked = false;
                MultiProgrammingMode = false;
                // Config is cloned so it can be put back unchanged after the dialog. This holds
                // whichever branch ran, as long as no exception occurs.
                byte[] tempConfigStored = (byte[])Detector.Config.Clone();

                if (checkRegsString(MultiViewSensor1WUP_UHT_TextBox.Text) && checkRegsString(MultiViewSensor1WUP_ULT_TextBox.Text) && checkRegsString(MultiViewSensor1WUP_LHT_TextBox.Text) && checkRegsString(MultiViewSensor1WUP_LLT_TextBox.Text) && checkRegsString(MultiViewSensor1WUP_WT_TextBox.Text) && checkRegsString(MultiViewSensor1WUP_Settings_TextBox.Text))
                {
                    // As for the other sensors, the write below goes to sensor 1.
                    Detector.SelectedDevice = DeviceSelected;
                    // The WUP image is 24 bytes, six per sensor for four sensors. The copy goes
                    // into a separate array, so editing it leaves Detector.reg_WUP untouched until
                    // fillWUP.
                    for (int i = 0; i < Convert.ToInt16(oldWUP.GetLength(0)); i++)
                        oldWUP[i] = Detector.reg_WUP[i];

                    if (MultiProgrammingMode == false)
                    {
                        //prepare temp WUP object for WUP-Screen
                        oldWUP[DeviceSelected * 6] = Convert.ToByte(MultiViewSensor1WUP_UHT_TextBox.Text, 2);
                        oldWUP[DeviceSelected * 6 + 1] = Convert.ToByte(MultiViewSensor1WUP_ULT_TextBox.Text, 2);
                        oldWUP[DeviceSelected * 6 + 2] = Convert.ToByte(MultiViewSensor1WUP_LHT_TextBox.Text, 2);
                        oldWUP[DeviceSelected * 6 + 3] = Convert.ToByte(MultiViewSensor1WUP_LLT_TextBox.Text, 2);
                        oldWUP[DeviceSelected * 6 + 4] = Convert.ToByte(MultiViewSensor1WUP_WT_TextBox.Text, 2);
                        oldWUP[DeviceSelected * 6 + 5] = Convert.ToByte(MultiViewSensor1WUP_Settings_TextBox.Text, 2);

                        //save temp WUP object to new created WUP-Screen
                        DialogResult retval = DialogResult.None;
                        Arran_WUP myWUP = new Arran_WUP(oldWUP, DeviceSelected);
                        // The dialog's scope is attached to the live data event only while the
                        // dialog is open. It is detached again below so the closed dialog stops
                        // receiving updates.
                        toShorts.outEvent += myWUP.ScopeWindow.updateEvent;
                        myWUP.Text = myWUP.Text + "- Sensor " + Convert.ToString(DeviceSelected + 1);
                        retval = myWUP.ShowDialog();



                        //since temporal data was edited, retval has to be confirmed by check
                        if (retval == DialogResult.OK || myWUP.ApplyClicked == true)
                        {
                            //save oldWUP setting back
                            oldWUP = myWUP.myWUP;

                            //write new settings to uC, WUP values are supposed to be the same as on screen
                            fillWUP(oldWUP);
                            // fillWUP loads the image first and writeRegWUP then sends it.
                            // Reversing them would send the previous image.
                            writeRegWUP();

                        }
                        toShorts.outEvent -= myWUP.ScopeWindow.updateEvent;

                    }
                    else if (MultiProgrammingMode == true)
                    {
                        //do the same as above but in order to edit all WUPs 
                        DialogResult retval = DialogResult.None;
                        Arran_WUP myWUP = new Arran_WUP(oldWUP, DeviceSelected);
                        toShorts.outEvent += myWUP.ScopeWindow.updateEvent;
                        retval = myWUP.ShowDialog();

                        if (retval == DialogResult.OK)
                        {
                            //load into temporal WUP
                            oldWUP[DeviceSelected * 6] = Convert.ToByte(MultiViewSensor1WUP_UHT_TextBox.Text, 2);
                            oldWUP[DeviceSelected * 6 + 1] = Convert.ToByte(MultiViewSensor1WUP_ULT_TextBox.Text, 2);
                            oldWUP[DeviceSelected * 6 + 2] = Convert.ToByte(MultiViewSensor1WUP_LHT_TextBox.Text, 2);
                            oldWUP[DeviceSelected * 6 + 3] = Convert.ToByte(MultiViewSensor1WUP_LLT_TextBox.Text, 2);
                            oldWUP[DeviceSelected * 6 + 4] = Convert.ToByte(MultiViewSensor1WUP_WT_TextBox.Text, 2);
                            oldWUP[DeviceSelected * 6 + 5] = Convert.ToByte(MultiViewSensor1WUP_Settings_TextBox.Text, 2);

                            //write into WUP devices
                            Detector.SelectedDevice = DeviceSelected;
                            fillWUP(oldWUP);
                            writeRegWUP();

                        }
                        DeviceSelected = oldDeviceSelected;
                        toShorts.outEvent -= myWUP.ScopeWindow.updateEvent;
                    }
                    // A clone is restored rather than the saved array itself, so later changes to
                    // Config cannot alter the saved copy.
                    Detector.Config = (byte[])tempConfigStored.Clone();
                    updateGUI();

                }
                else
                {
                    //in case of bad inputs restore all data
                    byte[] retVal = new byte[5];
                    // The restore uses the first five columns of the selected sensor's row in
                    // regCCPCopy. It then reloads the stored AFE and WUP images into the boxes.
                    for (int i = 0; i < 5; i++)
                        retVal[i] = regCCPCopy[DeviceSelected, i];
                    fillCCP(retVal);
                    fillAFE(Detector.reg_AFE);
                    fillWUP(Detector.reg_WUP);
                }

            }
            catch (Exception ex)
            {
                // A failure is shown rather than dropped.
                MessageBox.Show(ex.ToString());
            }

        }


        /**
         * @brief since the Button Field of Sensor 2 is clicked while Multiview is running, this Method 
         * opens a new Pop Up Window to edit the WUP Registers,this module creates a new Arran_WUP object
         * and waits for return values from the new created window (OK or Cancel)
         * @param object sender object who has called this method
         * @param EventArgs e event handle variables
         * @return void
         */
        private void multiViewSensor2WUP_Click(object sender, EventArgs e)
        {

            try
            {
                byte oldDeviceSelected = DeviceSelected;
                byte[] oldWUP = new byte[24];

               
                DeviceSelected = 1;
                Arran_WUP.setWUPScopeSetting(5);

                //check inputs for valid characters and create temp WUP object for WUP-Screen
                checkBox1.Checked = true;
                checkBox2.Checked = false;
                MultiProgrammingMode = false;
                byte[] tempConfigStored = (byte[])Detector.Config.Clone();

                if (checkRegsString(MultiViewSensor2WUP_UHT_TextBox.Text) && checkRegsString(MultiViewSensor2WUP_ULT_TextBox.Text) && checkRegsString(MultiViewSensor2WUP_LHT_TextBox.Text) && checkRegsString(MultiViewSensor2WUP_LLT_TextBox.Text) && checkRegsString(MultiViewSensor2WUP_WT_TextBox.Text) && checkRegsString(MultiViewSensor2WUP_Settings_TextBox.Text))
                {

                    // SelectedDevice is set before the image is read, so the dialog and the write
                    // below refer to sensor 2.
                    Detector.SelectedDevice = DeviceSelected;
                    // A copy, so the six assignments below leave the stored image as it is until
                    // the dialog is accepted.
                    oldWUP = (byte[])Detector.reg_WUP.Clone();

                    if (MultiProgrammingMode == false)
                    {
                        //prepare temp WUP and save it
                        oldWUP[DeviceSelected * 6] = Convert.ToByte(MultiViewSensor2WUP_UHT_TextBox.Text, 2);
                        oldWUP[DeviceSelected * 6 + 1] = Convert.ToByte(MultiViewSensor2WUP_ULT_TextBox.Text, 2);
                        oldWUP[DeviceSelected * 6 + 2] = Convert.ToByte(MultiViewSensor2WUP_LHT_TextBox.Text, 2);
                        oldWUP[DeviceSelected * 6 + 3] = Convert.ToByte(MultiViewSensor2WUP_LLT_TextBox.Text, 2);
                        oldWUP[DeviceSelected * 6 + 4] = Convert.ToByte(MultiViewSensor2WUP_WT_TextBox.Text, 2);
                        oldWUP[DeviceSelected * 6 + 5] = Convert.ToByte(MultiViewSensor2WUP_Settings_TextBox.Text, 2);

                        //save temp WUP to WUP-screen
                        DialogResult retval = DialogResult.None;
                        Arran_WUP myWUP = new Arran_WUP(oldWUP, DeviceSelected);
                        toShorts.outEvent += myWUP.ScopeWindow.updateEvent;
                        myWUP.Text = myWUP.Text + "- Sensor " + Convert.ToString(DeviceSelected + 1);
                        retval = myWUP.ShowDialog();


                        //since temporal data was edited, retval has to be confirmed by check

                        if (retval == DialogResult.OK || myWUP.ApplyClicked == true)
                        {
                            //save oldWUP setting back and update GUI
                            oldWUP = myWUP.myWUP;


                            //write new settings to uC, WUP values are supposed to be the same as on screen
                            fillWUP(oldWUP);
                            writeRegWUP();

                        }
                        toShorts.outEvent -= myWUP.ScopeWindow.updateEvent;
                        // Both DeviceSelected and SelectedDevice return to the sensor that was
                        // selected before the click.
                        DeviceSelected = oldDeviceSelected;
                        Detector.SelectedDevice = DeviceSelected;
                    }
                    else if (MultiProgrammingMode == true)
                    {
                        //do the same as above but in order to edit all WUPs 
                        DialogResult retval = DialogResult.None;
                        Arran_WUP myWUP = new Arran_WUP(oldWUP, DeviceSelected);
                        toShorts.outEvent += myWUP.ScopeWindow.updateEvent;
                        retval = myWUP.ShowDialog();

                        if (retval == DialogResult.OK)
                        {
                            //load into temporal WUP
                            oldWUP[DeviceSelected * 6] = Convert.ToByte(MultiViewSensor2WUP_UHT_TextBox.Text, 2);
                            oldWUP[DeviceSelected * 6 + 1] = Convert.ToByte(MultiViewSensor2WUP_ULT_TextBox.Text, 2);
                            oldWUP[DeviceSelected * 6 + 2] = Convert.ToByte(MultiViewSensor2WUP_LHT_TextBox.Text, 2);
                            oldWUP[DeviceSelected * 6 + 3] = Convert.ToByte(MultiViewSensor2WUP_LLT_TextBox.Text, 2);
                            oldWUP[DeviceSelected * 6 + 4] = Convert.ToByte(MultiViewSensor2WUP_WT_TextBox.Text, 2);
                            oldWUP[DeviceSelected * 6 + 5] = Convert.ToByte(MultiViewSensor2WUP_Settings_TextBox.Text, 2);

                            //write into WUP devices
                            Detector.SelectedDevice = DeviceSelected;
                            fillWUP(oldWUP);
                            writeRegWUP();
                            toShorts.outEvent -= myWUP.ScopeWindow.updateEvent;
                        }
                        DeviceSelected = oldDeviceSelected;
                    }
                    // Config is restored after either branch, followed by a display refresh from
                    // the stored registers.
                    Detector.Config = (byte[])tempConfigStored.Clone();
                    updateGUI();
                }
                else
                {
                    //in case of bad inputs restore all data
                    byte[] retVal = new byte[5];
                    for (int i = 0; i < 5; i++)
                        retVal[i] = regCCPCopy[DeviceSelected, i];
                    fillCCP(retVal);
                    fillAFE(Detector.reg_AFE);
                    fillWUP(Detector.reg_WUP);
                }

            }
            catch (Exception ex)
            {
                // A failure is shown rather than dropped.
                MessageBox.Show(ex.ToString());
            }
        }


     /**
         * @brief since the Button Field of Sensor 3 is clicked while Multiview is running, this Method 
         * opens a new Pop Up Window to edit the WUP Registers,this module creates a new Arran_WUP object
         * and waits for return values from the new created window (OK or Cancel)
         * @param object sender object who has called this method
         * @param EventArgs e event handle variables
         * @return void
         */
        private void multiViewSensor3WUP_Click(object sender, EventArgs e)
        {

            try
            {
                byte oldDeviceSelected = DeviceSelected;
                byte[] oldWUP = new byte[24];
               
                DeviceSelected = 2;
                Arran_WUP.setWUPScopeSetting(5);

                //check inputs for valid characters and create temp WUP object for WUP-Screen
                checkBox1.Checked = true;
                checkBox2.Checked = false;
                MultiProgrammingMode = false;
                byte[] tempConfigStored = (byte[])Detector.Config.Clone();

                if (checkRegsString(MultiViewSensor3WUP_UHT_TextBox.Text) && checkRegsString(MultiViewSensor3WUP_ULT_TextBox.Text) && checkRegsString(MultiViewSensor3WUP_LHT_TextBox.Text) && checkRegsString(MultiViewSensor3WUP_LLT_TextBox.Text) && checkRegsString(MultiViewSensor3WUP_WT_TextBox.Text) && checkRegsString(MultiViewSensor3WUP_Settings_TextBox.Text))
                {

                    Detector.SelectedDevice = DeviceSelected;
                    // A copy, as in the sensor 2 handler.
                    oldWUP = (byte[])Detector.reg_WUP.Clone();

                    if (MultiProgrammingMode == false)
                    {
                        //prepare temp WUP and save it
                        oldWUP[DeviceSelected * 6] = Convert.ToByte(MultiViewSensor3WUP_UHT_TextBox.Text, 2);
                        oldWUP[DeviceSelected * 6 + 1] = Convert.ToByte(MultiViewSensor3WUP_ULT_TextBox.Text, 2);
                        oldWUP[DeviceSelected * 6 + 2] = Convert.ToByte(MultiViewSensor3WUP_LHT_TextBox.Text, 2);
                        oldWUP[DeviceSelected * 6 + 3] = Convert.ToByte(MultiViewSensor3WUP_LLT_TextBox.Text, 2);
                        oldWUP[DeviceSelected * 6 + 4] = Convert.ToByte(MultiViewSensor3WUP_WT_TextBox.Text, 2);
                        oldWUP[DeviceSelected * 6 + 5] = Convert.ToByte(MultiViewSensor3WUP_Settings_TextBox.Text, 2);

                        //save temp WUP to WUP-screen
                        DialogResult retval = DialogResult.None;
                        Arran_WUP myWUP = new Arran_WUP(oldWUP, DeviceSelected);
                        toShorts.outEvent += myWUP.ScopeWindow.updateEvent;
                        myWUP.Text = myWUP.Text + "- Sensor " + Convert.ToString(DeviceSelected + 1);
                        retval = myWUP.ShowDialog();


                        //since temporal data was edited, retval has to be confirmed by check
                        if (retval == DialogResult.OK || myWUP.ApplyClicked == true)
                        {
                            //save oldWUP setting back
                            oldWUP = myWUP.myWUP;


                            //write new settings to uC, WUP values are supposed to be the same as on screen
                            fillWUP(oldWUP);
                            writeRegWUP();
                        }
                        toShorts.outEvent -= myWUP.ScopeWindow.updateEvent;
                        DeviceSelected = oldDeviceSelected;
                        Detector.SelectedDevice = DeviceSelected;
                    }
                    else if (MultiProgrammingMode == true)
                    {
                        //do the same as above but in order to edit all WUPs 
                        DialogResult retval = DialogResult.None;
                        Arran_WUP myWUP = new Arran_WUP(oldWUP, DeviceSelected);
                        toShorts.outEvent += myWUP.ScopeWindow.updateEvent;
                        retval = myWUP.ShowDialog();

                        if (retval == DialogResult.OK)
                        {
                            //load into temporal WUP
                            oldWUP[DeviceSelected * 6] = Convert.ToByte(MultiViewSensor3WUP_UHT_TextBox.Text, 2);
                            oldWUP[DeviceSelected * 6 + 1] = Convert.ToByte(MultiViewSensor3WUP_ULT_TextBox.Text, 2);
                            oldWUP[DeviceSelected * 6 + 2] = Convert.ToByte(MultiViewSensor3WUP_LHT_TextBox.Text, 2);
                            oldWUP[DeviceSelected * 6 + 3] = Convert.ToByte(MultiViewSensor3WUP_LLT_TextBox.Text, 2);
                            oldWUP[DeviceSelected * 6 + 4] = Convert.ToByte(MultiViewSensor3WUP_WT_TextBox.Text, 2);
                            oldWUP[DeviceSelected * 6 + 5] = Convert.ToByte(MultiViewSensor3WUP_Settings_TextBox.Text, 2);

                            //write into WUP devices
                            Detector.SelectedDevice = DeviceSelected;
                            fillWUP(oldWUP);
                            writeRegWUP();
                            toShorts.outEvent -= myWUP.ScopeWindow.updateEvent;
                        }
                        DeviceSelected = oldDeviceSelected;
                    }
                    // Config is restored from the clone taken before validation, then the display
                    // is refreshed.
                    Detector.Config = (byte[])tempConfigStored.Clone();
                    updateGUI();
                }
                else
                {
                    //in case of bad inputs restore all data
                    byte[] retVal = new byte[5];
                    for (int i = 0; i < 5; i++)
                        retVal[i] = regCCPCopy[DeviceSelected, i];
                    fillCCP(retVal);
                    fillAFE(Detector.reg_AFE);
                    fillWUP(Detector.reg_WUP);
                }

            }
            catch (Exception ex)
            {
                // A failure is shown rather than dropped.
                MessageBox.Show(ex.ToString());
            }
        }


          /**
         * @brief since the Button Field of Sensor 4 is clicked while Multiview is running, this Method 
         * opens a new Pop Up Window to edit the WUP Registers,this module creates a new Arran_WUP object
         * and waits for return values from the new created window (OK or Cancel)
         * @param object sender object who has called this method
         * @param EventArgs e event handle variables
         * @return void
         */
        private void multiViewSensor4WUP_Click(object sender, EventArgs e)
        {

            try
            {
                byte oldDeviceSelected = DeviceSelected;
                byte[] oldWUP = new byte[24];
               
                DeviceSelected = 3;
                Arran_WUP.setWUPScopeSetting(5);

                //check inputs for valid characters and create temp WUP object for WUP-Screen
                checkBox1.Checked = true;
                checkBox2.Checked = false;
                MultiProgrammingMode = false;
                byte[] tempConfigStored = (byte[])Detector.Config.Clone();

                if (checkRegsString(MultiViewSensor4WUP_UHT_TextBox.Text) && checkRegsString(MultiViewSensor4WUP_ULT_TextBox.Text) && checkRegsString(MultiViewSensor4WUP_LHT_TextBox.Text) && checkRegsString(MultiViewSensor4WUP_LLT_TextBox.Text) && checkRegsString(MultiViewSensor4WUP_WT_TextBox.Text) && checkRegsString(MultiViewSensor4WUP_Settings_TextBox.Text))
                {

                    Detector.SelectedDevice = DeviceSelected;
                    // A copy, as in the sensor 2 handler.
                    oldWUP = (byte[])Detector.reg_WUP.Clone();

                    if (MultiProgrammingMode == false)
                    {
                        //prepare temp WUP and save it
                        oldWUP[DeviceSelected * 6] = Convert.ToByte(MultiViewSensor4WUP_UHT_TextBox.Text, 2);
                        oldWUP[DeviceSelected * 6 + 1] = Convert.ToByte(MultiViewSensor4WUP_ULT_TextBox.Text, 2);
                        oldWUP[DeviceSelected * 6 + 2] = Convert.ToByte(MultiViewSensor4WUP_LHT_TextBox.Text, 2);
                        oldWUP[DeviceSelected * 6 + 3] = Convert.ToByte(MultiViewSensor4WUP_LLT_TextBox.Text, 2);
                        oldWUP[DeviceSelected * 6 + 4] = Convert.ToByte(MultiViewSensor4WUP_WT_TextBox.Text, 2);
                        oldWUP[DeviceSelected * 6 + 5] = Convert.ToByte(MultiViewSensor4WUP_Settings_TextBox.Text, 2);

                        //save temp WUP to WUP-screen
                        DialogResult retval = DialogResult.None;
                        Arran_WUP myWUP = new Arran_WUP(oldWUP, DeviceSelected);
                        toShorts.outEvent += myWUP.ScopeWindow.updateEvent;
                        myWUP.Text = myWUP.Text + "- Sensor " + Convert.ToString(DeviceSelected + 1);
                        retval = myWUP.ShowDialog();

                        //since temporal data was edited, retval has to be confirmed by check
                        if (retval == DialogResult.OK || myWUP.ApplyClicked == true)
                        {
                            //save oldWUP setting back
                            oldWUP = myWUP.myWUP;

                            //write new settings to uC, WUP values are supposed to be the same as on screen
                            fillWUP(oldWUP);
                            writeRegWUP();
                        }
                        // The scope is detached on both OK and cancel, before the sensor selection
                        // is restored.
                        toShorts.outEvent -= myWUP.ScopeWindow.updateEvent;
                        DeviceSelected = oldDeviceSelected;
                        Detector.SelectedDevice = DeviceSelected;
                    }
                    else if (MultiProgrammingMode == true)
                    {
                        //do the same as above but in order to edit all WUPs 
                        DialogResult retval = DialogResult.None;
                        Arran_WUP myWUP = new Arran_WUP(oldWUP, DeviceSelected);
                        toShorts.outEvent += myWUP.ScopeWindow.updateEvent;
                        retval = myWUP.ShowDialog();

                        if (retval == DialogResult.OK)
                        {
                            //load into temporal WUP
                            oldWUP[DeviceSelected * 6] = Convert.ToByte(MultiViewSensor4WUP_UHT_TextBox.Text, 2);
                            oldWUP[DeviceSelected * 6 + 1] = Convert.ToByte(MultiViewSensor4WUP_ULT_TextBox.Text, 2);
                            oldWUP[DeviceSelected * 6 + 2] = Convert.ToByte(MultiViewSensor4WUP_LHT_TextBox.Text, 2);
                            oldWUP[DeviceSelected * 6 + 3] = Convert.ToByte(MultiViewSensor4WUP_LLT_TextBox.Text, 2);
                            oldWUP[DeviceSelected * 6 + 4] = Convert.ToByte(MultiViewSensor4WUP_WT_TextBox.Text, 2);
                            oldWUP[DeviceSelected * 6 + 5] = Convert.ToByte(MultiViewSensor4WUP_Settings_TextBox.Text, 2);

                            //write into WUP devices
                            Detector.SelectedDevice = DeviceSelected;
                            fillWUP(oldWUP);
                            writeRegWUP();
                            toShorts.outEvent -= myWUP.ScopeWindow.updateEvent;
                        }
                        DeviceSelected = oldDeviceSelected;
                    }
                    // Config is restored from the clone taken before validation, then the display
                    // is refreshed.
                    Detector.Config = (byte[])tempConfigStored.Clone();
                    updateGUI();
                }
                else
                {
                    //in case of bad inputs restore all data
                    byte[] retVal = new byte[5];
                    for (int i = 0; i < 5; i++)
                        retVal[i] = regCCPCopy[DeviceSelected, i];
                    fillCCP(retVal);
                    fillAFE(Detector.reg_AFE);
                    fillWUP(Detector.reg_WUP);
                }

            }
            catch (Exception ex)
            {
                // A failure is shown rather than dropped.
                MessageBox.Show(ex.ToString());
            }
        }
    }
}
