/*
 * Serializable exception for failures while collecting settings, offering the usual constructors:
 * none, message only, message with inner cause, and the one used during deserialization.
 */
using System;
using System.Runtime.Serialization;

namespace TorvaTra.RALTALIX
{
    /// <summary>
    /// 收集設定發生錯誤
    /// </summary>
    [Serializable]
    public class CollectConfigException : Exception
    {
        public CollectConfigException()
        {
        }

        public CollectConfigException(string message) : base(message)
        {
        }

        public CollectConfigException(string message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// Called by the serialization formatter to rebuild the exception from stored data.
        /// </summary>
        protected CollectConfigException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
