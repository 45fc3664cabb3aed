using System;
using System.IO;
using System.Security.Cryptography;

namespace FastReport.Utils
{
    /// <summary>
    /// Hashes of data, to tell pictures of the same content apart from others.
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
    }
}
