// Stand-in for the sensor board: answers PYDK_Asic_Arran_v01's serial protocol. Every host
// transaction is CMD [params] BC with the XOR of all its bytes FF; every reply is
// [data] "ok\n" T with T = F1 ^ XOR(data). The board keeps the registers it is sent and, while
// streaming, sends 32-byte data frames (FE) computed from its registers, plus a status frame (FD)
// every 100 ms whose byte 7 is the sleep flag.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;

namespace BoardStandIn
{
    public class ArranBoard : SerialDevice
    {
        const byte All = 0x2A;

        readonly int devices;
        readonly byte boardType;
        // The number of CCP bytes a read or write of all channels carries: 5 for the evaluation
        // board (0x77), 4 for the boards that SensorConfiguration registers with the driver.
        readonly int FrameChannels;

        // Registers. CCP has one byte per slot (device * 5 + channel); Config maps the seven frame
        // channels to slot codes (slot + 1, 0 = unassigned).
        byte[] ccp = new byte[20];
        byte[] afe = new byte[4];
        byte samplePeriod;
        byte[] wup = new byte[24];
        byte[] eng = new byte[4];
        byte[] config = new byte[7];
        byte emitterOnMs = 50, emitterOffMs = 50, emitterState;
        bool sleeping;
        bool darkPixels;
        ushort unitId = 0x1234;

        volatile bool streaming;
        Thread streamer;

        public ArranBoard(Stream input, Stream output, int devices, byte boardType)
            : base(input, output)
        {
            this.devices = Math.Max(1, Math.Min(4, devices));
            this.boardType = boardType;
            FrameChannels = boardType == 0x77 ? 5 : 4;
            Reset();
        }

        /// <summary>Power-on values: one master (AFE 09) and slaves (0D), every channel active at gain 1 (code 6).</summary>
        void Reset()
        {
            for (int i = 0; i < ccp.Length; i++) ccp[i] = 0x0D;
            for (int d = 0; d < 4; d++) afe[d] = (byte)(d == 0 ? 0x09 : 0x0D);
            samplePeriod = 9;
            for (int d = 0; d < 4; d++)
            {
                wup[d * 6 + 0] = 200; wup[d * 6 + 1] = 180; wup[d * 6 + 2] = 60; wup[d * 6 + 3] = 40; wup[d * 6 + 4] = 10; wup[d * 6 + 5] = 0x01;
            }
            config = new byte[] { 1, 2, 3, 4, 5, 0, 0 };
            sleeping = false;
        }

        byte[] Read(int count)
        {
            byte[] bytes = new byte[count];
            for (int i = 0; i < count; i++) bytes[i] = (byte)Next();
            return bytes;
        }

        /// <summary>data, then "ok\n" and the block check that brings the host's XOR to 0.</summary>
        void Reply(params byte[] data)
        {
            byte t = 0xF1;
            foreach (byte b in data) t ^= b;
            List<byte> reply = new List<byte>(data) { 0x6F, 0x6B, 0x0A, t };
            Send(reply.ToArray());
        }

        public void Run()
        {
            try
            {
                while (true)
                {
                    byte cmd = (byte)Next();
                    Transaction(cmd);
                }
            }
            catch (EndOfStreamException)
            {
            }
            catch (IOException)
            {
            }
            StopStreaming();
        }

        /// <summary>Reads the rest of one transaction and answers it; a bad block check gets no answer.</summary>
        void Transaction(byte cmd)
        {
            byte[] p;
            switch (cmd)
            {
                case 0x04: p = ReadParamsWithCount(FrameChannels); break;
                case 0x06: p = ReadParamsWithCount(devices); break;
                case 0x03: case 0x05: case 0x07: case 0x0A: case 0x14: case 0x18: case 0x1F: p = Read(2); break;
                case 0x0B: case 0x17: case 0x1C: p = Read(3); break;
                case 0x08: case 0x16: p = Read(8); break;
                case 0x77: case 0x01: case 0x02: case 0x09: case 0x0E: case 0x0F: case 0x10: case 0x11:
                case 0x12: case 0x13: case 0x15: case 0x19: case 0x1A: case 0x1B: case 0x1D: case 0x1E:
                    p = Read(1); break;
                default:
                    return;
            }
            byte x = cmd;
            foreach (byte b in p) x ^= b;
            if (x != 0xFF) return;
            // The parameters without the block check.
            byte[] a = new byte[p.Length - 1];
            Array.Copy(p, a, a.Length);
            Answer(cmd, a);
        }

