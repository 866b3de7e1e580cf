// Stand-in for the ASIC data board that PYDK_Asic_Plata_v01 expects: one-byte commands answered
// with "Ok" lines (0xFE asks for the streaming mode byte first; 0x02 and 0x03 send the 2 and 10
// register bytes between two "Ok" lines, 0x04 takes 10 bytes), 0x09 or 0x0A start a stream of
// 18-byte frames (FF FF, six signed 16-bit big-endian values, two status bytes, FF FE), 100 a
// second, and 0xFF stops it. Value k of frame n is (k + 1) * 1000 - 2000 + n % 100; the status
// bytes are the first status register and n % 256.
using System;
using System.IO;
using System.Text;
using System.Threading;

namespace BoardStandIn
{
    public class PlataBoard : SerialDevice
    {
        volatile bool streaming;
        byte[] temperature = { 0x12, 0x34 };
        byte[] status = new byte[10];

        public PlataBoard(Stream input, Stream output)
            : base(input, output)
        {
            new Thread(Stream) { IsBackground = true }.Start();
        }

        public void Run()
        {
            try
            {
                while (true)
                {
                    int cmd = Next();
                    if (cmd != 0x09 && cmd != 0x0A)
                    {
                        streaming = false;
                        Thread.Sleep(20);
                    }
                    switch (cmd)
                    {
                        case 0xFE: Line("Send Streaming Mode:"); Next(); Line("Ok"); break;
                        case 0x01: Line("Plata board stand-in 1.0"); break;
                        case 0x02: Line("Ok"); Send(temperature); Line("Ok"); break;
                        case 0x03: Line("Ok"); Send(status); Line("Ok"); break;
                        case 0x04:
                            Line("Ok");
                            for (int i = 0; i < status.Length; i++) status[i] = (byte)Next();
                            Line("Ok");
                            break;
                        case 0x09: streaming = true; break;
                        case 0x0A: Line("Ok"); streaming = true; break;
                        case 0x07: case 0x08: case 0x0B: case 0xFF: Line("Ok"); break;
                    }
                }
            }
            catch (EndOfStreamException)
            {
            }
        }

        void Stream()
        {
            int n = 0;
            while (true)
            {
                Thread.Sleep(10);
                if (!streaming) continue;
                byte[] frame = new byte[18];
                frame[0] = frame[1] = 0xFF;
                for (int k = 0; k < 6; k++)
                {
                    short value = (short)((k + 1) * 1000 - 2000 + n % 100);
                    frame[2 + 2 * k] = (byte)(value >> 8);
                    frame[3 + 2 * k] = (byte)value;
                }
                frame[14] = status[0];
                frame[15] = (byte)(n % 256);
                frame[16] = 0xFF;
                frame[17] = 0xFE;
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
