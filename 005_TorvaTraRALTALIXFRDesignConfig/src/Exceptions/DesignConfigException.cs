/*
 * Gives design-configuration errors their own exception type and keeps the standard constructors,
 * including the serialization one, so an inner exception can be wrapped.
 */
using System;
using System.Runtime.Serialization;

namespace TorvaTra.RALTALIX.FRDesignConfig.Exceptions
{
    [Serializable]
    public class DesignConfigException : Exception
    {
        public DesignConfigException()
        {
        }

        public DesignConfigException(string message) : base(message)
        {
        }

        public DesignConfigException(string message, Exception inner) : base(message, inner)
        {
        }

        protected DesignConfigException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
