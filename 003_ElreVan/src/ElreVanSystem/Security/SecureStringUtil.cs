/*
 * Converts between plain strings and SecureString. One method copies a SecureString out through an
 * unmanaged BSTR, and the other builds a read-only SecureString character by character.
 */
using System;
using System.Security;
using System.Runtime.InteropServices;

namespace ElreVan.ElreVanSystem.Security
{
    public class SecureStringUtil
    {
        public static string GetPasswordStringFromSecureString(SecureString securePassword)
        {
            IntPtr bstr = Marshal.SecureStringToBSTR(securePassword);
            try
            {
                return Marshal.PtrToStringBSTR(bstr);
            }
            finally
            {
                // Zeroes the unmanaged copy before freeing it, even when the conversion throws.
                Marshal.ZeroFreeBSTR(bstr);
            }
        }

        public static SecureString GetSecureStringFromPasswordString(String password)
        {
            SecureString ss = new SecureString();
            foreach (Char c in password)
            {
                ss.AppendChar(c);
            }
            ss.MakeReadOnly();
            return ss;
        }
    }
}
