/*
 * Exercises CSV streaming from the File menu, the timed-write options, and the register settings
 * files. StartCsv registers a handler that fills in the CSV file dialog and presses OK before it
 * clicks the menu item; clicking that item a second time stops streaming. Some dialogs set shared
 * static state: the saturation-suppress flag and the CSV timing options. The tests therefore reset
 * that state in finally blocks, so that later tests start from the defaults. The settings test
 * saves registers to a file, changes them, reloads them, and checks that a saved default file is
 * loaded again on the next connect.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Jallatia.Tests
{
    /// <summary>File > Save to CSV, CSV File Options, and the register settings files.</summary>
    public class CsvAndSettingsTests
    {
        static void StartCsv(ezPyro_Evaluation_Tool form, string name)
        {
            // The handler is registered before the click so that it is in place when the dialog
            // opens.
            Ui.WhenShown<CSVDialogueFile>(dialog =>
            {
                DialogTests.Field<TextBox>(dialog, "textBoxFileName").Text = name;
                DialogTests.Field<Button>(dialog, "buttonOK").PerformClick();
            });
            form.Get<ToolStripMenuItem>("saveToCSVToolStripMenuItem").PerformClick();
        }

        [Fact]
        public void CsvStreamingWritesMatchingColumnsAndRenamesASaturatedFile()
        {
            using (var board = new StandIn())
            {
                var form = MainForm.Start();
                try
                {
                    form.Connect(board.Port);
                    string name = "stream" + Guid.NewGuid().ToString("N").Substring(0, 6);
                    StartCsv(form, name);
                    // Lets unsaturated rows collect before the gain is raised.
                    MainForm.Pump(1500);
                    // Gain 64 on every channel with the emitter on drives the board into saturation.
                    int warnings = 0;
                    // Counts each saturation warning and ticks its suppress box so that no further
                    // warnings appear; the test expects exactly one.
                    Ui.WhenShown<SaturationWarning>(w =>
                    {
                        warnings++;
                        DialogTests.Field<CheckBox>(w, "checkBoxSuppress").Checked = true;
                        DialogTests.Field<Button>(w, "buttonOK").PerformClick();
                    });
                    MainForm.Detector.reg_CCP = new byte[] { 0x01, 0x01, 0x01, 0x01, 0x01 };
                    Ui.Click(form.Get<Button>("EmitterOnOffButton"));
                    MainForm.Pump(1500);
                    form.Get<ToolStripMenuItem>("saveToCSVToolStripMenuItem").PerformClick();
                    // After the second click the menu text is back to "Save to CSV", so streaming
                    // has stopped.
                    Assert.Equal("Save to CSV", form.Get<ToolStripMenuItem>("saveToCSVToolStripMenuItem").Text);
                    MainForm.Pump(300);

                    string dir = SensorConfiguration.Instance.WorkingDirectory;
                    // Once saturation occurs, the file is renamed with a "Saturation_Occurred_"
                    // prefix and the plain name no longer exists.
                    Assert.False(File.Exists(Path.Combine(dir, name + ".csv")));
                    // Blank lines are dropped so that the row checks below see only header and
                    // data lines.
                    string[] lines = File.ReadAllLines(Path.Combine(dir, "Saturation_Occurred_" + name + ".csv")).Where(l => l != "").ToArray();
                    Assert.Equal(1, warnings);
                    Assert.StartsWith("Saturation Detected", lines[0]);
                    int columns = lines[1].Split(',').Length;
                    Assert.StartsWith("Time,Approximate Time (ms),Unassigned,Sensor 1 Ch2,Sensor 2 Ch2,", lines[1]);
                    Assert.True(lines.Length > 100);
                    // Every data row, saturated rows included, has as many cells as the header, so
                    // the "(Saturated)" mark is inside a cell and is not an extra column.
                    Assert.All(lines.Skip(2), row => Assert.Equal(columns, row.Split(',').Length));
                    Assert.Contains(lines.Skip(2), row => row.Contains("(Saturated)"));
                }
                finally
                {
                    // The suppress box ticked in the handler changes shared state, so it is
                    // cleared here for later tests.
                    ezPyro_Evaluation_Tool.setSaturationChecked(false);
                    MainForm.Close(form);
                }
            }
        }

        [Fact]
        public void TimedCsvOptionsWriteInBursts()
        {
            using (var board = new StandIn())
            {
                var form = MainForm.Start();
                try
                {
                    form.Connect(board.Port);
                    Ui.WhenShown<ET_CSV_File_Writer_Options>(options =>
                    {
                        DialogTests.Field<CheckBox>(options, "checkBoxUseTiming").Checked = true;
                        // Timing on: a two-second period of which one second is written.
                        DialogTests.Field<NumericUpDown>(options, "numericSeconds").Value = 2;
                        DialogTests.Field<NumericUpDown>(options, "numericWriteTime").Value = 1;
                        DialogTests.Field<Button>(options, "buttonOK").PerformClick();
                    });
                    form.Get<ToolStripMenuItem>("cSVFileOptionsToolStripMenuItem").PerformClick();
                    string name = "bursts" + Guid.NewGuid().ToString("N").Substring(0, 6);
                    StartCsv(form, name);
                    // About six seconds of streaming covers about three write periods.
                    MainForm.Pump(6000);
                    form.Get<ToolStripMenuItem>("saveToCSVToolStripMenuItem").PerformClick();

                    // Skips the two lines before the data and any blank lines, then reads column
                    // 1, the approximate time in milliseconds.
                    long[] elapsed = File.ReadAllLines(Path.Combine(SensorConfiguration.Instance.WorkingDirectory, name + ".csv"))
                        .Skip(2).Where(l => l != "").Select(l => long.Parse(l.Split(',')[1])).ToArray();
                    // Every two seconds, one second written.
                    long[] gaps = elapsed.Zip(elapsed.Skip(1), (a, b) => b - a).ToArray();
                    // A gap of more than 600 ms between rows shows a pause between bursts. The
                    // failure message lists the row count, the gaps over 20 ms, and the first and
                    // last times.
                    Assert.True(gaps.Any(g => g > 600), elapsed.Length + " rows, gaps " + string.Join(",", gaps.Where(g => g > 20)) + " first " + elapsed.FirstOrDefault() + " last " + elapsed.LastOrDefault());
                    // A lower and upper bound on the number of rows written across the bursts.
                    Assert.True(elapsed.Length > 100 && elapsed.Length < 400, elapsed.Length + " rows");
                }
                finally
                {
                    // Resets the shared timing options so that later CSV tests stream without
                    // pauses.
                    ezPyro_Evaluation_Tool.getCSVFileOptions(false, new ushort[] { 0, 0, 0 }, 0);
                    MainForm.Close(form);
                }
            }
        }

        [Fact]
        public void SettingsSavedAndLoadedRestoreTheRegistersAndTheDefaultLoadsOnConnect()
        {
            using (var board = new StandIn())
            {
                var form = MainForm.Start();
                var boxes = Ui.DismissMessageBoxes(form);
                try
                {
                    form.Connect(board.Port);
                    var detector = MainForm.Detector;
                    // U1's channel 2 at gain 64, where the other devices keep gain 1.
                    form.Get<ToolStripMenuItem>("detailedViewToolStripMenuItem").PerformClick();
                    var channel2 = form.Get<TextBox>("textBoxCCP2");
                    // This text entry sets the selected device's channel 2 byte, and the apply
                    // button writes it to the registers.
                    channel2.Text = "00000001";
                    MainForm.Click(form, "buttonApplyCCP");
                    string file = Path.Combine(Path.GetTempPath(), "settings-" + Guid.NewGuid().ToString("N") + ".txt");
                    // A longer file already there must not leave its tail behind.
                    File.WriteAllText(file, new string('x', 20000));
                    // The saved file must replace the 20000 characters, or the reload below would
                    // not succeed.
                    form.Call("saveConfigFileData", file);
                    // A copy of Config, taken before the changes, to compare with what the reload
                    // restores.
                    byte[] configBefore = (byte[])detector.Config.Clone();

                    detector.SelectedDevice = 0;
                    // Sets index 1 to 0x49, which differs from the saved 0x09, so the reload can
                    // be seen.
                    detector.reg_AFE = new byte[] { 9, 0x49, 0, 0, 0 };
                    Assert.Equal(0x49, detector.reg_AFE[1]);
                    channel2.Text = "00001101";
                    MainForm.Click(form, "buttonApplyCCP");
                    // loadConfigFileData returns true when it accepts the file.
                    Assert.True((bool)form.Call("loadConfigFileData", file));
                    // The boxes show the selected device U1, not the last device loaded.
                    Assert.Equal("00000001", channel2.Text);
                    // The device is selected again before reading, because reg_AFE is read for the
                    // selected device.
                    detector.SelectedDevice = 0;
                    Assert.Equal(0x09, detector.reg_AFE[1]);
                    Assert.Equal(configBefore, detector.Config);

                    // A file that is not a settings file is refused.
                    File.WriteAllText(file, "Something else\nEnd of Config\n");
                    // The file is refused even though it has an "End of Config" line, so that line
                    // alone does not make a settings file.
                    Assert.False((bool)form.Call("loadConfigFileData", file));

                    // Default.txt is loaded on the next connect.
                    form.Call("saveConfigFileData", form.Get<string>("DefaultConfigFilePath"));
                    detector.SelectedDevice = 0;
                    detector.reg_AFE = new byte[] { 9, 0x49, 0, 0, 0 };
                    form.Get<ToolStripMenuItem>("disconnectToolStripMenuItem").PerformClick();
                    // The count taken here lets the next assertion pick out the one message box
                    // shown while connecting.
                    int before = boxes();
                    form.Connect(board.Port);
                    Assert.Equal(before + 1, boxes());
                    MainForm.Detector.SelectedDevice = 0;
                    Assert.Equal(0x09, MainForm.Detector.reg_AFE[1]);
                }
                finally
                {
                    // Default settings are removed so that later connects do not load them.
                    File.Delete(form.Get<string>("DefaultConfigFilePath"));
                    MainForm.Close(form);
                }
            }
        }
    }
}
