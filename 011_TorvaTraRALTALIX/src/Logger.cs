using System;
using System.IO;
using System.Text;

namespace TorvaTra.RALTALIX
{
    /// <summary>
    /// Writes the progress lines of <see cref="Output"/> to the console and, while
    /// <see cref="Enabled"/> is set (-log), also to the log file.
    /// </summary>
    public class Logger : Output, IDisposable
    {
        private readonly string _logPath;
        private StreamWriter _writer;

        /// <summary>
        /// Initializes a new instance of the <see cref="Logger"/> class.
        /// </summary>
        /// <param name="logPath">log file path; the file is opened on the first line written while enabled</param>
        public Logger(string logPath)
        {
            _logPath = logPath;
        }

        /// <summary>
        /// Gets or sets whether lines are also written to the log file.
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Output the error message, and the inner exception to the log file.
        /// </summary>
        /// <param name="idx">identifier</param>
        /// <param name="msg">message</param>
        /// <param name="inner">exception that caused the error, or null</param>
        public void Error(int idx, string msg, Exception inner)
        {
            Error(idx, msg);
            if (inner != null)
            {
                WriteLog(inner.ToString());
            }
        }

        protected override void WriteLine(string line)
        {
            base.WriteLine(line);
            WriteLog(line);
        }

        protected override void WriteLineErr(string line)
        {
            base.WriteLineErr(line);
            WriteLog(line);
        }

        private void WriteLog(string line)
        {
            if (!Enabled)
            {
                return;
            }

            if (_writer == null)
            {
                _writer = new StreamWriter(_logPath, true, new UTF8Encoding(false));
            }

            _writer.WriteLine(line);
            _writer.Flush();
        }

        public void Dispose()
        {
            _writer?.Dispose();
            _writer = null;
        }
    }
}
