/*
 * Offers symmetric, asymmetric and signing operations that take plain strings and byte arrays. AES
 * uses a fixed ECB mode with PKCS7 padding, RSA keys come from X509 certificate bytes, and XML
 * signing and checking go to one SignatureUtil created in the constructor. That SignatureUtil is
 * the only state, shared by SignData and VerifySignature. The RSA and signing methods check their
 * inputs first and throw ApplicationException before any certificate is parsed, while the
 * symmetric methods pass bad input straight to the conversions and cipher.
 */
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace ZALVINIA.LanviTix.SDK.CKYC.EncryptionHelpers
{
    internal class EncryptionUtils
    {
        private SignatureUtil _signatureUtil;

        public EncryptionUtils()
        {
            _signatureUtil = new SignatureUtil();
        }
        /// <summary>
        /// Returns a fresh random key as Base64. The provider's default 256-bit size gives 32
        /// bytes, which both symmetric methods below accept.
        /// </summary>
        internal string CreateSessionKey()
        {
            using (AesCryptoServiceProvider aesCryptoServiceProvider = new AesCryptoServiceProvider())
            {
                aesCryptoServiceProvider.GenerateKey();

                return Convert.ToBase64String(aesCryptoServiceProvider.Key);
            }
        }

        internal string EncryptDataSymetrically(string plainText, string key)
        {
            try
            {
                byte[] plainTextBytes = Encoding.UTF8.GetBytes(plainText);

                byte[] symetricKey = Convert.FromBase64String(key);

                string encryptedText = string.Empty;

                using (AesCryptoServiceProvider aesCryptoServiceProvider = new AesCryptoServiceProvider())
                {
                    // Mode is fixed to ECB, so these two methods interoperate only with AES code
                    // also set to ECB, such as AESEncryption with its default parameter mode.
                    aesCryptoServiceProvider.Mode = CipherMode.ECB;
                    aesCryptoServiceProvider.Padding = PaddingMode.PKCS7;
                    aesCryptoServiceProvider.KeySize = 128;
                    aesCryptoServiceProvider.BlockSize = 128;

                    // The key length wins over KeySize: a 32-byte key from CreateSessionKey runs
                    // as AES-256, and a length other than 16, 24 or 32 bytes throws.
                    aesCryptoServiceProvider.Key = symetricKey;
                    ICryptoTransform cryptoTransform = aesCryptoServiceProvider.CreateEncryptor();
                    byte[] encryptedData = cryptoTransform.TransformFinalBlock(plainTextBytes, 0, plainTextBytes.Length);
                    encryptedText = Convert.ToBase64String(encryptedData);
                }
                return encryptedText;
            }
            catch (Exception)
            {
                throw;
            }
        }

        internal string DecryptDataSymetrically(string cipherText, string key)
        {
            try
            {
                byte[] cipherBytes = Convert.FromBase64String(cipherText);

                byte[] symetricKey = Convert.FromBase64String(key);

                string decryptedText = string.Empty;

                using (AesCryptoServiceProvider aesCryptoServiceProvider = new AesCryptoServiceProvider())
                {
                    aesCryptoServiceProvider.Mode = CipherMode.ECB;
                    aesCryptoServiceProvider.Padding = PaddingMode.PKCS7;
                    aesCryptoServiceProvider.KeySize = 128;
                    aesCryptoServiceProvider.BlockSize = 128;

                    aesCryptoServiceProvider.Key = symetricKey;
                    ICryptoTransform cryptoTransform = aesCryptoServiceProvider.CreateDecryptor();

                    byte[] encryptedData = cryptoTransform.TransformFinalBlock(cipherBytes, 0, cipherBytes.Length);

                    decryptedText = Encoding.UTF8.GetString(encryptedData, 0, encryptedData.Length);
                }

                return decryptedText;
            }
            catch (Exception)
            {
                throw;
            }
        }

        internal string EncryptDataAsymmetrically(string plainText, byte[] publicKey)
        {
            try
            {
                // Inputs are checked before the certificate is parsed, so a missing value surfaces
                // as ApplicationException with this message.
                if (string.IsNullOrEmpty(plainText))
                {
                    throw new ApplicationException("Plain Text is missing for RSA Encryption.");
                }

                if (publicKey == null)
                {
                    throw new ApplicationException("Key is missing for RSA Encryption.");
                }

                // publicKey holds encoded certificate bytes, not a bare key; only the
                // certificate's public key is used.
                X509Certificate2 x = new X509Certificate2(publicKey);

                // The cast throws InvalidCastException if the certificate yields an RSA type other
                // than RSACryptoServiceProvider.
                RSACryptoServiceProvider rsaCryptoServiceProvider = (RSACryptoServiceProvider)x.PublicKey.Key;

                byte[] plainTextBytes = Encoding.UTF8.GetBytes(plainText);

                // false selects PKCS#1 v1.5 padding, which limits input to the key size in bytes
                // minus 11. A 2048-bit key takes at most 245 UTF-8 bytes, and longer text throws
                // CryptographicException.
                return Convert.ToBase64String(rsaCryptoServiceProvider.Encrypt(plainTextBytes, false));
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Argument order here is text, password, key bytes, while SignData takes text, key bytes,
        /// password.
        /// </summary>
        internal string DecryptDataAsymmetrically(string cipherText, string privateKeyPassword, byte[] privateKey)
        {
            try
            {
                if (string.IsNullOrEmpty(cipherText))
                {
                    throw new ApplicationException("Cipher Text is missing for RSA decryption.");
                }

                if (privateKey == null)
                {
                    throw new ApplicationException("Private Key is missing for RSA decryption.");
                }

                if (string.IsNullOrEmpty(privateKeyPassword))
                {
                    throw new ApplicationException("Private Key Password is missing for RSA decryption.");
                }

                byte[] cipheredBytes = Convert.FromBase64String(cipherText);

                string decryptedText = string.Empty;

                // privateKey holds password-protected certificate bytes that include the private
                // key. MachineKeySet places that key in the machine key store, and the using block
                // disposes the certificate after decrypting.
                using (X509Certificate2 x = new X509Certificate2(privateKey, privateKeyPassword, X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.Exportable))
                {
                    RSACryptoServiceProvider rsaCryptoServiceProvider = (RSACryptoServiceProvider)x.PrivateKey;

                    // PKCS#1 v1.5 padding matches EncryptDataAsymmetrically; a wrong key or
                    // altered data throws CryptographicException.
                    byte[] decryptedData = rsaCryptoServiceProvider.Decrypt(cipheredBytes, false);

                    decryptedText = Encoding.UTF8.GetString(decryptedData);
                }

                return decryptedText;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// plainText must be a well-formed XML document, because SignatureUtil loads it as XML and
        /// returns it with an enveloped signature appended.
        /// </summary>
        internal string SignData(string plainText, byte[] privateKey, string privateKeyPassword)
        {
            try
            {
                if (privateKey == null)
                {
                    throw new ApplicationException("Private key is required for signing.");
                }

                if (string.IsNullOrEmpty(privateKeyPassword))
                {
                    throw new ApplicationException("Private key password is required for signing.");
                }

                if (string.IsNullOrEmpty(plainText))
                {
                    throw new ApplicationException("Data is required for signing.");
                }

                using (X509Certificate2 x = new X509Certificate2(privateKey, privateKeyPassword, X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.Exportable))
                {
                    return _signatureUtil.SignedData(x, plainText);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// plainText must be signed XML that contains a Signature element; the result is true only
        /// when that signature checks against the certificate in publicKey.
        /// </summary>
        internal bool VerifySignature(string plainText, byte[] publicKey)
        {
            try
            {
                if (publicKey == null)
                {
                    throw new ApplicationException("key is required for verifying signature.");
                }

                if (string.IsNullOrEmpty(plainText))
                {
                    throw new ApplicationException("Request data is required for verifying signature.");
                }

                // Only the certificate's public key matters, because SignatureUtil checks the
                // signature alone without validating the certificate chain.
                X509Certificate2 x = new X509Certificate2(publicKey);

                return _signatureUtil.VerifySignature(x, plainText);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
