// The serial line every stand-in device answers on: bytes read from one stream, whole replies
// and frames written to the other under a lock, so a streaming thread and the command reader
// never interleave their writes.
using System.IO;
using System.Text;

namespace BoardStandIn
{
    public abstract class SerialDevice
    {
        protected readonly Stream input;
        protected readonly Stream output;
        protected readonly object writeLock = new object();

        protected SerialDevice(Stream input, Stream output)
        {
            this.input = input;
            this.output = output;
        }

        /// <summary>The next byte from the host; the line closing ends the device.</summary>
        protected int Next()
        {
            int b = input.ReadByte();
            if (b < 0) throw new EndOfStreamException();
            return b;
        }

        protected void Send(byte[] bytes)
        {
            lock (writeLock)
            {
                output.Write(bytes, 0, bytes.Length);
                output.Flush();
            }
        }

        protected void Send(string text)
        {
            Send(Encoding.ASCII.GetBytes(text));
        }

        protected void Line(string text)
        {
            Send(text + "\n");
        }
    }
}
