/*
 * Runs PYDK_Asic_Plata_v01 against a StandIn "plata" serial port in two ways. With an answering
 * board, the driver must start, report its product string, write and read back the status register
 * and, once the stream interrupt is enabled, deliver frames of a fixed shape. With a silent port,
 * it must raise one message box, stop and clear comPort.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Jallatia.Tests
{
    /// <summary>PYDK_Asic_Plata_v01 against the ASIC data board stand-in over a pty.</summary>
    public class PlataDriverTests
    {
        [Fact]
        public void ThePlataDriverStartsUpWritesAndReadsARegisterAndDecodesTheStream()
        {
            using (var board = new StandIn("plata"))
            {
                var plata = new PYDK_Asic_Plata_v01 { comPort = board.Port };
                var frames = StandIn.Record<short>(plata);
                plata.startCapture();
                Assert.True(plata.waitUntilDetectorStarted());
                Assert.Equal("Plata board stand-in 1.0", plata.productString);

                plata.reg_Status = new byte[] { 0, 7, 2, 3, 4, 5, 6, 7, 8, 9, 10 };
                // The read differs from the write only in byte 0, 0 written and 1 read, so the
                // getter returns the board's reply rather than the array just set.
                Assert.Equal(new byte[] { 1, 7, 2, 3, 4, 5, 6, 7, 8, 9, 10 }, plata.reg_Status);

                // Frames are only collected and checked after enableStreamIrq has been called.
                plata.enableStreamIrq();
                Thread.Sleep(1000);
                short[][] got;
                lock (frames) got = frames.ToArray();
                Assert.True(got.Length > 30, got.Length + " frames");
                Assert.All(got, f =>
                {
                    // Channels 1 to 5 sit k * 1000 above channel 0, which lies in -1000..-901, and
                    // the seventh value is always 7.
                    for (int k = 1; k < 6; k++) Assert.Equal(k * 1000, f[k] - f[0]);
                    Assert.InRange(f[0], -1000, -901);
                    Assert.Equal(7, f[6]);
                });
                plata.stopCapture();
            }
        }

        [Fact]
        public void ThePlataDriverGivesUpWhereNothingAnswers()
        {
            using (var silent = new StandIn(null))
            using (var owner = new Form())
            {
                var boxes = Ui.DismissMessageBoxes(owner);
                var plata = new PYDK_Asic_Plata_v01 { comPort = silent.Port };
                plata.startCapture();
                plata.waitUntilDetectorStarted();
                // The silent case allows up to 6 s for its single message box.
                Assert.True(Ui.Until(() => boxes() == 1, 6000));
                Assert.False(plata.isAlive());
                Assert.Equal("", plata.comPort);
            }
        }
    }
}
