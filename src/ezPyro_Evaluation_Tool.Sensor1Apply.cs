#pragma warning disable 1591
namespace Jallatia
{
    #region Using directives

    using System;
    using System.Windows.Forms;

    #endregion

    public partial class ezPyro_Evaluation_Tool : Form
    {
        /// <summary>
        /// Handles the Apply button of sensor 1. It checks the wake-up thresholds against the other
        /// channels, then writes the WUP, CCP and AFE registers to device 0, or to every device in
        /// multi-programming mode, and then refreshes the display.
        /// </summary>
        private void multiSensorViewSensor1Apply_Click(System.Object sender, System.EventArgs e)
        {
            //update WUP Register values
            //update CCP Register values
            //update AFE Register values
            byte tempSelectedDevice = DeviceSelected;
            // Device index 0 is sensor 1. DeviceSelected and Detector.SelectedDevice are kept
            // equal so that the write helpers address this device, and both are set back to the
            // saved value at the end.
            DeviceSelected = 0;
            Detector.SelectedDevice = DeviceSelected;
            ApplyAllClicked = true; //true

            // The device number is added to this text later as DeviceSelected + 1, so device 0 is
            // shown as "1".
            String messageBox = "WUP registers reset to values in device ";

            //check if the value in upper WUP value in the active window is smaller than the other 3 active windows before applying settings
            Byte[] upperLowerArray = new Byte[2];
            // The text boxes hold binary strings (base 2). A threshold box that is not a binary
            // byte is refilled from the device before it is parsed, as a rejected entry is below.
            if (!(checkRegsString(MultiViewSensor1WUP_UHT_TextBox.Text) && checkRegsString(MultiViewSensor1WUP_ULT_TextBox.Text) && checkRegsString(MultiViewSensor1WUP_LHT_TextBox.Text) && checkRegsString(MultiViewSensor1WUP_LLT_TextBox.Text)))
                fillWUP(Detector.reg_WUP);
            upperLowerArray = checkUpperWUP(Convert.ToByte(MultiViewSensor1WUP_UHT_TextBox.Text, 2), Convert.ToByte(MultiViewSensor1WUP_ULT_TextBox.Text, 2));

            // The check passes only when checkUpperWUP gives back the same two values it was
            // given. Any other result means the thresholds conflict with another channel.
            if (upperLowerArray[0] == Convert.ToByte(MultiViewSensor1WUP_UHT_TextBox.Text, 2) && upperLowerArray[1] == Convert.ToByte(MultiViewSensor1WUP_ULT_TextBox.Text, 2))
            {

                //check if the value in lower WUP value in the active window is greater than the other 3 active windows before applying settings
                upperLowerArray = checkLowerWUP(Convert.ToByte(MultiViewSensor1WUP_LHT_TextBox.Text, 2), Convert.ToByte(MultiViewSensor1WUP_LLT_TextBox.Text, 2));
                // The lower thresholds are checked only after the upper ones pass, so both pairs
                // must be accepted before the WUP registers are written.
                if (upperLowerArray[0] == Convert.ToByte(MultiViewSensor1WUP_LHT_TextBox.Text, 2) && upperLowerArray[1] == Convert.ToByte(MultiViewSensor1WUP_LLT_TextBox.Text, 2))
                {
                    writeRegWUP();
                }
                else
                {
                    // On a conflict the boxes are refilled from Detector.reg_WUP, which drops the
                    // user's edits. The rest of the handler still runs.
                    fillWUP(Detector.reg_WUP);
                    messageBox = messageBox + Convert.ToString(DeviceSelected+1) + ".";
                    MessageBox.Show(messageBox);

                }
            }
            else
            {
                fillWUP(Detector.reg_WUP);
                messageBox = messageBox + Convert.ToString(DeviceSelected+1) + ".";
                MessageBox.Show(messageBox);

            }

            // The single-pixel multi-sensor view writes per device by changing the config. The 2x2
            // view further down uses one fixed config instead.
            if (MultipleSinglePixelSensorView)
            {
                //if 1 sensors are in the window
                if (!MultiProgrammingMode)
                {
                    // Calib mode registers
                    byte[] duplicateConf0 = { Convert.ToByte((DeviceSelected * 5) + 1), Convert.ToByte((DeviceSelected * 5) + 2), Convert.ToByte((DeviceSelected * 5) + 3), Convert.ToByte((DeviceSelected * 5) + 4), Convert.ToByte((DeviceSelected * 5) + 5), 0, 0 };
                    // This keeps a reference to the current config, not a copy, and restores it
                    // after the writes. For device 0 the temporary config is {1,2,3,4,5,0,0}.
                    byte[] configuration = new byte[7];
                    configuration = Detector.Config;
                    Detector.UpdateConfigSetting(duplicateConf0);
                    writeRegWUP();
                    writeRegCCP();
                    writeRegAfe();

                    // The divider is derived from the first AFE register plus one. For example,
                    // reg_AFE[0] = 3 gives SampleTime 4. The unsigned literal makes the sum a
                    // uint.
                    SampleTime = Detector.reg_AFE[0] + 1u;
                    toShorts.setDivider = SampleTime;

                    Detector.UpdateConfigSetting(configuration);
                }
                else if (MultiProgrammingMode)
                {
                    // Update all settings
                    byte[] configuration = new byte[7];
                    // The config is saved so that it can be restored after each pass of the
                    // per-device loop.
                    configuration = Detector.Config;  // Remember current settings

                    #region create temporary variables
                    byte[] argWUP = new byte[2];
                    byte[] regCCP = new byte[5];
                    byte[] regA = new byte[5];
                    byte[] reg_WUP = new byte[24];
                    #endregion


                    //require all registers to have valid values
                    if (checkRegsString(MultiViewSensor1WUP_UHT_TextBox.Text) && checkRegsString(MultiViewSensor1WUP_ULT_TextBox.Text) && checkRegsString(MultiViewSensor1WUP_LHT_TextBox.Text) && checkRegsString(MultiViewSensor1WUP_LLT_TextBox.Text) && checkRegsString(MultiViewSensor1WUP_WT_TextBox.Text) && checkRegsString(MultiViewSensor1WUP_Settings_TextBox.Text) && checkRegsString(MultiViewSensor1AFE0TextBox.Text) && checkRegsString(MultiViewSensor1AFE1TextBox.Text) && checkRegsString(MultiViewSensor1CCPTextBox.Text))
                    {
                        // The working copy covers 24 WUP bytes, which is 6 per device for 4
                        // devices. Only this sensor's 6-byte slice is overwritten below.
                        for (int i = 0; i < reg_WUP.GetLength(0); i++)
                        {
                            reg_WUP[i] = Detector.reg_WUP[i];
                        }
                        /////////// Temporally create new AFE0 and AFE1 register
                        argWUP[0] = Convert.ToByte(MultiViewSensor1AFE0TextBox.Text, 2);
                        argWUP[1] = Convert.ToByte(MultiViewSensor1AFE1TextBox.Text, 2);
                        ///////// Temporally copying current reg_AFE reg_AFE to template template
                        for (int i = 0; i < DevicesAvailable; i++)
                        {
                            regA[i] = Detector.reg_AFE[i];
                        }

                        /////// Temporally copying all WUP to template
                        reg_WUP[(DeviceSelected * 6)] = Convert.ToByte(MultiViewSensor1WUP_UHT_TextBox.Text, 2);
                        // The slice starts at DeviceSelected * 6. For device 0 that is bytes 0 to
                        // 5: UHT, ULT, LHT, LLT, WT and Settings, in that order.
                        reg_WUP[(DeviceSelected * 6) + 1] = Convert.ToByte(MultiViewSensor1WUP_ULT_TextBox.Text, 2);
                        reg_WUP[(DeviceSelected * 6) + 2] = Convert.ToByte(MultiViewSensor1WUP_LHT_TextBox.Text, 2);
                        reg_WUP[(DeviceSelected * 6) + 3] = Convert.ToByte(MultiViewSensor1WUP_LLT_TextBox.Text, 2);
                        reg_WUP[(DeviceSelected * 6) + 4] = Convert.ToByte(MultiViewSensor1WUP_WT_TextBox.Text, 2);
                        reg_WUP[(DeviceSelected * 6) + 5] = Convert.ToByte(MultiViewSensor1WUP_Settings_TextBox.Text, 2);

                        // Changes the content in all WUP text Boxes
                        fillWUP(reg_WUP);
                        // Write all WUP settings in one file
                        writeRegWUP();


                        // This loop sets each device in turn as selected. It gives it the config
                        // block starting at DevicesCount * 5 + 1, so device 2 gets
                        // {11,12,13,14,15,0,0}. It then writes CCP and AFE and restores the saved
                        // config. When the loop ends, DeviceSelected is left at the last device.
                        for (int DevicesCount = 0; DevicesCount < DevicesAvailable; DevicesCount++)
                        {
                            DeviceSelected = Convert.ToByte(DevicesCount);
                            Detector.SelectedDevice = DeviceSelected;
                            byte[] duplicate_CCP_AFE = { Convert.ToByte((DevicesCount * 5) + 1), Convert.ToByte((DevicesCount * 5) + 2), Convert.ToByte((DevicesCount * 5) + 3), Convert.ToByte((DevicesCount * 5) + 4), Convert.ToByte((DevicesCount * 5) + 5), 0, 0 };
                            Detector.UpdateConfigSetting(duplicate_CCP_AFE);

                            // regCCP refers to the same array as Detector.reg_CCP. Setting byte 2
                            // therefore changes the detector's array before writeRegCCP runs.
                            regCCP = Detector.reg_CCP;
                            regCCP[2] = Convert.ToByte(MultiViewSensor1CCPTextBox.Text, 2);

                            // Changes the content in all CCP text Boxes
                            fillCCP(regCCP);

                            // change the value of the Active window to that of the GUI
                            if (DeviceSelected == 0)
                            {
                                // Byte 0 of regA takes the AFE0 of each sensor in turn. Byte 1 +
                                // device index takes that sensor's AFE1.
                                regA[0] = Convert.ToByte(MultiViewSensor1AFE0TextBox.Text, 2);
                                regA[1] = Convert.ToByte(MultiViewSensor1AFE1TextBox.Text, 2);
                            }
                            else if (DeviceSelected == 1)
                            {
                                regA[0] = Convert.ToByte(MultiViewSensor2AFE0TextBox.Text, 2);
                                regA[2] = Convert.ToByte(MultiViewSensor2AFE1TextBox.Text, 2);
                            }
                            else if (DeviceSelected == 2)
                            {
                                regA[0] = Convert.ToByte(MultiViewSensor3AFE0TextBox.Text, 2);
                                regA[3] = Convert.ToByte(MultiViewSensor3AFE1TextBox.Text, 2);
                            }
                            else if (DeviceSelected == 3)
                            {
                                regA[0] = Convert.ToByte(MultiViewSensor4AFE0TextBox.Text, 2);
                                regA[4] = Convert.ToByte(MultiViewSensor4AFE1TextBox.Text, 2);
                            }

                            // Write all CCP registers
                            writeRegCCP();
                            // Write all AFE registers
                            writeRegAfe();
                            // Changes the content in all AFE text Boxes
                            fillAFE(regA);
                            SampleTime = Detector.reg_AFE[0] + 1u;
                            toShorts.setDivider = SampleTime;

                            Detector.UpdateConfigSetting(configuration);  // Reset settings
                        }
                    }
                    else // Require all registers to have correct values (if there's not correct values, previous settings are changed back in text boxes)
                    {
                        /////// Restore previous sensor 1 settings before change
                        ///// get device 1 (Active 1) CCP register values
                        regCCP = new byte[5];
                        // Five CCP bytes for this device are read back from regCCPCopy, indexed by
                        // device and byte.
                        for (int i = 0; i < 5; i++)
                        {
                            regCCP[i] = regCCPCopy[DeviceSelected, i];
                        }


                        fillCCP(regCCP);
                        // Changes the content in all AFE text Boxes (without change)
                        fillAFE(Detector.reg_AFE);
                        // Changes the content in all WUP text Boxes (without change)
                        fillWUP(Detector.reg_WUP);

                        // When any box fails validation nothing is written, and the boxes show
                        // the stored values again; the saved selection is restored and the
                        // display refreshed.
                        updateGUI();
                        DeviceSelected = tempSelectedDevice; Detector.SelectedDevice = DeviceSelected;
                        return;
                    }
                }
            }

            if (Single2x2SensorView)
            {  //This is quite confusing, bc it is setting the config as active 1 only, and applying settings as single 2x2 view.
                // The 2x2 view always writes with the fixed config {1,2,3,4,5,0,0}, whichever
                // sensor's button was pressed.
                byte[] configArr = { 0x01, 0x02, 0x03, 0x04, 0x05, 0x00, 0x00 };
                Detector.UpdateConfigSetting(configArr);

                if (MultiProgrammingMode)
                {
                    // In multi-programming mode, sensor 1's CCP text is copied into the other
                    // three boxes before the write.
                    MultiViewSensor4CCPTextBox.Text = MultiViewSensor3CCPTextBox.Text = MultiViewSensor2CCPTextBox.Text = MultiViewSensor1CCPTextBox.Text;
                }
                // Write all CCP registers
                writeRegCCP();
                // Write all WUP settings in one file
                writeRegWUP();
                // Write all AFE registers
                writeRegAfe();
                SampleTime = Detector.reg_AFE[0] + 1u;
                toShorts.setDivider = SampleTime;

                // These calls run for all four sensor panels after the 2x2 writes.
                MultiViewSensor1_Applied();
                MultiViewSensor2_Applied();
                MultiViewSensor3_Applied();
                MultiViewSensor4_Applied();
            }
            updateGUI();

            // The device selection that was active before the click is restored.
            DeviceSelected = tempSelectedDevice; Detector.SelectedDevice = DeviceSelected;
        }
    }
}
