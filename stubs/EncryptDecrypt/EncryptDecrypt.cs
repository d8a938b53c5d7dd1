// Stand-in for the maker's licence-encryption library (SYVELOREncryptDecrypt), which can't be had here.
// A reversible encryption of its own (AES under a fixed key of this stand-in): it decodes nothing the
// code hides, holds no licence and makes no licence check pass.
using System;
using System.Security.Cryptography;
using System.Text;

namespace SYVELOREncryptDecrypt
{
    public class EncryptDecrypt
    {
        private static readonly byte[] Key = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes("EncryptDecrypt stand-in key"));

        public string Encrypt(string plainText)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = Key;
                aes.IV = new byte[16];
                byte[] data = Encoding.UTF8.GetBytes(plainText ?? string.Empty);
                return Convert.ToBase64String(aes.CreateEncryptor().TransformFinalBlock(data, 0, data.Length));
            }
        }

        public string Decrypt(string cipherText)
        {
            try
            {
                using (Aes aes = Aes.Create())
                {
                    aes.Key = Key;
                    aes.IV = new byte[16];
                    byte[] data = Convert.FromBase64String(cipherText.Trim());
                    return Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(data, 0, data.Length));
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
