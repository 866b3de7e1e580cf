/*
 * Drives the main form's capture jobs end to end and checks the CSV files they write. Each test
 * opens a board on a serial port, connects the form to it, fills in the form's text boxes, and
 * clicks a start button. It then polls until the button text returns to its idle label, reads the
 * file back, and asserts on it. Every test creates its own temporary folder through NewFolder, so
 * written files never meet files from another test. The sequence tests also open a chopper on a
 * second port and check that each step gets its own file name.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Jallatia.Tests
{
    /// <summary>The main form's file jobs against the stand-ins, reading the files they write.</summary>
    public class CaptureTests
    {
        /// <summary>
        /// Gives each test an empty folder of its own: the "N" format writes the GUID as 32 hex
        /// digits with no hyphens. The folder is created here because the capture jobs write into
        /// it and the tests list its contents.
        /// </summary>
        static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "jallatia-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void FastCaptureWritesHeaderStatisticsAndSamplesThenReturnsToStart()
        {
            using (var board = new StandIn())
            {
                var form = MainForm.Start();
                try
                {
                    // Connecting to the board's port must come before any capture button is
                    // clicked.
                    form.Connect(board.Port);
                    // Without a file name nothing starts, and the Data Capture tab stays usable.
                    var boxes = Ui.DismissMessageBoxes(form);
                    // The file name is cleared first so that the refused start can be seen.
                    form.Get<TextBox>("textFileName").Text = "";
                    Ui.Click(form.Get<Button>("buttonCapture"));
                    // Waits up to three seconds for exactly one message box: the refusal.
                    Assert.True(Ui.Until(() => boxes() == 1, 3000));
                    Assert.True(form.Get<Button>("button_CaptureTest").Enabled);
                    // The later assertions expect rows ending in both ON and OFF.
                    Ui.Click(form.Get<Button>("EmitterOnOffButton"));
                    string file = Path.Combine(NewFolder(), "fast.csv");
                    form.Get<TextBox>("textFileName").Text = file;
                    // With a multiplier of 1 the file holds 1024 sample rows.
                    form.Get<TextBox>("textBoxMultiFast").Text = "1";
                    Ui.Click(form.Get<Button>("buttonCapture"));
                    // A capture is finished once the button text returns to "Start Capture". The
                    // test allows up to thirty seconds for that.
                    Assert.True(Ui.Until(() => form.Get<Button>("buttonCapture").Text == "Start Capture", 30000));

                    string[] lines = File.ReadAllLines(file);
                    Assert.Equal("# Jallatia Data Capture File", lines[0]);
                    string[] stats = lines.Where(l => l.StartsWith("Average for channel")).ToArray();
                    // Sample rows are all the lines after the "#Time" column header.
                    string[] rows = lines.SkipWhile(l => !l.StartsWith("#Time")).Skip(1).ToArray();
                    // Five statistics lines, one per channel, where stats[1] is the line for
                    // channel 1.
                    Assert.Equal(5, stats.Length);
                    Assert.Equal(1024, rows.Length);
                    Assert.Contains(rows, r => r.EndsWith(",ON"));
                    Assert.Contains(rows, r => r.EndsWith(",OFF"));
                    // The statistics are those of the rows: channel 1's average and peak to peak.
                    int[] ch1 = rows.Select(r => int.Parse(r.Split(',')[3])).ToArray();
                    // Column 3 of each row is channel 1. The average is floored and zero-padded to
                    // five digits, so a mean of 1234.7 must appear as "01234".
                    Assert.Contains(string.Format("Average for channel 1: {0:D5}", (int)Math.Floor(ch1.Average())), stats[1]);
                    // Peak to peak is the largest sample minus the smallest; samples of 100 and
                    // 140 give 40.
                    Assert.Contains("Peak to Peak: " + (ch1.Max() - ch1.Min()), stats[1]);
                }
                finally
                {
                    MainForm.Close(form);
                }
            }
        }

        [Fact]
        public void TestCaptureFilesUnderItsTypeAndClosesTheFileWhenDone()
        {
            using (var board = new StandIn())
            {
                var form = MainForm.Start();
                try
                {
                    form.Connect(board.Port);
                    string dir = NewFolder();
                    // The job writes into a subfolder named after the measure type, so that folder
                    // must already exist under the chosen directory.
                    Directory.CreateDirectory(Path.Combine(dir, "Noise Data"));
                    form.Get<TextBox>("textBox_Test01Dir").Text = dir;
                    // The trailing space is part of the type and carries into the folder, file and
                    // comment text.
                    form.Get<ComboBox>("comboBoxMeasureType").Text = "Noise ";
                    form.Get<TextBox>("textTest02Num").Text = "12";
                    form.Get<TextBox>("textTest03Freq").Text = "5";
                    form.Get<TextBox>("textTest7Samp").Text = "1";
                    form.Get<TextBox>("textBoxMultiFast").Text = "9";
                    Ui.Click(form.Get<Button>("button_CaptureTest"));
                    // The same idle-text check as the fast capture, this time on the test-capture
                    // button.
                    Assert.True(Ui.Until(() => form.Get<Button>("button_CaptureTest").Text == "Start Capture", 30000));
                    // Pumps messages briefly so the form can finish closing its writer after the
                    // button text resets.
                    MainForm.Pump(300);

                    // A null outFile field shows the form dropped its writer once the run ended.
                    Assert.Null(form.Get<StreamWriter>("outFile"));
                    // The file name joins the type, textTest02Num and textTest03Freq with
                    // underscores: "Noise " + "_12" + "_5".
                    string[] lines = File.ReadAllLines(Path.Combine(dir, "Noise Data", "Noise _12_5.csv"));
                    Assert.Contains("#Comments:,Noise ,", lines[8]);
                    Assert.Equal(1024, lines.SkipWhile(l => !l.StartsWith("#Time")).Skip(1).Count());
                }
                finally
                {
                    MainForm.Close(form);
                }
            }
        }

        [Fact]
        public void TestSequenceWritesOneFilePerStepAndSetsTheChopperPerStep()
        {
            using (var board = new StandIn())
            using (var chopper = new StandIn("chopper"))
            {
                var form = MainForm.Start();
                var boxes = Ui.DismissMessageBoxes(form);
                try
                {
                    // The chopper was opened before the form started, and the form reports it
                    // present.
                    Assert.True(form.Get<bool>("MC2000Present"));
                    form.Connect(board.Port);
                    string dir = NewFolder();
                    form.Get<TextBox>("textFileName").Text = Path.Combine(dir, "seq559.csv");
                    form.Get<TextBox>("textBoxMultiFast").Text = "1";
                    Ui.Click(form.Get<Button>("buttonSequence"));
                    // Each step waits until the chopper runs at the step's frequency.
                    Assert.True(Ui.Until(() => Directory.GetFiles(dir).Length == 2, 60000));
                    // A second click stops the sequence so that it does not run on past two steps.
                    Ui.Click(form.Get<Button>("buttonSequence"));
                    string[] files = Directory.GetFiles(dir).Select(Path.GetFileName).ToArray();
                    // Each step's file adds settings text and the chopper frequency to the base
                    // name; the second step also has a different number and 2Hz in place of 1Hz.
                    Assert.Contains("seq559 3200fF 8Hz 0.15TOhm 22.5Hz 1Hz.csv", files);
                    Assert.Contains("seq1119 3200fF 8Hz 0.15TOhm 22.5Hz 2Hz.csv", files);
                    Assert.Equal(1024, File.ReadAllLines(Path.Combine(dir, "seq559 3200fF 8Hz 0.15TOhm 22.5Hz 1Hz.csv")).SkipWhile(l => !l.StartsWith("#Time")).Skip(1).Count());
                }
                finally
                {
                    MainForm.Close(form);
                }
            }
        }
    
        [Fact]
        public void TestSequenceWithoutTheChopperEndsWithTestComplete()
        {
            using (var board = new StandIn())
            {
                var form = MainForm.Start();
                var boxes = Ui.DismissMessageBoxes(form);
                try
                {
                    form.Connect(board.Port);
                    string dir = NewFolder();
                    // File 559 is the last step of the register sweep; the hyphen belongs to the name.
                    form.Get<TextBox>("textFileName").Text = Path.Combine(dir, "last-559.csv");
                    // Without a sample multiplier the start is refused before any file opens.
                    form.Get<TextBox>("textBoxMultiFast").Text = "";
                    Ui.Click(form.Get<Button>("buttonSequence"));
                    // The refusal shows one message box, and the empty folder below proves no file
                    // was opened.
                    Assert.True(Ui.Until(() => boxes() == 1, 3000));
                    Assert.Empty(Directory.GetFiles(dir));
                    form.Get<TextBox>("textBoxMultiFast").Text = "1";
                    Ui.Click(form.Get<Button>("buttonSequence"));
                    // The sequence is over once the button text returns to "Start Test Sequence".
                    Assert.True(Ui.Until(() => form.Get<Button>("buttonSequence").Text == "Start Test Sequence", 30000));
                    // The second message box is the one shown when the sequence completes.
                    Assert.Equal(2, boxes());
                    // Only one step runs without the chopper, and its file name has no trailing
                    // chopper frequency.
                    Assert.Equal(new[] { "last-559 3200fF 8Hz 0.15TOhm 22.5Hz.csv" }, Directory.GetFiles(dir).Select(Path.GetFileName));
                }
                finally
                {
                    MainForm.Close(form);
                }
            }
        }
    }
}
