/*
 * Tests the signal-processing stages without a board: each stage gets hand-built frames through
 * inEvent, and its last output is caught by an outEvent handler. BoardFrame builds the raw
 * unsigned frame, and ShortFrame builds the converted one, including its -16384 offset on the
 * frame and emitter rows. The assertions check values that can be worked out by hand from those
 * inputs. The concentration tests set the static BeerLambertCoffsPropsDefinition coefficients
 * before creating ToConcentration, so each test fixes the coefficients it depends on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace Jallatia.Tests
{
    /// <summary>
    /// The 002 processing stages, each fed frames as its callers feed them: a board frame is
    /// uint[9,1] (rows 0-6 channels as P*(16384+s) with bit 23 the saturation flag, row 7 the
    /// frame counter, row 8 the emitter state); the short stages see ConvertSamples_Arran's output.
    /// </summary>
    public class ProcessingTests
    {
        /// <summary>
        /// signal is reused cyclically over the seven channels: with p = 2 and signal {10, -20},
        /// channel 2 holds 2 * (16384 + 10) = 32788.
        /// </summary>
        internal static uint[,] BoardFrame(int p, int[] signal, ushort frame, byte emitter, int saturated = -1)
        {
            uint[,] f = new uint[9, 1];
            for (int i = 0; i < 7; i++)
                f[i, 0] = (uint)(p * (16384 + signal[i % signal.Length]));
            // saturated = -1 leaves every channel unflagged; a value from 0 to 6 sets bit 23 on
            // that channel only.
            if (saturated >= 0) f[saturated, 0] |= 0x800000;
            f[7, 0] = frame;
            f[8, 0] = emitter;
            return f;
        }

        /// <summary>
        /// The frame and emitter rows follow the channels, each lowered by 16384: frame 1000 is
        /// stored as -15384 and emitter 1 as -16383.
        /// </summary>
        static short[,] ShortFrame(short[] channels, ushort frame, byte emitter)
        {
            short[,] f = new short[channels.Length + 2, 1];
            for (int i = 0; i < channels.Length; i++) f[i, 0] = channels[i];
            f[channels.Length, 0] = (short)(frame - 16384);
            f[channels.Length + 1, 0] = (short)(emitter - 16384);
            return f;
        }

        [Fact]
        public void ConvertSamplesDividesRemovesOffsetAndKeepsBit19()
        {
            var conv = new ConvertSamples_Arran();
            conv.setDivider = 32;
            short[,] got = null;
            conv.outEvent += (d, t) => got = (short[,])d;
            // 32 * 16384 = 2^19: the mask must clear only the saturation bit 23.
            conv.inEvent(BoardFrame(32, new[] { 0, 100, -200, 5, 6, 7, 8 }, 20000, 1, saturated: 3), DateTime.Now);
            // Channel 3 comes back as 5 despite its flag: 32 * 16389 divided by 32 is 16389, less
            // 16384.
            Assert.Equal(new short[] { 0, 100, -200, 5, 6, 7, 8 }, Enumerable.Range(0, 7).Select(i => got[i, 0]));
            // Frame 20000 leaves the converter as 3616, the same offset that ShortFrame
            // reproduces.
            Assert.Equal((short)(20000 - 16384), got[7, 0]);
            Assert.Equal((short)(1 - 16384), got[8, 0]);
        }

        [Fact]
        public void MixedTypeConverterMarksSaturationAndBlanksUnassignedChannels()
        {
            var conv = new ConvertSamplesToMixedTypeArray_Arran();
            conv.setDivider = 2;
            // Zero entries mark channels 4 to 6 as unassigned, and those come out null.
            conv.sensorConfig = new byte[] { 1, 2, 3, 4, 0, 0, 0 };
            object[,] got = null;
            conv.outEvent += (d, t) => got = (object[,])d;
            conv.inEvent(BoardFrame(2, new[] { 10, -20, 30, 40, 50, 60, 70 }, 777, 1, saturated: 1), DateTime.Now);
            Assert.Equal((short)10, got[0, 0]);
            // The flagged channel becomes a string carrying its value, while the frame and emitter
            // rows come back as plain ushort without the offset.
            Assert.Equal("(Saturated)-20", got[1, 0]);
            Assert.Equal((short)40, got[3, 0]);
            Assert.Null(got[4, 0]);
            Assert.Equal((ushort)777, got[7, 0]);
            Assert.Equal((ushort)1, got[8, 0]);
            // The saturation flag stays set after the frame has passed.
            Assert.True(conv.saturationFlagPermanent);
        }

        [Fact]
        public void CyclicBuffersReturnNewestFirstAndTheirStatistics()
        {
            var s = new CyclicBufferShort(4);
            // Five adds into four slots drop the 1; index 0 is the newest, so 5 is at index 0 and
            // 2 at index 3.
            foreach (short v in new short[] { 1, 2, 3, 4, 5 }) s.add(v);
            Assert.Equal(4, s.getDataLength());
            Assert.Equal(5, s.getValue(0));
            Assert.Equal(2, s.getValue(3));
            // The mean of 5, 4, 3 and 2 is 3.5, and it is returned as 3.
            Assert.Equal(3, s.getMean());
            Assert.Equal(5, s.getMaxMagnitude());
            // Index 4 lies past the filled length, and the exception must be exactly Exception,
            // since Assert.Throws demands the exact type.
            Assert.Throws<Exception>(() => s.getValue(4));
            // Shrinking the buffer to 2 keeps the newest value at index 0.
            s.setBufferLength(2);
            Assert.Equal(5, s.getValue(0));

            var u = new CyclicBufferUInt(3);
            foreach (uint v in new uint[] { 10, 20, 30, 40 }) u.add(v);
            Assert.Equal(40u, u.getValue(0));
            // With 40, 30 and 20 held, the unsigned mean is 30.
            Assert.Equal(30u, u.getMean());

            var d = new CyclicBufferDouble(4);
            foreach (double v in new[] { 9.0, 1.5, -1.5, 1.5, -1.5 }) d.add(v);
            Assert.Equal(-1.5, d.getValue(0));
            // The 9.0 has been pushed out, so the RMS is over the four values of 1.5 and -1.5
            // only; adding -9.0 then brings the largest magnitude back to 9.
            Assert.Equal(1.5, d.getRMS(), 6);
            d.add(-9.0);
            Assert.Equal(9.0, d.getMaxMagnitude());
            var filled = new CyclicBufferDouble(3);
            // fillBuffer fills all three slots, so the length counts all of them.
            filled.fillBuffer(2.5);
            Assert.Equal(3, filled.getDataLength());
            // An array given to the constructor is taken in order, so its last element becomes the
            // newest, at index 0.
            var copied = new CyclicBufferDouble(new[] { 1.25, 40000.0 });
            Assert.Equal(new[] { 40000.0, 1.25 }, new[] { copied.getValue(0), copied.getValue(1) });
        }

        [Fact]
        public void CsvWriterTitlesMatchRowsAndStopsAtItsLimit()
        {
            string file = Path.GetTempFileName();
            File.Delete(file);
            // The writer is limited to 2 rows and the third update finds capture ended: a header
            // and two rows make the 3 lines.
            var w = new CSVFileWriter(file, 2);
            var t0 = new DateTime(2026, 1, 1, 12, 0, 0);
            for (int i = 0; i < 3; i++)
                w.update(new object[,] { { (short)i }, { null }, { (ushort)9 } }, t0.AddMilliseconds(10 * i));
            Assert.False(w.isCapturing);
            string[] lines = File.ReadAllLines(file);
            File.Delete(file);
            Assert.Equal(3, lines.Length);
            Assert.Equal(lines[0].Split(',').Length, lines[1].Split(',').Length + 1);
            Assert.StartsWith("Time of Day,Approximate Time (ms),Pixel A0,", lines[0]);
            // The second row, 10 ms after t0, holds the time of day, 10, the value 1 and then 9;
            // the null entry adds no field of its own.
            Assert.Equal("12:00:00.0100000,10,1,9,", lines[2]);
        }

        [Fact]
        public void RollingRmsIsTheWindowsStandardDeviation()
        {
            var rms = new RMSCalculator(4);
            double[,] got = null;
            rms.outEvent += (d, t) => got = (double[,])d;
            for (int i = 0; i < 8; i++)
                rms.inEvent(new short[,] { { (short)(i % 2 == 0 ? 110 : 90) }, { 7 } }, DateTime.Now);
            // Alternating 110 and 90 around a mean of 100 each deviate by 10, so channel 0 gives
            // 10; the constant 7 gives 0, and a third output row stays 0.
            Assert.Equal(10.0, got[0, 0], 6);
            Assert.Equal(0.0, got[1, 0], 6);
            Assert.Equal(0.0, got[2, 0]);
        }

        [Fact]
        public void RmsPerPeriodEmitsOncePerEmitterPeriodWithTheFrameNumber()
        {
            var rms = new RMSPerPeriodCalculator();
            rms.SetNumChannels(1);
            rms.SetRMSWindowSize(1);
            var outs = new List<object[,]>();
            rms.outEvent += (d, t) => outs.Add((object[,])d);
            ushort frame = 1000;
            // Each period is four frames, with the emitter high then low and channel 0 at +50 then
            // -50.
            for (int period = 0; period < 12; period++)
                for (int k = 0; k < 4; k++)
                    rms.inEvent(ShortFrame(new short[] { (short)(k < 2 ? 50 : -50), 0, 0, 0, 0, 0, 0 }, frame++, (byte)(k < 2 ? 1 : 0)), DateTime.Now);
            // One output comes at each rise of the emitter after the start: the 11 rises fall at
            // frames 1004 to 1044, so the last output carries 1044 and an RMS of 50, and the
            // unused channel 1 is null.
            Assert.Equal(11, outs.Count);
            object[,] last = outs.Last();
            Assert.Equal((short)50, last[0, 0]);
            Assert.Null(last[1, 0]);
            Assert.Equal((ushort)1044, last[7, 0]);

            // Four channels and the two marker rows: the emitter row is kept.
            var four = new RMSCalculator2();
            four.SetNumChannels(1);
            object[,] got = null;
            four.outEvent += (d, t) => got = (object[,])d;
            for (int k = 0; k < 10; k++)
                four.inEvent(ShortFrame(new short[] { 5, 0, 0, 0 }, frame++, (byte)(k % 4 < 2 ? 1 : 0)), DateTime.Now);
            // Row 5 holds the last frame's emitter state (k = 9 gives 9 % 4 = 1), returned as 1
            // rather than ShortFrame's -16383.
            Assert.Equal((short)1, got[5, 0]);

            // A window of two periods of 2600 samples is held at 5000 and wraps there.
            var wide = new RMSPerPeriodCalculator();
            wide.SetNumChannels(1);
            wide.SetRMSWindowSize(2);
            outs.Clear();
            wide.outEvent += (d, t) => outs.Add((object[,])d);
            // The emitter rises at n = 2600, 5200 and 7800, giving 3 outputs, and samples of 10
            // and -10 give an RMS of 10.
            for (int n = 0; n < 4 * 2600; n++)
                wide.inEvent(ShortFrame(new short[] { (short)(n % 2 == 0 ? 10 : -10), 0, 0, 0, 0, 0, 0 }, frame++, (byte)(n % 2600 < 1300 ? 1 : 0)), DateTime.Now);
            Assert.Equal(3, outs.Count);
            Assert.Equal((short)10, outs.Last()[0, 0]);
        }

        [Fact]
        public void PeakToPeakPerPeriodWithTheFrameNumber()
        {
            var p2p = new PeakToPeakCalc(4, 1, 1);
            var outs = new List<object[,]>();
            p2p.outEvent += (d, t) => outs.Add((object[,])d);
            ushort frame = 500;
            // Channel 0 runs -40, -10, 20 and 50 in each period, so max - min is 90.
            for (int period = 0; period < 3; period++)
                for (int k = 0; k < 4; k++)
                    p2p.inEvent(ShortFrame(new short[] { (short)(k * 30 - 40), 0, 0, 0, 0, 0, 0 }, frame++, (byte)(k < 2 ? 1 : 0)), DateTime.Now);
            // Unlike the RMS-per-period stage, this stage gives three outputs for three periods.
            Assert.Equal(3, outs.Count);
            Assert.Equal(90, outs[2][0, 0]);
            // The third output carries frame 508, the first frame of the third period, with the
            // emitter at 1.
            Assert.Equal(508, outs[2][7, 0]);
            Assert.Equal(1, outs[2][8, 0]);
            // A period of only positive values: max - min, not max - 0.
            for (int period = 0; period < 3; period++)
                for (int k = 0; k < 4; k++)
                    p2p.inEvent(ShortFrame(new short[] { (short)(k * 30 + 100), 0, 0, 0, 0, 0, 0 }, frame++, (byte)(k < 2 ? 1 : 0)), DateTime.Now);
            // Values from 100 to 190 again give 90.
            Assert.Equal(90, outs.Last()[0, 0]);
        }

        [Fact]
        public void FrameRateOverNinetyNineIntervals()
        {
            var fr = new FrameRateCalculator();
            string rate = null;
            fr.outEvent += (d, t) => rate = (string)((object[,])d)[1, 0];
            var sw = System.Diagnostics.Stopwatch.StartNew();
            for (int i = 0; i < 120; i++)
            {
                // A busy wait keeps the 5 ms steps, 200 frames a second, which Thread.Sleep is too
                // coarse to hold.
                while (sw.Elapsed.TotalMilliseconds < i * 5.0) { }
                fr.InEvent(new short[2, 1], DateTime.Now);
            }
            // The rate string is parsed in the current culture and must be 200 frames a second
            // within 1.
            Assert.InRange(double.Parse(rate, System.Globalization.CultureInfo.CurrentCulture), 199.0, 201.0);
        }

        [Fact]
        public void ConcentrationFollowsTheModifiedBeerLambertLaw()
        {
            BeerLambertCoffsPropsDefinition.BeerCoff_I0 = 0.5;
            BeerLambertCoffsPropsDefinition.BeerCoff_a = 0.8;
            BeerLambertCoffsPropsDefinition.BeerCoff_b = 2.0;
            BeerLambertCoffsPropsDefinition.BeerCoff_c = 0.5;
            BeerLambertCoffsPropsDefinition.Beer_RMSRollingFilter = false;
            var conc = new ToConcentration();
            conc.ConcOutputAvgWidth = 2;
            conc.RMSFilterWidth = 1;
            double[,] got = null;
            object[,] csv = null;
            conc.outEventFloat += (d, t) => got = (double[,])d;
            conc.outEventCSV += (d, t) => csv = (object[,])d;
            // signal 1000, sigma 400: theta 0.4, Ls = 1 - 0.4/0.5 = 0.2, alpha = ln(1 - 0.25)/-2,
            // concentration = alpha^(1/0.5).
            double expected = Math.Pow(Math.Log(0.75) / -2.0, 2.0);
            conc.inEvent(new object[,] { { 1000 }, { 400 }, { 0 }, { 0 } }, DateTime.Now);
            // With ConcOutputAvgWidth at 2, nothing is output until two inputs have been taken.
            Assert.Null(got);
            conc.inEvent(new object[,] { { 1000 }, { 400 }, { 0 }, { 0 } }, DateTime.Now);
            Assert.Equal(expected, got[0, 0], 6);
            Assert.Equal(expected, (double)csv[0, 0], 6);
            // Only row 0 of the CSV output carries a value here.
            Assert.Null(csv[1, 0]);
        }

        [Fact]
        public void ConcentrationEdgeCases()
        {
            BeerLambertCoffsPropsDefinition.BeerCoff_I0 = 0.5;
            BeerLambertCoffsPropsDefinition.BeerCoff_a = 0.8;
            BeerLambertCoffsPropsDefinition.BeerCoff_b = 2.0;
            BeerLambertCoffsPropsDefinition.BeerCoff_c = 0.4;
            BeerLambertCoffsPropsDefinition.Beer_RMSRollingFilter = false;
            var conc = new ToConcentration();
            conc.ConcOutputAvgWidth = 1;
            double[,] got = null;
            short[,] scope = null;
            conc.outEventFloat += (d, t) => got = (double[,])d;
            conc.outEventInt += (d, t) => scope = (short[,])d;

            // No signal: nothing is computed.
            conc.inEvent(new object[,] { { 0 }, { 400 }, { 0 }, { 0 } }, DateTime.Now);
            Assert.Null(got);
            // sigma / signal above I0: the absorption comes out negative, and its power 1 / c is NaN.
            conc.inEvent(new object[,] { { 1000 }, { 1000 }, { 0 }, { 0 } }, DateTime.Now);
            // Here Ls = 1 - 1/0.5 = -1, so alpha = ln(1 + 1.25)/-2, about -0.405, and its 2.5th
            // power is NaN; the scope output gets 0.
            Assert.True(double.IsNaN(got[0, 0]));
            Assert.Equal(0, scope[0, 0]);
            // A concentration above the scope's range is held at its top instead of wrapping.
            BeerLambertCoffsPropsDefinition.BeerCoff_b = 0.05;
            // With 300 over 1000, Ls = 0.4, alpha = ln(0.5)/-0.05, about 13.9, and 13.9 to the
            // power 2.5 is about 715, beyond what the short scope output can hold.
            conc.inEvent(new object[,] { { 1000 }, { 300 }, { 0 }, { 0 } }, DateTime.Now);
            Assert.True(got[0, 0] > 10);
            Assert.Equal(short.MaxValue, scope[0, 0]);
        }

        static short[,] FlameFrame(int n, double flameAmp)
        {
            // 5 Hz flicker at 1000 samples/s on the flame channel (1), steady elsewhere.
            short v = (short)(flameAmp * Math.Sin(2 * Math.PI * 5 * n / 1000.0));
            return new short[,] { { 0 }, { v }, { 0 }, { 0 } };
        }

        static readonly string[] Filters = { "3.9 rejection", "4.3 flame", "5.0 human", "4.6 flame" };

        [Fact]
        public void FlameAlgorithmsFlagFlickerOnTheFlameChannelOnly()
        {
            foreach (double amp in new[] { 0.0, 2000.0 })
            {
                // Both algorithms get the same four filter names; the flicker is only on channel
                // 1.
                var fa = new FlameAlgorithm(1024, 4, new[] { 5, 5, 5, 5 }, Filters, new[] { 1, 1, 1, 1 });
                var fr = new FlameAlgorithmRatio(1024, 4, new[] { 2.0, 2.0, 2.0, 2.0 }, Filters, new[] { 1, 1, 1, 1 });
                bool raised = false;
                // outEvent fires even at zero amplitude, so only the counters tell the two cases
                // apart.
                fa.outEvent += (d, t) => raised = true;
                for (int n = 0; n < 1024; n++)
                {
                    fa.inEvent(FlameFrame(n, amp), DateTime.Now);
                    fr.inEvent(FlameFrame(n, amp), DateTime.Now);
                }
                Assert.True(raised);
                // With flicker, both counters reach 5; without it, both stay 0.
                Assert.Equal(amp > 0 ? 5 : 0, fa.flameOutputCounter);
                Assert.Equal(amp > 0 ? 5 : 0, fr.flameOutputCounter);
            }
        }

        [Fact]
        public void TimeFiltersAverageAndRemoveTheAverage()
        {
            var lp = new TimeLowPassFilter();
            lp.noSamples = 4;
            short[,] low = null;
            lp.outEvent += (d, t) => low = (short[,])d;
            // The last four inputs, 0, 0, 0 and 8, average to 2; one more 8 gives 0, 0, 8, 8 and
            // an average of 4.
            foreach (short v in new short[] { 0, 0, 0, 8 }) lp.inEvent(new short[,] { { v } }, DateTime.Now);
            Assert.Equal(2, low[0, 0]);
            lp.inEvent(new short[,] { { 8 } }, DateTime.Now);
            Assert.Equal(4, low[0, 0]);

            var hp = new TimeHighPassFilter();
            short[,] high = null;
            hp.outEvent += (d, t) => high = (short[,])d;
            for (int i = 0; i < 5; i++) hp.inEvent(new short[,] { { 100 } }, DateTime.Now);
            Assert.Equal(0, high[0, 0]);
            hp.inEvent(new short[,] { { 90 } }, DateTime.Now);
            // A steady 100 is removed entirely; a step to 90 leaves a magnitude of 10, whose sign
            // is not checked.
            Assert.Equal(10, Math.Abs((int)high[0, 0]));
        }

        [Fact]
        public void SettleWindowAndDriftChainRemovesALinearDrift()
        {
            // As the main form chains them on connect, with short windows.
            var settle = new ezPyroTestNoiseDataSettleCheck();
            var window = new DataWindowing();
            var drift = new WindowedDataAverageDriftRemoval();
            settle.ResetVariables();
            settle.LocalConfigArray = new byte[] { 1, 2, 3, 4, 5, 0, 0 };
            settle.WindowWidth = 20;
            settle.IncomingData = true;
            window.WindowWidth = 300;
            drift.ConfigArray = new byte[] { 1, 2, 3, 4, 5, 0, 0 };
            // settle feeds window and window feeds drift, the order in which the chain runs.
            settle.outEvent += window.inEvent;
            window.outEvent += drift.inEvent;
            uint[,] corrected = null;
            int settledAt = -1;
            // Only the frame number of the first settle output is kept.
            settle.outEvent += (d, t) => { if (settledAt < 0) settledAt = (int)((uint[,])d)[7, 0]; };
            drift.outEvent += (d, t) => corrected = (uint[,])d;
            for (int n = 0; n < 450; n++)
            {
                uint[,] f = new uint[9, 1];
                // Every channel rises by 100 per frame, and the emitter flips every 50 frames.
                for (int c = 0; c < 7; c++) f[c, 0] = (uint)(100 * (500 + n));
                if (n == 3) f[2, 0] |= 0x800000;
                f[7, 0] = (uint)n;
                f[8, 0] = (uint)((n / 50) % 2);
                settle.inEvent(f, DateTime.Now);
            }
            // One window of 20 unsaturated frames after the saturated frame 3.
            Assert.Equal(23, settledAt);
            Assert.NotNull(corrected);
            Assert.Equal(200, corrected.GetLength(1));
            // Each of the 200 returned columns of channel 0 is 16434, that is 16384 + 50, so the
            // ramp's slope is gone.
            for (int i = 0; i < 200; i++) Assert.Equal(16434u, corrected[0, i]);
            // An unassigned channel passes through, shifted by half an emitter period.
            Assert.Equal(100u * (500 + 50 + 10 + 50), corrected[5, 10]);

            // A window with a trailing partial period: its last samples hold the last average.
            var partial = new WindowedDataAverageDriftRemoval();
            partial.ConfigArray = new byte[] { 1, 0, 0, 0, 0, 0, 0 };
            partial.outEvent += (d, t) => corrected = (uint[,])d;
            uint[,] ramp = new uint[9, 350];
            for (int i = 0; i < 350; i++) ramp[0, i] = (uint)(100 * (500 + i));
            // The 350-sample ramp on channel 0 comes back as 250 columns at the same 16434 level.
            partial.inEvent(ramp, DateTime.Now);
            Assert.Equal(250, corrected.GetLength(1));
            Assert.Equal(16434u, corrected[0, 150]);
        }

        [Fact]
        public void AccumulationGivesTheMeanMagnitudePerEmitterPeriod()
        {
            var acc = new Accumulation();
            object[,] got = null;
            acc.outEvent += (d, t) => got = (object[,])d;
            for (int n = 0; n < 13; n++)
            {
                object[,] f = new object[9, 1];
                // Values alternate between 10 and -10 while the emitter flips every three frames,
                // so the mean magnitude is 10.
                for (int c = 0; c < 7; c++) f[c, 0] = (short)(n % 2 == 0 ? 10 : -10);
                f[8, 0] = (ushort)((n / 3) % 2);
                acc.inEvent(f, DateTime.Now);
            }
            Assert.Equal(10, got[0, 0]);
        }
    }
}
