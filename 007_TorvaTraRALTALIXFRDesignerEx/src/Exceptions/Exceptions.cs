/*
 * Declares two exception types that add no members of their own beyond Exception; each constructor
 * passes its message and inner exception straight to the base, so code that throws or catches them
 * can tell them apart only by type.
 */
using System;

namespace TorvaTra.RALTALIX.FRDesignerEx.Exceptions
{
    [Serializable]
    public class DataSourceNotFoundException : Exception
    {
        public DataSourceNotFoundException() 
        {
        }

        public DataSourceNotFoundException(string message) : base(message)
        {
        }

        public DataSourceNotFoundException(string message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// Runtime serialization calls this constructor to rebuild the exception from stored data;
        /// the Serializable attribute alone does not supply it.
        /// </summary>
        protected DataSourceNotFoundException(
          System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
    }

    [Serializable]
    public class FRDesignerExtensionException : Exception
    {
        public FRDesignerExtensionException()
        {
        }

        public FRDesignerExtensionException(string message) : base(message)
        {
        }

        public FRDesignerExtensionException(string message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// Rebuilds this type from serialized data in the same way as the first type's protected
        /// constructor.
        /// </summary>
        protected FRDesignerExtensionException(
          System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
    }
}
