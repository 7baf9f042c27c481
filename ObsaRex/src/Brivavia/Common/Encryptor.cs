using System;
using System.Security.Cryptography;
using System.Text;

namespace Brivavia.Common
{
    /// <summary>
    /// Reversible encryption of the passwords that travel between client and server. The same text
    /// always gives the same result, so the server can compare encrypted passwords.
    /// </summary>
    public static class Encryptor
    {
        static readonly byte[] Key = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes("Brivavia.Common.Encryptor"));

        static Aes Create()
        {
            var aes = Aes.Create();
            aes.Key = Key;
            aes.IV = new byte[16];
            return aes;
        }

        public static string Encrypt(string text)
        {
            if (string.IsNullOrEmpty(text)) return text;
            byte[] data = Encoding.UTF8.GetBytes(text);
            using (var aes = Create())
                return Convert.ToBase64String(aes.CreateEncryptor().TransformFinalBlock(data, 0, data.Length));
        }

        public static string Decrypt(string text)
        {
            if (string.IsNullOrEmpty(text)) return text;
            byte[] data = Convert.FromBase64String(text);
            using (var aes = Create())
                return Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(data, 0, data.Length));
        }
    }
}
