/*
 * Serializable exception for WMI access failures; its ManagementException constructor keeps the
 * original as the inner exception and builds a readable message from its error code, message and
 * extended error properties.
 */
using System;
using System.Management;
using System.Runtime.Serialization;

namespace TorvaTra.RALTALIX
{
    /// <summary>
    /// WMI存取發生錯誤
    /// </summary>
    [Serializable]
    public class WmiException : Exception
    {
        public WmiException()
        {
        }

        public WmiException(string message) : base(message)
        {
        }

        public WmiException(string message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// MakeMessage runs before the base constructor, so the composed text becomes Message.
        /// </summary>
        public WmiException(ManagementException ex) : base(MakeMessage(ex), ex)
        {

        }

        protected WmiException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        private static string MakeMessage(ManagementException ex)
        {
            // Lines are joined with CRLF, starting with code and message.
            var msg = $"ErrorCode : {ex.ErrorCode}"
                         + $"\r\nMessage : {ex.Message}";

            // Skipped when null, leaving just those two lines; otherwise each property adds one
            // "Name : Value" line.
            if (ex.ErrorInformation != null)
            {
                foreach (var prop in ex.ErrorInformation.Properties)
                {
                    msg += $"\r\n{prop.Name} : {prop.Value}";
                }
            }

            return msg;
        }
    }
}
