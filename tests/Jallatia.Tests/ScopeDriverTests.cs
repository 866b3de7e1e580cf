/*
 * Drives PYDK_Scope_v01 over a socat pty. One test talks to the scope board process that StandIn
 * attaches, and checks the decoded stream, pausing, resuming and a register test while streaming.
 * The other test writes raw bytes into the far end itself and checks that a whole frame is found
 * after junk. StandIn.Record fills the frame list from the driver's delegate, so every read or
 * clear of that list takes its lock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace Jallatia.Tests
{
    /// <summary>PYDK_Scope_v01 against the scope board stand-in over a pty.</summary>
    public class ScopeDriverTests
    {
        [Fact]
        public void TheScopeDriverDecodesTheStreamPausesAndLetsACommandGo()
        {
            using (var board = new StandIn("scope"))
            {
                var scope = new PYDK_Scope_v01 { comPort = board.Port };
                var frames = StandIn.Record<short>(scope);
                scope.startCapture();
                Assert.True(scope.waitUntilDetectorStarted());
                Thread.Sleep(1000);
                short[][] got;
                lock (frames) got = frames.ToArray();
                Assert.True(got.Length > 30, got.Length + " frames");
                Assert.All(got, f =>
                {
                    Assert.Equal(0, f[0]);
                    // Columns 2 to 5 step by 1000 from column 1: with f[1] = -1950 they must be
                    // -950, 50, 1050 and 2050.
                    for (int k = 1; k < 5; k++) Assert.Equal(k * 1000, f[k + 1] - f[1]);
                    Assert.InRange(f[1], -2000, -1901);
                });

                scope.pauseStream();
                Thread.Sleep(300);
                // The first wait lets frames already in flight land before the clear, and the
                // second shows that none arrive once paused.
                lock (frames) frames.Clear();
                Thread.Sleep(300);
                lock (frames) Assert.Empty(frames);

                // A command goes out, the caller is let go and the stream comes back.
                var resumed = new Thread(scope.resumeStream);
                resumed.Start();
                // resumeStream runs on its own thread, so a call that never returns fails this
                // Join after 5 s instead of hanging the test.
                Assert.True(resumed.Join(5000));
                Thread.Sleep(500);
                Assert.True(scope.isAlive());
                lock (frames) Assert.NotEmpty(frames);

                // Debug-size frames never line up with the board's: a command still gets through.
                scope.setStreamingDebug();
                Thread.Sleep(300);
                var tested = new Thread(scope.testReg);
                tested.Start();
                Assert.True(tested.Join(5000));
                scope.stopCapture();
            }
        }

        [Fact]
        public void TheScopeDriverSkipsBytesUntilAWholeFrame()
        {
            using (var line = new StandIn(null))
            using (var output = new FileStream(line.FarEnd, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1))
            {
                var scope = new PYDK_Scope_v01 { comPort = line.Port };
                var frames = StandIn.Record<short>(scope);
                scope.startCapture();
                Assert.True(scope.waitUntilDetectorStarted());
                byte[] junk = { 0x12, 0xFF, 0x00, 0x34, 0xFF, 0xFE, 0x56 };
                // The junk holds loose 0xFF, 0xFE and 0x00 bytes, so a reader that locked on to
                // the first of them would misalign; exactly one frame must come out, with
                // short.MinValue and short.MaxValue intact.
                byte[] frame = { 0xFF, 0xFF, 0x00, 0x01, 0xFF, 0xFE, 0x00, 0x03, 0x80, 0x00, 0x7F, 0xFF, 0, 0, 0xFF, 0xFE };
                output.Write(junk, 0, junk.Length);
                output.Write(frame, 0, frame.Length);
                output.Flush();
                Thread.Sleep(500);
                lock (frames)
                {
                    Assert.Single(frames);
                    Assert.Equal(new short[] { 0, 1, -2, 3, short.MinValue, short.MaxValue }, frames[0]);
                }
                scope.stopCapture();
            }
        }
    }
}
