// Stand-in for the optical chopper: text commands ending in '\r', each answered by its reply (if
// any) and the ">" prompt. "id?" gives its name, "enable=0/1" stops or starts the blade,
// "freq=N" sets the frequency it runs towards (it gets there in about a second) and "freq?" gives
// the frequency it runs at.
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace BoardStandIn
{
    public class Chopper : SerialDevice
    {
        int target = 100;
        int from = 100;
        DateTime changed = DateTime.MinValue;
        bool enabled;

        public Chopper(Stream input, Stream output)
            : base(input, output)
        {
        }

        int Running()
        {
            double seconds = (DateTime.UtcNow - changed).TotalSeconds;
            return seconds >= 1 ? target : (int)Math.Round(from + (target - from) * seconds);
        }

        public void Run()
        {
            StringBuilder line = new StringBuilder();
            int b;
            while ((b = input.ReadByte()) >= 0)
            {
                if (b != '\r')
                {
                    // Bytes that are not text (a board probe on the wrong port) start the line anew.
                    if (b < 0x20 || b > 0x7E) line.Clear(); else line.Append((char)b);
                    continue;
                }
                string command = line.ToString().Trim();
                line.Clear();
                Match m;
                if (command == "id?") Send("MC2000 optical chopper stand-in\r>");
                else if (command == "freq?") Send(Running() + "\r>");
                else if ((m = Regex.Match(command, @"^freq=(\d+)$")).Success)
                {
                    from = Running();
                    target = int.Parse(m.Groups[1].Value);
                    changed = DateTime.UtcNow;
                    Send(">");
                }
                else if ((m = Regex.Match(command, @"^enable=([01])$")).Success)
                {
                    enabled = m.Groups[1].Value == "1";
                    Send(">");
                }
                else Send("CMD_NOT_DEFINED\r>");
            }
        }
    }
}
