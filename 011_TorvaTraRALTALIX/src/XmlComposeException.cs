/*
 * Serializable exception for failures while composing XML, offering the usual constructors: none,
 * message only, message with inner cause, and the one used during deserialization.
 */
using System;
using System.Runtime.Serialization;

namespace TorvaTra.RALTALIX
{
    /// <summary>
    /// XML組合發生錯誤
    /// </summary>
    [Serializable]
    public class XmlComposeException : Exception
    {
        public XmlComposeException()
        {
        }

        public XmlComposeException(string message) : base(message)
        {
        }

        public XmlComposeException(string message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// Called by the serialization formatter to rebuild the exception from stored data.
        /// </summary>
        protected XmlComposeException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