        /// <summary>For 04 and 06: the first byte says whether all (2A) or one value follows.</summary>
        byte[] ReadParamsWithCount(int allCount)
        {
            byte first = (byte)Next();
            List<byte> p = new List<byte> { first };
            p.AddRange(Read(first == All ? allCount + 1 : 2));
            return p.ToArray();
        }

        void Answer(byte cmd, byte[] a)
        {
            switch (cmd)
            {
                case 0x77:
                    StopStreaming();
                    Reply();
                    break;
                case 0x01:
                    byte[] line = Encoding.ASCII.GetBytes("Jallatia board stand-in 1.0\n");
                    byte t = 0xF1;
                    foreach (byte b in line) t ^= b;
                    List<byte> fw = new List<byte>(line) { 0x6F, 0x6B, 0x0A, t };
                    Send(fw.ToArray());
                    break;
                case 0x02:
                    byte[] versions = new byte[devices];
                    for (int d = 0; d < devices; d++) versions[d] = 0x21;
                    Reply(versions);
                    break;
                case 0x03:
                    if (a[0] == All)
                    {
                        byte[] values = new byte[FrameChannels];
                        for (int i = 0; i < FrameChannels; i++) values[i] = SlotCcp(i);
                        Reply(values);
                    }
                    else Reply(SlotCcp(a[0]));
                    break;
                case 0x04:
                    if (a[0] == All)
                        for (int i = 0; i < FrameChannels; i++) SetSlotCcp(i, a[1 + i]);
                    else SetSlotCcp(a[0], a[1]);
                    Reply();
                    break;
                case 0x05:
                    if (a[0] == All)
                    {
                        byte[] values = new byte[devices];
                        Array.Copy(afe, values, devices);
                        Reply(values);
                    }
                    else Reply(afe[a[0] & 3]);
                    break;
                case 0x06:
                    if (a[0] == All) Array.Copy(a, 1, afe, 0, devices);
                    else afe[a[0] & 3] = a[1];
                    Reply();
                    break;
                case 0x07:
                    if (a[0] == All)
                    {
                        byte[] values = new byte[6 * devices];
                        Array.Copy(wup, values, values.Length);
                        Reply(values);
                    }
                    else
                    {
                        byte[] values = new byte[6];
                        Array.Copy(wup, 6 * (a[0] & 3), values, 0, 6);
                        Reply(values);
                    }
                    break;
                case 0x08:
                    Array.Copy(a, 1, wup, 6 * (a[0] & 3), 6);
                    Reply();
                    break;
                case 0x09:
                    Reply();
                    StartStreaming();
                    break;
                case 0x0A: Reply(eng[a[0] & 3]); break;
                case 0x0B: eng[a[0] & 3] = a[1]; Reply(); break;
                case 0x0E: sleeping = true; Reply(); break;
                case 0x0F: sleeping = false; Reply(); break;
                case 0x10: case 0x11: case 0x12: Reset(); Reply(); break;
                case 0x13: Reply(samplePeriod); break;
                case 0x14: samplePeriod = a[0]; Reply(); break;
                case 0x15: Reply((byte[])config.Clone()); break;
                case 0x16: Array.Copy(a, config, 7); Reply(); break;
                case 0x17: emitterOnMs = a[0]; emitterOffMs = a[1]; Reply(); break;
                case 0x18: emitterState = a[0]; Reply(); break;
                case 0x19: Reply(0x00); break;
                case 0x1A: Reply(boardType); break;
                case 0x1B: Reply((byte)(unitId & 0xFF), (byte)(unitId >> 8)); break;
                case 0x1C: unitId = (ushort)(a[0] + 256 * a[1]); Reply(); break;
                case 0x1D: Reply((byte)devices); break;
                case 0x1E: Reply((byte)(darkPixels ? 1 : 0)); break;
                case 0x1F: darkPixels = a[0] == 1; Reply(); break;
            }
        }

