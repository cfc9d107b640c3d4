/*
 * Performs RSA encryption, decryption and XML signing with keys and text taken from an
 * EncryptionDecryptionParameter. PublicKey certificate bytes are used for encrypting, and
 * PrivateKey bytes with PrivateKeyPassword for decrypting and signing. Signing is handed to a
 * SignatureUtil made in the constructor. Unlike EncryptionUtils, nothing is checked before the
 * certificates are parsed. The private-key methods load through X509Certificate2Util, whose
 * disposal can delete the machine key file.
 */
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace ZALVINIA.LanviTix.SDK.CKYC.EncryptionHelpers
{
    /// <summary>
    /// This class implemented function for RSA Encryption 
    /// </summary>
    internal class RSAEncryption
    {
        private SignatureUtil _signatureUtil;
        public RSAEncryption()
        {
            _signatureUtil = new SignatureUtil();
        }

        /// <summary>
        ///  function for RSA Encryption
        /// </summary>
        internal string EncryptData(EncryptionDecryptionParameter encryptionDecryptionParams)
        {
            try
            {
                X509Certificate2 x = new X509Certificate2(encryptionDecryptionParams.PublicKey);

                RSACryptoServiceProvider rsaCryptoServiceProvider = (RSACryptoServiceProvider)x.PublicKey.Key;

                byte[] plainTextBytes = Encoding.UTF8.GetBytes(encryptionDecryptionParams.PlainText);

                // false selects PKCS#1 v1.5 padding, so PlainText is limited to the key size in
                // bytes minus 11, for example 245 bytes for a 2048-bit key.
                return Convert.ToBase64String(rsaCryptoServiceProvider.Encrypt(plainTextBytes, false));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        ///  function for RSA Decryption
        /// </summary>
        internal string DecryptData(EncryptionDecryptionParameter encryptionDecryptionParams)
        {
            try
            {
                byte[] cipheredBytes = Convert.FromBase64String(encryptionDecryptionParams.CipherText);

                string decryptedText = string.Empty;

                using (X509Certificate2Util x = new X509Certificate2Util(encryptionDecryptionParams.PrivateKey, encryptionDecryptionParams.PrivateKeyPassword, X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.Exportable))
                {
                    // Setting MachineKeyPath makes the wrapper's Dispose delete this key's
                    // container file from that folder when the using block ends; if MachineKeyPath
                    // is left null, no file is deleted.
                    x.MachineKeyPath = encryptionDecryptionParams.MachineKeyPath;
                    RSACryptoServiceProvider rsaCryptoServiceProvider = (RSACryptoServiceProvider)x.PrivateKey;

                    // Padding must match EncryptData's PKCS#1 v1.5 choice, or decryption throws
                    // CryptographicException.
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
        ///  function for Sign Data
        /// </summary>
        internal string SignData(EncryptionDecryptionParameter encryptionDecryptionParams)
        {
            try
            {
                string signedData = string.Empty;
                // MachineKeyPath is not set here, so disposing this wrapper deletes no key file;
                // PlainText must be an XML document.
                using (X509Certificate2Util x = new X509Certificate2Util(encryptionDecryptionParams.PrivateKey, encryptionDecryptionParams.PrivateKeyPassword, X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.Exportable))
                {
                    signedData = _signatureUtil.SignedData(x, encryptionDecryptionParams.PlainText);
                }

                return signedData;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
