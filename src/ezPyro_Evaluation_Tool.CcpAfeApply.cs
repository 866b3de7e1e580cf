/*
 * Converts register values typed into the form's binary text boxes into the detector's CCP and AFE
 * arrays, and shows WUP bytes back in those boxes. Each view (detailed, several single-pixel
 * sensors, one 2x2 sensor) reads different boxes and packs them into the arrays differently.
 * Before writing, each writer checks the text with checkRegsString; invalid text makes the boxes
 * be refilled from the detector's current arrays, and nothing is written. The two button handlers
 * select a device by putting a computed config array into Detector, call the write method, and put
 * the saved config back. regCCPCopy, regAFECopy and regWUPCopy keep the last applied bytes, and
 * the MultiViewSensorN_Applied methods run after WUP refills and after the shared AFE byte 0
 * changes.
 */
#region Using

using System;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;

#endregion

namespace Jallatia
{
    public partial class ezPyro_Evaluation_Tool
    {
        /// <summary>
        /// Shows WUP bytes from tempWUP in the active view's boxes as 8-digit binary strings and
        /// records them in regWUPCopy. The array holds six bytes per device, with device d at d*6
        /// to d*6+5. The view flags are tested in the order detailed, multi single-pixel, single
        /// 2x2, so only the first true flag is used, and nothing happens if none is set. tempWUP
        /// must hold at least (DeviceSelected+1)*6 bytes in the detailed view and
        /// DevicesAvailable*6 bytes in the multi single-pixel view.
        /// </summary>
        private void fillWUP(byte[] tempWUP) {
                if (DetailedView)
                {

                    // Convert.ToString with base 2 drops leading zeros, so PadLeft restores the
                    // full byte width. For DeviceSelected 2 this reads tempWUP[12], and a value of
                    // 5 shows as 00000101.
                    textBoxWUP0.Text = System.Convert.ToString(tempWUP[0 + DeviceSelected * 6], 2).PadLeft(8, '0');
                    textBoxWUP1.Text = System.Convert.ToString(tempWUP[1 + DeviceSelected * 6], 2).PadLeft(8, '0');
                    textBoxWUP2.Text = System.Convert.ToString(tempWUP[2 + DeviceSelected * 6], 2).PadLeft(8, '0');
                    textBoxWUP3.Text = System.Convert.ToString(tempWUP[3 + DeviceSelected * 6], 2).PadLeft(8, '0');
                    textBoxWUP4.Text = System.Convert.ToString(tempWUP[4 + DeviceSelected * 6], 2).PadLeft(8, '0');
                    textBoxWUP5.Text = System.Convert.ToString(tempWUP[5 + DeviceSelected * 6], 2).PadLeft(8, '0');
                    // Only the selected device's six slots in regWUPCopy are updated here; the
                    // other devices keep their earlier copies.
                    regWUPCopy[0 + DeviceSelected * 6] = tempWUP[0 + DeviceSelected * 6];
                    regWUPCopy[1 + DeviceSelected * 6] = tempWUP[1 + DeviceSelected * 6];
                    regWUPCopy[2 + DeviceSelected * 6] = tempWUP[2 + DeviceSelected * 6];
                    regWUPCopy[3 + DeviceSelected * 6] = tempWUP[3 + DeviceSelected * 6];
                    regWUPCopy[4 + DeviceSelected * 6] = tempWUP[4 + DeviceSelected * 6];
                    regWUPCopy[5 + DeviceSelected * 6] = tempWUP[5 + DeviceSelected * 6];

                    // Returns the six boxes to the default window background, whatever colour they
                    // had been given before.
                    textBoxWUP0.BackColor = SystemColors.Window;
                    textBoxWUP1.BackColor = SystemColors.Window;
                    textBoxWUP2.BackColor = SystemColors.Window;
                    textBoxWUP3.BackColor = SystemColors.Window;
                    textBoxWUP4.BackColor = SystemColors.Window;
                    textBoxWUP5.BackColor = SystemColors.Window;
                    // Only the Applied method of the selected sensor runs; a DeviceSelected
                    // outside 0 to 3 runs none.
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
                    // With multi-programming on, the selected device's six bytes are first copied
                    // into every available device's slot in tempWUP itself, so the caller's array
                    // changes too. Example: DeviceSelected 1 with DevicesAvailable 3 copies bytes
                    // 6..11 into 0..5 and 12..17, and also onto themselves.
                    if (MultiProgrammingMode)
                    {
                        // The four branches differ only in the DeviceSelected value they test.
                        // Each body copies from DeviceSelected's slot, so together they act as one
                        // copy for any selection from 0 to 3.
                        if (DeviceSelected == 0)
                        {
                            for (int i = 0; i < DevicesAvailable; i++)
                            {
                                tempWUP[0 + i * 6] = tempWUP[0 + DeviceSelected * 6];
                                tempWUP[1 + i * 6] = tempWUP[1 + DeviceSelected * 6];
                                tempWUP[2 + i * 6] = tempWUP[2 + DeviceSelected * 6];
                                tempWUP[3 + i * 6] = tempWUP[3 + DeviceSelected * 6];
                                tempWUP[4 + i * 6] = tempWUP[4 + DeviceSelected * 6];
                                tempWUP[5 + i * 6] = tempWUP[5 + DeviceSelected * 6];
                            }
                        }
                        if (DeviceSelected == 1)
                        {
                            for (int i = 0; i < DevicesAvailable; i++)
                            {
                                tempWUP[0 + i * 6] = tempWUP[0 + DeviceSelected * 6];
                                tempWUP[1 + i * 6] = tempWUP[1 + DeviceSelected * 6];
                                tempWUP[2 + i * 6] = tempWUP[2 + DeviceSelected * 6];
                                tempWUP[3 + i * 6] = tempWUP[3 + DeviceSelected * 6];
                                tempWUP[4 + i * 6] = tempWUP[4 + DeviceSelected * 6];
                                tempWUP[5 + i * 6] = tempWUP[5 + DeviceSelected * 6];
                            }
                        }

                        if (DeviceSelected == 2)
                        {
                            for (int i = 0; i < DevicesAvailable; i++)
                            {
                                tempWUP[0 + i * 6] = tempWUP[0 + DeviceSelected * 6];
                                tempWUP[1 + i * 6] = tempWUP[1 + DeviceSelected * 6];
                                tempWUP[2 + i * 6] = tempWUP[2 + DeviceSelected * 6];
                                tempWUP[3 + i * 6] = tempWUP[3 + DeviceSelected * 6];
                                tempWUP[4 + i * 6] = tempWUP[4 + DeviceSelected * 6];
                                tempWUP[5 + i * 6] = tempWUP[5 + DeviceSelected * 6];
                            }
                        }

                        if (DeviceSelected == 3)
                        {
                            for (int i = 0; i < DevicesAvailable; i++)
                            {
                                tempWUP[0 + i * 6] = tempWUP[0 + DeviceSelected * 6];
                                tempWUP[1 + i * 6] = tempWUP[1 + DeviceSelected * 6];
                                tempWUP[2 + i * 6] = tempWUP[2 + DeviceSelected * 6];
                                tempWUP[3 + i * 6] = tempWUP[3 + DeviceSelected * 6];
                                tempWUP[4 + i * 6] = tempWUP[4 + DeviceSelected * 6];
                                tempWUP[5 + i * 6] = tempWUP[5 + DeviceSelected * 6];
                            }
                        }

                        // Every sensor's Applied method runs, because every available slot was
                        // just overwritten with the same values.
                        MultiViewSensor1_Applied();
                        MultiViewSensor2_Applied();
                        MultiViewSensor3_Applied();
                        MultiViewSensor4_Applied();
                        // Assigning an array stores the reference, not a copy, so afterwards
                        // regWUPCopy and tempWUP are the same array. The assignments in the blocks
                        // below do the same.
                        regWUPCopy = tempWUP;
                    }

                    // Each block fills one sensor's six boxes from a fixed offset (0, 6, 12 or
                    // 18), and only when that many devices are present. With DevicesAvailable 2,
                    // only sensors 1 and 2 are refreshed. The box suffixes follow the byte order
                    // within a slot: UHT, ULT, LHT, LLT, WT, Settings.
                    if (DevicesAvailable > 0)
                    {
                            MultiViewSensor1WUP_UHT_TextBox.Text = System.Convert.ToString(tempWUP[0], 2).PadLeft(8, '0');
                            MultiViewSensor1WUP_ULT_TextBox.Text = System.Convert.ToString(tempWUP[1], 2).PadLeft(8, '0');
                            MultiViewSensor1WUP_LHT_TextBox.Text = System.Convert.ToString(tempWUP[2], 2).PadLeft(8, '0');
                            MultiViewSensor1WUP_LLT_TextBox.Text = System.Convert.ToString(tempWUP[3], 2).PadLeft(8, '0');
                            MultiViewSensor1WUP_WT_TextBox.Text = System.Convert.ToString(tempWUP[4], 2).PadLeft(8, '0');
                            MultiViewSensor1WUP_Settings_TextBox.Text = System.Convert.ToString(tempWUP[5], 2).PadLeft(8, '0');
                            regWUPCopy = tempWUP;
                    }

                    if (DevicesAvailable > 1)
                    {
                        MultiViewSensor2WUP_UHT_TextBox.Text = System.Convert.ToString(tempWUP[6], 2).PadLeft(8, '0');
                        MultiViewSensor2WUP_ULT_TextBox.Text = System.Convert.ToString(tempWUP[7], 2).PadLeft(8, '0');
                        MultiViewSensor2WUP_LHT_TextBox.Text = System.Convert.ToString(tempWUP[8], 2).PadLeft(8, '0');
                        MultiViewSensor2WUP_LLT_TextBox.Text = System.Convert.ToString(tempWUP[9], 2).PadLeft(8, '0');
                        MultiViewSensor2WUP_WT_TextBox.Text = System.Convert.ToString(tempWUP[10], 2).PadLeft(8, '0');
                        MultiViewSensor2WUP_Settings_TextBox.Text = System.Convert.ToString(tempWUP[11], 2).PadLeft(8, '0');
                        regWUPCopy = tempWUP;

                    }

                    if (DevicesAvailable > 2)
                    {
                        MultiViewSensor3WUP_UHT_TextBox.Text = System.Convert.ToString(tempWUP[12], 2).PadLeft(8, '0');
                        MultiViewSensor3WUP_ULT_TextBox.Text = System.Convert.ToString(tempWUP[13], 2).PadLeft(8, '0');
                        MultiViewSensor3WUP_LHT_TextBox.Text = System.Convert.ToString(tempWUP[14], 2).PadLeft(8, '0');
                        MultiViewSensor3WUP_LLT_TextBox.Text = System.Convert.ToString(tempWUP[15], 2).PadLeft(8, '0');
                        MultiViewSensor3WUP_WT_TextBox.Text = System.Convert.ToString(tempWUP[16], 2).PadLeft(8, '0');
                        MultiViewSensor3WUP_Settings_TextBox.Text = System.Convert.ToString(tempWUP[17], 2).PadLeft(8, '0');
                        regWUPCopy = tempWUP;

                    }

                    if (DevicesAvailable > 3)
                    {
                        MultiViewSensor4WUP_UHT_TextBox.Text = System.Convert.ToString(tempWUP[18], 2).PadLeft(8, '0');
                        MultiViewSensor4WUP_ULT_TextBox.Text = System.Convert.ToString(tempWUP[19], 2).PadLeft(8, '0');
                        MultiViewSensor4WUP_LHT_TextBox.Text = System.Convert.ToString(tempWUP[20], 2).PadLeft(8, '0');
                        MultiViewSensor4WUP_LLT_TextBox.Text = System.Convert.ToString(tempWUP[21], 2).PadLeft(8, '0');
                        MultiViewSensor4WUP_WT_TextBox.Text = System.Convert.ToString(tempWUP[22], 2).PadLeft(8, '0');
                        MultiViewSensor4WUP_Settings_TextBox.Text = System.Convert.ToString(tempWUP[23], 2).PadLeft(8, '0');
                        regWUPCopy = tempWUP;

                    }

                    // After the refill, only the selected sensor's Applied method runs. If
                    // multi-programming already ran all four above, the selected sensor's method
                    // runs a second time.
                    if (DeviceSelected == 0)
                        MultiViewSensor1_Applied();
                    if (DeviceSelected == 1)
                        MultiViewSensor2_Applied();
                    if (DeviceSelected == 2)
                        MultiViewSensor3_Applied();
                    if (DeviceSelected == 3)
                        MultiViewSensor4_Applied();
                }

                else if (Single2x2SensorView)
                {
                    // The 2x2 view has a single set of WUP boxes, fed from the first slot (bytes
                    // 0..5) whatever DeviceSelected is.
                    MultiViewSensor1WUP_UHT_TextBox.Text = System.Convert.ToString(tempWUP[0], 2).PadLeft(8, '0');
                    MultiViewSensor1WUP_ULT_TextBox.Text = System.Convert.ToString(tempWUP[1], 2).PadLeft(8, '0');
                    MultiViewSensor1WUP_LHT_TextBox.Text = System.Convert.ToString(tempWUP[2], 2).PadLeft(8, '0');
                    MultiViewSensor1WUP_LLT_TextBox.Text = System.Convert.ToString(tempWUP[3], 2).PadLeft(8, '0');
                    MultiViewSensor1WUP_WT_TextBox.Text = System.Convert.ToString(tempWUP[4], 2).PadLeft(8, '0');
                    MultiViewSensor1WUP_Settings_TextBox.Text = System.Convert.ToString(tempWUP[5], 2).PadLeft(8, '0');

                    // All four Applied methods run after this single refill.
                    MultiViewSensor1_Applied();
                    MultiViewSensor2_Applied();
                    MultiViewSensor3_Applied();
                    MultiViewSensor4_Applied();



                    // Again the reference is stored, so regWUPCopy becomes the same array as
                    // tempWUP.
                    regWUPCopy = tempWUP;
                }

        }

