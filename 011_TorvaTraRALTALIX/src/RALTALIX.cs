/*
 * Declares two exception types that add no members beyond the four standard constructors, so
 * callers can tell their failures apart only by catching each type separately.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Security.Principal;
using System.Management;
using System.Management.Automation;
using System.Xml.Schema;
using System.Net.NetworkInformation;
using System.Security.Cryptography.X509Certificates;
using Microsoft.Win32;
using System.Security.Cryptography;
using System.Security.Authentication;
using System.Net.Security;
using System.DirectoryServices;  // 需要添加引用 System.DirectoryServices.dll

namespace TorvaTra.RALTALIX
{
    #region EXCEPTIONS
    /// <summary>
    /// The Serializable attribute works together with the protected constructor below, which lets a
    /// serializer rebuild the exception from stored data.
    /// </summary>
    [Serializable()]
    public class PowershellCommandException : System.Exception
    {
        public PowershellCommandException() : base() { }
        public PowershellCommandException(string message) : base(message) { }
        /// <summary>
        /// Passing the caught exception as inner keeps it as InnerException, so the underlying
        /// cause stays visible to whoever handles this one.
        /// </summary>
        public PowershellCommandException(string message, System.Exception inner) : base(message, inner) { }
        protected PowershellCommandException(
          System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context)
            : base(info, context) { }
    }

    /// <summary>
    /// Follows the same constructor pattern as the class above and differs only in type, so one
    /// catch block can select it without matching the other.
    /// </summary>
    [Serializable()]
    public class DirectXmlException : System.Exception
    {
        public DirectXmlException() : base() { }
        public DirectXmlException(string message) : base(message) { }
        public DirectXmlException(string message, System.Exception inner) : base(message, inner) { }
        protected DirectXmlException(
          System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context)
            : base(info, context) { }
    }
    #endregion
}
