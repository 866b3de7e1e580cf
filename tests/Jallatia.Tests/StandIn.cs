using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Jallatia.Tests
{
    /// <summary>
    /// A serial line as the README's start script makes it: a socat pty pair whose program end is
    /// /dev/ttyUSB{n} (so SerialPort.GetPortNames lists it) and whose other end is /tmp/jallatia-test-{n},
    /// with the board or chopper stand-in (stubs/BoardStandIn) attached unless the device is null.
    /// </summary>
    public sealed class StandIn : IDisposable
    {
        static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
        static int next = 10;

        public readonly string Port;
        public readonly string FarEnd;
        readonly Process socat;
        Process device;

        public StandIn(string deviceKind = "arran")
        {
            int n = Interlocked.Increment(ref next);
            Port = "/dev/ttyUSB" + n;
            FarEnd = "/tmp/jallatia-test-" + n;
            socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + Port + " pty,raw,echo=0,link=" + FarEnd) { UseShellExecute = false });
            for (int i = 0; i < 100 && !(File.Exists(Port) && File.Exists(FarEnd)); i++) Thread.Sleep(50);
            if (deviceKind != null) Attach(deviceKind);
        }

        /// <summary>Starts the device stand-in at the far end: "kind [options]", the options following the pty on its command line.</summary>
        public void Attach(string deviceKind = "arran")
        {
            string exe = Path.Combine(Root, "stubs/BoardStandIn/bin/Debug/net48/BoardStandIn.exe");
            string[] kind = deviceKind.Split(new[] { ' ' }, 2);
            device = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + kind[0] + " " + FarEnd + (kind.Length > 1 ? " " + kind[1] : "")) { UseShellExecute = false });
            Thread.Sleep(300);
        }

        /// <summary>Stops the device stand-in and leaves the line open, as a board that falls silent.</summary>
        public void Detach()
        {
            Stop(device);
        }

        /// <summary>Collects column 0 of every frame the driver delivers, as a row array per frame.</summary>
        public static List<T[]> Record<T>(Detector detector)
        {
            var frames = new List<T[]>();
            detector.addDelegate((d, t) =>
            {
                var f = (T[,])d;
                lock (frames) frames.Add(Enumerable.Range(0, f.GetLength(0)).Select(i => f[i, 0]).ToArray());
            });
            return frames;
        }

        static void Stop(Process p)
        {
            if (p == null) return;
            try { if (!p.HasExited) { p.Kill(); p.WaitForExit(2000); } } catch (Exception) { }
        }

        public void Dispose()
        {
            Stop(device);
            Stop(socat);
            File.Delete(Port);
            File.Delete(FarEnd);
        }
    }
}
