// Stand-in for a gas sensing board, as PYDK_Gas_TO_v01 expects it. One-byte commands are answered
// with text lines; 0x09 starts a stream of (2N + 5)-byte frames (FF FF, N signed 16-bit big-endian
// values, an rms byte, FF FE), 100 a second, and 0xFF stops it. Value k of frame n is
// (k + 1) * 1000 - 1500 + n % 100 and its rms byte n % 200.
using System;
using System.IO;
using System.Text;
using System.Threading;

namespace BoardStandIn
{
    public class GasBoard : SerialDevice
    {
        volatile bool streaming;

        int channels = 2;
        int[] gains = { 1, 1, 1, 1 };
        int emitterFrequency = 5;
        int dutyCycle = 50;
        int filterWidth = 10;
        byte[][] coefficients = { new byte[16], new byte[16], new byte[16], new byte[16] };

        public GasBoard(Stream input, Stream output)
            : base(input, output)
        {
            new Thread(Stream) { IsBackground = true }.Start();
        }

        public void Run()
        {
            try
            {
                while (true)
                    Command(Next());
            }
            catch (EndOfStreamException)
            {
            }
        }

        void Command(int cmd)
        {
            if (cmd != 0x09)
            {
                streaming = false;
                Thread.Sleep(20);
            }
            switch (cmd)
            {
                case 0x01: Line("Gas board stand-in 1.0"); break;
                case 0x02: Line("ok"); channels = Next(); Line("ok"); break;
                case 0x03:
                    Line("ok");
                    int channel = Next() - 1;
                    Line("ok");
                    gains[channel] = Next();
                    Line("ok");
                    break;
                case 0x04: Line("ok"); emitterFrequency = Next(); Line("ok"); break;
                case 0x05: case 0x06: case 0x07: case 0x08: Line("Channel " + (cmd - 4) + " gain " + gains[cmd - 5]); break;
                case 0x09: Line("ok"); streaming = true; break;
                case 0x0A: Line("ok"); filterWidth = Next(); Line("ok"); break;
                case 0x0B: Line("ok"); dutyCycle = Next() == 2 ? 50 : 25; Line("ok"); break;
                case 0x0C:
                    Line(string.Format("No channels ={0}, Gain 1 ={1}, Gain 2 ={2}, Gain 3 ={3}, Gain 4 ={4}, Emitter Frequency ={5}, Duty Cycle ={6}, Filter Width ={7}",
                        channels, gains[0], gains[1], gains[2], gains[3], emitterFrequency, dutyCycle, filterWidth));
                    break;
                case 0x0D:
                    gains = new[] { 1, 1, 1, 1 };
                    Line("ok");
                    break;
                case 0x0E: case 0x0F: case 0x10: case 0x11:
                    Line("ok");
                    for (int i = 0; i < 16; i++) coefficients[cmd - 0x0E][i] = (byte)Next();
                    Line("ok");
                    break;
                case 0x12: case 0x13: case 0x14: case 0x15:
                    Send(coefficients[cmd - 0x12]);
                    Line("ok");
                    break;
                case 0xFE: Line("10"); break;
                case 0xFF: Line("ok"); break;
            }
        }

        void Stream()
        {
            int n = 0;
            while (true)
            {
                Thread.Sleep(10);
                if (!streaming) continue;
                byte[] frame = new byte[2 * channels + 5];
                frame[0] = frame[1] = 0xFF;
                for (int k = 0; k < channels; k++)
                {
                    short value = (short)((k + 1) * 1000 - 1500 + n % 100);
                    frame[2 + 2 * k] = (byte)(value >> 8);
                    frame[3 + 2 * k] = (byte)value;
                }
                frame[2 * channels + 2] = (byte)(n % 200);
                frame[2 * channels + 3] = 0xFF;
                frame[2 * channels + 4] = 0xFE;
                lock (writeLock)
                {
                    if (!streaming) continue;
                    output.Write(frame, 0, frame.Length);
                    output.Flush();
                }
                n++;
            }
        }
    }
}
