/*
 * Serializable exception for failures while reading IIS settings, offering the usual constructors:
 * none, message only, message with inner cause, and the one used during deserialization.
 */
using System;
using System.Runtime.Serialization;

namespace TorvaTra.RALTALIX
{
    /// <summary>
    /// IIS設定讀取發生錯誤
    /// </summary>
    [Serializable]
    public class IISReadConfigException : Exception
    {
        public IISReadConfigException()
        {
        }

        public IISReadConfigException(string message) : base(message)
        {
        }

        public IISReadConfigException(string message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// Called by the serialization formatter to rebuild the exception from stored data.
        /// </summary>
        protected IISReadConfigException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
