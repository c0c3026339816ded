// Stand-in for the outside AES helper that EncryptedUrlMediaParser calls; not the original library.
// AES in counter mode over .NET's AES block cipher, as the parser's page encrypts its media address.
using System;
using System.Security.Cryptography;
using System.Text;

namespace Aes
{
    public class AesCrypto
    {
        /// <summary>
        /// cipherText: base64 of an 8-byte nonce and the encrypted bytes; password: its UTF-8 bytes
        /// (zero-padded or cut to nBits/8) encrypt their own first 16 bytes, repeated to nBits/8 bytes for the key
        /// </summary>
        public string decrypt(string cipherText, string password, int nBits)
        {
            int keyLength = nBits / 8;
            byte[] passwordKey = new byte[keyLength];
            byte[] passwordBytes = Encoding.UTF8.GetBytes(password);
            Array.Copy(passwordBytes, passwordKey, Math.Min(passwordBytes.Length, keyLength));

            byte[] block = encryptBlock(passwordKey, passwordKey.AsSpan(0, 16).ToArray());
            byte[] key = new byte[keyLength];
            for (int i = 0; i < keyLength; i++)
            {
                key[i] = block[i % 16];
            }

            byte[] cipher = Convert.FromBase64String(cipherText);
            byte[] counter = new byte[16];
            Array.Copy(cipher, counter, 8);
            byte[] plain = new byte[cipher.Length - 8];
            for (int i = 0; i < plain.Length; i++)
            {
                if (i % 16 == 0)
                {
                    for (int b = 0; b < 8; b++)
                    {
                        counter[15 - b] = (byte)((long)(i / 16) >> (8 * b));
                    }
                    block = encryptBlock(key, counter);
                }
                plain[i] = (byte)(cipher[8 + i] ^ block[i % 16]);
            }
            return Encoding.UTF8.GetString(plain);
        }

        private static byte[] encryptBlock(byte[] key, byte[] block)
        {
            using (System.Security.Cryptography.Aes aes = System.Security.Cryptography.Aes.Create())
            {
                aes.Key = key;
                return aes.EncryptEcb(block, PaddingMode.None);
            }
        }
    }
}
