/*
 * Provides the crypto steps shared by the API clients: encrypting a request under a session key,
 * signing XML, verifying a reply's signature and decrypting a reply. Each instance makes its own
 * RSA, AES and utility helpers in the constructor. Requests go encrypt then sign; replies go
 * verify then decrypt.
 */
using System;
using ZALVINIA.LanviTix.SDK.CKYC.EncryptionHelpers;

namespace ZALVINIA.LanviTix.SDK.CKYC.WebClients.APIWebClients
{
    public class BaseAPIWebClient
    {
        #region Attributes

        private RSAEncryption _rsaEncryption;
        private AESEncryption _aesEncryption;
        private EncryptionUtils _encryptionUtils; 

        #endregion

        #region Constructor
        public BaseAPIWebClient()
        {
            _rsaEncryption = new RSAEncryption();
            _aesEncryption = new AESEncryption();
            _encryptionUtils = new EncryptionUtils();
        }         
        #endregion

        #region Internal Methods

        /// <summary>
        /// Encrypts the data with a session key from the AES helper, then encrypts that key with
        /// the public key; Item1 is the encrypted data and Item2 the encrypted key.
        /// </summary>
        internal Tuple<string, string> EncryptRequestDataAndSessionKey(string requestData, byte[] publicKey)
        {
             var sessionKey = _aesEncryption.GetSymmetricSessionKey();
            var encryptionParamModel = new EncryptionDecryptionParameter
            {
                PlainText = requestData,
                SharedKey = sessionKey
            };
            var encryptedData = _aesEncryption.EncryptData(encryptionParamModel);

            encryptionParamModel = new EncryptionDecryptionParameter
            {
                PlainText = sessionKey,
                PublicKey = publicKey
            };
            var encryptedSessionKey = _rsaEncryption.EncryptData(encryptionParamModel);

            return new Tuple<string, string>(encryptedData, encryptedSessionKey);
        }

        internal string SignXmlData(byte[] privateKey, string privateKeyPassword, string requestXML)
        {
            var encryptionParamModel = new EncryptionDecryptionParameter
            {
                PlainText = requestXML,
                PrivateKeyPassword = privateKeyPassword,
                PrivateKey = privateKey
            };
            return _rsaEncryption.SignData(encryptionParamModel);
        }

        internal void VerifySignature(string responseData, byte[] publicKey)
        {
            // A failed check becomes an exception, so a caller cannot go on with an unverified
            // reply by overlooking a return value.
            if (!_encryptionUtils.VerifySignature(responseData, publicKey))
            {
                throw new ApplicationException("Response Signature not verified");
            }
        }

        /// <summary>
        /// Reverses the request encryption: the private key and password recover the session key,
        /// which then decrypts the response data.
        /// </summary>
        internal string DecryptResponse(string sessionKey, string privateKeyPassword, byte[] privateKey, string responseData)
        {
            var decSessionKey = _encryptionUtils.DecryptDataAsymmetrically(sessionKey, privateKeyPassword, privateKey);
            return _encryptionUtils.DecryptDataSymetrically(responseData, decSessionKey);
        }
         
        #endregion

    }
}
