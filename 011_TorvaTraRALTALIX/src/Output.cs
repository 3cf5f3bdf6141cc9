using System;

namespace TorvaTra.RALTALIX
{
    /// <summary>
    /// Output console utilitiy.
    /// </summary>
    public class Output
    {
        #region Fields
        /// <summary>
        /// Output console instance
        /// </summary>
        private static Output consoleOutput = new Output();

        /// <summary>
        /// message form with prefix
        /// </summary>
        private const string MsgForm = "{0} {1} {2}";

        /// <summary>
        /// messgae form without prefix
        /// </summary>
        private const string MsgFormWithoutPrefix = "{0} {2}";
        #endregion // Fields

        #region Public Properties
        /// <summary>
        /// Gets a instance of <see cref="Output"/> as the console.
        /// </summary>
        public static Output ConsoleOutput
        {
            // This is one shared instance for the whole process. Subclasses can override WriteLine
            // and WriteLineErr to redirect output.
            get
            {
                return consoleOutput;
            }
        }
        #endregion Public Properties

        #region Public Methods
        /// <summary>
        /// Output the start message.
        /// </summary>
        /// <param name="title">title</param>
        public void Start(string title)
        {
            WriteLine(GetLine(
                Properties.Resources.Msg_Cmd_Start,
                string.Format(Properties.Resources.Msg_Cmd_Prefix_Title, title)));
        }

        /// <summary>
        /// Output the end message.
        /// </summary>
        /// <param name="title">title</param>
        public void End(string title)
        {
            WriteLine(GetLine(
                Properties.Resources.Msg_Cmd_End,
                string.Format(Properties.Resources.Msg_Cmd_Prefix_Title, title)));
        }

        /// <summary>
        /// Output the error message.
        /// </summary>
        /// <param name="msg">message</param>
        public void Error(string msg)
        {
            // The null prefix selects the string overload and produces a line with no ID prefix.
            Error(null, msg);
        }

        /// <summary>
        /// Output the error message.
        /// </summary>
        /// <param name="idx">identifier</param>
        /// <param name="msg">message</param>
        public void Error(int idx, string msg)
        {
            Error(idx.ToString(), msg);
        }

        /// <summary>
        /// Output the error message.
        /// </summary>
        /// <param name="idx">identifier</param>
        /// <param name="msg">message</param>
        public void Error(string idx, string msg)
        {
            // Errors are wrapped by the error resource format before the prefix is added.
            // Information messages from Message are written as given.
            msg = string.Format(Properties.Resources.Msg_Error_Form, msg);
            string prefix = null;
            if (idx != null)
            {
                prefix = string.Format(Properties.Resources.Msg_Cmd_Prefix_ID, idx);
            }

            WriteLineErr(GetLine(msg, prefix));
        }

        /// <summary>
        /// Output the information message.
        /// </summary>
        /// <param name="msg">message</param>
        public void Message(string msg)
        {
            Message(null, msg);
        }

        /// <summary>
        /// Output the information message.
        /// </summary>
        /// <param name="idx">identifier</param>
        /// <param name="msg">message</param>
        public void Message(int idx, string msg)
        {
            Message(idx.ToString(), msg);
        }

        /// <summary>
        /// Output the information message.
        /// </summary>
        /// <param name="idx">identifier</param>
        /// <param name="msg">message</param>
        public void Message(string idx, string msg)
        {
            string prefix = null;
            if (idx != null)
            {
                prefix = string.Format(Properties.Resources.Msg_Cmd_Prefix_ID, idx);
            }

            WriteLine(GetLine(msg, prefix));
        }
        #endregion Public Methods

        /// <summary>
        /// Output the message as line.
        /// </summary>
        /// <param name="line">message</param>
        protected virtual void WriteLine(string line)
        {
            Console.WriteLine(line);
        }

        /// <summary>
        /// Output the error message as line.
        /// </summary>
        /// <param name="line">message</param>
        protected virtual void WriteLineErr(string line)
        {
            // Error lines also go to standard output, so both kinds of message appear in the same
            // stream unless a subclass overrides this.
            Console.WriteLine(line);
        }

        /// <summary>
        /// Generate the message string with prefix.
        /// </summary>
        /// <param name="msg">message</param>
        /// <param name="prefix">prefix</param>
        /// <returns>the message string</returns>
        private static string GetLine(string msg, string prefix)
        {
            // Local time with milliseconds, for example "2024/01/31 13:05:09.042". The format
            // string uses "/" as a placeholder that follows the current culture's date separator.
            var dateTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff");
            var form = MsgForm;
            if (prefix == null)
            {
                // This form skips placeholder {1}, so a missing prefix leaves no gap: "<time>
                // <msg>" instead of "<time> <prefix> <msg>".
                form = MsgFormWithoutPrefix;
            }

            return string.Format(form, dateTime, prefix, msg);
        }
    }
}