        /// <summary>
        /// Applies the CCP boxes by temporarily replacing the detector's config, writing through
        /// writeRegCCP, and restoring the saved config. The seven-byte config for device d is d*5+1
        /// through d*5+5 followed by two zeros. Device 0 gives {1,2,3,4,5,0,0} and device 2 gives
        /// {11,12,13,14,15,0,0}.
        /// </summary>
        private void buttonApplyCCP_Click(object sender, EventArgs e)
        {
            if (!MultiProgrammingMode)
            {
                byte[] tempConfig = { (byte)(DeviceSelected * 5 + 1), (byte)(DeviceSelected * 5 + 2), (byte)(DeviceSelected * 5 + 3), (byte)(DeviceSelected * 5 + 4), (byte)(DeviceSelected * 5 + 5), 0, 0 };
                byte[] tempConfigOld = new byte[7];
                tempConfigOld = Detector.Config;

                // The order of set config, write, restore is needed: writeRegCCP stores into
                // Detector.reg_CCP while the temporary config is active. The old config comes back
                // even when validation fails, because writeRegCCP catches its own exceptions and
                // always returns normally.
                Detector.UpdateConfigSetting(tempConfig);
                writeRegCCP();
                Detector.UpdateConfigSetting(tempConfigOld);
            }

            else if (MultiProgrammingMode)
            {
                // Multi-programming repeats set, write, restore for each device from 0 to
                // DevicesAvailable-1, each with that device's config. This loop does not change
                // DeviceSelected, so every pass makes writeRegCCP read the same boxes and store
                // into the same regCCPCopy row.
                for (int i = 0; i < DevicesAvailable; i++)
                {
                    byte[] tempConfig = { (byte)(i * 5 + 1), (byte)(i * 5 + 2), (byte)(i * 5 + 3), (byte)(i * 5 + 4), (byte)(i * 5 + 5), 0, 0 };
                    byte[] tempConfigOld = new byte[7];
                    tempConfigOld = Detector.Config;

                    Detector.UpdateConfigSetting(tempConfig);
                    writeRegCCP();
                    Detector.UpdateConfigSetting(tempConfigOld);
                }
            }
        }


