/*
 * Gathers and checks what one A67 call needs: API token, private and public key bytes, request
 * data, private key password and API address. Outside this assembly the values can be set only
 * through the constructor and cannot be read back, because the properties are internal.
 */
using ZALVINIA.LanviTix.SDK.CKYC.Extensions;
using System;

namespace ZALVINIA.LanviTix.SDK.CKYC.Models.A67.ClientModel
{
    public class A67ClientRequestModel
    {
        internal string _token { get; set; }
        internal byte[] _privateKey { get; set; }
        internal byte[] _publicKey { get; set; }
        internal A67RequestData _requestModel { get; set; }
        internal string _privateKeyPassword { get; set; }
        internal string _apiUrl { get; set; }

        public A67ClientRequestModel(string apiToken, byte[] privateKey, byte[] publicKey, A67RequestData a67RequestData, string privateKeyPassword,
            string apiURL)
        {
            // Checks run in parameter order and the first failure throws a plain Exception, so a
            // caller learns of only one problem per attempt.
            if (!apiToken.HasContent())
            {
                throw new Exception("Token cannot be empty");
            }

            // The key arrays are checked for null only, so an empty array passes.
            if (privateKey == null)
            {
                throw new Exception("Token PrivateKey cannot be empty");
            }

            if (publicKey == null)
            {
                throw new Exception("Token PublicKey cannot be empty");
            }

            if (a67RequestData == null)
            {
                throw new Exception("Token A66RequestData cannot be empty");
            }

            if (!privateKeyPassword.HasContent())
            {
                throw new Exception("Token PrivateKeyPassword cannot be empty");
            }

            if (!apiURL.HasContent())
            {
                throw new Exception("Token APIUrl cannot be empty");
            }

            this._token = apiToken;
            // The arrays are stored by reference, so later changes the caller makes to them show
            // through here.
            this._privateKey = privateKey;
            this._publicKey = publicKey;
            this._requestModel = a67RequestData;
            this._privateKeyPassword = privateKeyPassword;
            this._apiUrl = apiURL;
        }

    }
}
