/*
 * Lets the user refresh and apply the detector's register groups (AFE, CCP, WUP, ENG) through
 * binary text boxes on the form. Refresh handlers build a temporary seven-byte Detector.Config
 * from DeviceSelected, call a fill method to load the boxes, then put the previous Config back.
 * Apply handlers parse the boxes as base-2 bytes and validate them before passing them to the
 * detector; on invalid input they refill the boxes from the device instead. TextChanged handlers
 * shade edited boxes ControlLight, and a successful AFE write turns them back to Window, so the
 * colour marks entries not yet applied. DeviceSelected, Detector.SelectedDevice and regAFECopy are
 * form state shared by these handlers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Jallatia
{
    public partial class ezPyro_Evaluation_Tool : Form
    {
        /// <summary>
        /// Builds a five-byte AFE image: slot 0 holds the shared AFE0 value from the visible AFE0
        /// box, and slots 1..4 hold one byte per device, so device n's PassedAFE goes to index n+1.
        /// In DetailedView the method reads textBoxAFE0; otherwise it reads the MultiViewSensorN
        /// box that matches DeviceSelected 0..3. The image is assigned to Detector.reg_AFE and
        /// copied byte by byte into regAFECopy. If a check fails, the boxes are refilled from
        /// Detector.reg_AFE and nothing is stored. Any exception is swallowed by the empty catch.
        /// </summary>
        private void writeRegAfeForMulitpleDevices(byte PassedAFE)
        {
            try
            {
                byte[] AuxAFE = new byte[5]; // Used for Storing 5 bytes of AFE to be written
                if (DetailedView)
                {

                    // Convert.ToString(PassedAFE, 2) drops leading zeros, so 5 becomes "101"; the
                    // check therefore sees between 1 and 8 digits for this value.
                    if (checkRegsString(textBoxAFE0.Text) && checkRegsString(System.Convert.ToString(PassedAFE, 2)))
                    {

                        // Starting from the current reg_AFE keeps the other devices' slots as they
                        // are, while slot 0 and this device's slot are replaced.
                        AuxAFE = Detector.reg_AFE;
                        AuxAFE[0] = System.Convert.ToByte(textBoxAFE0.Text, 2);
                        // Example: DeviceSelected 2 writes index 3. A value above 3 indexes past
                        // the five-byte array, and the exception reaches the empty catch before
                        // reg_AFE is assigned.
                        AuxAFE[DeviceSelected + 1] = PassedAFE;
                        Detector.reg_AFE = AuxAFE;
                        for (int i = 0; i < 5; i++)
                        {
                            regAFECopy[i] = AuxAFE[i];
                        }
                        // Resetting both boxes to Window shows the entry was accepted;
                        // textBoxAFE_TextChanged shades them ControlLight again on the next edit.
                        textBoxAFE0.BackColor = System.Drawing.SystemColors.Window;
                        textBoxAFE1.BackColor = System.Drawing.SystemColors.Window;
                    }
                    else
                    {
                        // Invalid entry: the boxes are overwritten with the device's values, which
                        // discards the user's text.
                        fillAFE(Detector.reg_AFE);
                        return;
                    }
                }
                else
                    if (MultipleSinglePixelSensorView)
                    {
                        // In this view each of the four sensors has its own AFE0/AFE1 box pair,
                        // and DeviceSelected picks the pair. A DeviceSelected outside 0..3 matches
                        // no branch, so nothing is stored.
                        AuxAFE = Detector.reg_AFE;
                        if (DeviceSelected == 0)
                        {
                            if (checkRegsString(MultiViewSensor1AFE0TextBox.Text) && checkRegsString(System.Convert.ToString(PassedAFE, 2)))
                            {

                                AuxAFE[0] = System.Convert.ToByte(MultiViewSensor1AFE0TextBox.Text, 2);
                                AuxAFE[DeviceSelected + 1] = PassedAFE;
                                Detector.reg_AFE = AuxAFE;
                                for (int i = 0; i < 5; i++)
                                {
                                    regAFECopy[i] = AuxAFE[i];
                                }
                                MultiViewSensor1AFE0TextBox.BackColor = System.Drawing.SystemColors.Window;
                                MultiViewSensor1AFE1TextBox.BackColor = System.Drawing.SystemColors.Window;
                            }
                            else
                            {
                                fillAFE(Detector.reg_AFE);
                                return;
                            }

                        }
                        else
                            if (DeviceSelected == 1)
                            {

                                if (checkRegsString(MultiViewSensor2AFE0TextBox.Text) && checkRegsString(System.Convert.ToString(PassedAFE, 2)))
                                {

                                    AuxAFE[0] = System.Convert.ToByte(MultiViewSensor2AFE0TextBox.Text, 2);
                                    AuxAFE[DeviceSelected + 1] = PassedAFE;
                                    Detector.reg_AFE = AuxAFE;
                                    for (int i = 0; i < 5; i++)
                                    {
                                        regAFECopy[i] = AuxAFE[i];
                                    }
                                    MultiViewSensor2AFE0TextBox.BackColor = System.Drawing.SystemColors.Window;
                                    MultiViewSensor2AFE1TextBox.BackColor = System.Drawing.SystemColors.Window;
                                }
                                else
                                {
                                    fillAFE(Detector.reg_AFE);
                                    return;
                                }

                            }
                            else
                                if (DeviceSelected == 2)
                                {

                                    if (checkRegsString(MultiViewSensor3AFE0TextBox.Text) && checkRegsString(System.Convert.ToString(PassedAFE, 2)))
                                    {

                                        AuxAFE[0] = System.Convert.ToByte(MultiViewSensor3AFE0TextBox.Text, 2);
                                        AuxAFE[DeviceSelected + 1] = PassedAFE;
                                        Detector.reg_AFE = AuxAFE;
                                        for (int i = 0; i < 5; i++)
                                        {
                                            regAFECopy[i] = AuxAFE[i];
                                        }
                                        MultiViewSensor3AFE0TextBox.BackColor = System.Drawing.SystemColors.Window;
                                        MultiViewSensor3AFE1TextBox.BackColor = System.Drawing.SystemColors.Window;
                                    }
                                    else
                                    {
                                        fillAFE(Detector.reg_AFE);
                                        return;
                                    }

                                }
                                else
                                    if (DeviceSelected == 3)
                                    {

                                        if (checkRegsString(MultiViewSensor4AFE0TextBox.Text) && checkRegsString(System.Convert.ToString(PassedAFE, 2)))
                                        {

                                            AuxAFE[0] = System.Convert.ToByte(MultiViewSensor4AFE0TextBox.Text, 2);
                                            AuxAFE[DeviceSelected + 1] = PassedAFE;
                                            Detector.reg_AFE = AuxAFE;
                                            for (int i = 0; i < 5; i++)
                                            {
                                                regAFECopy[i] = AuxAFE[i];
                                            }
                                            MultiViewSensor4AFE0TextBox.BackColor = System.Drawing.SystemColors.Window;
                                            MultiViewSensor4AFE1TextBox.BackColor = System.Drawing.SystemColors.Window;
                                        }
                                        else
                                        {
                                            fillAFE(Detector.reg_AFE);
                                            return;
                                        }

                                    }
                    } //if Last check

            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Swaps in the per-device Config buffer around writeRegENG and restores the previous
        /// buffer afterwards.
        /// </summary>
        private void buttonApplyENG_Click(object sender, EventArgs e)
        {
            try
            {
                // Five consecutive numbers starting at DeviceSelected*5+1, then two zeros. For
                // example, DeviceSelected 2 gives {11,12,13,14,15,0,0}. Convert.ToByte throws
                // OverflowException once DeviceSelected reaches 51, because 51*5+5 = 260 exceeds
                // 255.
                byte[] BufferReg = new byte[7] { Convert.ToByte((DeviceSelected * 5) + 1), Convert.ToByte((DeviceSelected * 5) + 2), Convert.ToByte((DeviceSelected * 5) + 3), Convert.ToByte((DeviceSelected * 5) + 4), Convert.ToByte((DeviceSelected * 5) + 5), Convert.ToByte(0), Convert.ToByte(0) };
                byte[] BufferReg2 = new byte[7];
                BufferReg2 = Detector.Config;
                Detector.Config = BufferReg;
                writeRegENG();
                Detector.Config = BufferReg2;
            }
            catch (Exception)
            {

            }

        }

        private void writeRegENG()
        {
            
        }

        private void buttonRefreshCCP_Click(object sender, EventArgs e)
        {
            try
            {
                // Same per-device buffer as in buttonApplyENG; it is in force only while the CCP
                // registers are read.
                byte[] BufferReg = new byte[7] { Convert.ToByte((DeviceSelected * 5) + 1), Convert.ToByte((DeviceSelected * 5) + 2), Convert.ToByte((DeviceSelected * 5) + 3), Convert.ToByte((DeviceSelected * 5) + 4), Convert.ToByte((DeviceSelected * 5) + 5), Convert.ToByte(0), Convert.ToByte(0) };
                byte[] BufferReg2 = new byte[7];
                BufferReg2 = Detector.Config;
                Detector.Config = BufferReg;
                // Detector.reg_CCP is evaluated after the swap and before the restore, so it is
                // read with the buffer for DeviceSelected in place.
                fillCCP(Detector.reg_CCP);
                Detector.Config = BufferReg2;
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Any edit shades all five CCP boxes, marking them as differing from what was last loaded.
        /// </summary>
        private void textBoxCCP_TextChanged(object sender, EventArgs e)
        {
            textBoxCCP0.BackColor = System.Drawing.SystemColors.ControlLight;
            textBoxCCP1.BackColor = System.Drawing.SystemColors.ControlLight;
            textBoxCCP2.BackColor = System.Drawing.SystemColors.ControlLight;
            textBoxCCP3.BackColor = System.Drawing.SystemColors.ControlLight;
            textBoxCCP4.BackColor = System.Drawing.SystemColors.ControlLight;
        }


        private void buttonRefreshAFE_Click(object sender, EventArgs e)
        {
            try
            {
                // Same swap-and-restore pattern; only the AFE boxes are refilled from the device.
                byte[] BufferReg = new byte[7] { Convert.ToByte((DeviceSelected * 5) + 1), Convert.ToByte((DeviceSelected * 5) + 2), Convert.ToByte((DeviceSelected * 5) + 3), Convert.ToByte((DeviceSelected * 5) + 4), Convert.ToByte((DeviceSelected * 5) + 5), Convert.ToByte(0), Convert.ToByte(0) };
                byte[] BufferReg2 = new byte[7];
                BufferReg2 = Detector.Config;
                Detector.Config = BufferReg;
                fillAFE(Detector.reg_AFE);
                Detector.Config = BufferReg2;
            }
            catch (Exception)
            {

            }
        }

        private void textBoxAFE_TextChanged(object sender, EventArgs e)
        {
            textBoxAFE0.BackColor = System.Drawing.SystemColors.ControlLight;
            textBoxAFE1.BackColor = System.Drawing.SystemColors.ControlLight;
        }

        /// <summary>
        /// Shades all six WUP boxes, although buttonApplyWUP validates and compares only WUP0 to
        /// WUP3.
        /// </summary>
        private void textBoxWUP_TextChanged(object sender, EventArgs e)
        {
            textBoxWUP0.BackColor = System.Drawing.SystemColors.ControlLight;
            textBoxWUP1.BackColor = System.Drawing.SystemColors.ControlLight;
            textBoxWUP2.BackColor = System.Drawing.SystemColors.ControlLight;
            textBoxWUP3.BackColor = System.Drawing.SystemColors.ControlLight;
            textBoxWUP4.BackColor = System.Drawing.SystemColors.ControlLight;
            textBoxWUP5.BackColor = System.Drawing.SystemColors.ControlLight;
        }


        private void buttonRefreshWUP_Click(object sender, EventArgs e)
        {
            try
            {
                // Same swap-and-restore pattern for the WUP registers.
                byte[] BufferReg = new byte[7] { Convert.ToByte((DeviceSelected * 5) + 1), Convert.ToByte((DeviceSelected * 5) + 2), Convert.ToByte((DeviceSelected * 5) + 3), Convert.ToByte((DeviceSelected * 5) + 4), Convert.ToByte((DeviceSelected * 5) + 5), Convert.ToByte(0), Convert.ToByte(0) };
                byte[] BufferReg2 = new byte[7];
                BufferReg2 = Detector.Config;
                Detector.Config = BufferReg;
                fillWUP(Detector.reg_WUP);
                Detector.Config = BufferReg2;
            }
            catch (Exception)
            {

            }
        }

        private void textBoxENG_TextChanged(object sender, EventArgs e)
        {
        }

        private void buttonRefreshENG_Click(object sender, EventArgs e)
        {
            try
            {
                byte[] BufferReg = new byte[7] { Convert.ToByte((DeviceSelected * 5) + 1), Convert.ToByte((DeviceSelected * 5) + 2), Convert.ToByte((DeviceSelected * 5) + 3), Convert.ToByte((DeviceSelected * 5) + 4), Convert.ToByte((DeviceSelected * 5) + 5), Convert.ToByte(0), Convert.ToByte(0) };
                byte[] BufferReg2 = new byte[7];
                BufferReg2 = Detector.Config;
                Detector.Config = BufferReg;
                // Detector.SelectedDevice is set while the temporary buffer is in place; it keeps
                // that value after Config is restored.
                Detector.SelectedDevice = DeviceSelected;

                Detector.Config = BufferReg2;
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Checks the upper window pair (WUP0/WUP1) first and the lower pair (WUP2/WUP3) second. If
        /// a check returns values that differ from the entered ones, the boxes are reset from the
        /// device and the user is told which device (1-based), and nothing is written. A box that
        /// is not a binary byte is refilled from the device instead of being parsed.
        /// </summary>
        private void buttonApplyWUP_Click(object sender, EventArgs e)
        {
            // If any of the four window boxes fails the check, every WUP box is refilled from the
            // device and nothing is written. WUP4 and WUP5 are not checked here.
            if (!(checkRegsString(textBoxWUP0.Text) && checkRegsString(textBoxWUP1.Text) && checkRegsString(textBoxWUP2.Text) && checkRegsString(textBoxWUP3.Text)))
            {
                fillWUP(Detector.reg_WUP);
                return;
            }

            string WindowsMessageString = "WUP registers reset to values in device ";
            byte[] WindowBits = new byte[2]; // Used for storing the upper and lower lenght windows found
            // checkUpperWUP returns a byte pair, and the apply continues only if that pair equals
            // what was typed. For example, entering 00010000 and 00000001 needs {16, 1} back.
            WindowBits = checkUpperWUP(Convert.ToByte(textBoxWUP0.Text, 2), Convert.ToByte(textBoxWUP1.Text, 2));
            if ((WindowBits[0] == Convert.ToByte(textBoxWUP0.Text, 2)) && (WindowBits[1] == Convert.ToByte(textBoxWUP1.Text, 2)))
            {
                // The lower pair is checked only after the upper pair matched, so at most one
                // reset message is shown.
                WindowBits = checkLowerWUP(Convert.ToByte(textBoxWUP2.Text, 2), Convert.ToByte(textBoxWUP3.Text, 2));
                if ((WindowBits[0] == Convert.ToByte(textBoxWUP2.Text, 2)) && (WindowBits[1] == Convert.ToByte(textBoxWUP3.Text, 2)))
                {
                    // Writes the currently selected device; in multi mode the loop below writes
                    // that device again along with the others.
                    writeRegWUP();
                }
                else
                {
                    fillWUP(Detector.reg_WUP);
                    // For example, DeviceSelected 0 produces "WUP registers reset to values in
                    // device 1."
                    WindowsMessageString += Convert.ToString(DeviceSelected + 1) + ".";
                    System.Windows.Forms.MessageBox.Show(WindowsMessageString); // Warn the user of reset
                    return;
                }
            }
            else
            {
                fillWUP(Detector.reg_WUP);
                WindowsMessageString += Convert.ToString(DeviceSelected + 1) + ".";
                System.Windows.Forms.MessageBox.Show(WindowsMessageString); // Warn the user of reset
                return;
            }
            // Single mode wrote the selected device above; multi mode writes every device.
            if (MultiProgrammingMode)
                {
                    // The saved value lets the loop step through every device and then restore the
                    // user's choice, in both the form field and Detector.SelectedDevice.
                    byte DeviceSelectedInt = DeviceSelected; // Store the active device selected

                    for (int DevicesChecked = 0; DevicesChecked < DevicesAvailable; DevicesChecked++)
                    {
                        // The form field and Detector.SelectedDevice are set together before each
                        // write, so they agree for every index from 0 to DevicesAvailable-1.
                        DeviceSelected = Convert.ToByte(DevicesChecked);
                        Detector.SelectedDevice = DeviceSelected;
                        writeRegWUP();
                    }
                    DeviceSelected = DeviceSelectedInt;
                    Detector.SelectedDevice = DeviceSelected;
                }
        }
    }
}