        /// <summary>
        /// Builds a five-byte CCP array from the active view's binary text boxes and stores it in
        /// Detector.reg_CCP and in regCCPCopy's row for DeviceSelected. If any box it needs fails
        /// checkRegsString, nothing is stored and fillCCP rewrites the boxes from the current
        /// Detector.reg_CCP. Any exception raised inside is caught and discarded, so the caller
        /// always continues.
        /// </summary>
        private void writeRegCCP()
        {
            
            try
            {

                if (DetailedView)
                {
                    {
                        byte[] tempCCP = new byte[5];

                            // All five boxes must pass the check before any is converted.
                            // Convert.ToByte with base 2 then reads each box; for example,
                            // 00010010 becomes 18.
                            if (checkRegsString(textBoxCCP0.Text) && checkRegsString(textBoxCCP1.Text) && checkRegsString(textBoxCCP2.Text) && checkRegsString(textBoxCCP3.Text) && checkRegsString(textBoxCCP4.Text))
                            {
                               
                            tempCCP[0] = System.Convert.ToByte(textBoxCCP0.Text, 2);
                            tempCCP[1] = System.Convert.ToByte(textBoxCCP1.Text, 2);
                            tempCCP[2] = System.Convert.ToByte(textBoxCCP2.Text, 2);
                            tempCCP[3] = System.Convert.ToByte(textBoxCCP3.Text, 2);
                            tempCCP[4] = System.Convert.ToByte(textBoxCCP4.Text, 2);
                            
                            Detector.reg_CCP = tempCCP;

                            // regCCPCopy is two-dimensional, with one five-byte row per device;
                            // only the selected device's row changes.
                            for (int i = 0; i < 5; i++) regCCPCopy[DeviceSelected, i] = tempCCP[i];

                            textBoxCCP0.BackColor = SystemColors.Window;
                            textBoxCCP1.BackColor = SystemColors.Window;
                            textBoxCCP2.BackColor = SystemColors.Window;
                            textBoxCCP3.BackColor = SystemColors.Window;
                            textBoxCCP4.BackColor = SystemColors.Window;
                        }
                        else
                        {
                            fillCCP(Detector.reg_CCP);
                            return;
                        }
                    }
                }

                else if (MultipleSinglePixelSensorView)
                {
                    // In this view each sensor has one CCP box. Its value goes to byte 2, and
                    // bytes 0, 1, 3 and 4 are sent as zero. The four branches differ only in which
                    // sensor's box they read and reset.
                    if (DeviceSelected == 0)
                    {
                        if (checkRegsString(MultiViewSensor1CCPTextBox.Text))
                        {

                            byte[] tempCCP = new byte[5];
                            tempCCP[0] = 0;
                            tempCCP[1] = 0;
                            tempCCP[2] = System.Convert.ToByte(MultiViewSensor1CCPTextBox.Text, 2);
                            tempCCP[3] = 0;
                            tempCCP[4] = 0;

                            Detector.reg_CCP = tempCCP;
                            for (int i = 0; i < 5; i++) regCCPCopy[DeviceSelected, i] = tempCCP[i];

                            MultiViewSensor1CCPTextBox.BackColor = SystemColors.Window;

                        } 
                        else
                        {
                            // On invalid text, fillCCP refills the boxes from the detector's
                            // current CCP bytes, and nothing is written.
                            fillCCP(Detector.reg_CCP);
                            return;
                         }
                    }

                    else if (DeviceSelected == 1)
                    {
                        if (checkRegsString(MultiViewSensor2CCPTextBox.Text))
                        {
                            byte[] tempCCP = new byte[5];
                            tempCCP[0] = 0;
                            tempCCP[1] = 0;
                            tempCCP[2] = System.Convert.ToByte(MultiViewSensor2CCPTextBox.Text, 2);
                            tempCCP[3] = 0;
                            tempCCP[4] = 0;
                            Detector.reg_CCP = tempCCP;

                            for (int i = 0; i < 5; i++) regCCPCopy[DeviceSelected, i] = tempCCP[i];

                            MultiViewSensor2CCPTextBox.BackColor = SystemColors.Window;

                        }
                        else
                        {
                            fillCCP(Detector.reg_CCP);
                            return;
                        }
                    }

                    else if (DeviceSelected == 2)
                    {
                        if (checkRegsString(MultiViewSensor3CCPTextBox.Text))
                        {

                            byte[] tempCCP = new byte[5];
                            tempCCP[0] = 0;
                            tempCCP[1] = 0;
                            tempCCP[2] = System.Convert.ToByte(MultiViewSensor3CCPTextBox.Text, 2);
                            tempCCP[3] = 0;
                            tempCCP[4] = 0;
                            Detector.reg_CCP = tempCCP;

                            for (int i = 0; i < 5; i++) regCCPCopy[DeviceSelected, i] = tempCCP[i];

                            MultiViewSensor3CCPTextBox.BackColor = SystemColors.Window;

                        }
                        else
                        {
                            fillCCP(Detector.reg_CCP);
                            return;
                        }
                    }

                    else if (DeviceSelected == 3)
                    {
                        if (checkRegsString(MultiViewSensor4CCPTextBox.Text))
                        {

                            byte[] tempCCP = new byte[5];
                            tempCCP[0] = 0;
                            tempCCP[1] = 0;
                            tempCCP[2] = System.Convert.ToByte(MultiViewSensor4CCPTextBox.Text, 2);
                            tempCCP[3] = 0;
                            tempCCP[4] = 0;
                            Detector.reg_CCP = tempCCP;

                            for (int i = 0; i < 5; i++) regCCPCopy[DeviceSelected, i] = tempCCP[i];


                            MultiViewSensor4CCPTextBox.BackColor = SystemColors.Window;
                        }
                        else
                        {
                            fillCCP(Detector.reg_CCP);
                            return;
                        }
                    }

                }

                else if (Single2x2SensorView)
                {
                    // The 2x2 view always writes as device 0. DeviceSelected is forced to 0 and
                    // passed to the detector, and this change remains after the method returns.
                    DeviceSelected = 0;
                    Detector.SelectedDevice = DeviceSelected;


                    byte[] tempCCP = new byte[5];

                    // Without multi-programming, the four sensor boxes fill bytes 1 to 4 in sensor
                    // order and byte 0 is zero. All four boxes must be valid.
                    if (MultiProgrammingMode == false)
                    {
                        if (checkRegsString(MultiViewSensor1CCPTextBox.Text) && checkRegsString(MultiViewSensor2CCPTextBox.Text) && checkRegsString(MultiViewSensor3CCPTextBox.Text) && checkRegsString(MultiViewSensor4CCPTextBox.Text))
                        {
                            tempCCP[0] = 0;
                            tempCCP[1] = System.Convert.ToByte(MultiViewSensor1CCPTextBox.Text, 2);
                            tempCCP[2] = System.Convert.ToByte(MultiViewSensor2CCPTextBox.Text, 2);
                            tempCCP[3] = System.Convert.ToByte(MultiViewSensor3CCPTextBox.Text, 2);
                            tempCCP[4] = System.Convert.ToByte(MultiViewSensor4CCPTextBox.Text, 2);
                        }
                        else
                        {
                            fillCCP(Detector.reg_CCP);
                            return;
                        }

                    }

                    else if (MultiProgrammingMode == true)
                    {
                        // With multi-programming, only sensor 1's box is checked, and its value is
                        // repeated into bytes 1 to 4; 00000011 gives {0,3,3,3,3}.
                        if (checkRegsString(MultiViewSensor1CCPTextBox.Text))
                        {
                            tempCCP[0] = 0;
                            tempCCP[1] = System.Convert.ToByte(MultiViewSensor1CCPTextBox.Text, 2);
                            tempCCP[2] = System.Convert.ToByte(MultiViewSensor1CCPTextBox.Text, 2);
                            tempCCP[3] = System.Convert.ToByte(MultiViewSensor1CCPTextBox.Text, 2);
                            tempCCP[4] = System.Convert.ToByte(MultiViewSensor1CCPTextBox.Text, 2);
                        }
                        else
                        {
                            fillCCP(Detector.reg_CCP);
                            return;
                        }
                    }

                    // This is reached only after one of the two branches above has filled tempCCP;
                    // both invalid paths return first.
                    Detector.reg_CCP = tempCCP;

                    // Because DeviceSelected was forced to 0, this always updates row 0 of
                    // regCCPCopy.
                    for (int i = 0; i < 5; i++) regCCPCopy[DeviceSelected, i] = tempCCP[i];
                }
            }
            catch (Exception expn)
            {
         
            }


        }
        /// <summary>
        /// Stores a CCP byte array from the caller straight into Detector.reg_CCP and into
        /// regCCPCopy's row for DeviceSelected, with no text checks. data needs at least five
        /// bytes. A shorter array raises an exception that the catch discards; in the else branch,
        /// reg_CCP may already have been set by then.
        /// </summary>
        private void writeRegCCPLoad(byte[] data)
        {
           
            try
            {
                
                if (Single2x2SensorView && MultiProgrammingMode)                //  the CCP is loaded differently in this mode ...
                {
                    // Byte 2 is copied into bytes 1, 3 and 4 of the caller's own array. This gives
                    // the same all-equal layout that writeRegCCP builds for the 2x2
                    // multi-programming case; {0,9,5,7,2} becomes {0,5,5,5,5}.
                    data[1] = data[3] = data[4] = data[2];                  // ... so change data which is loaded from *.ini
                    Detector.reg_CCP = data;
                    for (int i = 0; i < 5; i++) 
                        regCCPCopy[DeviceSelected, i] = data[i];
                }
                else
                {
                    // Outside 2x2 multi-programming, the bytes are stored exactly as given.
                    Detector.reg_CCP = data;
                    for (int i = 0; i < 5; i++) 
                        regCCPCopy[DeviceSelected,i] = data[i];
                }
            }
            catch (Exception expn)
            {
              
            }
        }
        /// <summary>
        /// Checks the two AFE boxes, writes the AFE settings under a temporary device config, and
        /// then updates SampleTime and the divider of toShorts from AFE byte 0. The check always
        /// uses textBoxAFE0 and textBoxAFE1, whichever view is active; writeRegAfe then checks the
        /// active view's own boxes. DeviceSelected is saved at entry and put back at the end,
        /// because the multi-programming loop changes it.
        /// </summary>
        private void buttonApplyAFE_Click(object sender, EventArgs e)
        {
            byte hh = 0;
            byte tempOld = DeviceSelected;
            byte[] tempByte = new byte[5];
            byte[] TempAFE = new byte[2];
            byte[] tempConfig;
            byte[] tempConfigOld;
            int i;
            if (checkRegsString(textBoxAFE0.Text) && checkRegsString(textBoxAFE1.Text))
            {
                TempAFE[0] = System.Convert.ToByte(textBoxAFE0.Text, 2);
                TempAFE[1] = System.Convert.ToByte(textBoxAFE1.Text, 2);
            }

            else
            {
                // Invalid input refills the CCP, AFE and WUP boxes: CCP from this device's
                // regCCPCopy row, and AFE and WUP from the detector's current arrays. The
                // two-dimensional row is first copied into a plain five-byte array so fillCCP can
                // take it.
                byte[] temp = new byte[5];
                for (i = 0; i < 5; i++) temp[i] = regCCPCopy[DeviceSelected, i];
                fillCCP(temp);
                fillAFE(Detector.reg_AFE);
                fillWUP(Detector.reg_WUP);            //Rewrite original Values back in field if input error occurs 
                return;
            }


            if (!MultiProgrammingMode)
            {
                // Uses the same config scheme as the CCP handler, but sets it by assigning
                // Detector.Config directly instead of calling UpdateConfigSetting.
                byte[] tempConfig2 = { (byte)(DeviceSelected * 5 + 1), (byte)(DeviceSelected * 5 + 2), (byte)(DeviceSelected * 5 + 3), (byte)(DeviceSelected * 5 + 4), (byte)(DeviceSelected * 5 + 5), 0, 0 };
                tempConfig = tempConfig2;
                tempConfigOld = new byte[7];
                tempConfigOld = Detector.Config;
                Detector.Config = tempConfig;
                writeRegAfe();
                // SampleTime is AFE byte 0 plus one; a byte 0 of 9 gives SampleTime 10, which is
                // passed to toShorts.setDivider. The value is read after writeRegAfe, so it
                // reflects the new byte 0 when the write succeeded and the old byte 0 when
                // validation failed there.
                SampleTime = (uint)(Detector.reg_AFE[0] + 1);
                toShorts.setDivider = SampleTime;



                Detector.Config = tempConfigOld;
            }

            else if (MultiProgrammingMode)
            {
                // The original config is saved once before the loop and restored once after it.
                tempConfigOld = Detector.Config;


                // Each pass selects device i through DeviceSelected and Detector.SelectedDevice,
                // sets that device's config, and sends the device's AFE byte. tempByte has five
                // elements and is indexed with i+1, so at most four devices fit. A
                // DevicesAvailable above 4 puts tempByte[5] out of range, and this handler has no
                // catch.
                for (i = 0; i < DevicesAvailable; i++)
                {
                    DeviceSelected = (byte)(i);
                    byte[] tempConfig2 = { (byte)(i * 5 + 1), (byte)(i * 5 + 2), (byte)(i * 5 + 3), (byte)(i * 5 + 4), (byte)(i * 5 + 5), 0, 0 };
                    tempConfig = tempConfig2;
                    Detector.Config = tempConfig;
                    // Byte 0 is common to all devices. Byte i+1 starts as the value typed in
                    // textBoxAFE1, which is the same for every device.
                    tempByte[0] = TempAFE[0];
                    tempByte[i + 1] = TempAFE[1];

                    // Bit 2 (mask 0x04) is kept from the device's current AFE byte instead of the
                    // typed value. It is set when the current byte has it and cleared with mask
                    // 0xFB when it does not. Example: typed 00000001 with current 00000100 gives
                    // 00000101.
                    hh = Detector.reg_AFE[i + 1];
                    if ((Convert.ToInt32(hh) & 0x04) == 0x04)
                    {
                        tempByte[(i + 1)] = (byte)(tempByte[(i + 1)] | (byte)0x04);
                    }
                    else
                    {
                        tempByte[(i + 1)] = (byte)(tempByte[(i + 1)] & (byte)0xfb);
                    }

                    Detector.SelectedDevice = DeviceSelected;
                    writeRegAfeForMulitpleDevices(tempByte[i + 1]);

                    // SampleTime is recomputed after each device's write; the value left after the
                    // loop comes from the last pass.
                    SampleTime = (uint)(Detector.reg_AFE[0] + 1);
                    toShorts.setDivider = SampleTime;

                }
                Detector.Config = tempConfigOld;



            }




            // Restores the device selection saved at entry, undoing the loop's changes. The early
            // return on invalid input leaves before anything has changed.
            DeviceSelected = tempOld;


        }

