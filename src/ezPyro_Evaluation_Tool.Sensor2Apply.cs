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
        /// Handles the Apply button of sensor 2, which is device index 1. The steps are the same as
        /// for sensor 1, but the values come from sensor 2's boxes.
        /// </summary>
        private void multiSensorViewSensor2Apply_Click(System.Object sender, System.EventArgs e)
        {
            //update WUP Register values
            //update CCP Register values
            //update AFE Register values
            byte tempSelectedDevice = DeviceSelected;
            // Device index 1 is sensor 2. The message shows it as "2".
            DeviceSelected = 1;
            Detector.SelectedDevice = DeviceSelected;
            ApplyAllClicked = true; //true

            //check if the value in upper WUP value in the active window is smaller than the other 3 active windows before applying settings
            Byte[] upperLowerArray = new Byte[2];
            String messageBox = "WUP registers reset to values in device ";
            // The text boxes hold binary strings (base 2). A threshold box that is not a binary
            // byte is refilled from the device before it is parsed, as a rejected entry is below.
            if (!(checkRegsString(MultiViewSensor2WUP_UHT_TextBox.Text) && checkRegsString(MultiViewSensor2WUP_ULT_TextBox.Text) && checkRegsString(MultiViewSensor2WUP_LHT_TextBox.Text) && checkRegsString(MultiViewSensor2WUP_LLT_TextBox.Text)))
                fillWUP(Detector.reg_WUP);
            upperLowerArray = checkUpperWUP(Convert.ToByte(MultiViewSensor2WUP_UHT_TextBox.Text, 2), Convert.ToByte(MultiViewSensor2WUP_ULT_TextBox.Text, 2));
            // The check passes only when checkUpperWUP gives back the two values unchanged. The
            // lower check runs only after this one passes.
            if (upperLowerArray[0] == Convert.ToByte(MultiViewSensor2WUP_UHT_TextBox.Text, 2) && upperLowerArray[1] == Convert.ToByte(MultiViewSensor2WUP_ULT_TextBox.Text, 2))
            {
                //check if the value in lower WUP value in the active window is greater than the other 3 active windows before applying settings
                upperLowerArray = checkLowerWUP(Convert.ToByte(MultiViewSensor2WUP_LHT_TextBox.Text, 2), Convert.ToByte(MultiViewSensor2WUP_LLT_TextBox.Text, 2));
                if (upperLowerArray[0] == Convert.ToByte(MultiViewSensor2WUP_LHT_TextBox.Text, 2) && upperLowerArray[1] == Convert.ToByte(MultiViewSensor2WUP_LLT_TextBox.Text, 2))
                {
                    writeRegWUP();
                }
                else
                {
                    // On a conflict the boxes are refilled from Detector.reg_WUP, which drops the
                    // edits. The remaining writes still run.
                    fillWUP(Detector.reg_WUP);
                    messageBox = messageBox + Convert.ToString(DeviceSelected + 1) + ".";
                    MessageBox.Show(messageBox);
                }
            }
            else
            {
                fillWUP(Detector.reg_WUP);
                messageBox = messageBox + Convert.ToString(DeviceSelected + 1) + ".";
                MessageBox.Show(messageBox);

            }

            if (MultipleSinglePixelSensorView)
            {
                //if 1 sensors are in the window
                if (!MultiProgrammingMode)
                {
                    // Calib mode registers
                    byte[] duplicateConf0 = { Convert.ToByte((DeviceSelected * 5) + 1), Convert.ToByte((DeviceSelected * 5) + 2), Convert.ToByte((DeviceSelected * 5) + 3), Convert.ToByte((DeviceSelected * 5) + 4), Convert.ToByte((DeviceSelected * 5) + 5), 0, 0 };
                    // This keeps a reference to the current config and restores it after the
                    // writes. For device 1 the temporary config is {6,7,8,9,10,0,0}.
                    byte[] configuration = new byte[7];
                    configuration = Detector.Config;
                    Detector.UpdateConfigSetting(duplicateConf0);
                    // In this handler, CCP is written before WUP, which is the reverse of the
                    // sensor 1 handler.
                    writeRegCCP();
                    writeRegWUP();
                    writeRegAfe();

                    // The divider is derived from the first AFE register plus one. For example,
                    // reg_AFE[0] = 3 gives SampleTime 4.
                    SampleTime = Detector.reg_AFE[0] + 1u;
                    toShorts.setDivider = SampleTime;

                    Detector.UpdateConfigSetting(configuration);
                }
                else if (MultiProgrammingMode)
                {
                    // Update all settings
                    byte[] configuration = new byte[7];
                    configuration = Detector.Config;  // Remember current settings

                    #region create temporary variables
                    byte[] argWUP = new byte[2];
                    byte[] regCCP = new byte[5];
                    byte[] regA = new byte[5];
                    byte[] reg_WUP = new byte[24];
                    #endregion


                    //require all registers to have valid values
                    if (checkRegsString(MultiViewSensor2WUP_UHT_TextBox.Text) && checkRegsString(MultiViewSensor2WUP_ULT_TextBox.Text) && checkRegsString(MultiViewSensor2WUP_LHT_TextBox.Text) && checkRegsString(MultiViewSensor2WUP_LLT_TextBox.Text) && checkRegsString(MultiViewSensor2WUP_WT_TextBox.Text) && checkRegsString(MultiViewSensor2WUP_Settings_TextBox.Text) && checkRegsString(MultiViewSensor2AFE0TextBox.Text) && checkRegsString(MultiViewSensor2AFE1TextBox.Text) && checkRegsString(MultiViewSensor2CCPTextBox.Text))
                    {
                        // 24 WUP bytes are copied, 6 per device. Only bytes 6 to 11 are
                        // overwritten, because device 1 times 6 is 6.
                        for (int i = 0; i < reg_WUP.GetLength(0); i++)
                        {
                            reg_WUP[i] = Detector.reg_WUP[i];
                        }
                        /////////// Temporally create new AFE0 and AFE1 register
                        argWUP[0] = Convert.ToByte(MultiViewSensor2AFE0TextBox.Text, 2);
                        argWUP[1] = Convert.ToByte(MultiViewSensor2AFE1TextBox.Text, 2);
                        ///////// Temporally copying current reg_AFE reg_AFE to template template
                        for (int i = 0; i < DevicesAvailable; i++)
                        {
                            regA[i] = Detector.reg_AFE[i];
                        }

                        /////// Temporally copying all WUP to template
                        reg_WUP[(DeviceSelected * 6)] = Convert.ToByte(MultiViewSensor2WUP_UHT_TextBox.Text, 2);
                        reg_WUP[(DeviceSelected * 6) + 1] = Convert.ToByte(MultiViewSensor2WUP_ULT_TextBox.Text, 2);
                        reg_WUP[(DeviceSelected * 6) + 2] = Convert.ToByte(MultiViewSensor2WUP_LHT_TextBox.Text, 2);
                        reg_WUP[(DeviceSelected * 6) + 3] = Convert.ToByte(MultiViewSensor2WUP_LLT_TextBox.Text, 2);
                        reg_WUP[(DeviceSelected * 6) + 4] = Convert.ToByte(MultiViewSensor2WUP_WT_TextBox.Text, 2);
                        reg_WUP[(DeviceSelected * 6) + 5] = Convert.ToByte(MultiViewSensor2WUP_Settings_TextBox.Text, 2);

                        // Changes the content in all WUP text Boxes
                        fillWUP(reg_WUP);
                        // Write all WUP settings in one file
                        writeRegWUP();


                        // This loop sets each device in turn as selected, using the config block
                        // starting at DevicesCount * 5 + 1, and restores the saved config after
                        // each pass. When the loop ends, DeviceSelected is left at the last
                        // device.
                        for (int DevicesCount = 0; DevicesCount < DevicesAvailable; DevicesCount++)
                        {
                            DeviceSelected = Convert.ToByte(DevicesCount);
                            Detector.SelectedDevice = DeviceSelected;
                            byte[] duplicate_CCP_AFE = { Convert.ToByte((DevicesCount * 5) + 1), Convert.ToByte((DevicesCount * 5) + 2), Convert.ToByte((DevicesCount * 5) + 3), Convert.ToByte((DevicesCount * 5) + 4), Convert.ToByte((DevicesCount * 5) + 5), 0, 0 };
                            Detector.UpdateConfigSetting(duplicate_CCP_AFE);

                            // This is the same array as Detector.reg_CCP, so byte 2 takes sensor
                            // 2's CCP value for every device.
                            regCCP = Detector.reg_CCP;
                            regCCP[2] = Convert.ToByte(MultiViewSensor2CCPTextBox.Text, 2);

                            // Changes the content in all CCP text Boxes
                            fillCCP(regCCP);

                            // change the value of the Active window to that of the GUI
                            if (DeviceSelected == 0)
                            {
                                // Byte 0 of regA takes each sensor's AFE0 in turn. Byte 1 + device
                                // index takes that sensor's AFE1.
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
                        /////// Restore previous sensor 2 settings before change
                        ///// get device 2 (Active 2) CCP register values
                        regCCP = new byte[5];
                        // The CCP bytes that were stored for this device are restored into the
                        // boxes.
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
                // The 2x2 view always uses the fixed config {1,2,3,4,5,0,0}, and no CCP boxes are
                // copied here.
                byte[] configArr = { 0x01, 0x02, 0x03, 0x04, 0x05, 0x00, 0x00 };
                Detector.UpdateConfigSetting(configArr);


                // Write all CCP registers
                writeRegCCP();
                // Write all WUP settings in one file
                writeRegWUP();
                // Write all AFE registers
                writeRegAfe();
                SampleTime = Detector.reg_AFE[0] + 1u;
                toShorts.setDivider = SampleTime;
            }
            updateGUI();

            // The device selection that was active before the click is restored.
            DeviceSelected = tempSelectedDevice; Detector.SelectedDevice = DeviceSelected;
        }
    }
}
