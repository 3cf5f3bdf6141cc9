/*
 * Defines a serializable exception type whose constructors pass an optional message and inner
 * exception straight to the base Exception, adding no fields of its own.
 */
using System;


namespace TorvaTra.RALTALIX
{
    [Serializable]
    public class InstallModuleNotFoundException : Exception
    {
        public InstallModuleNotFoundException()
        {
        }

        public InstallModuleNotFoundException(string message)
            : base(message)
        {
        }

        public InstallModuleNotFoundException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Used when deserializing, so that the Serializable attribute can restore an instance from
        /// stored data.
        /// </summary>
        protected InstallModuleNotFoundException(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
