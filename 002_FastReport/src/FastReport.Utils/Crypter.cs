using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace FastReport.Utils
{
    /// <summary>
    /// Hashes of data, to tell pictures of the same content apart from others, and passwords kept encrypted in the config file.
    /// </summary>
    public static class Crypter
    {
        /// <summary>
        /// Returns the MD5 hash of the rest of the stream, as Base64 text, and puts the stream back where it was.
        /// </summary>
        public static string ComputeHash(Stream stream)
        {
            long position = stream.Position;
            using (MD5 md5 = MD5.Create())
            {
                string result = Convert.ToBase64String(md5.ComputeHash(stream));
                stream.Position = position;
                return result;
            }
        }

        /// <summary>
        /// Encrypts the text for the current user, as Base64 text.
        /// </summary>
        public static string EncryptString(string value)
        {
            return String.IsNullOrEmpty(value) ? "" : Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(value), null, DataProtectionScope.CurrentUser));
        }

        /// <summary>
        /// Decrypts a text kept by <see cref="EncryptString"/>; a text kept before it was encrypted comes back as it is.
        /// </summary>
        public static string DecryptString(string value)
        {
            try
            {
                return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(value), null, DataProtectionScope.CurrentUser));
            }
            catch (Exception)
            {
                return value;
            }
        }
    }
}
