/*
 * Runs PYDK_Gas_TO_v01 against a StandIn serial port in two ways. With an answering "gas" board,
 * the driver must start, report its product string and two channels, stream three-value frames and
 * read a changed emitter frequency back. With a silent port, it must raise one message box, stop
 * and clear comPort. Frames are gathered by StandIn.Record, and the list is copied or cleared only
 * under its own lock while capture runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Jallatia.Tests
{
    /// <summary>PYDK_Gas_TO_v01 against the gas board stand-in over a pty.</summary>
    public class GasDriverTests
    {
        [Fact]
        public void TheGasDriverStartsUpDecodesFramesAndChangesASetting()
        {
            using (var board = new StandIn("gas"))
            {
                var gas = new PYDK_Gas_TO_v01 { comPort = board.Port };
                var frames = StandIn.Record<short>(gas);
                gas.startCapture();
                Assert.True(gas.waitUntilDetectorStarted());
                Assert.Equal("Gas board stand-in 1.0", gas.productString);
                Assert.Equal(2, gas.noChannels);
                Thread.Sleep(1000);
                short[][] got;
                lock (frames) got = frames.ToArray();
                Assert.True(got.Length > 30, got.Length + " frames");
                // f[0] lies in -500..-401, f[1] is 1000 higher and f[2] % 100 follows f[0]: for
                // f[0] = -450 the check is (50) % 200 = 50 = f[2] % 100.
                Assert.All(got, f =>
                {
                    Assert.Equal(3, f.Length);
                    Assert.Equal(1000, f[1] - f[0]);
                    Assert.InRange(f[0], -500, -401);
                    Assert.Equal((f[0] + 500) % 200, f[2] % 100);
                });

                gas.emmiterFrequency = 9;
                // The private _emitterFrequency is reset to 0 by reflection, so the later 9 can
                // only come from getSettings reading the board's settings line.
                typeof(PYDK_Gas_TO_v01).GetField("_emitterFrequency", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(gas, 0);
                // The board's settings line gives the frequency back (once the stream has restarted).
                Thread.Sleep(300);
                gas.getSettings();
                Assert.Equal(9, gas.emmiterFrequency);
                // Clearing the list and waiting 500 ms shows the stream still runs after the
                // frequency change.
                lock (frames) frames.Clear();
                Thread.Sleep(500);
                lock (frames) Assert.NotEmpty(frames);
                gas.stopCapture();
            }
        }

        [Fact]
        public void TheGasDriverGivesUpWhereNothingAnswers()
        {
            using (var silent = new StandIn(null))
            using (var owner = new Form())
            {
                var boxes = Ui.DismissMessageBoxes(owner);
                var gas = new PYDK_Gas_TO_v01 { comPort = silent.Port };
                gas.startCapture();
                gas.waitUntilDetectorStarted();
                // Up to 5 s is allowed for exactly one message box; the result of
                // waitUntilDetectorStarted is not relied on here.
                Assert.True(Ui.Until(() => boxes() == 1, 5000));
                Assert.False(gas.isAlive());
                Assert.Equal("", gas.comPort);
            }
        }
    }
}
