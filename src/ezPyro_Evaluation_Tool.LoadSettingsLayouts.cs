/*
 * Loads a saved register file back onto the connected detector and switches the form between its
 * three GUI layouts. loadConfigFileData checks the file's first and last lines and parses
 * per-device CCP, AFE and WUP binary-digit values and the scope channel lines. It then writes them
 * device by device by pointing Detector.Config at that device's five-value block, restores the
 * earlier device and config, and refreshes the scope combo boxes. Each layout menu handler makes
 * its own view flag the only one set, refuses while a CSV writer is active, and calls
 * gUILayoutSelection. That method shows the matching controls, sets Detector.Config and the scope
 * combo boxes for the layout, and refills the register fields.
 */
namespace Jallatia
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using System.Runtime.InteropServices.WindowsRuntime;
    using System.Threading;

    public partial class ezPyro_Evaluation_Tool : Form
    {

        /// <summary>
        /// Returns false with a message box in three cases: the first line is not the sensor name
        /// followed by " register values", the last non-empty line is not "End of Config", or any
        /// register value holds a character other than 0 or 1. Otherwise it returns true once the
        /// values are written. A register heading is recognised by containing CCP, AFE or WUP
        /// together with a device digit. Each of the lines that follow (five, two or six) carries
        /// one value after its last '='.
        /// </summary>
        private Boolean loadConfigFileData(string Filename)
        {
            /*******************************************************
             *  Load values from ezLink saved config file          *
             *  to repopulate register form                        *
             *                                                     *
             *******************************************************/

            string CCP_Regs_0 = null;
            string CCP_Regs_1 = null;
            string CCP_Regs_2 = null;
            string CCP_Regs_3 = null;
            string CCP_Regs_4 = null;

            string AFE_Regs_0 = null;
            string AFE_Regs_1 = null;
            string AFE_Regs_2 = null;
            string AFE_Regs_3 = null;

            string WUP_Regs_0 = null;
            string WUP_Regs_1 = null;
            string WUP_Regs_2 = null;
            string WUP_Regs_3 = null;

            // Rows are device numbers 0 to 3 (CCP also has a row for a "4" heading); the columns
            // hold 5 CCP, 2 AFE and 6 WUP values per device as binary-digit strings.
            string[,] CCP_Regs = new string[5, 5];
            string[,] AFE_Regs = new string[4, 2];
            string[,] WUP_Regs = new string[4, 6];
            
            // Seven scope lines and the line that ends their run.
            string[] Scope_Chan = new string[8];
            // reg holds one device's five CCP bytes. AFE slot 0 holds the value shared by all
            // devices, and slots 1 to 4 hold each device's own AFE byte. WUP_1 holds six WUP bytes
            // for each of four devices, at index device*6 + register.
            byte[] reg = new byte[5];
            byte[] AFE = new byte[5];
            byte[] WUP_1 = new byte[24];
            // Each "Scope k Channel" line puts its byte at index k-1; labels missing from the file
            // leave 0.
            byte[] Scope = {0, 0, 0, 0, 0, 0, 0};
            // Kept so the device selected before loading can be selected again at the end, since
            // the write loops change DeviceSelected.
            byte currentDeviceSelected = DeviceSelected;

            char equalsSign = '=';
            string testLine;
            string contLine;
            string odxNumDevices;

            // Both stay empty unless the header matches, so a wrong header also fails the later
            // start-and-end test.
            string headerOfFile = "";
            string endOfFile = "";

            byte[] currentConfig = new byte[7];
            // A copy of the detector's Config before loading, set back on the detector once
            // loading is done.
            currentConfig = (byte[])Detector.Config.Clone();

            //First ensure the file selected is actually a TALTETRA990 config file.
            System.IO.FileStream fs1 = new System.IO.FileStream(Filename, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            using (System.IO.StreamReader r = new System.IO.StreamReader(fs1))
            {
                // First pass keeps only the header and the last non-empty line. Blank lines after
                // "End of Config" are skipped, so such a file still passes.
                contLine = r.ReadLine();
                if (contLine == Brand.SensorName() + " register values")
                {
                    headerOfFile = contLine;
                    while (contLine != null)
                    {
                        contLine = r.ReadLine();
                        if (contLine != null)
                        {
                            if (contLine != "")
                            {
                                endOfFile = contLine;
                            }
                        }
                    }
                }
                r.Close();
                fs1.Close();
            }
            // Second pass reopens the file from the start to parse it.
            using (System.IO.FileStream fs2 = new System.IO.FileStream(Filename, System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                if ((headerOfFile == Brand.SensorName() + " register values") && (endOfFile == "End of Config"))
                {
                    using (System.IO.StreamReader sr = new System.IO.StreamReader(fs2))
                    {

                        // The line count bounds the loop, so parsing stops at the end of the file
                        // even if "End of Config" is never met. n counts every line read,
                        // including the value lines read inside the section blocks.
                        int linesInFile = System.IO.File.ReadAllLines(Filename).Length;
                        int n = 0;

                        testLine = sr.ReadLine();
                        n = n + 1;
                        // The first line read is the header. After that, each pass reads one line
                        // and tests it against every section pattern below in turn.
                        while ((testLine != "End of Config") && (n < linesInFile))
                        {
                            testLine = sr.ReadLine();
                            n = n + 1;
                            if (testLine.Contains("Number of devices") == true)
                            {
                                odxNumDevices = testLine.Substring(testLine.LastIndexOf(equalsSign) + 1);
                                odxNumDevices = odxNumDevices.Replace(" ", "");
                            }
                            // Headings are matched by substring, so each digit 0 to 4 that appears
                            // in the line triggers a read of the next five lines into that
                            // device's row. A heading such as "CCP 2" runs only the device-2
                            // block.
                            if ((testLine.Contains("CCP") == true) && (testLine != null))
                            {
                                if (testLine.Contains("0") == true)
                                {
                                    for (int n1 = 0; n1 < 5; n1++)
                                    {
                                        CCP_Regs_0 = sr.ReadLine();
                                        n = n + 1;
                                        // Keeps the text after the last '=' and drops every space,
                                        // e.g. "Reg = 0001 0110" becomes "00010110".
                                        CCP_Regs_0 = CCP_Regs_0.Substring(CCP_Regs_0.LastIndexOf(equalsSign) + 1);
                                        CCP_Regs_0 = CCP_Regs_0.Replace(" ", "");
                                        // A bad value ends the load at once. Nothing has been sent
                                        // to the detector yet, because all writes happen after
                                        // parsing.
                                        if (checkChars(CCP_Regs_0) == false)
                                        {
                                            MessageBox.Show("Unexpected character in file.");
                                            return false;
                                        }
                                        CCP_Regs[0, n1] = (CCP_Regs_0);
                                    }
                                }
                                if (testLine.Contains("1") == true)
                                {
                                    for (int n1 = 0; n1 < 5; n1++)
                                    {
                                        CCP_Regs_1 = sr.ReadLine();
                                        n = n + 1;
                                        CCP_Regs_1 = CCP_Regs_1.Substring(CCP_Regs_1.LastIndexOf(equalsSign) + 1);
                                        CCP_Regs_1 = CCP_Regs_1.Replace(" ", "");
                                        if (checkChars(CCP_Regs_1) == false)
                                        {
                                            MessageBox.Show("Unexpected character in file.");
                                            return false;
                                        }
                                        CCP_Regs[1, n1] = (CCP_Regs_1);
                                    }
                                }
                                if (testLine.Contains("2") == true)
                                {
                                    for (int n1 = 0; n1 < 5; n1++)
                                    {
                                        CCP_Regs_2 = sr.ReadLine();
                                        n = n + 1;
                                        CCP_Regs_2 = CCP_Regs_2.Substring(CCP_Regs_2.LastIndexOf(equalsSign) + 1);
                                        CCP_Regs_2 = CCP_Regs_2.Replace(" ", "");
                                        if (checkChars(CCP_Regs_2) == false)
                                        {
                                            MessageBox.Show("Unexpected character in file.");
                                            return false;
                                        }
                                        CCP_Regs[2, n1] = (CCP_Regs_2);
                                    }
                                }
                                if (testLine.Contains("3") == true)
                                {
                                    for (int n1 = 0; n1 < 5; n1++)
                                    {
                                        CCP_Regs_3 = sr.ReadLine();
                                        n = n + 1;
                                        CCP_Regs_3 = CCP_Regs_3.Substring(CCP_Regs_3.LastIndexOf(equalsSign) + 1);
                                        CCP_Regs_3 = CCP_Regs_3.Replace(" ", "");
                                        if (checkChars(CCP_Regs_3) == false)
                                        {
                                            MessageBox.Show("Unexpected character in file.");
                                            return false;
                                        }
                                        CCP_Regs[3, n1] = (CCP_Regs_3);
                                    }
                                }
                                if (testLine.Contains("4") == true)
                                {
                                    for (int n1 = 0; n1 < 5; n1++)
                                    {
                                        CCP_Regs_4 = sr.ReadLine();
                                        n = n + 1;
                                        CCP_Regs_4 = CCP_Regs_4.Substring(CCP_Regs_4.LastIndexOf(equalsSign) + 1);
                                        CCP_Regs_4 = CCP_Regs_4.Replace(" ", "");
                                        if (checkChars(CCP_Regs_4) == false)
                                        {
                                            MessageBox.Show("Unexpected character in file.");
                                            return false;
                                        }
                                        CCP_Regs[4, n1] = (CCP_Regs_4);
                                    }
                                }
                            }
                            // AFE headings read two values per device, stored in columns 0 and 1.
                            if ((testLine.Contains("AFE") == true))
                            {
                                if (testLine.Contains("0") == true)
                                {
                                    for (int n1 = 0; n1 < 2; n1++)
                                    {
                                        AFE_Regs_0 = sr.ReadLine();
                                        n = n + 1;
                                        AFE_Regs_0 = AFE_Regs_0.Substring(AFE_Regs_0.LastIndexOf(equalsSign) + 1);
                                        AFE_Regs_0 = AFE_Regs_0.Replace(" ", "");
                                        if (checkChars(AFE_Regs_0) == false)
                                        {
                                            MessageBox.Show("Unexpected character in file.");
                                            return false;
                                        }
                                        AFE_Regs[0, n1] = (AFE_Regs_0);
                                    }
                                }
                                if (testLine.Contains("1") == true)
                                {
                                    for (int n1 = 0; n1 < 2; n1++)
                                    {
                                        AFE_Regs_1 = sr.ReadLine();
                                        n = n + 1;
                                        AFE_Regs_1 = AFE_Regs_1.Substring(AFE_Regs_1.LastIndexOf(equalsSign) + 1);
                                        AFE_Regs_1 = AFE_Regs_1.Replace(" ", "");
                                        if (checkChars(AFE_Regs_1) == false)
                                        {
                                            MessageBox.Show("Unexpected character in file.");
                                            return false;
                                        }
                                        AFE_Regs[1, n1] = (AFE_Regs_1);
                                    }
                                }
                                if (testLine.Contains("2") == true)
                                {
                                    for (int n1 = 0; n1 < 2; n1++)
                                    {
                                        AFE_Regs_2 = sr.ReadLine();
                                        n = n + 1;
                                        AFE_Regs_2 = AFE_Regs_2.Substring(AFE_Regs_2.LastIndexOf(equalsSign) + 1);
                                        AFE_Regs_2 = AFE_Regs_2.Replace(" ", "");
                                        if (checkChars(AFE_Regs_2) == false)
                                        {
                                            MessageBox.Show("Unexpected character in file.");
                                            return false;
                                        }
                                        AFE_Regs[2, n1] = (AFE_Regs_2);
                                    }
                                }
                                if (testLine.Contains("3") == true)
                                {
                                    for (int n1 = 0; n1 < 2; n1++)
                                    {
                                        AFE_Regs_3 = sr.ReadLine();
                                        n = n + 1;
                                        AFE_Regs_3 = AFE_Regs_3.Substring(AFE_Regs_3.LastIndexOf(equalsSign) + 1);
                                        AFE_Regs_3 = AFE_Regs_3.Replace(" ", "");
                                        if (checkChars(AFE_Regs_3) == false)
                                        {
                                            MessageBox.Show("Unexpected character in file.");
                                            return false;
                                        }
                                        AFE_Regs[3, n1] = (AFE_Regs_3);
                                    }
                                }
                            }
                            // WUP headings read six values per device.
                            if ((testLine.Contains("WUP") == true))
                            {
                                if (testLine.Contains("0") == true)
                                {
                                    for (int n1 = 0; n1 < 6; n1++)
                                    {
                                        WUP_Regs_0 = sr.ReadLine();
                                        n = n + 1;
                                        WUP_Regs_0 = WUP_Regs_0.Substring(WUP_Regs_0.LastIndexOf(equalsSign) + 1);
                                        WUP_Regs_0 = WUP_Regs_0.Replace(" ", "");
                                        if (checkChars(WUP_Regs_0) == false)
                                        {
                                            MessageBox.Show("Unexpected character in file.");
                                            return false;
                                        }
                                        WUP_Regs[0, n1] = (WUP_Regs_0);
                                    }
                                }
                                if (testLine.Contains("1") == true)
                                {
                                    for (int n1 = 0; n1 < 6; n1++)
                                    {
                                        WUP_Regs_1 = sr.ReadLine();
                                        n = n + 1;
                                        WUP_Regs_1 = WUP_Regs_1.Substring(WUP_Regs_1.LastIndexOf(equalsSign) + 1);
                                        WUP_Regs_1 = WUP_Regs_1.Replace(" ", "");
                                        if (checkChars(WUP_Regs_1) == false)
                                        {
                                            MessageBox.Show("Unexpected character in file.");
                                            return false;
                                        }
                                        WUP_Regs[1, n1] = (WUP_Regs_1);
                                    }
                                }
                                if (testLine.Contains("2") == true)
                                {
                                    for (int n1 = 0; n1 < 6; n1++)
                                    {
                                        WUP_Regs_2 = sr.ReadLine();
                                        n = n + 1;
                                        WUP_Regs_2 = WUP_Regs_2.Substring(WUP_Regs_2.LastIndexOf(equalsSign) + 1);
                                        WUP_Regs_2 = WUP_Regs_2.Replace(" ", "");
                                        if (checkChars(WUP_Regs_2) == false)
                                        {
                                            MessageBox.Show("Unexpected character in file.");
                                            return false;
                                        }
                                        WUP_Regs[2, n1] = (WUP_Regs_2);
                                    }
                                }
                                if (testLine.Contains("3") == true)
                                {
                                    for (int n1 = 0; n1 < 6; n1++)
                                    {
                                        WUP_Regs_3 = sr.ReadLine();
                                        n = n + 1;
                                        WUP_Regs_3 = WUP_Regs_3.Substring(WUP_Regs_3.LastIndexOf(equalsSign) + 1);
                                        WUP_Regs_3 = WUP_Regs_3.Replace(" ", "");
                                        if (checkChars(WUP_Regs_3) == false)
                                        {
                                            MessageBox.Show("Unexpected character in file.");
                                            return false;
                                        }
                                        WUP_Regs[3, n1] = (WUP_Regs_3);
                                    }
                                }
                            }

                            // The scope section is a run of "Scope N Channel" lines, read until a
                            // line without "Scope"; Scope_Chan has room for seven entries and the
                            // line after them.
                            if (testLine.Contains(Brand.SensorName() + " evaluation tool scope settings"))
                            {
                                int i = 0;
                                Scope_Chan[i] = sr.ReadLine();
                                // The loop stops at the first line without "Scope"; that line
                                // lands in the next slot unparsed. Scope_Chan keeps the parsed
                                // values in file order, which the combo-box step after loading
                                // relies on. Scope is filled by each line's label instead.
                                while (Scope_Chan[i].Contains("Scope") == true)
                                {
                                    string m;
                                    m = Scope_Chan[i];
                                    n = n + 1;
                                    Scope_Chan[i] = Scope_Chan[i].Substring(Scope_Chan[i].LastIndexOf(equalsSign) + 1);
                                    Scope_Chan[i] = Scope_Chan[i].Replace(" ", "");
                                    // A line with nothing after '=' counts as channel 0.
                                    if ((Scope_Chan[i] == null) || (Scope_Chan[i] == ""))
                                    {
                                        Scope_Chan[i] = ("0");
                                    }
                                    // The label is looked up in the raw line m, since
                                    // Scope_Chan[i] now holds only the value.
                                    if (m.Contains("Scope 1 Channel") == true)
                                    {
                                        Scope[0] = Convert.ToByte(Scope_Chan[i]);
                                    }
                                    else if (m.Contains("Scope 2 Channel") == true)
                                    {
                                        Scope[1] = Convert.ToByte(Scope_Chan[i]);
                                    }
                                    else if (m.Contains("Scope 3 Channel") == true)
                                    {
                                        Scope[2] = Convert.ToByte(Scope_Chan[i]);
                                    }
                                    else if (m.Contains("Scope 4 Channel") == true)
                                    {
                                        Scope[3] = Convert.ToByte(Scope_Chan[i]);
                                    }
                                    else if (m.Contains("Scope 5 Channel") == true)
                                    {
                                        Scope[4] = Convert.ToByte(Scope_Chan[i]);
                                    }
                                    else if (m.Contains("Scope 6 Channel") == true)
                                    {
                                        Scope[5] = Convert.ToByte(Scope_Chan[i]);
                                    }
                                    else if (m.Contains("Scope 7 Channel") == true)
                                    {
                                        Scope[6] = Convert.ToByte(Scope_Chan[i]);
                                    }
                                    i += 1;
                                    Scope_Chan[i] = sr.ReadLine();
                                }
                            }
                            // This line is counted in n, but no extra line is read for it.
                            if (testLine.Contains("To make this a default configuration file, to be loaded upon connection to a board, name it 'Default.txt' and store it in the " + Brand.CompanyName() + " folder in My Documents"))
                            {
                                n = n + 1;
                            }
                        }

                        // Writes run only after the whole file is parsed, in the order WUP, AFE,
                        // CCP, each for devices 0 to DevicesAvailable-1. Every one of those
                        // devices needs its sections in the file, as entries that were never read
                        // are still null.
                        for (int m = 0; m < DevicesAvailable; m++)
                        {
                            DeviceSelected = Convert.ToByte(m);
                            Detector.SelectedDevice = DeviceSelected;

                            for (int n2 = 0; n2 < 6; n2++)
                            {
                                WUP_Regs[m, n2] = WUP_Regs[m, n2].Replace(" ", "");
                                // Parsed as base 2; e.g. device 2, register 3 holding "00001100"
                                // lands in WUP_1[15] as 12.
                                WUP_1[(DeviceSelected * 6) + (n2)] = Convert.ToByte(WUP_Regs[m, n2], 2);
                            }
                            // The whole WUP_1 array is passed on every pass, with 10 ms pauses
                            // around each write.
                            System.Threading.Thread.Sleep(10);
                            writeRegWUPLoad(WUP_1);
                            System.Threading.Thread.Sleep(10);
                        }


                        for (int m = 0; m < DevicesAvailable; m++)
                        {
                            DeviceSelected = Convert.ToByte(m);    //Along with the next two lines to select the pixel sensor device
                            // Config points at device m's block of five consecutive values, m*5+1
                            // to m*5+5; e.g. device 2 gives {11, 12, 13, 14, 15, 0, 0}.
                            byte[] configChange = { Convert.ToByte((m * 5) + 1), Convert.ToByte((m * 5) + 2), Convert.ToByte((m * 5) + 3), Convert.ToByte((m * 5) + 4), Convert.ToByte((m * 5) + 5), 0, 0 };
                            Detector.Config = configChange;

                            AFE_Regs[m, 0] = AFE_Regs[m, 0].Replace(" ", "");
                            AFE_Regs[m, 1] = AFE_Regs[m, 1].Replace(" ", "");
                            AFE[0] = Convert.ToByte(AFE_Regs[0, 0], 2);  // Lens maker and Batch are all the same for all pixel sensors.
                            AFE[m + 1] = Convert.ToByte(AFE_Regs[m, 1], 2);


                            // Bit 2 (value 4) of the device's AFE byte comes from what the device
                            // holds now, not from the file; 251 is every bit except 4. E.g. a file
                            // value 00000101 (5), with that bit clear on the device, becomes
                            // 00000001 (1).
                            byte currentEngine = Detector.reg_AFE[m + 1];
                            if ((Convert.ToInt32(currentEngine) & 4) != 0)
                            {
                                AFE[m + 1] |= (byte)(4);
                            }
                            else
                            {
                                AFE[m + 1] &= (byte)(251);
                            }

                            Detector.SelectedDevice = DeviceSelected;
                            // Each device's AFE0 text box shows the shared AFE[0].
                            // Convert.ToString with base 2 drops leading zeros, so 00000110 shows
                            // as 110.
                            if (m == 0)
                            {
                                MultiViewSensor1AFE0TextBox.Text = Convert.ToString(AFE[0], 2);
                            }
                            else if (m == 1)
                            {
                                MultiViewSensor2AFE0TextBox.Text = Convert.ToString(AFE[0], 2);
                            }
                            else if (m == 2)
                            {
                                MultiViewSensor3AFE0TextBox.Text = Convert.ToString(AFE[0], 2);
                            }
                            else if (m == 3)
                            {
                                MultiViewSensor4AFE0TextBox.Text = Convert.ToString(AFE[0], 2);
                            }
                            // Only device m's own AFE byte is passed to the write.
                            writeRegAfeForMulitpleDevices(AFE[m + 1]);

                            // The divider is the first AFE register as read after the write, plus
                            // one; e.g. a reg_AFE[0] of 9 gives 10.
                            SampleTime = Detector.reg_AFE[0] + 1u;
                            toShorts.setDivider = SampleTime;   //Needed for multiple devices
                        }
                        for (int m = 0; m < DevicesAvailable; m++)
                        {
                            DeviceSelected = Convert.ToByte(m);    //Along with the next two lines to select the pixel sensor device
                            byte[] configChange = { Convert.ToByte((m * 5) + 1), Convert.ToByte((m * 5) + 2), Convert.ToByte((m * 5) + 3), Convert.ToByte((m * 5) + 4), Convert.ToByte((m * 5) + 5), 0, 0 };
                            Detector.Config = configChange;

                            // The five values are parsed as base 2 and written. The CCP fields are
                            // then filled from the detector's reg_CCP rather than from the file
                            // strings.
                            for (int mk = 0; mk < 5; mk++)
                            {
                                CCP_Regs[m, mk] = CCP_Regs[m, mk].Replace(" ", "");
                                reg[mk] = Convert.ToByte(CCP_Regs[m, mk], 2);
                            }

                            writeRegCCPLoad(reg);
                            fillCCP(Detector.reg_CCP);

                            //set the config back to config prior to load command (or to whichever device is currently selected)

                            Detector.Config = currentConfig;
                        }

                        // The device chosen before the load is selected again so the CCP, AFE and
                        // WUP fields show its registers; its CCP is read with its own config, as
                        // the CCP Refresh button reads it.
                        DeviceSelected = currentDeviceSelected;
                        Detector.SelectedDevice = DeviceSelected;
                        buttonRefreshCCP_Click(this, EventArgs.Empty);
                        fillAFE(Detector.reg_AFE);
                        fillWUP(Detector.reg_WUP);

                        // Each scope box moves to its last item first, so the assignment that
                        // follows changes the index unless the file names that same last item.
                        comboBox1.SelectedIndex = comboBox1.Items.Count - 1;
                        comboBox2.SelectedIndex = comboBox2.Items.Count - 1;
                        comboBox3.SelectedIndex = comboBox3.Items.Count - 1;
                        comboBox4.SelectedIndex = comboBox4.Items.Count - 1;
                        comboBox5.SelectedIndex = comboBox5.Items.Count - 1;


                        // Because Scope_Chan is in file order, the first scope line read drives
                        // comboBox2, the second comboBox3 and so on. The box text is turned back
                        // into a channel byte and written into the matching slot of
                        // Detector.Config.
                        comboBox2.SelectedIndex = Convert.ToInt32(returnScopeIndexChoice(Scope_Chan[0]));
                        Scope2Index = comboBox2.SelectedIndex;
                        // Scope now holds Detector.Config; one slot is replaced and the array is
                        // written back.
                        Scope = Detector.Config;
                        Scope[1] = returnScopeChoice(comboBox2.Text);
                        Detector.Config = Scope;
                        // A further box is set only when its stored value is below the previous
                        // box's item count plus DevicesAvailable. E.g. with 20 items and 4
                        // devices, a value of 23 is applied and 24 is not.
                        if (comboBox2.Items.Count + (DevicesAvailable) > Convert.ToInt16(Scope_Chan[1]))
                        {
                            comboBox3.SelectedIndex = Convert.ToInt32(returnScopeIndexChoice(Scope_Chan[1]));
                            Scope3Index = comboBox3.SelectedIndex;
                            Scope = Detector.Config;
                            Scope[2] = returnScopeChoice(comboBox3.Text);
                            Detector.Config = Scope;
                        }
                        if (comboBox3.Items.Count + (DevicesAvailable) > Convert.ToInt16(Scope_Chan[2]))
                        {
                            comboBox4.SelectedIndex = Convert.ToInt32(returnScopeIndexChoice(Scope_Chan[2]));
                            Scope4Index = comboBox4.SelectedIndex;
                            Scope = Detector.Config;
                            Scope[3] = returnScopeChoice(comboBox4.Text);
                            Detector.Config = Scope;
                        }
                        if (comboBox4.Items.Count + (DevicesAvailable) > Convert.ToInt16(Scope_Chan[3]))
                        {
                            comboBox5.SelectedIndex = Convert.ToInt32(returnScopeIndexChoice(Scope_Chan[3]));
                            Scope5Index = comboBox5.SelectedIndex;
                            Scope = Detector.Config;
                            Scope[4] = returnScopeChoice(comboBox5.Text);
                            Detector.Config = Scope;
                        }


                        //set the config back to config prior to load command (or to whichever device is currently selected)

                        Detector.Config = currentConfig;

                        //Change device back to starting point
                        DeviceSelected = currentDeviceSelected;

                        return true;
                    }
                }
                else
                {
                    // The header or the last non-empty line did not match; nothing has been
                    // written to the detector.
                    MessageBox.Show("Start or end of file not as expected.");
                    return false;
                }
            }
        }

        /// <summary>
        /// Returns false at the first character that is not '0' or '1'. An empty string passes, and
        /// the length is not checked, so a value longer than eight digits also passes here.
        /// </summary>
        private Boolean checkChars(string Test)
        {
            char[] CheckChars = Test.ToCharArray();
            for (int n = 0; n < CheckChars.Length; n++)
            {
                if (CheckChars[n] != '0' && CheckChars[n] != '1')
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Switches to the detailed layout. The three view flags stay as they were if the layout is
        /// already active, no detector is connected, or a CSV file is being written. Whenever a
        /// detector is present, it then re-selects DeviceSelected on the detector and sets Config
        /// back to the array read beforehand, even when the layout did not change.
        /// </summary>
        private void detailedViewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The flags are saved first, so the handler can tell afterwards whether anything
            // changed and put them back otherwise.
            bool DetailedView_temp = DetailedView;
            bool MultipleSinglePixelSensorView_temp = MultipleSinglePixelSensorView;
            bool Single2x2SensorView_temp = Single2x2SensorView;

            if (Detector != null)
            {
                // While a CSV writer exists the layout cannot change; only the message is shown.
                if (aCSVwriter == null)
                {
                    if (DetailedView == false)
                    {
                        MultipleSinglePixelSensorView = false;
                        DetailedView = true;
                        Single2x2SensorView = false;
                        SuppressScopeWarningOnScreenChange = true;
                    }
                    else
                    {
                        DetailedView = DetailedView_temp;
                        MultipleSinglePixelSensorView = MultipleSinglePixelSensorView_temp;
                        Single2x2SensorView = Single2x2SensorView_temp;
                    }
                }
                else
                {
                    MessageBox.Show("Cannot change GUI layout when writing a csv file");
                }
                // Any change of flag resets the form to single-device mode (checkBox1 on,
                // checkBox2 off, MultiProgrammingMode off) before the new layout is built.
                if (DetailedView_temp != DetailedView || MultipleSinglePixelSensorView_temp != MultipleSinglePixelSensorView || Single2x2SensorView_temp != Single2x2SensorView)
                {
                    checkBox1.Checked = true;
                    checkBox2.Checked = false;
                    MultiProgrammingMode = false;
                    gUILayoutSelection();
                }
                else
                {
                    DetailedView = DetailedView_temp;
                    MultipleSinglePixelSensorView = MultipleSinglePixelSensorView_temp;
                    Single2x2SensorView = Single2x2SensorView_temp;
                }

                byte[] current = new byte[7];
                // Config block for the selected device, e.g. DeviceSelected 1 gives {6, 7, 8, 9,
                // 10, 0, 0}. It is applied through UpdateConfigSetting rather than the Config
                // setter.
                byte[] configChange = { Convert.ToByte((DeviceSelected * 5) + 1), Convert.ToByte((DeviceSelected * 5) + 2), Convert.ToByte((DeviceSelected * 5) + 3), Convert.ToByte((DeviceSelected * 5) + 4), Convert.ToByte((DeviceSelected * 5) + 5), 0, 0 };
                current = new byte[7];

                current = Detector.Config;

                Detector.UpdateConfigSetting(configChange);

                //Just to be sure we are changing the correct device.
                Detector.SelectedDevice = DeviceSelected;
                // 50 ms pause after selecting the device, before ChangeDevice is called.
                System.Threading.Thread.Sleep(50);

                ChangeDevice(DeviceSelected);

                //Change config setting back to original device.

                Detector.Config = current;
            }
            else
            {
                MessageBox.Show("Please connect to sensor board before selecting GUI layout.");
            }

        }

        /// <summary>
        /// Handles the flags the same way as the detailed-view handler but targets
        /// MultipleSinglePixelSensorView. It has no device re-select step afterwards.
        /// </summary>
        private void multipleSinglePixelSensorsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool DetailedView_temp = DetailedView;
            bool MultipleSinglePixelSensorView_temp = MultipleSinglePixelSensorView;
            bool Single2x2SensorView_temp = Single2x2SensorView;

            if (Detector != null)
            {
                if (aCSVwriter == null)
                {
                    if (MultipleSinglePixelSensorView == false)
                    {
                        MultipleSinglePixelSensorView = true;
                        DetailedView = false;
                        Single2x2SensorView = false;
                        SuppressScopeWarningOnScreenChange = true;
                    }
                    else
                    {
                        DetailedView = DetailedView_temp;
                        MultipleSinglePixelSensorView = MultipleSinglePixelSensorView_temp;
                        Single2x2SensorView = Single2x2SensorView_temp;
                    }
                }
                else
                {
                    MessageBox.Show("Cannot change GUI layout when writing a csv file");
                }

                if (DetailedView_temp != DetailedView || MultipleSinglePixelSensorView_temp != MultipleSinglePixelSensorView || Single2x2SensorView_temp != Single2x2SensorView)
                {
                    checkBox1.Checked = true;
                    checkBox2.Checked = false;
                    MultiProgrammingMode = false;
                    gUILayoutSelection();
                }
                else
                {
                    DetailedView = DetailedView_temp;
                    MultipleSinglePixelSensorView = MultipleSinglePixelSensorView_temp;
                    Single2x2SensorView = Single2x2SensorView_temp;
                }
            }
            else
            {
                MessageBox.Show("Please connect to sensor board before selecting GUI layout.");
            }

        }

        /// <summary>
        /// Same flag handling for Single2x2SensorView; gUILayoutSelection then forces device 0.
        /// </summary>
        private void single2x2SensorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool DetailedView_temp = DetailedView;
            bool MultipleSinglePixelSensorView_temp = MultipleSinglePixelSensorView;
            bool Single2x2SensorView_temp = Single2x2SensorView;

            if (Detector != null)
            {
                if (aCSVwriter == null)
                {
                    if (Single2x2SensorView == false)
                    {
                        MultipleSinglePixelSensorView = false;
                        DetailedView = false;
                        Single2x2SensorView = true;
                        SuppressScopeWarningOnScreenChange = true;
                    }
                    else
                    {
                        DetailedView = DetailedView_temp;
                        MultipleSinglePixelSensorView = MultipleSinglePixelSensorView_temp;
                        Single2x2SensorView = Single2x2SensorView_temp;
                    }
                }
                else
                {
                    MessageBox.Show("Cannot change GUI layout when writing a csv file");
                }

                if (DetailedView_temp != DetailedView || MultipleSinglePixelSensorView_temp != MultipleSinglePixelSensorView || Single2x2SensorView_temp != Single2x2SensorView)
                {
                    checkBox1.Checked = true;
                    checkBox2.Checked = false;
                    MultiProgrammingMode = false;
                    gUILayoutSelection();
                }
                else
                {
                    DetailedView = DetailedView_temp;
                    MultipleSinglePixelSensorView = MultipleSinglePixelSensorView_temp;
                    Single2x2SensorView = Single2x2SensorView_temp;
                }
            }
            else
            {
                MessageBox.Show("Please connect to sensor board before selecting GUI layout.");
            }
        }

        /// <summary>
        /// Builds the form for whichever view flag is set, checking in the order detailed, multiple
        /// single-pixel, single 2x2. If none is set, only the scope warning suppression is cleared.
        /// Each branch that runs sets Detector.Config for its layout and calls the four
        /// MultiViewSensorN_Applied methods.
        /// </summary>
        private void gUILayoutSelection()
        {
            if (DetailedView == true)
            {
                tabControl1.Visible = true;
                groupBoxCommands.Visible = true;
                groupBoxRegisters.Visible = true;
                groupBox3.Visible = false;
                groupBox11.Visible = false;
                groupBox16.Visible = false;
                groupBox21.Visible = false;
                checkBox2.Enabled = true;
                // Detailed and multiple single-pixel views use device wording for the two mode
                // check boxes; the single 2x2 branch uses channel wording.
                checkBox1.Text = "Single Device";
                checkBox2.Text = "All Devices";

                //Make sure things are back at their original settings
                if (DevicesAvailable == 1)
                {
                    // With one device, Config becomes {0, 2, 3, 4, 5, 0, 0}, the same values the
                    // single 2x2 branch ends with, and combo boxes 2 to 5 take items 0 to 3.
                    byte[] config = { 0, 2, 3, 4, 5, 0, 0 };

                    comboBox1.Visible = false;
                    comboBox1.Enabled = false;
                    comboBox1.SelectedIndex = comboBox1.Items.Count - 1;
                    comboBox2.SelectedIndex = comboBox2.Items.Count - 1;
                    comboBox3.SelectedIndex = comboBox3.Items.Count - 1;
                    comboBox4.SelectedIndex = comboBox4.Items.Count - 1;
                    comboBox5.SelectedIndex = comboBox5.Items.Count - 1;

                    comboBox2.SelectedIndex = 0;
                    comboBox3.SelectedIndex = 1;
                    comboBox4.SelectedIndex = 2;
                    comboBox5.SelectedIndex = 3;
                    Detector.Config = config;
                }
                MultiViewSensor1_Applied();
                MultiViewSensor2_Applied();
                MultiViewSensor3_Applied();
                MultiViewSensor4_Applied();
            }
            else if (MultipleSinglePixelSensorView == true)
            {
                // Slot k+1 for device k gets k*5 + 3, the third value of that device's block; e.g.
                // device 2 uses 13. Slots for absent devices stay 0. If DevicesAvailable is
                // outside 1 to 4, none of the branches below run, and the group boxes keep their
                // enabled state.
                byte[] currentConfig = new byte[7];
                currentConfig[0] = 0; //Doesn't matter for what GUI layout we have, but need to define.

                tabControl1.Visible = false;
                groupBoxCommands.Visible = false;
                groupBoxRegisters.Visible = false;
                panel0.Visible = false;
                groupBox3.Visible = true;
                groupBox11.Visible = true;
                groupBox16.Visible = true;
                groupBox21.Visible = true;

                //Set comboboxes for GUI layout
                if (DevicesAvailable == 1)
                {

                    // With one device only Sensor 1's group is enabled, and comboBox4 and
                    // comboBox5 are disabled.
                    currentConfig[1] = 3;
                    comboBox4.Enabled = false;
                    comboBox5.Enabled = false;
                    MultiViewSensor1CCPTextBox.Enabled = true;

                    comboBox2.SelectedIndex = 1;

                    groupBox3.Enabled = true;
                    groupBox11.Enabled = false;
                    groupBox16.Enabled = false;
                    groupBox21.Enabled = false;
                }
                else if (DevicesAvailable == 2)
                {
                    currentConfig[1] = 3;
                    currentConfig[2] = 8;
                    MultiViewSensor1CCPTextBox.Enabled = true;
                    MultiViewSensor2CCPTextBox.Enabled = true;

                    comboBox3.SelectedIndex = 5;
                    comboBox2.SelectedIndex = 1;

                    groupBox3.Enabled = true;
                    groupBox11.Enabled = true;
                    groupBox16.Enabled = false;
                    groupBox21.Enabled = false;
                }
                else if (DevicesAvailable == 3)
                {
                    currentConfig[1] = 3;
                    currentConfig[2] = 8;
                    currentConfig[3] = 13;
                    MultiViewSensor1CCPTextBox.Enabled = true;
                    MultiViewSensor2CCPTextBox.Enabled = true;
                    MultiViewSensor3CCPTextBox.Enabled = true;

                    comboBox4.SelectedIndex = 9;
                    comboBox3.SelectedIndex = 5;
                    comboBox2.SelectedIndex = 1;

                    groupBox3.Enabled = true;
                    groupBox11.Enabled = true;
                    groupBox16.Enabled = true;
                    groupBox21.Enabled = false;
                }
                else if (DevicesAvailable == 4)
                {
                    currentConfig[1] = 3;
                    currentConfig[2] = 8;
                    currentConfig[3] = 13;
                    currentConfig[4] = 18;
                    MultiViewSensor1CCPTextBox.Enabled = true;
                    MultiViewSensor2CCPTextBox.Enabled = true;
                    MultiViewSensor3CCPTextBox.Enabled = true;
                    MultiViewSensor4CCPTextBox.Enabled = true;

                    // Combo box indices run 1, 5, 9, 13 for sensors 1 to 4, i.e. 1 + 4*k for
                    // device k. The smaller device counts use the leading part of this list.
                    comboBox5.SelectedIndex = 13;
                    comboBox4.SelectedIndex = 9;
                    comboBox3.SelectedIndex = 5;
                    comboBox2.SelectedIndex = 1;

                    groupBox3.Enabled = true;
                    groupBox11.Enabled = true;
                    groupBox16.Enabled = true;
                    groupBox21.Enabled = true;
                }

                // Labels and controls go back to the per-sensor form, undoing the single 2x2
                // branch's relabelling of the four group boxes as channels of Sensor 1.
                groupBox3.Text = "Sensor 1";
                label9.Text = "Channel 2";
                label78.Text = "Scope - Sensor 1 Channel 2";
                groupBox11.Text = "Sensor 2";
                label56.Text = "Channel 2";
                label79.Text = "Scope - Sensor 2 Channel 2";
                groupBox14.Visible = true;
                groupBox12.Visible = true;
                MultiSensorViewSensor2Apply.Visible = true;
                MultiViewSensor2CCP.Visible = true;
                groupBox16.Text = "Sensor 3";
                label66.Text = "Channel 2";
                label80.Text = "Scope - Sensor 3 Channel 2";
                groupBox19.Visible = true;
                groupBox17.Visible = true;
                MultiSensorViewSensor3Apply.Visible = true;
                MultiViewSensor3CCP.Visible = true;
                groupBox21.Text = "Sensor 4";
                label75.Text = "Channel 2";
                label81.Text = "Scope - Sensor 4 Channel 2";
                groupBox24.Visible = true;
                groupBox22.Visible = true;
                MultiSensorViewSensor4Apply.Visible = true;
                MultiViewSensor4CCP.Visible = true;
                checkBox2.Enabled = true;
                checkBox1.Text = "Single Device";
                checkBox2.Text = "All Devices";

                //Change back all board in config to the original.
                byte original = DeviceSelected;
                byte[] configChange;
                // Each device's CCP fields are filled while Config points at that device's block.
                // After each device, Config returns to the layout config through
                // UpdateConfigSetting.
                for (int n = 0; n < DevicesAvailable; n++)
                {
                    configChange = new byte[] { Convert.ToByte((n * 5) + 1), Convert.ToByte((n * 5) + 2), Convert.ToByte((n * 5) + 3), Convert.ToByte((n * 5) + 4), Convert.ToByte((n * 5) + 5), 0, 0 };
                    Detector.UpdateConfigSetting(configChange);

                    DeviceSelected = Convert.ToByte(n);
                    Detector.SelectedDevice = DeviceSelected;

                    // 50 ms pause between selecting the device and reading reg_CCP.
                    System.Threading.Thread.Sleep(50);

                    fillCCP(Detector.reg_CCP);

                    Detector.UpdateConfigSetting(currentConfig);
                }
                // The AFE and WUP fields show only the device that was selected before the loop.
                DeviceSelected = original;
                Detector.SelectedDevice = DeviceSelected;

                fillAFE(Detector.reg_AFE);
                fillWUP(Detector.reg_WUP);

                Detector.Config = currentConfig;

                MultiViewSensor1_Applied();
                MultiViewSensor2_Applied();
                MultiViewSensor3_Applied();
                MultiViewSensor4_Applied();
            }
            else if (Single2x2SensorView == true)
            {
                // Config {1, 2, 3, 4, 5, 0, 0} is set first so the CCP snapshot in Original is
                // taken under it; slot 0 is then cleared for the layout's own config. Every
                // assignment passes a clone, so clearing currentConfig[0] cannot alter an array
                // the detector already holds.
                byte[] currentConfig = { 1, 2, 3, 4, 5, 0, 0 };
                Detector.Config = (byte[])currentConfig.Clone();
                byte[] Original = (byte[])Detector.reg_CCP.Clone();

                currentConfig[0] = 0; //Doesn't matter for what GUI layout we have, but need to define.
                Detector.Config = (byte[])currentConfig.Clone();
                DeviceSelected = 0; //Only Single_2x2_Sensor gui layout
                Detector.SelectedDevice = DeviceSelected;

                //Add all the correct comboboxes
                comboBox3.Enabled = true;
                comboBox4.Enabled = true;
                comboBox5.Enabled = true;
                // Each box goes to its last item before taking 0 to 3, so the second assignment is
                // a change of index whenever the box has more than four items.
                comboBox2.SelectedIndex = comboBox2.Items.Count - 1;
                comboBox3.SelectedIndex = comboBox3.Items.Count - 1;
                comboBox4.SelectedIndex = comboBox4.Items.Count - 1;
                comboBox5.SelectedIndex = comboBox5.Items.Count - 1;

                comboBox2.SelectedIndex = 0;
                comboBox3.SelectedIndex = 1;
                comboBox4.SelectedIndex = 2;
                comboBox5.SelectedIndex = 3;

                Detector.Config = (byte[])currentConfig.Clone();



                tabControl1.Visible = false;
                groupBoxCommands.Visible = false;
                groupBoxRegisters.Visible = false;
                panel0.Visible = false;

                checkBox1.Checked = true;   //As for all sensors in the other 2 gui layouts.
                MultiProgrammingMode = false;
                checkBox2.Checked = false;
                checkBox1.Text = "Single Channel";
                checkBox2.Text = "All Channels";
                groupBox11.Visible = true;
                groupBox16.Visible = true;
                groupBox21.Visible = true;
                groupBox3.Visible = true;
                groupBox3.Enabled = true;
                label9.Text = "Channel 1";
                label78.Text = "Scope - Sensor 1 Channel 1";
                groupBox11.Enabled = true;
                groupBox11.Text = "Sensor 1";
                label56.Text = "Channel 2";
                groupBox14.Visible = false;
                groupBox12.Visible = false;
                label79.Text = "Scope - Sensor 1 Channel 2";
                MultiSensorViewSensor2Apply.Visible = false;
                MultiViewSensor2CCP.Visible = false;
                groupBox16.Enabled = true;
                groupBox16.Text = "Sensor 1";
                label66.Text = "Channel 3";
                groupBox19.Visible = false;
                groupBox17.Visible = false;
                label80.Text = "Scope - Sensor 1 Channel 3";
                MultiSensorViewSensor3Apply.Visible = false;
                MultiViewSensor3CCP.Visible = false;
                groupBox21.Enabled = true;
                groupBox21.Text = "Sensor 1";
                label75.Text = "Channel 4";
                groupBox24.Visible = false;
                groupBox22.Visible = false;
                label81.Text = "Scope - Sensor 1 Channel 4";
                MultiSensorViewSensor4Apply.Visible = false;
                MultiViewSensor4CCP.Visible = false;
                // fillCCP gets the snapshot taken under {1, 2, 3, 4, 5, 0, 0}, not a fresh read.
                // The 50 ms pauses separate the three fills.
                System.Threading.Thread.Sleep(50);
                fillCCP(Original);
                System.Threading.Thread.Sleep(50);
                fillAFE(Detector.reg_AFE);
                System.Threading.Thread.Sleep(50);
                fillWUP(Detector.reg_WUP);
                Detector.Config = (byte[])currentConfig.Clone();

                MultiViewSensor1_Applied();
                MultiViewSensor2_Applied();
                MultiViewSensor3_Applied();
                MultiViewSensor4_Applied();
            }
            // Cleared on every call, whichever branch ran, so the suppression a menu handler sets
            // lasts for one layout change only.
            SuppressScopeWarningOnScreenChange = false;
        }
    } // Class
} // Namespace
