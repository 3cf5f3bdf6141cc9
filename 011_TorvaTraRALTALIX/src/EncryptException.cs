using System;

namespace TorvaTra.RALTALIX
{
    /// <summary>
    /// Thrown when the public key given for encrypting the archive entries is not usable.
    /// </summary>
    [Serializable]
    public class EncryptException : Exception
    {
        public EncryptException(string message) : base(message)
        {
        }
    }
}
