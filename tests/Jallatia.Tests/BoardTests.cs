using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Jallatia.Tests
{
    /// <summary>The main form and PYDK_Asic_Arran_v01 against the board stand-in over a pty.</summary>
    public class BoardTests
    {
        [Fact]
        public void ConnectConfiguresTheBoardStreamsToTheScopesAndDisconnects()
        {
            using (var board = new StandIn())
            {
                var form = MainForm.Start();
                try
                {
                    form.Connect(board.Port);
                    // Recording starts before the wait, so the frames cover the whole period.
                    var frames = StandIn.Record<uint>(MainForm.Detector);
                    MainForm.Pump(1200);

                    Assert.Equal("Connected to : Jallatia board stand-in 1.0 on " + board.Port, form.Get<ToolStripStatusLabel>("toolStripStatusLabelPort").Text);
                    Assert.StartsWith("Asic Version : 00100001", form.Get<ToolStripStatusLabel>("toolStripStatusLabelAsic").Text);
                    Assert.Equal("00001001", form.Get<TextBox>("MultiViewSensor1AFE1TextBox").Text);
                    Assert.Equal("00001101", form.Get<TextBox>("MultiViewSensor2CCPTextBox").Text);
                    Assert.Equal(Color.Green, form.Get<Label>("labelStConn").ForeColor);

                    uint[][] got;
                    // Copies the frames under the lock so the checks below see a fixed set while
                    // recording goes on.
                    lock (frames) got = frames.ToArray();
                    Assert.True(got.Length > 50, got.Length + " frames");
                    // Word 7 must rise by exactly one from each frame to the next, wrapping at 16
                    // bits (0xFFFF is followed by 0), so a dropped or repeated frame fails here.
                    for (int i = 1; i < got.Length; i++)
                        Assert.Equal((got[i - 1][7] + 1) & 0xFFFF, got[i][7]);
                    foreach (uint[] f in got)
                    {
                        // Sample period byte 9: ten readings summed, gain 1, signal within +-300.
                        for (int c = 0; c < 5; c++) Assert.InRange((int)f[c] - 10 * 16384, -10 * 300, 10 * 300);
                        Assert.Equal(10u * 16384, f[5]);
                        // Word 8 is the emitter byte (see the emitter test), which stays 0 because
                        // the emitter is never switched on here.
                        Assert.Equal(0u, f[8]);
                    }
                    Assert.True(form.Get<OscilloscopeWindow>("Osc1").dataRef.getDataLength() > 50);

                    form.Get<ToolStripMenuItem>("disconnectToolStripMenuItem").PerformClick();
                    // A disconnect either clears the detector or leaves one that is no longer
                    // alive.
                    Assert.True(MainForm.Detector == null || !MainForm.Detector.isAlive());
                    // Once it is disconnected, the port is offered again in the device menu.
                    Assert.Contains(form.DeviceMenu(), i => i.Text.StartsWith(board.Port + " "));
                }
                finally
                {
                    MainForm.Close(form);
                }
            }
        }

        [Fact]
        public void TheWatchdogDisconnectsABoardThatFallsSilentAndARescanFindsItAgain()
        {
            using (var board = new StandIn())
            {
                var form = MainForm.Start();
                var texts = new List<string>();
                // Collects the text of every message box shown, so the watchdog's message can be
                // compared exactly.
                Ui.DismissMessageBoxes(form, texts);
                try
                {
                    form.Connect(board.Port);
                    board.Detach();
                    // The watchdog has up to 15 s to give up on the silent board.
                    Assert.True(Ui.Until(() => MainForm.Detector == null, 15000));
                    Assert.Equal(new[] { "Timeout since last status packet received" }, texts);
                    Assert.False(form.Get<GroupBox>("groupBoxRegisters").Enabled);
                    Assert.Equal(Color.Red, form.Get<Label>("labelStConn").ForeColor);
                    var rescan = form.Get<ToolStripMenuItem>("rescanPortsToolStripMenuItem");
                    Assert.True(rescan.Available);
                    // While the board is detached its port is not listed; after Attach and a
                    // rescan it is listed again.
                    Assert.DoesNotContain(form.DeviceMenu(), i => i.Text.StartsWith(board.Port + " "));

                    board.Attach();
                    rescan.PerformClick();
                    Assert.Contains(form.DeviceMenu(), i => i.Text.StartsWith(board.Port + " "));
                }
                finally
                {
                    MainForm.Close(form);
                }
            }
        }

        [Fact]
        public void TheViewMenuSwitchesLayoutsAndThe2x2ViewShowsU1sRegisters()
        {
            using (var board = new StandIn())
            {
                var form = MainForm.Start();
                Ui.DismissMessageBoxes(form);
                try
                {
                    form.Connect(board.Port);
                    form.Get<ToolStripMenuItem>("detailedViewToolStripMenuItem").PerformClick();
                    Assert.True(form.Get<GroupBox>("groupBoxRegisters").Visible);
                    string[] u1 = { "00001101", "00000001", "00000111", "00001101" };
                    for (int c = 1; c <= 4; c++) form.Get<TextBox>("textBoxCCP" + c).Text = u1[c - 1];
                    MainForm.Click(form, "buttonApplyCCP");
                    form.Get<TabControl>("tabControl1").SelectedTab = form.Get<TabPage>("tabPage1");
                    MainForm.Click(form, "button2");

                    // Sensor 3's panel writes device U3 (Config slots 11-15) last.
                    form.Get<ToolStripMenuItem>("multipleSinglePixelSensorsToolStripMenuItem").PerformClick();
                    Assert.False(form.Get<GroupBox>("groupBoxRegisters").Visible);
                    form.Get<TextBox>("MultiViewSensor3CCPTextBox").Text = "01010101";
                    MainForm.Click(form, "MultiSensorViewSensor3Apply");
                    // Pointing Config at slots 11-15 makes reg_CCP read U3. Index 2 then holds
                    // 0x55, which is 01010101 typed into sensor 3's box. Restoring the clone puts
                    // back the routing the form had set, for the steps that follow.
                    var detector = MainForm.Detector;
                    byte[] routing = (byte[])detector.Config.Clone();
                    detector.Config = new byte[] { 11, 12, 13, 14, 15, 0, 0 };
                    Assert.Equal(0x55, detector.reg_CCP[2]);
                    detector.Config = routing;

                    // A WUP threshold that is not binary is refilled before sensor 2's Apply parses it.
                    var uht2 = form.Get<TextBox>("MultiViewSensor2WUP_UHT_TextBox");
                    // Keeps the device's value so the test can show that the bad entry was
                    // replaced by it.
                    string deviceUht2 = uht2.Text;
                    uht2.Text = "1100x000";
                    MainForm.Click(form, "MultiSensorViewSensor2Apply");
                    Assert.Equal(deviceUht2, uht2.Text);

                    // For All Devices with an entry that is not binary, sensor 1's Apply writes
                    // nothing and U2, chosen in the Expert View, stays the selected device.
                    Ui.Click(form.Get<CheckBox>("checkBox2"));
                    form.Get<TextBox>("MultiViewSensor1CCPTextBox").Text = "0000x101";
                    MainForm.Click(form, "MultiSensorViewSensor1Apply");
                    Ui.Click(form.Get<CheckBox>("checkBox2"));
                    // A green button2 shows that U2 is still the selected device.
                    Assert.Equal(Color.Green, form.Get<Button>("button2").BackColor);

                    form.Get<ToolStripMenuItem>("single2x2SensorToolStripMenuItem").PerformClick();
                    Assert.Equal(u1, Enumerable.Range(1, 4).Select(n => form.Get<TextBox>("MultiViewSensor" + n + "CCPTextBox").Text));
                    // A front-end entry that is not binary leaves the 2x2 device's AFE as it was.
                    var afe0 = form.Get<TextBox>("MultiViewSensor1AFE0TextBox");
                    string deviceAfe0 = afe0.Text;
                    afe0.Text = "0000x001";
                    MainForm.Click(form, "MultiSensorViewSensor1Apply");
                    Assert.Equal(deviceAfe0, afe0.Text);
                }
                finally
                {
                    MainForm.Close(form);
                }
            }
        }

        [Fact]
        public void ExpertCcpBoxesRefuseNonBinaryEntriesAndApplyReachesTheDevice()
        {
            using (var board = new StandIn())
            {
                var form = MainForm.Start();
                var texts = new List<string>();
                Ui.DismissMessageBoxes(form, texts);
                try
                {
                    form.Connect(board.Port);
                    form.Get<ToolStripMenuItem>("detailedViewToolStripMenuItem").PerformClick();
                    var channel2 = form.Get<TextBox>("textBoxCCP2");
                    // The 2 makes the entry not binary. The expected message and the refilled box
                    // below show that the device kept 00001101.
                    channel2.Text = "00002101";
                    MainForm.Click(form, "buttonApplyCCP");
                    // The message box comes up asynchronously, so the test waits up to 3 s for it.
                    Assert.True(Ui.Until(() => texts.Count > 0, 3000));
                    Assert.Equal(new[] { "Only binary values may be entered into registers" }, texts);
                    // Refilled from the device, which kept its value.
                    Assert.Equal("00001101", channel2.Text);

                    channel2.Text = "00000001";
                    MainForm.Click(form, "buttonApplyCCP");
                    // Clearing the box before Refresh proves that the value read back comes from
                    // the device, not from the text left in the box.
                    channel2.Text = "";
                    MainForm.Click(form, "buttonRefreshCCP");
                    Assert.Equal("00000001", channel2.Text);
                    // Scope 1 carries U1's channel 2: at gain 64 its sine swings far beyond gain 1's +-100 a reading.
                    var frames = StandIn.Record<uint>(MainForm.Detector);
                    MainForm.Pump(1200);
                    // Gain 1 would keep ten summed readings within 1000 of 163840. Here at least
                    // one frame lies more than 30000 away.
                    lock (frames) Assert.Contains(frames, f => Math.Abs((int)f[1] - 10 * 16384) > 10 * 3000);
                    // No message box appeared after the first one.
                    Assert.Single(texts);

                    // A WUP threshold that is not binary is refilled from the device, not parsed.
                    var uht = form.Get<TextBox>("textBoxWUP0");
                    string deviceUht = uht.Text;
                    uht.Text = "1100x000";
                    MainForm.Click(form, "buttonApplyWUP");
                    Assert.Equal(deviceUht, uht.Text);
                    // For All Devices, thresholds the check refuses (UHT below ULT) reach no device.
                    var detector = MainForm.Detector;
                    // Sets byte 6 of U2's WUP block to 250. The checks below show that a For All
                    // Devices Apply of 00000001 (1) changed neither U1's box nor that byte.
                    detector.SelectedDevice = 1;
                    byte[] wup = detector.reg_WUP;
                    wup[6] = 250;
                    detector.reg_WUP = wup;
                    detector.SelectedDevice = 0;
                    Ui.Click(form.Get<CheckBox>("checkBox2"));
                    uht.Text = "00000001";
                    MainForm.Click(form, "buttonApplyWUP");
                    Ui.Click(form.Get<CheckBox>("checkBox2"));
                    Assert.Equal(deviceUht, uht.Text);
                    detector.SelectedDevice = 1;
                    Assert.Equal(250, detector.reg_WUP[6]);
                    // The selection goes back to device 0, as it was before.
                    detector.SelectedDevice = 0;
                }
                finally
                {
                    MainForm.Close(form);
                }
            }
        }

        [Fact]
        public void ChoosingU2FillsTheRegisterBoxesFromDeviceTwo()
        {
            using (var board = new StandIn())
            {
                var form = MainForm.Start();
                try
                {
                    form.Connect(board.Port);
                    var detector = MainForm.Detector;
                    // Config 6-10 routes the reg_CCP write to U2, whose channel at index 2 becomes
                    // 0x03. The Expert box still shows U1's 00001101 until button2 chooses U2.
                    detector.Config = new byte[] { 6, 7, 8, 9, 10, 0, 0 };
                    detector.reg_CCP = new byte[] { 0x0D, 0x0D, 0x03, 0x0D, 0x0D };
                    form.Get<ToolStripMenuItem>("detailedViewToolStripMenuItem").PerformClick();
                    form.Get<TabControl>("tabControl1").SelectedTab = form.Get<TabPage>("tabPage1");
                    Assert.Equal("00001101", form.Get<TextBox>("textBoxCCP2").Text);
                    MainForm.Click(form, "button2");
                    // U2's channel 2 and its AFE (a slave, 0D); U1's are 00001101 and 00001001.
                    Assert.Equal("00000011", form.Get<TextBox>("textBoxCCP2").Text);
                    Assert.Equal("00001101", form.Get<TextBox>("textBoxAFE1").Text);
                    Assert.Equal(Color.Green, form.Get<Button>("button2").BackColor);
                }
                finally
                {
                    MainForm.Close(form);
                }
            }
        }

        [Fact]
        public void ScopeSettingsRouteAndScaleTheScopesAndADoubleClickOpensAFloatingScope()
        {
            using (var board = new StandIn())
            {
                var form = MainForm.Start();
                try
                {
                    form.Connect(board.Port);
                    form.Get<ToolStripMenuItem>("detailedViewToolStripMenuItem").PerformClick();
                    form.Get<TextBox>("textBoxCCP3").Text = "00000001";
                    MainForm.Click(form, "buttonApplyCCP");
                    form.Get<TabControl>("tabControl1").SelectedTab = form.Get<TabPage>("tabPageScope");
                    var scope1 = form.Get<OscilloscopeWindow>("Osc1");
                    // Clears scope 1's data, lets new frames arrive, and returns the largest
                    // absolute value captured. The ranges below tell gain 1 apart from gain 64.
                    Func<int> swing = () =>
                    {
                        scope1.dataRef.clear();
                        MainForm.Pump(1200);
                        return Enumerable.Range(0, scope1.dataRef.getDataLength()).Max(i => Math.Abs((int)scope1.dataRef.getValue(i)));
                    };
                    // Scope 1 shows U1's channel 2 at gain 1, then its channel 3 at gain 64.
                    Assert.InRange(swing(), 1, 300);
                    form.Get<ComboBox>("comboBox2").SelectedItem = "Device U1 - Channel 3";
                    // Channel 3 was set to 00000001 above, and its swing must reach 3000 to 6400.
                    Assert.InRange(swing(), 3000, 6400);

                    form.Get<NumericUpDown>("numericUpDown_PlotMaxY").Value = 7000;
                    form.Get<NumericUpDown>("numericUpDown_PlotMinY").Value = -7000;
                    form.Get<NumericUpDown>("numericUpDown_PlotRangeX").Value = 200;
                    MainForm.Click(form, "button_PlotScaling");
                    // A single Apply on the scaling controls must set yMax, yMin and xMax on all
                    // four scopes.
                    for (int n = 1; n <= 4; n++)
                    {
                        var properties = form.Get<OscilloscopeWindow>("Osc" + n).propertiesForm;
                        Assert.Equal(new[] { 7000, -7000, 200 }, new[] { properties.yMax, properties.yMin, properties.xMax });
                    }

                    var plot = DialogTests.Field<Panel>(scope1, "panel1");
                    // OnDoubleClick is protected, so reflection raises the plot panel's
                    // DoubleClick as a user's double-click would.
                    typeof(Control).GetMethod("OnDoubleClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(plot, new object[] { EventArgs.Empty });
                    // Exactly one floating OscilloscopeView must be open. The test closes it at
                    // the end so it does not stay open after the test.
                    var floating = Application.OpenForms.OfType<OscilloscopeView>().Single();
                    Assert.True(Ui.Until(() => floating.dataRef.getDataLength() > 50, 3000));
                    floating.Close();
                }
                finally
                {
                    MainForm.Close(form);
                }
            }
        }

        [Fact]
        public void SensorOnesWupDialogWritesDeviceOneWhateverDeviceWasSelected()
        {
            using (var board = new StandIn())
            {
                var form = MainForm.Start();
                try
                {
                    form.Connect(board.Port);
                    Ui.Click(form.Get<Button>("button3"));
                    form.Get<TextBox>("MultiViewSensor1WUP_UHT_TextBox").Text = "11110000";
                    // The handler is registered before the click that opens the dialog, so it is
                    // in place when the dialog appears, and it presses Apply and Close.
                    Ui.WhenShown<Arran_WUP>(dialog => DialogTests.Field<Button>(dialog, "buttonApplyAndClose").PerformClick());
                    Ui.Click(form.Get<Button>("MultiViewSensor1WUP"));
                    MainForm.Pump(500);

                    var detector = MainForm.Detector;
                    detector.SelectedDevice = 42;
                    byte[] wup = detector.reg_WUP;
                    // 0xF0 is the 11110000 typed into sensor 1's UHT box.
                    Assert.Equal(0xF0, wup[0]);
                    Assert.Equal(200, wup[12]);
                }
                finally
                {
                    MainForm.Close(form);
                }
            }
        }

        [Fact]
        public void SleepAndWakeFollowTheBoardsStatusFrames()
        {
            using (var board = new StandIn())
            {
                var form = MainForm.Start();
                try
                {
                    form.Connect(board.Port);
                    Ui.Click(form.Get<Button>("buttonGoToSleep"));
                    MainForm.Pump(800);
                    Assert.Equal(Color.Green, form.Get<Label>("labelStSleep").ForeColor);
                    Ui.Click(form.Get<Button>("buttonWakeUp"));
                    MainForm.Pump(800);
                    Assert.Equal(Color.Red, form.Get<Label>("labelStSleep").ForeColor);
                }
                finally
                {
                    MainForm.Close(form);
                }
            }
        }

        [Fact]
        public void TheEmitterFollowsItsFrequencyAndOnOffButton()
        {
            using (var board = new StandIn())
            {
                var form = MainForm.Start();
                try
                {
                    form.Connect(board.Port);
                    form.Get<TextBox>("FrequencyInputBox").Text = "5";
                    Ui.Click(form.Get<Button>("ApplyFrequency"));
                    // At 5 Hz a period lasts 200 ms, and the on time shows 100, half of it.
                    Assert.Equal("100", form.Get<TextBox>("DutyCycleOnTime").Text);
                    Ui.Click(form.Get<Button>("EmitterOnOffButton"));
                    var frames = StandIn.Record<uint>(MainForm.Detector);
                    MainForm.Pump(1500);
                    byte[] emitter;
                    lock (frames) emitter = frames.Select(f => (byte)f[8]).ToArray();
                    // 100 ms on, 100 ms off at 10 ms a frame: runs of ten.
                    var runs = new List<int>();
                    // Counts the lengths of runs of equal emitter bytes. A run is added only when
                    // the byte changes, so the last, unfinished run is never added. The first run
                    // is skipped below because recording began partway through it.
                    for (int i = 1, run = 1; i < emitter.Length; i++)
                    {
                        if (emitter[i] == emitter[i - 1]) run++;
                        else { runs.Add(run); run = 1; }
                    }
                    // At least four changes must have been seen. On failure the message lists
                    // every emitter byte.
                    Assert.True(runs.Count >= 4, string.Join(",", emitter));
                    Assert.All(runs.Skip(1), r => Assert.InRange(r, 9, 11));

                    Ui.Click(form.Get<Button>("EmitterOnOffButton"));
                    lock (frames) frames.Clear();
                    MainForm.Pump(500);
                    // The first five frames may predate the switch taking effect, so only the
                    // later ones must show the emitter at 0.
                    lock (frames) Assert.All(frames.Skip(5), f => Assert.Equal(0u, f[8]));
                }
                finally
                {
                    MainForm.Close(form);
                }
            }
        }

        [Fact]
        public void TheDriverGivesUpOnASilentPortAndRetriesARepliesWithABadBlockCheck()
        {
            // Nothing answers on this line, so start-up must fail.
            using (var silent = new StandIn(null))
            {
                var detector = new PYDK_Asic_Arran_v01 { comPort = silent.Port };
                detector.startCapture();
                detector.waitUntilDetectorStarted();
                Assert.False(detector.isAlive());
                // After the failed start the driver clears comPort to an empty string.
                Assert.Equal("", detector.comPort);
            }

            using (var line = new StandIn(null))
            using (var input = new FileStream(line.FarEnd, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1))
            using (var output = new FileStream(line.FarEnd, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1))
            {
                // A board that answers the start-up exchange and the stop, but whose reply to the
                // number-of-devices command carries a wrong block check.
                int asked = 0;
                var fake = new Thread(() =>
                {
                    try
                    {
                        while (true)
                        {
                            // Each command takes two bytes: the first chooses the reply and the
                            // second is read and dropped.
                            int cmd = input.ReadByte();
                            if (cmd < 0) return;
                            input.ReadByte();
                            byte[] reply;
                            if (cmd == 0x01) reply = new byte[] { (byte)'B', (byte)'\n', 0x6F, 0x6B, 0x0A, (byte)(0xFB ^ 'B') };
                            else if (cmd == 0x1D) { asked++; reply = new byte[] { 0x02, 0x6F, 0x6B, 0x0A, 0x00 }; }
                            else reply = new byte[] { 0x6F, 0x6B, 0x0A, 0xF1 };
                            output.Write(reply, 0, reply.Length);
                            output.Flush();
                        }
                    }
                    catch (Exception) { }
                }) { IsBackground = true };
                fake.Start();

                var detector = new PYDK_Asic_Arran_v01 { comPort = line.Port, ShowCommsFailures = false };
                detector.startCapture();
                Assert.True(detector.waitUntilDetectorStarted());
                Assert.Equal("B", detector.productString);
                Assert.False(detector.GetNumberOfArrans());
                // The driver sent the number-of-devices command 20 times before GetNumberOfArrans
                // returned false.
                Assert.Equal(20, asked);
                detector.stopCapture();
            }
        }

        [Fact]
        public void TheDriverLetsACommandGoWhenTheBoardSendsOnlyJunkAndNeverAcknowledgesTheStop()
        {
            using (var line = new StandIn(null))
            using (var input = new FileStream(line.FarEnd, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1))
            using (var output = new FileStream(line.FarEnd, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1))
            {
                // A board that answers the start-up exchange, then streams bytes that never make a
                // frame and answers nothing more.
                bool junk = false;
                var fake = new Thread(() =>
                {
                    try
                    {
                        while (true)
                        {
                            int cmd = input.ReadByte();
                            if (cmd < 0) return;
                            input.ReadByte();
                            if (junk) continue;
                            byte[] reply = cmd == 0x01 ? new byte[] { (byte)'B', (byte)'\n', 0x6F, 0x6B, 0x0A, (byte)(0xFB ^ 'B') } : new byte[] { 0x6F, 0x6B, 0x0A, 0xF1 };
                            output.Write(reply, 0, reply.Length);
                            output.Flush();
                            // The flag is set only after the reply to 0x09 has been written, so
                            // that command is still answered. Every later command is read and left
                            // unanswered.
                            junk = cmd == 0x09;
                        }
                    }
                    catch (Exception) { }
                }) { IsBackground = true };
                fake.Start();
                var streamer = new Thread(() =>
                {
                    try
                    {
                        while (true)
                        {
                            // While the flag is set, 64 zero bytes go out every 5 ms.
                            if (junk) { output.Write(new byte[64], 0, 64); output.Flush(); }
                            Thread.Sleep(5);
                        }
                    }
                    catch (Exception) { }
                }) { IsBackground = true };
                streamer.Start();

                var owner = new Form();
                // Message boxes are dismissed against this owner form. The count it returns is not
                // checked.
                Func<int> boxes = Ui.DismissMessageBoxes(owner);
                var detector = new PYDK_Asic_Arran_v01 { comPort = line.Port, ShowCommsFailures = false };
                detector.startCapture();
                Assert.True(detector.waitUntilDetectorStarted());
                // Gives the junk stream time to start before the command is sent.
                Thread.Sleep(300);
                bool? answered = null;
                // The command runs on its own thread, so if the driver hangs, Join's 60 s limit
                // fails the test instead of blocking it.
                var asking = new Thread(() => answered = detector.GetNumberOfArrans());
                asking.Start();
                Assert.True(asking.Join(60000));
                Assert.False(answered);
                detector.stopCapture();
                owner.Dispose();
            }
        }
    }
}
