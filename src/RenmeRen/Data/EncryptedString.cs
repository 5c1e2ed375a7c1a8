using System;
using System.Security.Cryptography;
using System.Text;

namespace RenmeRen.Data
{
    /// <summary>
    /// A secret kept encrypted in settings and settings files. The same text always gives the
    /// same encrypted form, so two settings holding one password compare equal.
    /// </summary>
    public class EncryptedString
    {
        /// <summary>
        /// SHA-256 gives 32 bytes, so the key is 256 bits. Every instance and every run shares it,
        /// and changing the hashed text makes stored values unreadable.
        /// </summary>
        private static readonly byte[] Key = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes("RenmeRen.Data.EncryptedString"));

        public string Encrypted { get; set; }

        public string Decrypted
        {
            get
            {
                if (Encrypted == null)
                {
                    return null;
                }
                using (ICryptoTransform decryptor = CreateAes().CreateDecryptor())
                {
                    // Encrypted must be Base64 from the setter. Other text throws FormatException,
                    // and data made with another key throws CryptographicException.
                    byte[] data = Convert.FromBase64String(Encrypted);
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 0, data.Length));
                }
            }
            set
            {
                if (value == null)
                {
                    Encrypted = null;
                    return;
                }
                using (ICryptoTransform encryptor = CreateAes().CreateEncryptor())
                {
                    byte[] data = Encoding.UTF8.GetBytes(value);
                    // Aes defaults to CBC with PKCS7 padding, so the ciphertext is whole 16-byte
                    // blocks. "hello" (5 bytes) gives 16 bytes, or 24 Base64 characters.
                    Encrypted = Convert.ToBase64String(encryptor.TransformFinalBlock(data, 0, data.Length));
                }
            }
        }

        private static Aes CreateAes()
        {
            Aes aes = Aes.Create();
            aes.Key = Key;
            aes.IV = new byte[16];
            return aes;
        }
    }
}
