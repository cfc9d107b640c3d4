/*
 * Generates Base64 AES session keys and encrypts or decrypts UTF-8 text with them. The text, the
 * Base64 key and the cipher mode come from an EncryptionDecryptionParameter. A key from
 * GetSymmetricSessionKey can be passed back as SharedKey. The Base64 string EncryptData returns is
 * the CipherText form DecryptData reads, and both calls must use the same key and mode with PKCS7
 * padding.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace ZALVINIA.LanviTix.SDK.CKYC.EncryptionHelpers
{
    /// <summary>
    /// This class is implemented for  AES Encryption.
    /// </summary>
    internal class AESEncryption
    {
        /// <summary>
        /// Aes defaults to a 256-bit key, so this returns 32 random bytes as 44 Base64 characters.
        /// </summary>
        internal string GetSymmetricSessionKey()
        {
            using (Aes aes = Aes.Create("AES"))
            {
                aes.GenerateKey();

                return Convert.ToBase64String(aes.Key);
            }
        }

        /// <summary>
        /// This method is implemented for  Data encryption.
        /// </summary>
        internal string EncryptData(EncryptionDecryptionParameter encryptionDecryptionParams)
        {
            try
            {
                byte[] key;

                byte[] dataToEncrypt = Encoding.UTF8.GetBytes(encryptionDecryptionParams.PlainText);

                key = Convert.FromBase64String(encryptionDecryptionParams.SharedKey);

                string encryptedText = string.Empty;

                using (Aes aes1 = Aes.Create("AES"))
                {
                    // The mode comes from the parameter object, whose constructor sets ECB; no IV
                    // is assigned or returned here.
                    aes1.Mode = encryptionDecryptionParams.CipherMode;
                    aes1.Padding = PaddingMode.PKCS7;
                    aes1.KeySize = 128;
                    aes1.BlockSize = 128;
                    // Assigning Key after KeySize lets the key's own length decide the size. A
                    // 32-byte key runs as AES-256, and a key that is not 16, 24 or 32 bytes throws
                    // CryptographicException.
                    aes1.Key = key;
                    ICryptoTransform cryptoTransform = aes1.CreateEncryptor();
                    // PKCS7 always adds 1 to 16 bytes, so 5 UTF-8 bytes become 16 bytes of
                    // ciphertext (24 Base64 characters) and 16 bytes become 32.
                    byte[] encryptedData = cryptoTransform.TransformFinalBlock(dataToEncrypt, 0, dataToEncrypt.Length);
                    encryptedText = Convert.ToBase64String(encryptedData);
                }
                return encryptedText;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// This method is implemented for  Data decryption.
        /// </summary>
        internal string DecryptData(EncryptionDecryptionParameter encryptionDecryptionParams)
        {
            try
            {
                byte[] key;
                byte[] dataToDecrypt = Convert.FromBase64String(encryptionDecryptionParams.CipherText);

                key = Convert.FromBase64String(encryptionDecryptionParams.SharedKey);

                string decryptedText = string.Empty;

                using (Aes aes1 = Aes.Create("AES"))
                {
                    aes1.Mode = encryptionDecryptionParams.CipherMode;
                    aes1.Padding = PaddingMode.PKCS7;
                    aes1.KeySize = 128;
                    aes1.BlockSize = 128;
                    aes1.Key = key;
                    ICryptoTransform cryptoTransform = aes1.CreateDecryptor();

                    // A wrong key or altered ciphertext normally fails the padding check here and
                    // throws CryptographicException instead of returning garbled text.
                    byte[] encryptedData = cryptoTransform.TransformFinalBlock(dataToDecrypt, 0,
                        dataToDecrypt.Length);

                    decryptedText = Encoding.UTF8.GetString(encryptedData, 0, encryptedData.Length);
                }

                return decryptedText;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
