/*
 * Converts Windows security identifiers between string form, binary form and account names with
 * SecurityIdentifier.
 */
using System;
using System.Security.Principal;
namespace TorvaTra.RALTALIX
{
    public static class SidCommon
    {
        public static string GetTranslate(string pSid)
        {
            string returnValue;
            try
            {
                SecurityIdentifier sidID = new SecurityIdentifier(pSid);
                // Any failure, such as a malformed SID or one with no account mapping, returns the
                // input unchanged; for example "S-1-5-18" normally translates to "NT
                // AUTHORITY\SYSTEM".
                returnValue = sidID.Translate(typeof(NTAccount))?.ToString().Trim();
            }
            catch
            {
                returnValue = pSid;
            }
            return returnValue;
        }

        //Sid bytes to string format
        public static string ToStringSidBytes(byte[] value)
        {
            // Reads a binary SID starting at offset 0; invalid bytes throw.
            var sid = new SecurityIdentifier(value, 0);
            return sid.ToString();
        }

        public static byte[] ToBytesSidString(string value)
        {
            // Unlike ToStringSidBytes, an invalid string yields null instead of throwing.
            byte[] sidBytes = null;
            try
            {
                var sid = new SecurityIdentifier(value);
                sidBytes = new byte[sid.BinaryLength];
                sid.GetBinaryForm(sidBytes, 0);
            }
            catch
            {
            }

            return sidBytes;
        }
    }
}
