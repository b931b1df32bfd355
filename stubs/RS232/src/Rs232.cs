// Stand-in for the RS232 serial library and the data glove on the line. There is no serial
// hardware here: each "T" written is a request for a reading, answered by the next line of
// standard input (a 33-character glove reply); once the input has ended the last reply repeats.
using System;
using System.IO;

namespace RS232
{
    public class Rs232
    {
        public enum DataStopBit
        {
            StopBit_1 = 1
        }

        public enum DataParity
        {
            Parity_None = 0
        }

        public enum PurgeBuffers
        {
            TxClear = 0x4
        }

        public int BaudRate { get; set; }
        public int DataBit { get; set; }
        public DataStopBit StopBit { get; set; }
        public DataParity Parity { get; set; }
        public int Port { get; set; }
        public int Timeout { get; set; }
        public bool Rts { get; set; }
        public bool Dtr { get; set; }

        /// <summary>
        /// What the last Read took from the line.
        /// </summary>
        public string InputStreamString { get; private set; }

        private TextReader glove;
        private string lastReply = "";
        private string input = "";

        public void Open()
        {
            glove = Console.In;
        }

        public void Close()
        {
            glove = null;
        }

        /// <summary>
        /// Sends to the glove; a "T" makes it put its next reading on the line.
        /// </summary>
        public void Write(string data)
        {
            if (glove == null)
                throw new IOException("The port is not open.");
            if (data.Contains("T"))
            {
                string reply = glove.ReadLine();
                if (reply != null)
                    lastReply = reply;
                input += lastReply;
            }
        }

        /// <summary>
        /// Takes up to count characters from the line into InputStreamString.
        /// </summary>
        public int Read(int count)
        {
            if (glove == null)
                throw new IOException("The port is not open.");
            InputStreamString = input.Substring(0, Math.Min(count, input.Length));
            input = input.Substring(InputStreamString.Length);
            return InputStreamString.Length;
        }

        public void ClearInputBuffer()
        {
            input = "";
        }

        /// <summary>
        /// Nothing waits to be sent: every Write goes out at once.
        /// </summary>
        public void PurgeBuffer(PurgeBuffers mode)
        {
        }
    }
}