        /// <summary>The CCP byte of the slot that frame channel i carries (0 when unassigned).</summary>
        byte SlotCcp(int i)
        {
            int slot = config[i] - 1;
            return slot >= 0 && slot < ccp.Length ? ccp[slot] : (byte)0;
        }

        void SetSlotCcp(int i, byte value)
        {
            int slot = config[i] - 1;
            if (slot >= 0 && slot < ccp.Length) ccp[slot] = value;
        }

        void StartStreaming()
        {
            StopStreaming();
            streaming = true;
            streamer = new Thread(Stream) { IsBackground = true };
            streamer.Start();
        }

        void StopStreaming()
        {
            streaming = false;
            if (streamer != null && streamer != Thread.CurrentThread) streamer.Join();
            streamer = null;
        }

        bool EmitterOn(double ms)
        {
            if (emitterState == 0 || emitterOnMs == 0 || emitterOffMs == 0) return false;
            return ms % (emitterOnMs + emitterOffMs) < emitterOnMs;
        }

        /// <summary>
        /// One frame per sample period (P ms, P = sample-period byte + 1). A channel carries
        /// P * (16384 + s): s is a 1 Hz sine plus a step while the emitter is on, times the
        /// channel's gain (64 >> gain code); an inactive or unassigned channel carries s = 0.
        /// </summary>
        void Stream()
        {
            DateTime start = DateTime.UtcNow;
            ushort frameCounter = 0;
            long sent = 0;
            DateTime lastStatus = DateTime.MinValue;
            while (streaming)
            {
                double elapsed = (DateTime.UtcNow - start).TotalMilliseconds;
                int period = samplePeriod + 1;
                List<byte> burst = new List<byte>();
                while ((sent + 1) * period <= elapsed && burst.Count < 32 * 64)
                {
                    double t = sent * period;
                    bool emitter = EmitterOn(t);
                    byte[] frame = new byte[32];
                    frame[0] = frame[1] = frame[2] = frame[3] = 0xFF;
                    for (int i = 0; i < 7; i++)
                    {
                        int s = 0;
                        int slot = config[i] - 1;
                        if (slot >= 0 && slot < ccp.Length && (ccp[slot] & 1) == 1)
                        {
                            int code = Math.Min((ccp[slot] >> 1) & 7, 6);
                            double signal = 100 * Math.Sin(2 * Math.PI * t / 1000.0 + i) + (emitter ? 200 : 0);
                            s = (int)Math.Round((64 >> code) * signal);
                        }
                        uint raw = (uint)(period * (16384 + s));
                        if (16384 + s >= 32768 || 16384 + s < 0) raw = 0x800000 | (uint)(period * 32767 & 0x7FFFFF);
                        frame[4 + 3 * i] = (byte)(raw >> 16);
                        frame[5 + 3 * i] = (byte)(raw >> 8);
                        frame[6 + 3 * i] = (byte)raw;
                    }
                    frame[25] = (byte)(frameCounter >> 8);
                    frame[26] = (byte)frameCounter;
                    frame[27] = (byte)(emitter ? 1 : 0);
                    frame[28] = frame[29] = frame[30] = 0xFF;
                    frame[31] = 0xFE;
                    burst.AddRange(frame);
                    frameCounter++;
                    sent++;
                }
                if ((DateTime.UtcNow - lastStatus).TotalMilliseconds >= 100)
                {
                    byte[] status = new byte[32];
                    status[0] = status[1] = status[2] = status[3] = 0xFF;
                    status[4] = 1;
                    status[7] = (byte)(sleeping ? 1 : 0);
                    status[28] = status[29] = status[30] = 0xFF;
                    status[31] = 0xFD;
                    burst.AddRange(status);
                    lastStatus = DateTime.UtcNow;
                }
                if (burst.Count > 0 && streaming) Send(burst.ToArray());
                Thread.Sleep(10);
            }
        }
    }
}