        /// <summary>
        /// Writes the AFE array from the active view's boxes. Byte 0 is shared by all sensors and
        /// byte DeviceSelected+1 belongs to the selected one, so the five-byte array covers four
        /// devices. After a write, regAFECopy receives all five bytes. The four Applied methods run
        /// only when byte 0 actually changes, not when only the sensor byte changes. Exceptions
        /// raised inside are caught and discarded.
        /// </summary>
        private void writeRegAfe()
        {
            
            try
            {
                if (DetailedView)
                {
                    byte[] tempAFE = new byte[5];
                    // Array.Clone on a byte array copies every value. The old byte 0 is kept so a
                    // change can be detected after the edit.
                    tempAFE = (byte[])Detector.reg_AFE.Clone();
                    byte tempAFE0Old = tempAFE[0];

                    if (checkRegsString(textBoxAFE0.Text) && checkRegsString(textBoxAFE1.Text))
                    {
                        tempAFE[0] = System.Convert.ToByte(textBoxAFE0.Text, 2);
                        // Example: DeviceSelected 2 writes the sensor byte to index 3 and leaves
                        // bytes 1, 2 and 4 as the detector had them.
                        tempAFE[DeviceSelected + 1] = System.Convert.ToByte(textBoxAFE1.Text, 2);
                        // The detector receives another clone, so tempAFE and the stored array are
                        // separate objects.
                        Detector.reg_AFE = (byte[])tempAFE.Clone();
                        for (int i = 0; i < 5; i++) regAFECopy[i] = tempAFE[i];
                        textBoxAFE0.BackColor = SystemColors.Window;
                        textBoxAFE1.BackColor = SystemColors.Window;

                        // Byte 0 is common to every sensor, so a change there refreshes all four.
                        // A change in the sensor byte alone does not call them.
                        if (tempAFE0Old != tempAFE[0])
                        {
                            MultiViewSensor1_Applied();
                            MultiViewSensor2_Applied();
                            MultiViewSensor3_Applied();
                            MultiViewSensor4_Applied();
                        }

                    }
                    else
                    {
                        // Invalid text refills the AFE boxes from the detector's unchanged array.
                        fillAFE(Detector.reg_AFE);
                        return;
                    }
                }

                else if (MultipleSinglePixelSensorView)
                {
                    byte[] tempAFE = new byte[5];
                    tempAFE = (byte[])Detector.reg_AFE.Clone();

                    byte tempAFE0Old = tempAFE[0];
                    // Pauses the calling thread for 10 ms before the boxes are read; when reached
                    // from the button handler, this is the UI thread.
                    Thread.Sleep(10);

                    if (DeviceSelected == 0)
                    {
                        // Control for Sensor 1 ...
                        if (checkRegsString(MultiViewSensor1AFE0TextBox.Text) && checkRegsString(MultiViewSensor1AFE1TextBox.Text))
                        {
                            tempAFE[0] = System.Convert.ToByte(MultiViewSensor1AFE0TextBox.Text, 2);
                            tempAFE[DeviceSelected + 1] = System.Convert.ToByte(MultiViewSensor1AFE1TextBox.Text, 2);
                            Detector.reg_AFE = (byte[])tempAFE.Clone();
                            for (int i = 0; i < 5; i++) regAFECopy[i] = tempAFE[i];
                            {
                                // Because byte 0 is shared, the accepted AFE0 text is mirrored
                                // into the other three sensors' AFE0 boxes. Each branch repeats
                                // this pattern with its own box as the source.
                                MultiViewSensor2AFE0TextBox.Text = MultiViewSensor1AFE0TextBox.Text;
                                MultiViewSensor3AFE0TextBox.Text = MultiViewSensor1AFE0TextBox.Text;
                                MultiViewSensor4AFE0TextBox.Text = MultiViewSensor1AFE0TextBox.Text;
                            }

                            MultiViewSensor1AFE0TextBox.BackColor = SystemColors.Window;
                            MultiViewSensor1AFE1TextBox.BackColor = SystemColors.Window;
                            if (tempAFE0Old != tempAFE[0])
                            {
                                MultiViewSensor1_Applied();
                                MultiViewSensor2_Applied();
                                MultiViewSensor3_Applied();
                                MultiViewSensor4_Applied();
                            }

                        }
                        else
                        {
                            // Only the AFE boxes are refilled here, and nothing is written.
                            fillAFE(Detector.reg_AFE);
                           
                            return;
                        }

                    }
                    else if (DeviceSelected == 1)
                    {
                        // Control for Sensor 2 ...
                        if (checkRegsString(MultiViewSensor2AFE0TextBox.Text) && checkRegsString(MultiViewSensor2AFE1TextBox.Text))
                        {

                            // Sensor 2 follows the same steps as sensor 1, with its own boxes as
                            // the source and byte 2 as the target.
                            tempAFE[0] = System.Convert.ToByte(MultiViewSensor2AFE0TextBox.Text, 2);
                            tempAFE[DeviceSelected + 1] = System.Convert.ToByte(MultiViewSensor2AFE1TextBox.Text, 2);
                            Detector.reg_AFE = (byte[])tempAFE.Clone();
                            for (int i = 0; i < 5; i++) regAFECopy[i] = tempAFE[i];
                            {
                                MultiViewSensor1AFE0TextBox.Text = MultiViewSensor2AFE0TextBox.Text;
                                MultiViewSensor3AFE0TextBox.Text = MultiViewSensor2AFE0TextBox.Text;
                                MultiViewSensor4AFE0TextBox.Text = MultiViewSensor2AFE0TextBox.Text;
                            }
                            MultiViewSensor2AFE0TextBox.BackColor = SystemColors.Window;
                            MultiViewSensor2AFE1TextBox.BackColor = SystemColors.Window;
                            if (tempAFE0Old != tempAFE[0])
                            {
                                MultiViewSensor1_Applied();
                                MultiViewSensor2_Applied();
                                MultiViewSensor3_Applied();
                                MultiViewSensor4_Applied();
                            }

                        }
                        else
                        {
                            fillAFE(Detector.reg_AFE);
                           
                            return;
                        }
                    }
                    else if (DeviceSelected == 2)
                    {
                        // Control for Sensor 3 ...
                        if (checkRegsString(MultiViewSensor3AFE0TextBox.Text) && checkRegsString(MultiViewSensor3AFE1TextBox.Text))
                        {

                            // Sensor 3 writes its AFE1 value to byte 3.
                            tempAFE[0] = System.Convert.ToByte(MultiViewSensor3AFE0TextBox.Text, 2);
                            tempAFE[DeviceSelected + 1] = System.Convert.ToByte(MultiViewSensor3AFE1TextBox.Text, 2);
                            Detector.reg_AFE = (byte[])tempAFE.Clone();
                            for (int i = 0; i < 5; i++) regAFECopy[i] = tempAFE[i];
                            {
                                MultiViewSensor1AFE0TextBox.Text = MultiViewSensor3AFE0TextBox.Text;
                                MultiViewSensor2AFE0TextBox.Text = MultiViewSensor3AFE0TextBox.Text;
                                MultiViewSensor4AFE0TextBox.Text = MultiViewSensor3AFE0TextBox.Text;
                            }
                            MultiViewSensor3AFE0TextBox.BackColor = SystemColors.Window;
                            MultiViewSensor3AFE1TextBox.BackColor = SystemColors.Window;
                            if (tempAFE0Old != tempAFE[0])
                            {
                                MultiViewSensor1_Applied();
                                MultiViewSensor2_Applied();
                                MultiViewSensor3_Applied();
                                MultiViewSensor4_Applied();
                            }

                        }
                        else
                        {
                            fillAFE(Detector.reg_AFE);
                           
                            return;
                        }
                    }

                    else if (DeviceSelected == 3)
                    {
                        // Control for Sensor 4 ...
                        if (checkRegsString(MultiViewSensor4AFE0TextBox.Text) && checkRegsString(MultiViewSensor4AFE1TextBox.Text))
                        {

                            // Sensor 4 writes to byte 4, the last element of the five-byte array.
                            tempAFE[0] = System.Convert.ToByte(MultiViewSensor4AFE0TextBox.Text, 2);
                            tempAFE[DeviceSelected + 1] = System.Convert.ToByte(MultiViewSensor4AFE1TextBox.Text, 2);
                            Detector.reg_AFE = (byte[])tempAFE.Clone();
                            for (int i = 0; i < 5; i++) regAFECopy[i] = tempAFE[i];
                            {
                                MultiViewSensor1AFE0TextBox.Text = MultiViewSensor4AFE0TextBox.Text;
                                MultiViewSensor2AFE0TextBox.Text = MultiViewSensor4AFE0TextBox.Text;
                                MultiViewSensor3AFE0TextBox.Text = MultiViewSensor4AFE0TextBox.Text;
                            }
                            MultiViewSensor4AFE0TextBox.BackColor = SystemColors.Window;
                            MultiViewSensor4AFE1TextBox.BackColor = SystemColors.Window;
                            if (tempAFE0Old != tempAFE[0])
                            {
                                MultiViewSensor1_Applied();
                                MultiViewSensor2_Applied();
                                MultiViewSensor3_Applied();
                                MultiViewSensor4_Applied();
                            }

                        }
                        else
                        {
                            fillAFE(Detector.reg_AFE);
                           
                            return;
                        }
                    }
                }


                else if (Single2x2SensorView)
                {
                    // As in the CCP write, the 2x2 view always acts as device 0, so only byte 1 is
                    // set from sensor 1's AFE1 box. DeviceSelected stays 0 after the method
                    // returns.
                    DeviceSelected = 0;
                    Detector.SelectedDevice = DeviceSelected;



                    // A clone of the detector's front-end array is edited, as in the other views,
                    // so invalid input leaves the device as it was.
                    byte[] tempAFE = new byte[5];
                    tempAFE = (byte[])Detector.reg_AFE.Clone();
                    byte tempAFE0Old = tempAFE[0];


                    if (checkRegsString(MultiViewSensor1AFE0TextBox.Text) && checkRegsString(MultiViewSensor1AFE1TextBox.Text))
                    {

                        tempAFE[0] = System.Convert.ToByte(MultiViewSensor1AFE0TextBox.Text, 2);
                        tempAFE[DeviceSelected + 1] = System.Convert.ToByte(MultiViewSensor1AFE1TextBox.Text, 2);
                        // Unlike the other views, no second Clone is made here; tempAFE is already
                        // a separate copy of the detector's earlier array.
                        Detector.reg_AFE = tempAFE;
                        for (int i = 0; i < 5; i++) regAFECopy[i] = tempAFE[i];
                        // The same refresh rule applies as in the other views: only a change in
                        // byte 0 runs the four Applied methods.
                        if (tempAFE0Old != tempAFE[0])
                        {
                            MultiViewSensor1_Applied();
                            MultiViewSensor2_Applied();
                            MultiViewSensor3_Applied();
                            MultiViewSensor4_Applied();
                        }

                    }
                    else
                    {
                        fillAFE(Detector.reg_AFE);
                        
                        return;
                    }
                }
            }
            catch (Exception exp)
            {
              
            }

        }



    }
}
