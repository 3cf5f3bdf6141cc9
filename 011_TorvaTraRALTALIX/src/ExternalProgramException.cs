/*
 * Serializable exception for failures while running an external program, offering the usual
 * constructors: none, message only, message with inner cause, and the one used during
 * deserialization.
 */
using System;
using System.Runtime.Serialization;

namespace TorvaTra.RALTALIX
{
    /// <summary>
    /// 外部程式執行發生錯誤
    /// </summary>
    [Serializable]
    public class ExternalProgramException : Exception
    {
        public ExternalProgramException()
        {
        }

        public ExternalProgramException(string message) : base(message)
        {
        }

        public ExternalProgramException(string message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// Called by the serialization formatter to rebuild the exception from stored data.
        /// </summary>
        protected ExternalProgramException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
