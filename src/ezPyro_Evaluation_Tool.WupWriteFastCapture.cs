/*
 * Handles the WUP register bytes, the start and stop of file capture, and the periodic timers that
 * drive the capture display. writeRegWUP reads six binary text boxes for the selected device from
 * whichever view is active and packs them into a 24-byte array with six bytes per device slot. It
 * stores that array in Detector.reg_WUP and regWUPCopy; writeRegWUPLoad does the same from a byte
 * array it is given. buttonCapture_Click opens the output file, writes a header and sets
 * noSamplesLeft, and closeOutFile sets noSamplesLeft back to -1. timerCapture_Tick polls that
 * shared state, along with OutputCounter and the saturation flags on Detector, and restores the
 * buttons once noSamplesLeft reads -1.
 */
using System;
using System.IO.Ports;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;
using System.Security.Principal;

namespace Jallatia
{
    public partial class ezPyro_Evaluation_Tool : System.Windows.Forms.Form
    {
        #region WUP and Interrupt Register Handling

        /// <summary>
        /// Builds a new 24-byte WUP image from the text boxes of the active view. Slot n takes
        /// bytes n*6 to n*6+5, so DeviceSelected 0 writes bytes 0 to 5 and DeviceSelected 3 writes
        /// bytes 18 to 23. If none of the three view flags is set, nothing is read or stored.
        /// </summary>
        private void writeRegWUP()
        {
            // An exception anywhere inside is swallowed by the empty catch, with no message.
            // Examples are Convert.ToByte rejecting a string, a reg_WUP shorter than 24 bytes, or
            // an offset past the array. Each branch assigns Detector.reg_WUP only after every byte
            // is parsed, so a failure leaves the stored registers as they were.
            try
            {
                // The detailed view has one set of six boxes, shared by whichever device is
                // selected.
                if (DetailedView)
                {
                    // All six strings must pass checkRegsString before any is parsed. One failing
                    // box sends the whole group to the else branch, so this branch never stores
                    // part of a register set.
                    if (checkRegsString(textBoxWUP0.Text) && checkRegsString(textBoxWUP1.Text) &&
                        checkRegsString(textBoxWUP2.Text) && checkRegsString(textBoxWUP3.Text) &&
                        checkRegsString(textBoxWUP4.Text) && checkRegsString(textBoxWUP5.Text))
                    {
                        // Starts from a copy of the current register image, so the other three
                        // device slots keep their stored bytes and only the selected slot is
                        // replaced.
                        byte[] wup_bytes = new byte[24];
                        for (int i = 0; i < wup_bytes.GetLength(0); i++)
                        {
                            wup_bytes[i] = Detector.reg_WUP[i];
                        }
                        // For example, DeviceSelected 2 gives offset 12, so the six boxes fill
                        // bytes 12 to 17.
                        int offset = DeviceSelected * 6;
                        // Convert.ToByte with base 2 parses the box as binary, so "00010100"
                        // becomes 20. A string longer than eight significant bits or holding other
                        // digits throws, and the catch above swallows it.
                        wup_bytes[offset + 0] = Convert.ToByte(textBoxWUP0.Text, 2);
                        wup_bytes[offset + 1] = Convert.ToByte(textBoxWUP1.Text, 2);
                        wup_bytes[offset + 2] = Convert.ToByte(textBoxWUP2.Text, 2);
                        wup_bytes[offset + 3] = Convert.ToByte(textBoxWUP3.Text, 2);
                        wup_bytes[offset + 4] = Convert.ToByte(textBoxWUP4.Text, 2);
                        wup_bytes[offset + 5] = Convert.ToByte(textBoxWUP5.Text, 2);
                        // Detector.reg_WUP and regWUPCopy are given the same array reference here.
                        Detector.reg_WUP = wup_bytes;
                        regWUPCopy = wup_bytes;
                        // Once the values are stored, each box goes back to the normal window
                        // background.
                        textBoxWUP0.BackColor = System.Drawing.SystemColors.Window;
                        textBoxWUP1.BackColor = System.Drawing.SystemColors.Window;
                        textBoxWUP2.BackColor = System.Drawing.SystemColors.Window;
                        textBoxWUP3.BackColor = System.Drawing.SystemColors.Window;
                        textBoxWUP4.BackColor = System.Drawing.SystemColors.Window;
                        textBoxWUP5.BackColor = System.Drawing.SystemColors.Window;
                    }
                    else
                    {
                        // When validation fails, the unchanged stored bytes go to fillWUP, and
                        // nothing is written to reg_WUP.
                        fillWUP(Detector.reg_WUP);
                    }
                }
                else if (MultipleSinglePixelSensorView)
                {
                    // As in the detailed view, the image starts as a copy of the stored registers,
                    // so slots not written below keep their values.
                    byte[] wup_bytes = new byte[24];
                    for (int i = 0; i < wup_bytes.GetLength(0); i++)
                    {
                        wup_bytes[i] = Detector.reg_WUP[i];
                    }

                    // Without multi-programming, only the selected sensor's slot is replaced. With
                    // it (the else-if below), the selected sensor's six values are copied into
                    // every slot from 0 up to DevicesAvailable-1. A DeviceSelected outside 0 to 3
                    // matches no branch, and nothing is stored.
                    if (!MultiProgrammingMode)
                    {
                        // Each DeviceSelected value reads its own group of MultiViewSensorN boxes,
                        // where N is DeviceSelected+1. The four blocks differ only in which boxes
                        // they read.
                        if (DeviceSelected == 0)
                        {
                            if (checkRegsString(MultiViewSensor1WUP_UHT_TextBox.Text) && checkRegsString(MultiViewSensor1WUP_ULT_TextBox.Text) &&
                                checkRegsString(MultiViewSensor1WUP_LHT_TextBox.Text) && checkRegsString(MultiViewSensor1WUP_LLT_TextBox.Text) &&
                                checkRegsString(MultiViewSensor1WUP_WT_TextBox.Text) && checkRegsString(MultiViewSensor1WUP_Settings_TextBox.Text))
                            {
                                // Offsets here are 0, 6, 12 and 18 for DeviceSelected 0 to 3.
                                int offset = DeviceSelected * 6;
                                wup_bytes[offset + 0] = Convert.ToByte(MultiViewSensor1WUP_UHT_TextBox.Text, 2);
                                wup_bytes[offset + 1] = Convert.ToByte(MultiViewSensor1WUP_ULT_TextBox.Text, 2);
                                wup_bytes[offset + 2] = Convert.ToByte(MultiViewSensor1WUP_LHT_TextBox.Text, 2);
                                wup_bytes[offset + 3] = Convert.ToByte(MultiViewSensor1WUP_LLT_TextBox.Text, 2);
                                wup_bytes[offset + 4] = Convert.ToByte(MultiViewSensor1WUP_WT_TextBox.Text, 2);
                                wup_bytes[offset + 5] = Convert.ToByte(MultiViewSensor1WUP_Settings_TextBox.Text, 2);
                                Detector.reg_WUP = wup_bytes;
                                regWUPCopy = wup_bytes;
                                MultiViewSensor1WUP_UHT_TextBox.BackColor = System.Drawing.SystemColors.Window;
                                MultiViewSensor1WUP_ULT_TextBox.BackColor = System.Drawing.SystemColors.Window;
                                MultiViewSensor1WUP_LHT_TextBox.BackColor = System.Drawing.SystemColors.Window;
                                MultiViewSensor1WUP_LLT_TextBox.BackColor = System.Drawing.SystemColors.Window;
                                MultiViewSensor1WUP_WT_TextBox.BackColor = System.Drawing.SystemColors.Window;
                                MultiViewSensor1WUP_Settings_TextBox.BackColor = System.Drawing.SystemColors.Window;
                            }
                            else
                            {
                                fillWUP(Detector.reg_WUP);
                            }
                        }
                        else if (DeviceSelected == 1)
                        {
                            if (checkRegsString(MultiViewSensor2WUP_UHT_TextBox.Text) && checkRegsString(MultiViewSensor2WUP_ULT_TextBox.Text) &&
                                checkRegsString(MultiViewSensor2WUP_LHT_TextBox.Text) && checkRegsString(MultiViewSensor2WUP_LLT_TextBox.Text) &&
                                checkRegsString(MultiViewSensor2WUP_WT_TextBox.Text) && checkRegsString(MultiViewSensor2WUP_Settings_TextBox.Text))
                            {
                                int offset = DeviceSelected * 6;
                                wup_bytes[offset + 0] = Convert.ToByte(MultiViewSensor2WUP_UHT_TextBox.Text, 2);
                                wup_bytes[offset + 1] = Convert.ToByte(MultiViewSensor2WUP_ULT_TextBox.Text, 2);
                                wup_bytes[offset + 2] = Convert.ToByte(MultiViewSensor2WUP_LHT_TextBox.Text, 2);
                                wup_bytes[offset + 3] = Convert.ToByte(MultiViewSensor2WUP_LLT_TextBox.Text, 2);
                                wup_bytes[offset + 4] = Convert.ToByte(MultiViewSensor2WUP_WT_TextBox.Text, 2);
                                wup_bytes[offset + 5] = Convert.ToByte(MultiViewSensor2WUP_Settings_TextBox.Text, 2);
                                Detector.reg_WUP = wup_bytes;
                                regWUPCopy = wup_bytes;
                                MultiViewSensor2WUP_UHT_TextBox.BackColor = System.Drawing.SystemColors.Window;
                                MultiViewSensor2WUP_ULT_TextBox.BackColor = System.Drawing.SystemColors.Window;
                                MultiViewSensor2WUP_LHT_TextBox.BackColor = System.Drawing.SystemColors.Window;
                                MultiViewSensor2WUP_LLT_TextBox.BackColor = System.Drawing.SystemColors.Window;
                                MultiViewSensor2WUP_WT_TextBox.BackColor = System.Drawing.SystemColors.Window;
                                MultiViewSensor2WUP_Settings_TextBox.BackColor = System.Drawing.SystemColors.Window;
                            }
                            else
                            {
                                fillWUP(Detector.reg_WUP);
                            }
                        }
                        else if (DeviceSelected == 2)
                        {
                            if (checkRegsString(MultiViewSensor3WUP_UHT_TextBox.Text) && checkRegsString(MultiViewSensor3WUP_ULT_TextBox.Text) &&
                                checkRegsString(MultiViewSensor3WUP_LHT_TextBox.Text) && checkRegsString(MultiViewSensor3WUP_LLT_TextBox.Text) &&
                                checkRegsString(MultiViewSensor3WUP_WT_TextBox.Text) && checkRegsString(MultiViewSensor3WUP_Settings_TextBox.Text))
                            {
                                int offset = DeviceSelected * 6;
                                wup_bytes[offset + 0] = Convert.ToByte(MultiViewSensor3WUP_UHT_TextBox.Text, 2);
                                wup_bytes[offset + 1] = Convert.ToByte(MultiViewSensor3WUP_ULT_TextBox.Text, 2);
                                wup_bytes[offset + 2] = Convert.ToByte(MultiViewSensor3WUP_LHT_TextBox.Text, 2);
                                wup_bytes[offset + 3] = Convert.ToByte(MultiViewSensor3WUP_LLT_TextBox.Text, 2);
                                wup_bytes[offset + 4] = Convert.ToByte(MultiViewSensor3WUP_WT_TextBox.Text, 2);
                                wup_bytes[offset + 5] = Convert.ToByte(MultiViewSensor3WUP_Settings_TextBox.Text, 2);
                                Detector.reg_WUP = wup_bytes;
                                regWUPCopy = wup_bytes;
                                MultiViewSensor3WUP_UHT_TextBox.BackColor = System.Drawing.SystemColors.Window;
                                MultiViewSensor3WUP_ULT_TextBox.BackColor = System.Drawing.SystemColors.Window;
                                MultiViewSensor3WUP_LHT_TextBox.BackColor = System.Drawing.SystemColors.Window;
                                MultiViewSensor3WUP_LLT_TextBox.BackColor = System.Drawing.SystemColors.Window;
                                MultiViewSensor3WUP_WT_TextBox.BackColor = System.Drawing.SystemColors.Window;
                                MultiViewSensor3WUP_Settings_TextBox.BackColor = System.Drawing.SystemColors.Window;
                            }
                            else
                            {
                                fillWUP(Detector.reg_WUP);
                            }
                        }
                        else if (DeviceSelected == 3)
                        {
                            if (checkRegsString(MultiViewSensor4WUP_UHT_TextBox.Text) && checkRegsString(MultiViewSensor4WUP_ULT_TextBox.Text) &&
                                checkRegsString(MultiViewSensor4WUP_LHT_TextBox.Text) && checkRegsString(MultiViewSensor4WUP_LLT_TextBox.Text) &&
                                checkRegsString(MultiViewSensor4WUP_WT_TextBox.Text) && checkRegsString(MultiViewSensor4WUP_Settings_TextBox.Text))
                            {
                                int offset = DeviceSelected * 6;
                                wup_bytes[offset + 0] = Convert.ToByte(MultiViewSensor4WUP_UHT_TextBox.Text, 2);
                                wup_bytes[offset + 1] = Convert.ToByte(MultiViewSensor4WUP_ULT_TextBox.Text, 2);
                                wup_bytes[offset + 2] = Convert.ToByte(MultiViewSensor4WUP_LHT_TextBox.Text, 2);
                                wup_bytes[offset + 3] = Convert.ToByte(MultiViewSensor4WUP_LLT_TextBox.Text, 2);
                                wup_bytes[offset + 4] = Convert.ToByte(MultiViewSensor4WUP_WT_TextBox.Text, 2);
                                wup_bytes[offset + 5] = Convert.ToByte(MultiViewSensor4WUP_Settings_TextBox.Text, 2);
                                Detector.reg_WUP = wup_bytes;
                                regWUPCopy = wup_bytes;
                                MultiViewSensor4WUP_UHT_TextBox.BackColor = System.Drawing.SystemColors.Window;
                                MultiViewSensor4WUP_ULT_TextBox.BackColor = System.Drawing.SystemColors.Window;
                                MultiViewSensor4WUP_LHT_TextBox.BackColor = System.Drawing.SystemColors.Window;
                                MultiViewSensor4WUP_LLT_TextBox.BackColor = System.Drawing.SystemColors.Window;
                                MultiViewSensor4WUP_WT_TextBox.BackColor = System.Drawing.SystemColors.Window;
                                MultiViewSensor4WUP_Settings_TextBox.BackColor = System.Drawing.SystemColors.Window;
                            }
                            else
                            {
                                fillWUP(Detector.reg_WUP);
                            }
                        }
                    }
                    else if (MultiProgrammingMode)
                    {
                        // This branch uses the same validation as above, but its loop writes the
                        // single set of values into several slots.
                        if (DeviceSelected == 0)
                        {
                            if (checkRegsString(MultiViewSensor1WUP_UHT_TextBox.Text) && checkRegsString(MultiViewSensor1WUP_ULT_TextBox.Text) &&
                                checkRegsString(MultiViewSensor1WUP_LHT_TextBox.Text) && checkRegsString(MultiViewSensor1WUP_LLT_TextBox.Text) &&
                                checkRegsString(MultiViewSensor1WUP_WT_TextBox.Text) && checkRegsString(MultiViewSensor1WUP_Settings_TextBox.Text))
                            {
                                // For example, DevicesAvailable 3 fills bytes 0 to 17 with three
                                // copies of Sensor 1's values and leaves bytes 18 to 23 as copied
                                // from reg_WUP. A DevicesAvailable above 4 indexes past the array
                                // and throws before the assignment below, so nothing is stored.
                                for (int i = 0; i < DevicesAvailable; i++)
                                {
                                    int offset = i * 6;
                                    wup_bytes[offset + 0] = Convert.ToByte(MultiViewSensor1WUP_UHT_TextBox.Text, 2);
                                    wup_bytes[offset + 1] = Convert.ToByte(MultiViewSensor1WUP_ULT_TextBox.Text, 2);
                                    wup_bytes[offset + 2] = Convert.ToByte(MultiViewSensor1WUP_LHT_TextBox.Text, 2);
                                    wup_bytes[offset + 3] = Convert.ToByte(MultiViewSensor1WUP_LLT_TextBox.Text, 2);
                                    wup_bytes[offset + 4] = Convert.ToByte(MultiViewSensor1WUP_WT_TextBox.Text, 2);
                                    wup_bytes[offset + 5] = Convert.ToByte(MultiViewSensor1WUP_Settings_TextBox.Text, 2);
                                }
                                // The array is assigned only after the loop has filled every
                                // available slot.
                                Detector.reg_WUP = wup_bytes;
                                regWUPCopy = wup_bytes;
                                MultiViewSensor1WUP_UHT_TextBox.BackColor = System.Drawing.SystemColors.Window;
                                MultiViewSensor1WUP_ULT_TextBox.BackColor = System.Drawing.SystemColors.Window;
                                MultiViewSensor1WUP_LHT_TextBox.BackColor = System.Drawing.SystemColors.Window;
                                MultiViewSensor1WUP_LLT_TextBox.BackColor = System.Drawing.SystemColors.Window;
                                MultiViewSensor1WUP_WT_TextBox.BackColor = System.Drawing.SystemColors.Window;
                                MultiViewSensor1WUP_Settings_TextBox.BackColor = System.Drawing.SystemColors.Window;
                            }
                            else
                            {
                                fillWUP(Detector.reg_WUP);
                            }
                        }
                        else if (DeviceSelected == 1)
                        {
                            if (checkRegsString(MultiViewSensor2WUP_UHT_TextBox.Text) && checkRegsString(MultiViewSensor2WUP_ULT_TextBox.Text) &&
                                checkRegsString(MultiViewSensor2WUP_LHT_TextBox.Text) && checkRegsString(MultiViewSensor2WUP_LLT_TextBox.Text) &&
                                checkRegsString(MultiViewSensor2WUP_WT_TextBox.Text) && checkRegsString(MultiViewSensor2WUP_Settings_TextBox.Text))
                            {
                                for (int i = 0; i < DevicesAvailable; i++)
                                {
                                    int offset = i * 6;
                                    wup_bytes[offset + 0] = Convert.ToByte(MultiViewSensor2WUP_UHT_TextBox.Text, 2);
                                    wup_bytes[offset + 1] = Convert.ToByte(MultiViewSensor2WUP_ULT_TextBox.Text, 2);
                                    wup_bytes[offset + 2] = Convert.ToByte(MultiViewSensor2WUP_LHT_TextBox.Text, 2);
                                    wup_bytes[offset + 3] = Convert.ToByte(MultiViewSensor2WUP_LLT_TextBox.Text, 2);
                                    wup_bytes[offset + 4] = Convert.ToByte(MultiViewSensor2WUP_WT_TextBox.Text, 2);
                                    wup_bytes[offset + 5] = Convert.ToByte(MultiViewSensor2WUP_Settings_TextBox.Text, 2);
                                }
                                Detector.reg_WUP = wup_bytes;
                                regWUPCopy = wup_bytes;
                                MultiViewSensor2WUP_UHT_TextBox.BackColor = System.Drawing.SystemColors.Window;
                                MultiViewSensor2WUP_ULT_TextBox.BackColor = System.Drawing.SystemColors.Window;
                                MultiViewSensor2WUP_LHT_TextBox.BackColor = System.Drawing.SystemColors.Window;
                                MultiViewSensor2WUP_LLT_TextBox.BackColor = System.Drawing.SystemColors.Window;
                                MultiViewSensor2WUP_WT_TextBox.BackColor = System.Drawing.SystemColors.Window;
                                MultiViewSensor2WUP_Settings_TextBox.BackColor = System.Drawing.SystemColors.Window;
                            }
                            else
                            {
                                fillWUP(Detector.reg_WUP);
                            }
                        }
                        else if (DeviceSelected == 2)
                        {
                            if (checkRegsString(MultiViewSensor3WUP_UHT_TextBox.Text) && checkRegsString(MultiViewSensor3WUP_ULT_TextBox.Text) &&
                                checkRegsString(MultiViewSensor3WUP_LHT_TextBox.Text) && checkRegsString(MultiViewSensor3WUP_LLT_TextBox.Text) &&
                                checkRegsString(MultiViewSensor3WUP_WT_TextBox.Text) && checkRegsString(MultiViewSensor3WUP_Settings_TextBox.Text))
                            {
                                for (int i = 0; i < DevicesAvailable; i++)
                                {
                                    int offset = i * 6;
                                    wup_bytes[offset + 0] = Convert.ToByte(MultiViewSensor3WUP_UHT_TextBox.Text, 2);
                                    wup_bytes[offset + 1] = Convert.ToByte(MultiViewSensor3WUP_ULT_TextBox.Text, 2);
                                    wup_bytes[offset + 2] = Convert.ToByte(MultiViewSensor3WUP_LHT_TextBox.Text, 2);
                                    wup_bytes[offset + 3] = Convert.ToByte(MultiViewSensor3WUP_LLT_TextBox.Text, 2);
                                    wup_bytes[offset + 4] = Convert.ToByte(MultiViewSensor3WUP_WT_TextBox.Text, 2);
                                    wup_bytes[offset + 5] = Convert.ToByte(MultiViewSensor3WUP_Settings_TextBox.Text, 2);
                                }
                                Detector.reg_WUP = wup_bytes;
                                regWUPCopy = wup_bytes;
                                MultiViewSensor3WUP_UHT_TextBox.BackColor = System.Drawing.SystemColors.Window;
                                MultiViewSensor3WUP_ULT_TextBox.BackColor = System.Drawing.SystemColors.Window;
                                MultiViewSensor3WUP_LHT_TextBox.BackColor = System.Drawing.SystemColors.Window;
                                MultiViewSensor3WUP_LLT_TextBox.BackColor = System.Drawing.SystemColors.Window;
                                MultiViewSensor3WUP_WT_TextBox.BackColor = System.Drawing.SystemColors.Window;
                                MultiViewSensor3WUP_Settings_TextBox.BackColor = System.Drawing.SystemColors.Window;
                            }
                            else
                            {
                                fillWUP(Detector.reg_WUP);
                            }
                        }
                        else if (DeviceSelected == 3)
                        {
                            if (checkRegsString(MultiViewSensor4WUP_UHT_TextBox.Text) && checkRegsString(MultiViewSensor4WUP_ULT_TextBox.Text) &&
                                checkRegsString(MultiViewSensor4WUP_LHT_TextBox.Text) && checkRegsString(MultiViewSensor4WUP_LLT_TextBox.Text) &&
                                checkRegsString(MultiViewSensor4WUP_WT_TextBox.Text) && checkRegsString(MultiViewSensor4WUP_Settings_TextBox.Text))
                            {
                                for (int i = 0; i < DevicesAvailable; i++)
                                {
                                    int offset = i * 6;
                                    wup_bytes[offset + 0] = Convert.ToByte(MultiViewSensor4WUP_UHT_TextBox.Text, 2);
                                    wup_bytes[offset + 1] = Convert.ToByte(MultiViewSensor4WUP_ULT_TextBox.Text, 2);
                                    wup_bytes[offset + 2] = Convert.ToByte(MultiViewSensor4WUP_LHT_TextBox.Text, 2);
                                    wup_bytes[offset + 3] = Convert.ToByte(MultiViewSensor4WUP_LLT_TextBox.Text, 2);
                                    wup_bytes[offset + 4] = Convert.ToByte(MultiViewSensor4WUP_WT_TextBox.Text, 2);
                                    wup_bytes[offset + 5] = Convert.ToByte(MultiViewSensor4WUP_Settings_TextBox.Text, 2);
                                }
                                Detector.reg_WUP = wup_bytes;
                                regWUPCopy = wup_bytes;
                                MultiViewSensor4WUP_UHT_TextBox.BackColor = System.Drawing.SystemColors.Window;
                                MultiViewSensor4WUP_ULT_TextBox.BackColor = System.Drawing.SystemColors.Window;
                                MultiViewSensor4WUP_LHT_TextBox.BackColor = System.Drawing.SystemColors.Window;
                                MultiViewSensor4WUP_LLT_TextBox.BackColor = System.Drawing.SystemColors.Window;
                                MultiViewSensor4WUP_WT_TextBox.BackColor = System.Drawing.SystemColors.Window;
                                MultiViewSensor4WUP_Settings_TextBox.BackColor = System.Drawing.SystemColors.Window;
                            }
                            else
                            {
                                fillWUP(Detector.reg_WUP);
                            }
                        }
                    }
                }
                else if (Single2x2SensorView)
                {
                    // The 2x2 view always reads the Sensor 1 boxes, whichever device is selected.
                    if (checkRegsString(MultiViewSensor1WUP_UHT_TextBox.Text) && checkRegsString(MultiViewSensor1WUP_ULT_TextBox.Text) &&
                        checkRegsString(MultiViewSensor1WUP_LHT_TextBox.Text) && checkRegsString(MultiViewSensor1WUP_LLT_TextBox.Text) &&
                        checkRegsString(MultiViewSensor1WUP_WT_TextBox.Text) && checkRegsString(MultiViewSensor1WUP_Settings_TextBox.Text))
                    {
                        // Unlike the other views, this array is not seeded from reg_WUP. Only the
                        // selected slot is set, and every other byte of the stored image becomes
                        // zero.
                        byte[] wup_bytes = new byte[24];
                        int offset = DeviceSelected * 6;
                        wup_bytes[offset + 0] = Convert.ToByte(MultiViewSensor1WUP_UHT_TextBox.Text, 2);
                        wup_bytes[offset + 1] = Convert.ToByte(MultiViewSensor1WUP_ULT_TextBox.Text, 2);
                        wup_bytes[offset + 2] = Convert.ToByte(MultiViewSensor1WUP_LHT_TextBox.Text, 2);
                        wup_bytes[offset + 3] = Convert.ToByte(MultiViewSensor1WUP_LLT_TextBox.Text, 2);
                        wup_bytes[offset + 4] = Convert.ToByte(MultiViewSensor1WUP_WT_TextBox.Text, 2);
                        wup_bytes[offset + 5] = Convert.ToByte(MultiViewSensor1WUP_Settings_TextBox.Text, 2);
                        Detector.reg_WUP = wup_bytes;
                        regWUPCopy = wup_bytes;
                        MultiViewSensor1WUP_UHT_TextBox.BackColor = System.Drawing.SystemColors.Window;
                        MultiViewSensor1WUP_ULT_TextBox.BackColor = System.Drawing.SystemColors.Window;
                        MultiViewSensor1WUP_LHT_TextBox.BackColor = System.Drawing.SystemColors.Window;
                        MultiViewSensor1WUP_LLT_TextBox.BackColor = System.Drawing.SystemColors.Window;
                        MultiViewSensor1WUP_WT_TextBox.BackColor = System.Drawing.SystemColors.Window;
                        MultiViewSensor1WUP_Settings_TextBox.BackColor = System.Drawing.SystemColors.Window;
                    }
                    else
                    {
                        fillWUP(Detector.reg_WUP);
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Takes one device's six bytes from data into the stored register image. Unlike
        /// writeRegWUP, it parses no text and does not touch the text boxes.
        /// </summary>
        private void writeRegWUPLoad(byte[] data)
        {
            try
            {
                // The new array is replaced by the reference held in Detector.reg_WUP on the next
                // line, so the writes below go into that array.
                byte[] wup_bytes = new byte[24];
                wup_bytes = Detector.reg_WUP;
                // data is read at the same offset as the register image, so it is expected in the
                // full 24-byte layout rather than as six bytes. For example, DeviceSelected 2
                // copies data[12] to data[17] into bytes 12 to 17.
                int offset = DeviceSelected * 6;
                wup_bytes[offset + 0] = data[offset + 0];
                wup_bytes[offset + 1] = data[offset + 1];
                wup_bytes[offset + 2] = data[offset + 2];
                wup_bytes[offset + 3] = data[offset + 3];
                wup_bytes[offset + 4] = data[offset + 4];
                wup_bytes[offset + 5] = data[offset + 5];
                Detector.reg_WUP = wup_bytes;
                // regWUPCopy takes the whole incoming array, not just the merged image. Because
                // this is the last step, an index exception above leaves regWUPCopy unchanged.
                regWUPCopy = data;
            }
            catch (Exception) { }
        }
        #endregion

        /// <summary>
        /// Shows the number of samples counted since the previous tick as the data rate, then
        /// starts a fresh count.
        /// </summary>
        private void timerFreq_Tick(object sender, System.EventArgs e)
        {
            // SamplesReceived is read and then zeroed, so every sample counted between ticks
            // appears in exactly one reading.
            int Freq = SamplesReceived;
            SamplesReceived = 0;

            labelDataRate.Text = "Data Rate (Hz) : " + Freq;
            // For example, 50 samples gives 1000.0 / 50 = 20.00 ms. With 0 samples, the double
            // division yields infinity instead of throwing.
            labelSampleRate.Text = "Sample Rate (ms) : " + (1000.0 / Freq).ToString("0.00");
            // Copies the ASIC version from the status strip into the capture panel label on every
            // tick.
            labelAsicVer.Text = toolStripStatusLabelAsic.Text;
        }

        /// <summary>
        /// Lets the user pick the CSV path for buttonCapture_Click. The dialog starts on the
        /// desktop and shows only .csv files.
        /// </summary>
        private void buttonBrowseForFile_Click(object sender, System.EventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();

            dlg.Filter = "*.csv|*.csv";
            dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);

            // Cancelling leaves textFileName unchanged.
            if (dlg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;

            string filename = dlg.FileName;
            // A null or empty name is reported, and the text box keeps its previous path.
            if ((filename != null) && (filename != ""))
            {
                textFileName.Text = dlg.FileName;
            }
            else
                MessageBox.Show("Invalid File path", "Error!");
        }

        /// <summary>
        /// Toggles file capture, using the button's own text as the state. "Stop Capture" means a
        /// capture is running; any other text starts one.
        /// </summary>
        private void buttonCapture_Click(object sender, System.EventArgs e)
        {
            try
            {
                // A capture that finishes on its own is also ended in timerCapture_Tick, which
                // restores the same controls when noSamplesLeft reaches -1.
                if (buttonCapture.Text == "Stop Capture")
                {
                    //	stop test
                    closeOutFile();

                    buttonCapture.Text = "Start Capture";
                    buttonCapture.ForeColor = System.Drawing.Color.Black;
                    labelCountdownT.Visible = false;
                    labelCountdownD.Visible = false;

                    // Re-enables the capture controls that were disabled when this capture
                    // started.
                    testDataCaptureEnable();
                }
                else
                {
                    string filename = textFileName.Text;
                    if ((filename != null) && (filename != ""))
                    {
                        // StreamWriter overwrites any existing file at this path. The writer stays
                        // open in outFile until closeOutFile closes it.
                        outFile = new StreamWriter(filename);
                        outFile.WriteLine("# " + Brand.SensorName() + " Data Capture File");
                        // Records the Windows account name of the current process user in the
                        // header.
                        outFile.WriteLine("# Saved by " + WindowsIdentity.GetCurrent().Name);
                        // In the custom format "dd/MM/yyyy", '/' is the culture's date separator,
                        // so the text can differ between machines.
                        outFile.WriteLine("# Date " + DateTime.Now.ToString("dd/MM/yyyy") + " " + DateTime.Now.ToString("HH:mm"));
                        outFile.WriteLine("#==================================================================================================");
                        // The header rows begin with "#" and put a comma before each register
                        // value, so each value lands in its own CSV column. The WUP row uses the
                        // detailed-view boxes.
                        outFile.WriteLine("# CCP Reg : ," + textBoxCCP0.Text + "," + textBoxCCP1.Text + "," + textBoxCCP2.Text + "," + textBoxCCP3.Text + "," + textBoxCCP4.Text);
                        outFile.WriteLine("# AFE Reg : ," + textBoxAFE0.Text + "," + textBoxAFE1.Text);
                        outFile.WriteLine("# WUP Reg : ," + textBoxWUP0.Text + "," + textBoxWUP1.Text + "," + textBoxWUP2.Text + "," + textBoxWUP3.Text + "," + textBoxWUP4.Text + "," + textBoxWUP5.Text);
                        outFile.WriteLine("#==================================================================================================");

                        // The button text changes here, and from now on both this handler and
                        // timerCapture_Tick read it as "capture running".
                        buttonCapture.Text = "Stop Capture";
                        buttonCapture.ForeColor = System.Drawing.Color.Red;

                        // Clears the sample count and the five running sums used for this capture,
                        // so they do not carry over from an earlier run.
                        NumSamples = 0;
                        Sum[0] = Sum[1] = Sum[2] = Sum[3] = Sum[4] = 0;

                        // The target is 1024 times the integer in textBoxMultiFast; for example,
                        // "4" gives 4096 samples. A non-numeric entry throws here and is reported
                        // by the catch below.
                        noSamplesLeft = 1024 * Convert.ToInt32(textBoxMultiFast.Text);

                        labelCountdownT.Visible = true;
                        labelCountdownD.Visible = true;
                    }
                    else
                    {
                        // No capture starts, so the capture controls stay enabled.
                        MessageBox.Show("Invalid File path", "Error!");
                        return;
                    }
                    // Reached only after a file is opened, because the invalid-path branch returns
                    // first.
                    testDataCaptureDisable();
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as an unwritable path or a bad sample multiplier, is shown as
                // the full exception text.
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Ends a capture: it closes the writer if one is open and resets the shared counters that
        /// the timer and sample code read.
        /// </summary>
        private void closeOutFile()
        {
            // close file
            if (outFile != null)
            {
                try
                {
                    // Close flushes buffered rows to disk before the file is released.
                    outFile.Close();
                }
                catch
                {
                    // A failed close is only reported in the status strip. The writer reference is
                    // still dropped below, so a later call does not try to close it again.
                    toolStripStatusLabelChopper.Text = "Close() threw exception";
                }
                // Because of the null check above, calling this method a second time skips the
                // close.
                outFile = null;
            }
            // -1 marks "no capture in progress", which each branch of timerCapture_Tick checks to
            // end its run.
            noSamplesLeft = -1;
            startTime = DateTime.MinValue;
            OutputCounter = 0;
        }

        /// <summary>
        /// Polls the detector's state on the UI thread. It updates the CSV and saturation
        /// indicators, counts down the lock dead time, and ends whichever capture or sequence has
        /// finished, judged by the text on its button.
        /// </summary>
        private void timerCapture_Tick(object sender, System.EventArgs e)
        {
            if (Detector != null)
            {
                // Rescanning ports is offered only while no detector is connected.
                rescanPortsToolStripMenuItem.Visible = false;
                // Data Saturation Status
                if (aCSVwriter != null)
                {
                    // While the CSV writer exists, the channel combo boxes are locked and the menu
                    // item offers to stop.
                    writeStatus.Visible = true;
                    saveToCSVToolStripMenuItem.Text = "Stop CSV Capture";
                    comboBox1.Enabled = false;
                    comboBox2.Enabled = false;
                    comboBox3.Enabled = false;
                    comboBox4.Enabled = false;
                    comboBox5.Enabled = false;

                    // This check covers six saturation flags; flags 0 to 4 are consumed below for the
                    // scope displays, flag 5 (which no scope shows) here.
                    if (Detector.NewSaturationEvent[0] == true || Detector.NewSaturationEvent[1] == true ||
                        Detector.NewSaturationEvent[2] == true || Detector.NewSaturationEvent[3] == true ||
                        Detector.NewSaturationEvent[4] == true || Detector.NewSaturationEvent[5] == true)
                    {
                        // Only flag 5 is cleared here. Flags 0 to 4 stay set so that the checks
                        // further down, which run whether or not a CSV is open, can consume them.
                        Detector.NewSaturationEvent[5] = false;
                        // Once any saturation has been seen during a CSV capture, this stays set
                        // for the CSV header.
                        SaturationFlagForCSVFileHeader = true;

                        // WarningDisplayed stops a second dialog from opening, since this timer
                        // keeps ticking while ShowDialog runs its modal loop.
                        if (aCSVwriter != null && !SuppressSatCSVWarning && !WarningDisplayed)
                        {
                            DialogResult result = DialogResult.None;
                            SaturationWarning SatWarningForm = new SaturationWarning();
                            WarningDisplayed = true;
                            result = SatWarningForm.ShowDialog();

                            // If the dialog closes with any result other than OK, WarningDisplayed
                            // stays true, and no further warning opens from here while it does.
                            if (result == System.Windows.Forms.DialogResult.OK)
                            {
                                WarningDisplayed = false;
                            }
                        }
                    }
                }
                else
                {
                    writeStatus.Visible = false;
                    saveToCSVToolStripMenuItem.Text = "Save to CSV";
                    comboBox1.Enabled = true;
                    comboBox2.Enabled = true;
                    comboBox3.Enabled = true;
                    comboBox4.Enabled = true;
                    comboBox5.Enabled = true;
                }
                // Each new saturation event reloads that channel's counter to
                // SaturationDisplayTime. Repeated events restart the count rather than adding to
                // it, and the flag is cleared so each event is handled once.
                if (Detector.NewSaturationEvent[0] == true)
                {
                    SaturationCounter[0] = SaturationDisplayTime;
                    Detector.NewSaturationEvent[0] = false;
                }
                if (Detector.NewSaturationEvent[1] == true)
                {
                    SaturationCounter[1] = SaturationDisplayTime;
                    Detector.NewSaturationEvent[1] = false;
                }
                if (Detector.NewSaturationEvent[2] == true)
                {
                    SaturationCounter[2] = SaturationDisplayTime;
                    Detector.NewSaturationEvent[2] = false;
                }
                if (Detector.NewSaturationEvent[3] == true)
                {
                    SaturationCounter[3] = SaturationDisplayTime;
                    Detector.NewSaturationEvent[3] = false;
                }
                if (Detector.NewSaturationEvent[4] == true)
                {
                    SaturationCounter[4] = SaturationDisplayTime;
                    Detector.NewSaturationEvent[4] = false;
                }
            }
            else
            {
                rescanPortsToolStripMenuItem.Visible = true;
            }

            // Counts down by one per tick and stops at 0. The sequence branch below waits for 0
            // before it checks the frequency lock.
            if (LockingDeadtime > 0)
                LockingDeadtime--;

            // The timer is stopped while the modal message shows, because a Windows Forms timer
            // would otherwise keep firing during it. It is restarted once the user dismisses the
            // message.
            if (ChopperTestComplete)
            {
                ChopperTestComplete = false;
                timerCapture.Enabled = false;
                MessageBox.Show("Test complete");
                timerCapture.Enabled = true;
            }

            // Only one run is tracked per tick, checked in order: file capture, then test
            // sequence, then the fast capture test.
            if (buttonCapture.Text.Contains("Stop"))
            {
                labelCountdownD.Text = OutputCounter.ToString();
                labelCountdownT.Visible = true;
                labelCountdownD.Visible = true;
                // -1 is set by closeOutFile and marks a finished capture. The controls are
                // restored, and closeOutFile is called again, which skips the close if the writer
                // is already gone.
                if (noSamplesLeft == -1)
                {
                    buttonCapture.Text = "Start Capture";
                    buttonCapture.ForeColor = System.Drawing.Color.Black;
                    labelCountdownT.Visible = false;
                    labelCountdownD.Visible = false;
                    testDataCaptureEnable();
                    closeOutFile();
                }
            }
            else if (buttonSequence.Text.Contains("Stop"))
            {
                labelCountdownD.Text = OutputCounter.ToString();
                // Frequency lock is checked only after the dead time has run out. Once FreqLocked
                // is true, isMC2000FrequencyLocked is not called again from here.
                if (!FreqLocked && LockingDeadtime == 0)
                    if (isMC2000FrequencyLocked())
                        FreqLocked = true;
                // The sequence advances once update() has closed a finished step's file (-1) and
                // the state is not 3; advancing on 0 as well raced update() and wrote the next step
                // into the old file. With -1 in state 3, the whole sequence ends.
                if ((noSamplesLeft == -1) && (SequenceState != 3))
                {
                    processTestSequence(0);
                }
                else if (noSamplesLeft == -1)
                {
                    // Ending the sequence sends a disable command to the MC2000, if one is
                    // present.
                    if (MC2000Present)
                    {
                        MC2000Port.Write("enable=0\r");
                        // ReadTo blocks this UI-thread tick until the ">" prompt arrives. If the
                        // port's ReadTimeout elapses first, it throws a TimeoutException, which is
                        // not caught here.
                        MC2000Port.ReadTo(">");
                    }
                    buttonSequence.Text = "Start Test Sequence";
                    buttonSequence.ForeColor = System.Drawing.Color.Black;
                    labelCountdownT.Visible = false;
                    labelCountdownD.Visible = false;
                    // The sequence end restores the capture controls, but it does not call
                    // closeOutFile.
                    testDataCaptureEnable();
                }
            }
            else if (button_CaptureTest.Text.Contains("Stop"))
            {
                // The fast capture test shows its progress count in its own label.
                label29.Text = OutputCounter.ToString();
                if (noSamplesLeft == -1)
                {
                    button_CaptureTest.Text = "Start Capture";
                    button_CaptureTest.ForeColor = System.Drawing.Color.Black;
                    // When the fast capture finishes, its own controls are re-enabled through
                    // fastDataCaptureEnable, and then the file is closed.
                    fastDataCaptureEnable();
                    closeOutFile();
                }
            }
        }
    }
}
