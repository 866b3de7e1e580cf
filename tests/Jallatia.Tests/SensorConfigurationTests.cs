/*
 * Runs SensorConfiguration.Instance against PYDK_Asic_Arran_v01 on a pty with a one-device motion
 * board attached. ConfigureBoard comes before capture starts, Configure afterwards reports the
 * four channels, and ConfigureSensors then fills the CCP, AFE and WUP registers checked here.
 * Instance is shared, so the test restores BoardNumber at the end.
 */
using System.Threading;
using Xunit;

namespace Jallatia.Tests
{
    /// <summary>SensorConfiguration's board set-up with a connected PYDK_Asic_Arran_v01 and the board stand-in.</summary>
    public class SensorConfigurationTests
    {
        [Fact]
        public void ConfigureBoardAndSensorsSetUpTheSelectedBoardsRegisters()
        {
            // A 2x2 motion board (type 79) with one device.
            using (var board = new StandIn("arran 1 79"))
            {
                var detector = new PYDK_Asic_Arran_v01 { comPort = board.Port, ShowCommsFailures = false };
                var config = SensorConfiguration.Instance;
                config.Detector = detector;
                config.ConfigureBoard();
                detector.startCapture();
                Assert.True(detector.waitUntilDetectorStarted());
                Thread.Sleep(300);
                Assert.True(detector.Configure());
                Assert.Equal(4, detector.noChannels);

                config.BoardNumber = SensorConfiguration.BoardType.Motion2x2;
                detector.SelectedDevice = 0;
                config.ConfigureSensors();

                // The copy is taken before ChannelParameter changes, so the loop shows that
                // reg_CCP still returns what ConfigureSensors wrote: bit 0 set and bits 1 to 3
                // zero for each of the four channels.
                byte[] written = (byte[])detector._reg_CCP.Clone();
                detector.ChannelParameter = 42;
                byte[] ccp = detector.reg_CCP;
                for (int i = 0; i < 4; i++)
                {
                    Assert.Equal(written[i], ccp[i]);
                    Assert.Equal(1, ccp[i] & 1);
                    // Gain 64 is code 0.
                    Assert.Equal(0, (ccp[i] >> 1) & 7);
                }
                detector.SelectedDevice = 42;
                byte[] afe = detector.reg_AFE;
                Assert.Equal(9, afe[0]);
                detector.SelectedDevice = 0;
                byte[] wup = detector.reg_WUP;
                Assert.Equal(new byte[] { 0xFF, 0xA8, 0x58, 0x00, 0x00, 0x01 }, new[] { wup[0], wup[1], wup[2], wup[3], wup[4], wup[5] });

                // The short-range gesture board's wake channel is the one its register holds.
                config.BoardNumber = SensorConfiguration.BoardType.GestureShortRange;
                config.ConfigureSensors();
                Assert.Equal(detector.reg_WUP[5], config.WakeupChannel);
                detector.stopCapture();
                // Puts the shared Instance back to SensorEvalTool so tests run after this one do
                // not inherit the gesture board.
                config.BoardNumber = SensorConfiguration.BoardType.SensorEvalTool;
            }
        }
    }
}
