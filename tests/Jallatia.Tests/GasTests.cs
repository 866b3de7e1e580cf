/*
 * Drives the gas concentration screen end to end through the main form and a StandIn board.
 * OpenGasScreen connects, routes both scopes, starts the emitter at 5 Hz, opens the screen and
 * applies Beer-Lambert coefficients chosen so that the expected concentration is known. The first
 * test checks the computed concentration, its PPM label, the frame rate and the scope, and that
 * closing drops exactly one handler from the detector. The second checks that coefficients saved
 * over a longer file load back, and the third runs a CSV capture and checks which files appear and
 * how their rows agree. Each test closes any gas screen left open in finally, and the CSV test
 * also resets the static CSVPropertiesDefinition flags it set.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Jallatia.Tests
{
    /// <summary>The gas concentration screen, opened from the main form's File menu while the board streams.</summary>
    public class GasTests
    {
        /// <summary>
        /// Connects, opens the Expert View, routes Scope 1 (the screen's signal) to device U1's
        /// channel 2 and Scope 2 (its reference) to U1's channel 3 in the Scope Settings lists,
        /// runs the emitter at 5 Hz and opens the gas screen.
        /// </summary>
        static gasConcentrationForm OpenGasScreen(ezPyro_Evaluation_Tool form, StandIn board)
        {
            form.Connect(board.Port);
            form.Get<ToolStripMenuItem>("detailedViewToolStripMenuItem").PerformClick();
            form.Get<TabControl>("tabControl1").SelectedTab = form.Get<TabPage>("tabPageScope");
            form.Get<ComboBox>("comboBox2").SelectedItem = "Device U1 - Channel 2";
            form.Get<ComboBox>("comboBox3").SelectedItem = "Device U1 - Channel 3";
            form.Get<TabControl>("tabControl1").SelectedTab = form.Get<TabPage>("tabPage1");
            form.Get<TextBox>("FrequencyInputBox").Text = "5";
            MainForm.Click(form, "ApplyFrequency");
            MainForm.Click(form, "EmitterOnOffButton");
            form.Get<ToolStripMenuItem>("gasConcentrationToolStripMenuItem").PerformClick();
            // The pump lets the menu handler create and show the screen; Single then fails if none
            // or more than one gas screen is open.
            MainForm.Pump(200);
            var gas = Application.OpenForms.OfType<gasConcentrationForm>().Single();
            // I0 2, a 1, b 1, c 1: with signal and noise of equal RMS the concentration is -ln(0.5) %.
            DialogTests.Field<TextBox>(gas, "I_0_Box").Text = "2";
            DialogTests.Field<TextBox>(gas, "a_Box").Text = "1";
            DialogTests.Field<TextBox>(gas, "b_Box").Text = "1";
            DialogTests.Field<TextBox>(gas, "c_Box").Text = "1";
            // Ui.Click raises OnClick directly, so the coefficients are applied even if the button
            // is not shown.
            Ui.Click(DialogTests.Field<Button>(gas, "ApplyBeerCoffs"));
            return gas;
        }

        [Fact]
        public void TheGasScreenTurnsTheBoardsFramesIntoAConcentrationAndLetsGoWhenClosed()
        {
            using (var board = new StandIn())
            {
                var form = MainForm.Start();
                try
                {
                    var gas = OpenGasScreen(form, board);
                    // Waits up to 8 s for label9 to leave "PPM = 0", that is, for the first
                    // concentration to arrive.
                    Assert.True(Ui.Until(() => DialogTests.Field<Label>(gas, "label9").Text != "PPM = 0", 8000));
                    MainForm.Pump(1500);
                    double concentration = DialogTests.Field<double>(gas, "Concentration");
                    // The expected value is -ln(0.5), about 0.693 %, and the range leaves room for
                    // noise in both RMS figures.
                    Assert.InRange(concentration, 0.3, 1.2);
                    // The third space-separated token of label9 is the PPM figure; 1 % is 10000
                    // ppm, so 0.3 to 1.2 % becomes 3000 to 12000, and 0.693 % is about 6931.
                    Assert.InRange(int.Parse(DialogTests.Field<Label>(gas, "label9").Text.Split(' ')[2]), 3000, 12000);
                    // The rate settles once 100 periods have been timed; here it only has to be shown.
                    Assert.True(double.Parse(DialogTests.Field<Label>(gas, "FreqLabel").Text.Split(' ')[2]) > 0);
                    // Osc1's data buffer must already hold more than three values.
                    Assert.True(DialogTests.Field<OscilloscopeWindow>(gas, "Osc1").dataRef.getDataLength() > 3);

                    // Counting the detector's delegates before and after the close shows that the
                    // screen removes exactly one handler when it closes.
                    int before = MainForm.Detector.cloneDelegateList().GetInvocationList().Length;
                    gas.Close();
                    MainForm.Pump(200);
                    Assert.Equal(before - 1, MainForm.Detector.cloneDelegateList().GetInvocationList().Length);
                }
                finally
                {
                    // Screens left open by a failing assertion are closed before MainForm.Close
                    // disconnects a live detector and disposes the main form.
                    foreach (var open in Application.OpenForms.OfType<gasConcentrationForm>().ToArray()) open.Close();
                    MainForm.Close(form);
                }
            }
        }

        [Fact]
        public void CoefficientsSavedOverALongerFileLoadBack()
        {
            // The screen is built directly with no board, so only its coefficient file handling is
            // exercised.
            var gas = new gasConcentrationForm(2, new short[] { 100, 100, 10 });
            try
            {
                string file = Path.Combine(Path.GetTempPath(), "coefficients-" + Guid.NewGuid().ToString("N") + ".txt");
                // The file first holds 5000 characters, more than the saved coefficients; loading
                // back only passes if the save replaces the old content or the loader disregards
                // what follows its own data.
                File.WriteAllText(file, new string('x', 5000));
                DialogTests.Field<TextBox>(gas, "RMSFilterBox").Text = "7";
                DialogTests.Field<TextBox>(gas, "I_0_Box").Text = "0.25";
                // saveCoffData and loadCoffData are private, so they are reached by reflection
                // with the file path as their one argument.
                gas.GetType().GetMethod("saveCoffData", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(gas, new object[] { file });
                // Changing the boxes before loading makes the later asserts prove that the values
                // came from the file.
                DialogTests.Field<TextBox>(gas, "RMSFilterBox").Text = "1";
                DialogTests.Field<TextBox>(gas, "I_0_Box").Text = "9";
                Assert.True((bool)gas.GetType().GetMethod("loadCoffData", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(gas, new object[] { file }));
                Assert.Equal("7", DialogTests.Field<TextBox>(gas, "RMSFilterBox").Text);
                Assert.Equal("0.25", DialogTests.Field<TextBox>(gas, "I_0_Box").Text);
                // Loading also sets the filter width on the toConc stage, not only the text in its
                // box.
                Assert.Equal(7u, DialogTests.Field<ToConcentration>(gas, "toConc").RMSFilterWidth);
            }
            finally
            {
                gas.Close();
            }
        }

        [Fact]
        public void CsvCaptureWritesTheFilesOfTheChosenOptions()
        {
            using (var board = new StandIn())
            {
                var form = MainForm.Start();
                try
                {
                    var gas = OpenGasScreen(form, board);
                    // The handler is armed before the click because the options dialog opens
                    // modally and PerformClick does not return until it closes.
                    Ui.WhenShown<CSV_File_Writer_Options>(options =>
                    {
                        foreach (string box in new[] { "checkBoxRawData", "checkBoxRMSPerPeriod", "checkBoxPeakToPeak", "checkBoxConcentration", "checkBoxConcentrationPerEmit" })
                            DialogTests.Field<CheckBox>(options, box).Checked = true;
                        // Rolling RMS is left unticked, so no file for it should appear.
                        DialogTests.Field<CheckBox>(options, "checkBoxRMSRolling").Checked = false;
                        DialogTests.Field<Button>(options, "buttonOK").PerformClick();
                    });
                    DialogTests.Field<ToolStripMenuItem>(gas, "cSVFileOptionsToolStripMenuItem").PerformClick();
                    // A random six-character name keeps files from earlier runs in the working
                    // directory out of the match.
                    string name = "gas" + Guid.NewGuid().ToString("N").Substring(0, 6);
                    Ui.WhenShown<CSVDialogueFile>(dialog =>
                    {
                        DialogTests.Field<TextBox>(dialog, "textBoxFileName").Text = name;
                        DialogTests.Field<Button>(dialog, "buttonOK").PerformClick();
                    });
                    // The first click starts writing; after three seconds of streaming, the second
                    // click stops it.
                    DialogTests.Field<ToolStripMenuItem>(gas, "saveCSVFileToolStripMenuItem").PerformClick();
                    MainForm.Pump(3000);
                    DialogTests.Field<ToolStripMenuItem>(gas, "saveCSVFileToolStripMenuItem").PerformClick();
                    gas.Close();

                    string dir = SensorConfiguration.Instance.WorkingDirectory;
                    string[] written = Directory.GetFiles(dir, name + "*").Select(Path.GetFileName).OrderBy(f => f).ToArray();
                    // Exactly four files are expected, in name order: concentration, raw,
                    // per-period RMS and peak-to-peak; the per-emit concentration option adds no
                    // file of its own.
                    Assert.Equal(new[] { name + ".Concentration.csv", name + ".csv", name + ".periodRMS.csv", name + ".pp.csv" }, written);
                    string[] periods = File.ReadAllLines(Path.Combine(dir, name + ".periodRMS.csv")).Where(l => l != "").ToArray();
                    // One row per emitter period: about 5 a second, the frame column as the board counts.
                    Assert.InRange(periods.Length - 1, 10, 20);
                    string[] raw = File.ReadAllLines(Path.Combine(dir, name + ".csv")).Where(l => l != "").ToArray();
                    // Each raw data row and each period row, with trailing commas trimmed, must
                    // split into as many fields as raw[1] does untrimmed.
                    Assert.All(raw.Skip(1).Concat(periods), row => Assert.Equal(raw[1].Split(',').Length, row.TrimEnd(',').Split(',').Length));
                    // The frame column is taken as the second field from the end of raw[1], and
                    // the same index is read in the period rows.
                    int frame = raw[1].Split(',').Length - 2;
                    ushort first = ushort.Parse(periods[1].Split(',')[frame]);
                    // The first period's frame number must appear in some raw row after raw[1],
                    // which ties the period file to the board's own counter.
                    Assert.Contains(raw.Skip(2), r => ushort.Parse(r.Split(',')[frame]) == first);
                    // The third field of each concentration row must fall in the same 0.3 to 1.2
                    // range as on the screen.
                    double[] concentrations = File.ReadAllLines(Path.Combine(dir, name + ".Concentration.csv")).Skip(1).Where(l => l != "").Select(l => double.Parse(l.Split(',')[2])).ToArray();
                    Assert.NotEmpty(concentrations);
                    Assert.All(concentrations, c => Assert.InRange(c, 0.3, 1.2));
                }
                finally
                {
                    foreach (var open in Application.OpenForms.OfType<gasConcentrationForm>().ToArray()) open.Close();
                    // These static options outlive the test, so they are cleared for the tests
                    // that follow.
                    CSVPropertiesDefinition.RawDataWrite = CSVPropertiesDefinition.RMSPerPeriod = CSVPropertiesDefinition.PeakToPeak = false;
                    CSVPropertiesDefinition.ConcentrationCalc = CSVPropertiesDefinition.ConcentrationDataPerEmit = false;
                    MainForm.Close(form);
                }
            }
        }
    }
}
