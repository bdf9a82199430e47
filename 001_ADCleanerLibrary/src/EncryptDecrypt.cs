using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using ElreVan.Utilities;

namespace ADCleanerLibrary
{
    /// <summary>
    /// Encrypts and decrypts short texts (the mail server password) with AES. The AES key is
    /// derived from the given key text (PBKDF2); each encryption draws a fresh IV, which is
    /// written in front of the cipher text, and the whole is returned as Base64.
    /// </summary>
    public class EncryptDecrypt
    {
        private static readonly byte[] salt = Encoding.UTF8.GetBytes("ADCleanerLibrary.EncryptDecrypt");

        private const int iterations = 1000;

        /// <summary>
        /// The key text that MailServerData encrypts and decrypts the password with.
        /// </summary>
        public static string EncryptDecryptKey
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return "MailServerData.Password"; }
        }

        /// <summary>
        /// Encrypts text (null is taken as empty) with a key derived from key; returns Base64 of
        /// IV followed by the cipher text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string Encrypt(string text, string key)
        {
            Tracer.LogEntrace();
            string result;
            using (Aes aes = CreateAes(key))
            {
                aes.GenerateIV();
                byte[] plain = Encoding.UTF8.GetBytes(text ?? string.Empty);
                using (MemoryStream stream = new MemoryStream())
                {
                    stream.Write(aes.IV, 0, aes.IV.Length);
                    using (CryptoStream crypto = new CryptoStream(stream, aes.CreateEncryptor(), CryptoStreamMode.Write))
                        crypto.Write(plain, 0, plain.Length);
                    result = Convert.ToBase64String(stream.ToArray());
                }
            }
            Tracer.LogExit();
            return result;
        }

        /// <summary>
        /// Reverses Encrypt with the same key. Text that is not Base64 or was encrypted with
        /// another key throws (FormatException, CryptographicException).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string Decrypt(string text, string key)
        {
            Tracer.LogEntrace();
            string result;
            byte[] data = Convert.FromBase64String(text);
            using (Aes aes = CreateAes(key))
            {
                byte[] iv = new byte[aes.BlockSize / 8];
                Array.Copy(data, iv, iv.Length);
                aes.IV = iv;
                using (MemoryStream stream = new MemoryStream())
                {
                    using (CryptoStream crypto = new CryptoStream(stream, aes.CreateDecryptor(), CryptoStreamMode.Write))
                        crypto.Write(data, iv.Length, data.Length - iv.Length);
                    result = Encoding.UTF8.GetString(stream.ToArray());
                }
            }
            Tracer.LogExit();
            return result;
        }

        /// <summary>
        /// An AES-256 instance (CBC, PKCS7) whose key is derived from the key text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Aes CreateAes(string key)
        {
            Tracer.LogEntrace();
            Aes aes = Aes.Create();
            using (Rfc2898DeriveBytes derive = new Rfc2898DeriveBytes(key, salt, iterations))
                aes.Key = derive.GetBytes(32);
            Tracer.LogExit();
            return aes;
        }
    }
}
