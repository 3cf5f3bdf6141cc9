/*
 * Own exception type, so callers can catch it apart from other exceptions; carries only a message.
 */
using System;

namespace TorvaTra.RALTALIX.AuthenticationLib.Exceptions
{
	public class AesCryptoException : Exception
	{
		public AesCryptoException(string message) : base(message)
		{
		}
	}
}
