// Stand-in for the measurement card that PYDK_Titan_v01 talks to: text commands ending in CR LF.
// READ_CARD_ID and TAKE_SAMPLE / TAKE_BACKGROUND are answered with a CR-ended line, READ_STATUS
// with the fixed-column status line, SET_N_SAMPLES=nnnnn with its echo, and READ_SAMPLE /
// READ_BACKGROUND with four "CHn: vvvvv" lines ending CR LF. A measurement over N samples gives
// channel k the value (k + 1) * 1000 + N % 1000, a background (k + 1) * 100.
using System;
using System.IO;
using System.Text;

namespace BoardStandIn
{
    public class TitanCard : SerialDevice
    {
        const int CardId = 1234;
        int samples = 500;
        int[] sample;
        int[] background;

        public TitanCard(Stream input, Stream output)
            : base(input, output)
        {
        }

        static string Channels(int[] values)
        {
            StringBuilder lines = new StringBuilder();
            for (int k = 0; k < 4; k++)
                lines.AppendFormat("CH{0}: {1:00000}\r\n", k + 1, values[k]);
            return lines.ToString();
        }

        int[] Measure(int scale, int offset)
        {
            int[] values = new int[4];
            for (int k = 0; k < 4; k++) values[k] = (k + 1) * scale + offset;
            return values;
        }

        public void Run()
        {
            StringBuilder line = new StringBuilder();
            int b;
            while ((b = input.ReadByte()) >= 0)
            {
                if (b == '\r') continue;
                if (b != '\n')
                {
                    line.Append((char)b);
                    continue;
                }
                string command = line.ToString();
                line.Clear();
                if (command == "READ_CARD_ID") Send(string.Format("CARD {0:00000}\r", CardId));
                else if (command == "READ_STATUS")
                    Send(string.Format("Q1 {0:00000} {1} {2} 1 {3:00000} 00000 1\r", CardId, background != null ? 1 : 0, sample != null ? 1 : 0, samples));
                else if (command.StartsWith("SET_N_SAMPLES="))
                {
                    samples = int.Parse(command.Substring(14));
                    Send(command + "\r\n");
                }
                else if (command == "TAKE_SAMPLE") { sample = Measure(1000, samples % 1000); Send("ACK\r"); }
                else if (command == "TAKE_BACKGROUND") { background = Measure(100, 0); Send("ACK\r"); }
                else if (command == "READ_SAMPLE") Send(Channels(sample ?? new int[4]));
                else if (command == "READ_BACKGROUND") Send(Channels(background ?? new int[4]));
                else Send("NAK\r");
            }
        }
    }
}
