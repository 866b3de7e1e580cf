// Stand-in for a streaming scope board, as PYDK_Scope_v01 expects it: from the start it streams
// 16-byte frames (FF FF, five signed 16-bit big-endian values, two spare bytes, FF FE), 100 a
// second. A 0xFF byte stops the stream and is answered "Ok\n"; any other byte starts it again.
// Value k of frame n is (k + 1) * 1000 - 3000 + n % 100.
using System;
using System.IO;
using System.Text;
using System.Threading;

namespace BoardStandIn
{
    public class ScopeBoard : SerialDevice
    {
        volatile bool streaming = true;

        public ScopeBoard(Stream input, Stream output)
            : base(input, output)
        {
        }

        public void Run()
        {
            new Thread(Stream) { IsBackground = true }.Start();
            int b;
            while ((b = input.ReadByte()) >= 0)
            {
                if (b == 0xFF)
                {
                    streaming = false;
                    Thread.Sleep(20);
                    Send(Encoding.ASCII.GetBytes("Ok\n"));
                }
                else
                {
                    streaming = true;
                }
            }
        }

        void Stream()
        {
            int n = 0;
            while (true)
            {
                Thread.Sleep(10);
                if (!streaming) continue;
                byte[] frame = new byte[16];
                frame[0] = frame[1] = 0xFF;
                for (int k = 0; k < 5; k++)
                {
                    short value = (short)((k + 1) * 1000 - 3000 + n % 100);
                    frame[2 + 2 * k] = (byte)(value >> 8);
                    frame[3 + 2 * k] = (byte)value;
                }
                frame[14] = 0xFF;
                frame[15] = 0xFE;
                if (streaming) Send(frame);
                n++;
            }
        }
    }
}
