/*
 * Writes lines to one ASCII file: timestamps, indented SML text, and hex dumps of bytes sent and
 * received. The file is opened and closed for every line, under a lock on the logger. The first
 * write follows the append flag given to the constructor and every later write appends, so a
 * logger made with append false empties the file only once. Indent and Unindent set the two spaces
 * per level that WriteLine puts in front, and WriteSeparator resets that level to zero.
 */
using System;
using System.IO;
using System.Text;

namespace Talratix.SecsToTool.Common
{
    /// <summary>
    /// Writes the SECS byte log and the SML log; nothing is written while Active is false.
    /// </summary>
    public class SECsLogger
    {
        private string _path;
        private bool _append;
        private int _indent;

        public bool Active;
        public int PadRight;

        public SECsLogger(string path, bool append)
        {
            _path = path;
            _append = append;
        }

        public void WriteIn(string label, byte[] data)
        {
            WriteBytes("<- ", label, data);
        }

        public void WriteOut(string label, byte[] data)
        {
            WriteBytes("-> ", label, data);
        }

        public void WriteLine(string text)
        {
            Write(new string(' ', _indent * 2) + text);
        }

        public void Indent()
        {
            _indent++;
        }

        public void Unindent()
        {
            // The level never goes below zero, so extra Unindent calls do nothing.
            if (_indent > 0)
            {
                _indent--;
            }
        }

        public void WriteReceiveTime()
        {
            Write(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " Received");
        }

        public void WriteSendTime()
        {
            Write(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " Sent");
        }

        public void WriteSeparator()
        {
            _indent = 0;
            Write(new string('-', 60));
        }

        private void WriteBytes(string direction, string label, byte[] data)
        {
            // BitConverter gives "0A-FF" and the Replace turns it into "0A FF". PadRight lines the
            // bytes up after labels shorter than PadRight, and a longer label is not cut.
            Write(direction + label.PadRight(PadRight) + " " + BitConverter.ToString(data).Replace("-", " "));
        }

        private void Write(string line)
        {
            if (!Active)
            {
                return;
            }
            lock (this)
            {
                using (StreamWriter writer = new StreamWriter(_path, _append, Encoding.ASCII))
                {
                    writer.WriteLine(line);
                }
                _append = true;
            }
        }
    }
}
