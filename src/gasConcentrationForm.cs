/*
 * Turns raw sample arrays into a live gas concentration display. Data enters through inEvent into
 * update, which clones it and raises outEvent; the constructor chains outEvent to toShorts, then
 * to one RMS stage (per-period by default, or rolling), then to toConc, whose outputs go to
 * updateLabels, the embedded oscilloscope and a frame-rate calculator that feeds updateFreqLabel.
 * Those handlers only store values in fields, and timer1_Tick copies them into the labels every
 * 250 ms. The two check boxes swap which RMS stage sits between toShorts and toConc, and CSV
 * capture adds a dataProcessingControl as a second outEvent subscriber. Beer Lambert coefficients
 * and filter widths are edited, saved to and loaded from a text file with fixed header and footer
 * lines, and stored in BeerLambertCoffsPropsDefinition.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;

namespace Jallatia
{
    public partial class gasConcentrationForm : Form
    {

        /// <summary>
        /// Percent to parts per million: 1% is 10000 ppm, so a Concentration of 0.0123 is displayed
        /// as PPM = 123.
        /// </summary>
        private const ushort PercentageToPPM = 10000;
                       
        /// <summary>
        /// Non-null exactly while CSV capture is running; timer1_Tick and
        /// saveCSVFileToolStripMenuItem_Click use null versus non-null as the capture state.
        /// </summary>
        dataProcessingControl DPC = null;
       
        /// <summary>
        /// Hosted inside panel1 by addOSWinToPanel and fed by toConc.outEventInt.
        /// </summary>
        OscilloscopeWindow Osc1 = new OscilloscopeWindow(0,0);

        /// <summary>
        /// Per-period RMS stage; wired between toShorts and toConc by the constructor and whenever
        /// the per-period box is checked.
        /// </summary>
        RMSPerPeriodCalculator toRMSPeriod = null;
        /// <summary>
        /// Rolling RMS stage; wired in place of toRMSPeriod when the rolling box is checked, so
        /// only one RMS stage feeds toConc at a time.
        /// </summary>
        RMSCalculator2 toRMSRolling = null;
        ConvertSamples_Arran toShorts = null;
        ToConcentration toConc = null;

        /// <summary>
        /// Fed by toConc.outEventCSV; its output sets Frequency through updateFreqLabel.
        /// </summary>
        FrameRateCalculator toFrameRate = null;

                
        /// <summary>
        /// Latest concentration in percent, written by updateLabels and read by timer1_Tick.
        /// </summary>
        double Concentration = 0.0;
        /// <summary>
        /// Raw values parsed by loadCoffData from a calibration file, with all spaces removed,
        /// before they are validated and applied.
        /// </summary>
        string RMS_Rolling_string;
        string RMSWidth_string;
        string OutputMovingAvg_string;
        string I_0_string;
        string a_string;
        string b_string;
        string c_string;

        uint[] PrevEmitterState = new uint[2];

        short[,] ForScopes = new short[4, 1];
        double[] BeerCoffArray = new double[4];
        byte NumChannels;
        /// <summary>
        /// Filled from the three emitter and sampling settings just before a dataProcessingControl
        /// is created for CSV capture.
        /// </summary>
        short[] PeaktoPeakVars = new short[3];
        byte[] detectorConfig = new byte[7];
        /// <summary>
        /// Set by updateFreqLabel; until the first frame-rate event it is null, which string
        /// concatenation in timer1_Tick shows as empty text.
        /// </summary>
        string Frequency;
        /// <summary>
        /// These three settings come from the constructor array and are reused each time CSV
        /// capture starts.
        /// </summary>
        short EmitterONSetting;
        short EmitterOFFSetting;
        short SamplingPeriod;
        /// <summary>
        /// Public entry point: whoever produces raw sample data invokes this delegate, which runs
        /// update.
        /// </summary>
        public DataArrivedEvent inEvent = null;
        /// <summary>
        /// Wraps updateLabels so it can be added to toConc.outEventFloat.
        /// </summary>
        public DataArrivedEvent inEventConc = null;
        /// <summary>
        /// Raised by update; toShorts is always subscribed, and a dataProcessingControl is added
        /// while CSV capture runs.
        /// </summary>
        public DataArrivedEvent outEvent = null;

        private static Branding Brand = Branding.Instance;

        /// <summary>
        /// PassedPeaktoPeakVars needs at least three elements: index 0 is the emitter on setting, 1
        /// the emitter off setting and 2 the sampling period; a shorter array throws
        /// IndexOutOfRangeException. Pipeline objects are created before InitializeComponent so
        /// every designer-attached handler finds them.
        /// </summary>
        public gasConcentrationForm(byte PassedNumberofChannels, short[] PassedPeaktoPeakVars)
        {
            // Flag shared with the CSV code; gasConcentrationForm_FormClosing clears it and
            // ConcentrationCalc again.
            CSVPropertiesDefinition.ConcentrationCalcVisible = true;
            NumChannels = PassedNumberofChannels;
            EmitterONSetting = PassedPeaktoPeakVars[0];
            EmitterOFFSetting = PassedPeaktoPeakVars[1];
            SamplingPeriod = PassedPeaktoPeakVars[2];      
            inEvent = new DataArrivedEvent(update);
            inEventConc = new DataArrivedEvent(updateLabels);
            toConc = new ToConcentration();
            toShorts = new ConvertSamples_Arran();
            // The sampling period becomes the converter's divider, cast from short to uint.
            toShorts.setDivider = (uint)SamplingPeriod;
            toRMSPeriod = new RMSPerPeriodCalculator();
            toRMSRolling = new RMSCalculator2();
            toFrameRate = new FrameRateCalculator();
            
            // The designer sets the per-period box to checked before attaching its CheckedChanged
            // handler, so no rewiring happens during this call.
            InitializeComponent();
            Icon = Brand.DefaultFormIcon;
          
            this.PerformLayout();
            this.Text = "Gas Concentration Form";


            // Reset to 1 every time the form is built, so the moving average box always starts at
            // 1.
            BeerLambertCoffsPropsDefinition.Beer_OutputMovingAvg = 1;
            // The box shows the width toConc currently holds rather than a stored setting.
            RMSFilterBox.Text = Convert.ToString(toConc.RMSFilterWidth);
            MovingAvgTextBox.Text = Convert.ToString(BeerLambertCoffsPropsDefinition.Beer_OutputMovingAvg);

            // Coefficients live in static properties, so values applied in an earlier instance of
            // this form reappear in a new one.
            I_0_Box.Text = Convert.ToString(BeerLambertCoffsPropsDefinition.BeerCoff_I0);
            a_Box.Text = Convert.ToString(BeerLambertCoffsPropsDefinition.BeerCoff_a);
            b_Box.Text = Convert.ToString(BeerLambertCoffsPropsDefinition.BeerCoff_b);
            c_Box.Text = Convert.ToString(BeerLambertCoffsPropsDefinition.BeerCoff_c);

            // addOSWinToPanel sets its own limits; the lines below then override the y range to
            // ±32767 and xMin to 0, while xMax stays 400 to match per-period mode.
            addOSWinToPanel(Osc1, panel1);
            Osc1.propertiesForm.yMax = 32767;
            Osc1.propertiesForm.yMin = -32767;
            Osc1.propertiesForm.xMax = 400;
            Osc1.propertiesForm.xMin = 0;
            
            // links convert number of channels to floats
            outEvent += toShorts.inEvent;

            // links convert to floats to rms calc.
            toShorts.outEvent += toRMSPeriod.inEvent;

            // links rms calc to concentration calc
            toRMSPeriod.outEvent += toConc.inEvent;



            // Both RMS stages are set to two channels regardless of NumChannels.
            toRMSPeriod.SetNumChannels(2);
            toRMSRolling.SetNumChannels(2);


            //Links conc calc to form and all other windows like oscilloscope etc
            toConc.outEventFloat += inEventConc;
            // The oscilloscope and the frame-rate calculator subscribe straight to toConc, so they
            // keep receiving data whichever RMS stage is active.
            toConc.outEventInt += Osc1.updateEvent;
            toConc.outEventCSV += toFrameRate.InEvent;

            // The frame-rate output only updates the Frequency field; the label changes on the
            // next timer tick.
            toFrameRate.outEvent += new DataArrivedEvent(updateFreqLabel);

        }

        /// <summary>
        /// TopLevel must be false before a Form can be added to another control's Controls
        /// collection; WinForms throws otherwise. The window is sized to the panel once, and the
        /// panel has no resize handling here.
        /// </summary>
        void addOSWinToPanel(OscilloscopeWindow osWind, Panel pan)
        {
            osWind.TopLevel = false;

            osWind.Size = pan.Size;

            osWind.propertiesForm.yMax = 18000;
            osWind.propertiesForm.yMin = -18000;
            osWind.propertiesForm.xMax = 400;
            osWind.propertiesForm.gridSpacing = 4000;
            
            pan.Controls.Add(osWind);
            osWind.Show();
        }

        /// <summary>
        /// The cast requires a uint[,]; any other array type throws InvalidCastException.
        /// Subscribers receive the clone, so they never share the caller's array. The null check
        /// covers the case where nothing is subscribed to outEvent.
        /// </summary>
        void update(Array data, DateTime time)
        {
       
            uint[,] processdata = (uint[,])data.Clone();
        

            if (outEvent != null)
            {
                outEvent(processdata, time);
            }
        }

        /// <summary>
        /// Expects a double[,] whose element [0,0] is the concentration in percent; the other
        /// elements are ignored.
        /// </summary>
        void updateLabels(Array data,DateTime time)
        {       
            double[,] processdata = (double[,])data.Clone();
            Concentration = processdata[0, 0];
        } 

        /// <summary>
        /// Expects an object[,] and reads the frequency from element [1,0], converting it to text
        /// for display.
        /// </summary>
        void updateFreqLabel(Array data, DateTime time)
        {
            object[,] processdata = (object[,])data.Clone();
            Frequency = Convert.ToString(processdata[1, 0]);                
        }

        /// <summary>
        /// Runs on the UI thread every 250 ms, so the pipeline handlers never touch controls
        /// directly. Example: Concentration 0.01234 shows as 0.0123 and PPM = Math.Round(123.4) =
        /// 123.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            label8.Text = "Concentration ( x ) % =" + Concentration.ToString("0.0000");
            label9.Text = "PPM = " + Math.Round(Concentration * PercentageToPPM).ToString();
            FreqLabel.Text = "Frequency = " + Frequency + " " + "Hz";
            // Keeps the status label and menu text consistent with whether capture is running.
            if (DPC != null)
            {
                statusWrite.Visible = true;
                saveCSVFileToolStripMenuItem.Text = "Stop CSV Capture";
            }
            else
            {
                statusWrite.Visible = false;
                saveCSVFileToolStripMenuItem.Text = "Save to CSV";
            }
        }

        /// <summary>
        /// Validates the two filter boxes independently, so a bad RMS width does not stop a valid
        /// moving average from being applied. Accepted values are 1 to 99 for the RMS width and 1
        /// to 9999 for the moving average. The box MaxLength values of 3 and 4 keep digit-only
        /// input below 65535, so Convert.ToUInt16 cannot overflow here.
        /// </summary>
        private void applyFilterVals_Click(object sender, EventArgs e)
        {
            if (checkIntegerString(RMSFilterBox.Text))
            {
                if ((Convert.ToUInt16(RMSFilterBox.Text) > 0) && (Convert.ToUInt16(RMSFilterBox.Text) < 100))
                {
                    toConc.RMSFilterWidth = Convert.ToUInt32(RMSFilterBox.Text);
                }
                else
                {
                    RMSFilterBox.Text = Convert.ToString(toConc.RMSFilterWidth);
                    MessageBox.Show("Enter an integer between 1 and 100", "RMS Width - Error");
                }
            }
            else
            {
                // checkIntegerString has already shown its own message, so only the previous value
                // is restored.
                RMSFilterBox.Text = Convert.ToString(toConc.RMSFilterWidth);

            }

            if (checkIntegerString(MovingAvgTextBox.Text))
            {
                if ((Convert.ToUInt16(MovingAvgTextBox.Text) > 0) && (Convert.ToUInt16(MovingAvgTextBox.Text) < 10000))
                {
                    toConc.ConcOutputAvgWidth = Convert.ToUInt32(MovingAvgTextBox.Text);
                }
                else
                {
                    MovingAvgTextBox.Text = Convert.ToString(toConc.ConcOutputAvgWidth );
                    MessageBox.Show("Enter an integer between 1 and 10000", "Moving Average - Error");
                }
            }
            else
            {
                MovingAvgTextBox.Text = Convert.ToString(toConc.ConcOutputAvgWidth );

            }
        }

        /// <summary>
        /// Drops the references to the concentration stage and the oscilloscope once the form is
        /// closed.
        /// </summary>
        private void GasConcentrationForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            toConc = null;
            Osc1 = null;
        }

        //Check if input strings in text are valid integers
        public static bool checkIntegerString(String TextField)
        {
            if (String.IsNullOrEmpty(TextField))
            {
                MessageBox.Show("Enter an Integer", "Error");
                return false;
            }

            char[] CharsOfBox = TextField.ToCharArray();

            for (int i = 0; i < CharsOfBox.GetLength(0); i++)
            {
                if (CharsOfBox[i] != '0' && CharsOfBox[i] != '1' && CharsOfBox[i] != '2' && CharsOfBox[i] != '3' && CharsOfBox[i] != '4' && CharsOfBox[i] != '5'
                    && CharsOfBox[i] != '6' && CharsOfBox[i] != '7' && CharsOfBox[i] != '8' && CharsOfBox[i] != '9')
                {
                    MessageBox.Show("Enter an Integer", "Error");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// All four boxes must parse as double in the current culture; if any one fails, none are
        /// applied and all four boxes are reset to the stored values.
        /// </summary>
        private void applyBeerCoffs_Click(object sender, EventArgs e)
        {
            double I_0;
            double a;
            double b;
            double c;
            if (double.TryParse(I_0_Box.Text, out I_0) && double.TryParse(a_Box.Text, out a) && double.TryParse(b_Box.Text, out b) && double.TryParse(c_Box.Text, out c))
            {
                BeerLambertCoffsPropsDefinition.BeerCoff_I0 = I_0;
                BeerLambertCoffsPropsDefinition.BeerCoff_a = a;
                BeerLambertCoffsPropsDefinition.BeerCoff_b = b;
                BeerLambertCoffsPropsDefinition.BeerCoff_c = c;
               
            }
            else
            {
                MessageBox.Show("Only decimal values may be entered", "Error");
                I_0_Box.Text = Convert.ToString(BeerLambertCoffsPropsDefinition.BeerCoff_I0);
                a_Box.Text = Convert.ToString(BeerLambertCoffsPropsDefinition.BeerCoff_a);
                b_Box.Text = Convert.ToString(BeerLambertCoffsPropsDefinition.BeerCoff_b);
                c_Box.Text = Convert.ToString(BeerLambertCoffsPropsDefinition.BeerCoff_c);

            }
        }





        /// <summary>
        /// Saving needs a digit-only RMS width and four parseable coefficients; the moving average
        /// box is written as-is. A non-digit RMS width shows two dialogs, one from
        /// checkIntegerString and one here.
        /// </summary>
        private void saveCoefficientsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (checkIntegerString(RMSFilterBox.Text))
            {
                double I_0;
                double a;
                double b;
                double c;
                if (double.TryParse(I_0_Box.Text, out I_0) && double.TryParse(a_Box.Text, out a) && double.TryParse(b_Box.Text, out b) && double.TryParse(c_Box.Text, out c))
                {
                    String Filename;
                    String appPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    // The target folder is Documents\<company>\<gas demo>\Beer Lambert
                    // Calibration, built from the branding names and created if it is missing.
                    appPath = System.IO.Path.Combine(appPath, Brand.CompanyName() + "\\" + Brand.GasDemoName()+ "\\Beer Lambert Calibration");

                    if (!System.IO.Directory.Exists(appPath))
                    {
                        System.IO.Directory.CreateDirectory(appPath);
                    }

                    SaveFileDialog saveFileDialog1 = new SaveFileDialog();
                    saveFileDialog1.Filter = "*.txt|*.txt";
                    saveFileDialog1.InitialDirectory = appPath;
                    if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                    {
                        Filename = saveFileDialog1.FileName;

                        if (saveFileDialog1.FileName != null && saveFileDialog1.FileName != "")
                        {
                            //saves data to a text file
                            saveCoffData(Filename);
                        }
                        else
                        {
                            MessageBox.Show("Invalid File path", "Error!");
                        }

                    }
                }
                else
                {
                    MessageBox.Show("Ensure valid values are in text fields before saving", "Error!");
                }

            }
            else
            {
                MessageBox.Show("Ensure valid values are in text fields before saving", "Error!");
            }
        }

        /// <summary>
        /// Writes the text currently in the boxes, not the values last applied. The exact header
        /// and footer lines are what loadCoffData checks for, and each value uses the "key = value"
        /// form it parses. FileMode.Create overwrites an existing file, and disposing the writer
        /// also closes the stream.
        /// </summary>
        private void saveCoffData(String Filename)
        {
            String RMSFilter = RMSFilterBox.Text;
            String I_0 = I_0_Box.Text;
            String a = a_Box.Text;
            String b = b_Box.Text;
            String c = c_Box.Text;
            System.IO.FileStream fs = new System.IO.FileStream(Filename, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite);
            using (StreamWriter sw = new StreamWriter(fs))
            {
                sw.WriteLine("This file contains values for the modified Beer Lambert coefficients and RMS filter");
                sw.WriteLine("");
                sw.WriteLine("RMS Rolling = " + Convert.ToString(RMSRollingCheckBox.Checked));
                sw.WriteLine("RMS Emitter Periods = " + RMSFilter);
                sw.WriteLine("Output Moving Average = " + MovingAvgTextBox.Text);
                sw.WriteLine("I_0 = " + I_0);
                sw.WriteLine("a = " + a);
                sw.WriteLine("b = " + b);
                sw.WriteLine("c = " + c);
                sw.WriteLine("");
                sw.WriteLine("End of calibration file");
            }
        }

        /// <summary>
        /// Only the company folder under Documents is checked and used as the dialog's start
        /// folder; the save path's calibration folder lies two levels below it.
        /// </summary>
        private void loadCoefficientsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            String appPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            appPath = System.IO.Path.Combine(appPath, Brand.CompanyName());
            if (!System.IO.Directory.Exists(appPath))
            {
                MessageBox.Show("You must create a calibration file before loading one", "Error!");
                return;

            }

            if (System.IO.Directory.Exists(appPath))
            {
                OpenFileDialog saveFileDialog1 = new OpenFileDialog();
                saveFileDialog1.Filter = "*.txt|*.txt";
                saveFileDialog1.InitialDirectory = appPath;

                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {

                    if (System.IO.File.Exists(saveFileDialog1.FileName))
                    {

                        loadCoffData(saveFileDialog1.FileName);
                    }
                    else
                    {
                        MessageBox.Show("Invalid File path", "Error!");
                    }
                }
            }
        }


        /// <summary>
        /// Reads the file twice. The first pass records the first line and the last non-empty line,
        /// which must equal the exact header and footer text. The second pass skips the header and
        /// scans lines for "key =" substrings. Values are applied only when all seven were found
        /// and pass the integer and double checks; returns true only then.
        /// </summary>
        private bool loadCoffData(String Filename)
        {
            //open text file
            String readline;
            char EqualsSeperater = '=';
            String Left7StringCheckS = "";
            String Left7StringCheckE = "";

            System.IO.FileStream fs = new System.IO.FileStream(Filename, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            using (StreamReader sr = new StreamReader(fs))
            {
                readline = sr.ReadLine();
                if (readline == "This file contains values for the modified Beer Lambert coefficients and RMS filter")
                {
                    Left7StringCheckS = readline;
                }
                // Left7StringCheckE ends as the last non-empty line, so blank lines after the
                // footer are tolerated.
                while (readline != null)
                {
                    //find Start and stop of string for checking file is expected row
                    readline = sr.ReadLine();
                    
                        if (readline != null && readline != "")
                        {
                            Left7StringCheckE = readline;
                        }
                    
                    
                }
                sr.Close();
                fs.Close();
            }

            // check start of file is okay
            if (Left7StringCheckS == "This file contains values for the modified Beer Lambert coefficients and RMS filter" && Left7StringCheckE == "End of calibration file")
            {
                System.IO.FileStream fsp = new System.IO.FileStream(Filename, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                using (StreamReader sr = new StreamReader(fsp))
                {
                    int linecount = System.IO.File.ReadAllLines(Filename).Length;
                    int counter = 1;
                    readline = sr.ReadLine();  //ignore first line as it is header
                    counter++;
                    //loop through text file until end of file reached or calib values are found. Then store all variables
                    while (readline != "End of calibration file" && counter < linecount)
                    {
                      
                        readline = sr.ReadLine();
                        counter++;
                        //check if specific values are present. If so store in a string 
                        if (readline.Contains("RMS Rolling ="))
                        {
                            // Everything after the last '=' is kept and stripped of spaces, so
                            // "I_0 = 1.5" yields "1.5".
                            RMS_Rolling_string = readline.Substring(readline.LastIndexOf(EqualsSeperater) + 1);
                            RMS_Rolling_string = RMS_Rolling_string.Replace(" ", "");
                        }

                        if (readline.Contains("RMS Emitter Periods"))
                        {
                            RMSWidth_string = readline.Substring(readline.LastIndexOf(EqualsSeperater) + 1);
                            RMSWidth_string = RMSWidth_string.Replace(" ", "");


                        }


                        if (readline.Contains("Output Moving Average ="))
                        {
                            OutputMovingAvg_string = readline.Substring(readline.LastIndexOf(EqualsSeperater) + 1);
                            OutputMovingAvg_string = OutputMovingAvg_string.Replace(" ", "");

                        }
                        if (readline.Contains("I_0 ="))
                        {
                            I_0_string = readline.Substring(readline.LastIndexOf(EqualsSeperater) + 1);
                            I_0_string = I_0_string.Replace(" ", "");


                        }
                        if (readline.Contains("a ="))
                        {
                            a_string = readline.Substring(readline.LastIndexOf(EqualsSeperater) + 1);
                            a_string = a_string.Replace(" ", "");


                        }
                        if (readline.Contains("b ="))
                        {
                            b_string = readline.Substring(readline.LastIndexOf(EqualsSeperater) + 1);
                            b_string = b_string.Replace(" ", "");



                        }
                        if (readline.Contains("c ="))
                        {
                            c_string = readline.Substring(readline.LastIndexOf(EqualsSeperater) + 1);
                            c_string = c_string.Replace(" ", "");


                        }

                    }
                }
                //incase file loading fails -> do not overwrite currently applied scope features if any of the scope features or constant values were not found. Load the whole set or none.
                if (RMSWidth_string != null && I_0_string != null && a_string != null && b_string != null && c_string != null && OutputMovingAvg_string != null &&  RMS_Rolling_string != null)
                {
                    //check if scope values are valid and convert if necessary. Same for beer lambert constants
                    double I_0;
                    double a;
                    double b;
                    double c;
                    if (checkIntegerString(RMSWidth_string) && (double.TryParse(I_0_string, out I_0) && double.TryParse(a_string, out a) && double.TryParse(b_string, out b) && double.TryParse(c_string, out c)) && checkIntegerString(OutputMovingAvg_string))
                    {

                        // Matches the "True" text that Convert.ToString(bool) writes in
                        // saveCoffData; any other value selects per-period RMS.
                        if (RMS_Rolling_string == "True")
                        {
                            // Changing Checked fires the CheckedChanged handlers, which rewire the
                            // RMS stage, set the multiplier and adjust the oscilloscope x range.
                            RMSPerEmitPeriodCheckBox.Checked = false;
                            RMSRollingCheckBox.Checked = true;
                            BeerLambertCoffsPropsDefinition.Beer_RMSRollingFilter = true;
                        }

                        else
                        {
                            RMSPerEmitPeriodCheckBox.Checked = true;
                            RMSRollingCheckBox.Checked = false;
                            BeerLambertCoffsPropsDefinition.Beer_RMSRollingFilter = false;
                        }


                        // Out-of-range widths are skipped silently while the coefficients below
                        // are still applied. A digit string above 65535 makes Convert.ToUInt16
                        // throw OverflowException.
                        if ((Convert.ToUInt16(RMSWidth_string) > 0) && (Convert.ToUInt16(RMSWidth_string) < 100))
                        {
                            RMSFilterBox.Text = RMSWidth_string;
                            toConc.RMSFilterWidth = Convert.ToUInt32(RMSFilterBox.Text);
                        }

                        if ((Convert.ToUInt16(OutputMovingAvg_string) > 0) && (Convert.ToUInt16(OutputMovingAvg_string) < 10000))
                        {
                           
                            MovingAvgTextBox.Text = OutputMovingAvg_string;
                            toConc.ConcOutputAvgWidth = Convert.ToUInt32(OutputMovingAvg_string);


                        }



                        I_0_Box.Text = I_0_string;
                        a_Box.Text = a_string;
                        b_Box.Text = b_string;
                        c_Box.Text = c_string;
                        BeerLambertCoffsPropsDefinition.BeerCoff_I0 = I_0;
                        BeerLambertCoffsPropsDefinition.BeerCoff_a = a;
                        BeerLambertCoffsPropsDefinition.BeerCoff_b = b;
                        BeerLambertCoffsPropsDefinition.BeerCoff_c = c;
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                MessageBox.Show("Start or end of file not as expected.");
                return false;
            }

        }


        /// <summary>
        /// Clears the shared CSV flags and closes any capture files when the form is closed with
        /// capture still running.
        /// </summary>
        void gasConcentrationForm_FormClosing(object sender, FormClosingEventArgs e)
        {         
            CSVPropertiesDefinition.ConcentrationCalc = false;        
            CSVPropertiesDefinition.ConcentrationCalcVisible = false;
            if (DPC != null)
            {
                DPC.closeAllFiles();
            }

        }

        /// <summary>
        /// The menu text and DPC always change together, so the else branch runs only while DPC is
        /// set, and stops capture.
        /// </summary>
        private void saveCSVFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (DPC == null && saveCSVFileToolStripMenuItem.Text == "Save to CSV")
            {
                CSVDialogueFile csvFileCreator = new CSVDialogueFile();               
                // Abort means the user cancelled; any other dialog result starts capture with the
                // file name, sample limit and time option chosen in the dialog.
                if (csvFileCreator.ShowDialog() == DialogResult.Abort)
                {
                // Do nothing. User cancelled CSV saving.
                }
                else
                {
                    PeaktoPeakVars[0] = EmitterONSetting;
                    PeaktoPeakVars[1] = EmitterOFFSetting;
                    PeaktoPeakVars[2] = SamplingPeriod;

                    // The new dataProcessingControl receives the same raw data as the
                    // concentration pipeline, because it subscribes to outEvent.
                    DPC = new dataProcessingControl(NumChannels, csvFileCreator.FileName, csvFileCreator.maxNoSamples, csvFileCreator.isTime, PeaktoPeakVars);
                    outEvent += DPC.inEvent;
                    saveCSVFileToolStripMenuItem.Text = "Stop CSV Capture";
                    // Filter and constants groups are disabled for the whole capture, so those
                    // settings cannot change while a file is being written.
                    groupBox3.Enabled = false;
                    groupBox4.Enabled = false;
                }

            }
            else
            {
                // Unsubscribing before closing keeps data from reaching the capture files after
                // they are closed.
                outEvent -= DPC.inEvent;
                DPC.closeAllFiles();
                DPC = null;
                saveCSVFileToolStripMenuItem.Text = "Save to CSV";
                groupBox3.Enabled = true;
                groupBox4.Enabled = true;
            }
        }

        private void cSVFileOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu text shows whether capture is running; options can be changed only while it
            // is stopped.
            if (saveCSVFileToolStripMenuItem.Text == "Save to CSV")
            {
                CSV_File_Writer_Options csvWriter = new CSV_File_Writer_Options();

                csvWriter.ShowDialog();
            }
            else
            {
                MessageBox.Show("Cannot alter CSV Options - Data capture is in progress.");
            }
        }

        /// <summary>
        /// The two box handlers re-enter each other: setting one box fires the other box's handler,
        /// which wires its own stage. Each branch therefore removes all four links before adding
        /// its pair, leaving exactly one RMS stage subscribed. Per-period mode uses multiplier 1
        /// and an x range of 400, and rolling mode uses 100 and 4000.
        /// </summary>
        private void rMSPerEmitPeriodCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (RMSPerEmitPeriodCheckBox.Checked == true)
            {
                RMSRollingCheckBox.Checked = false;
                toShorts.outEvent -= toRMSPeriod.inEvent;
                toRMSPeriod.outEvent -= toConc.inEvent;
                toShorts.outEvent -= toRMSRolling.inEvent;
                toRMSRolling.outEvent -= toConc.inEvent;
                BeerLambertCoffsPropsDefinition.Beer_RMSRollingFilter = false;
                toConc.RMSFilterWidthMultiplier = 1;

                toShorts.outEvent += toRMSPeriod.inEvent;
                toRMSPeriod.outEvent += toConc.inEvent;
                Osc1.propertiesForm.xMax = 400;
                Osc1.updateLabels();

            }
            else
            {
                // Unchecking this box checks the rolling box, whose handler runs fully before the
                // rewiring below.
                RMSRollingCheckBox.Checked = true;

                toShorts.outEvent -= toRMSPeriod.inEvent;
                toRMSPeriod.outEvent -= toConc.inEvent;
                toShorts.outEvent -= toRMSRolling.inEvent;
                toRMSRolling.outEvent -= toConc.inEvent;

                BeerLambertCoffsPropsDefinition.Beer_RMSRollingFilter = true;
                toConc.RMSFilterWidthMultiplier = 100;

                toShorts.outEvent += toRMSRolling.inEvent;
                toRMSRolling.outEvent += toConc.inEvent;
                Osc1.propertiesForm.xMax = 4000;
                Osc1.updateLabels();
              
            }


        }

        /// <summary>
        /// Mirror of rMSPerEmitPeriodCheckBox_CheckedChanged with the roles reversed; the settings
        /// for each mode must stay identical in both handlers.
        /// </summary>
        private void rMSRollingCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (RMSRollingCheckBox.Checked == true)
            {
                RMSPerEmitPeriodCheckBox.Checked = false;
                toShorts.outEvent -= toRMSPeriod.inEvent;
                toRMSPeriod.outEvent -= toConc.inEvent;
                toShorts.outEvent -= toRMSRolling.inEvent;
                toRMSRolling.outEvent -= toConc.inEvent;

                BeerLambertCoffsPropsDefinition.Beer_RMSRollingFilter = true;
                toConc.RMSFilterWidthMultiplier = 100;

                toShorts.outEvent += toRMSRolling.inEvent;
                toRMSRolling.outEvent += toConc.inEvent;
                Osc1.propertiesForm.xMax = 4000;
                Osc1.updateLabels();
              
            }
            else
            {
                // Unchecking the rolling box checks the per-period box, so one of the two modes is
                // always selected.
                RMSPerEmitPeriodCheckBox.Checked = true;

                toShorts.outEvent -= toRMSPeriod.inEvent;
                toRMSPeriod.outEvent -= toConc.inEvent;
                toShorts.outEvent -= toRMSRolling.inEvent;
                toRMSRolling.outEvent -= toConc.inEvent;
                BeerLambertCoffsPropsDefinition.Beer_RMSRollingFilter = false;
                toConc.RMSFilterWidthMultiplier = 1;

                toShorts.outEvent += toRMSPeriod.inEvent;
                toRMSPeriod.outEvent += toConc.inEvent;
                Osc1.propertiesForm.xMax = 400;
                Osc1.updateLabels();

            }
        }


      
    }
}
