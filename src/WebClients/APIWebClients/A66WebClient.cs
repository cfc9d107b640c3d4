/*
 * Sends one A66 request as signed, encrypted XML and maps the signed XML reply onto an
 * A66ClientResponseModel. Execute and ExecuteAsync share one path: validate the caller's model,
 * encrypt its serialized inner request, wrap it with the token in an outer request, sign and post
 * that, verify the reply's signature, then read the outer reply and decrypt and read the inner
 * one. Exceptions on that path come back as Unexpected_Error responses rather than being thrown.
 * The only instance state is the XML helper; the crypto steps come from the base class.
 */
using System;
using System.Threading.Tasks;
using ZALVINIA.LanviTix.SDK.CKYC.Extensions;
using ZALVINIA.LanviTix.SDK.CKYC.EncryptionHelpers;
using ZALVINIA.LanviTix.SDK.CKYC.Models.A66.ClientModel;
using ZALVINIA.LanviTix.SDK.CKYC.Models.A66.SDK;
using ZALVINIA.LanviTix.SDK.CKYC.Enums;

namespace ZALVINIA.LanviTix.SDK.CKYC.WebClients.APIWebClients
{
    public class A66WebClient : BaseAPIWebClient, IA66WebClient
    {
        #region Attributes
        /// <summary>
        /// Serializes outgoing models and deserializes both the outer and the inner reply.
        /// </summary>
        private XMLUtils _xmlUtils;
        #endregion

        #region Constructor
        public A66WebClient()
        {
            _xmlUtils = new XMLUtils();
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// One try covers everything from validation to parsing, so a caller gets a response object
        /// rather than an exception and must inspect RequestStatus and ErrorMessage.
        /// </summary>
        public A66ClientResponseModel Execute(A66ClientRequestModel a66ClientRequestModel)
        {
            try
            {
                // Runs first so later steps can use the token, keys, password, URL and inner model
                // without null checks of their own.
                ValdiateInputParameter(a66ClientRequestModel);
                A66CKYCSearchInRequest a66SearchInCkycRequest = new A66CKYCSearchInRequest();
                var signedXmlData = GetSignedRequest(a66ClientRequestModel, a66SearchInCkycRequest);

                var outerResponseXML = new TWWebClient().WebClientPost(signedXmlData, a66ClientRequestModel._apiUrl);
                // The reply is checked against the caller's public key before it is read; a failed
                // check throws and ends up in the catch below as an Unexpected_Error response.
                return VerifySignAndReturnResponse(a66ClientRequestModel, outerResponseXML);
            }
            catch (Exception ex)
            {
                return CreateRequestFailureResponse(a66ClientRequestModel, ex);
            }
        }

        /// <summary>
        /// The null-conditional reads let this work when validation failed on a null model or inner
        /// request: Execute(null) returns null ApiToken and RequestId, the message "Input parameter
        /// object cannot be empty" and Unexpected_Error.
        /// </summary>
        private A66ClientResponseModel CreateRequestFailureResponse(A66ClientRequestModel a66ClientRequestModel, Exception ex)
        {
            return new A66ClientResponseModel
            {
                ApiToken = a66ClientRequestModel?._token,
                RequestId = a66ClientRequestModel?._requestModel?.RequestId,
                ErrorMessage = ex.Message,
                RequestStatus = RequestStatusEnum.Unexpected_Error,
            };
        }

        /// <summary>
        /// Same steps as Execute; only the post is awaited, and signing, verification and
        /// decryption run synchronously.
        /// </summary>
        public async Task<A66ClientResponseModel> ExecuteAsync(A66ClientRequestModel a66ClientRequestModel)
        {
            try
            {
                //Input Data Validation
                ValdiateInputParameter(a66ClientRequestModel);
                A66CKYCSearchInRequest a66SearchInCkycRequest = new A66CKYCSearchInRequest();

                var signedXmlData = GetSignedRequest(a66ClientRequestModel, a66SearchInCkycRequest);

                var outerResponseXML = await new TWWebClient().WebClientPostAsync(signedXmlData, a66ClientRequestModel._apiUrl);

                return VerifySignAndReturnResponse(a66ClientRequestModel, outerResponseXML);
            }
            catch (Exception ex)
            {
                return CreateRequestFailureResponse(a66ClientRequestModel, ex);
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Stops at the first missing value in this order, so only one problem is reported. Token,
        /// password and URL must pass HasContent; the keys and the inner model are only
        /// null-checked, so a zero-length key array passes.
        /// </summary>
        private void ValdiateInputParameter(A66ClientRequestModel a66ClientRequestModel)
        {
            if (a66ClientRequestModel == null)
            {
                throw new Exception("Input parameter object cannot be empty");
            }
            else
            {
                if (!a66ClientRequestModel._token.HasContent())
                {
                    throw new Exception("Token cannot be empty");
                }
                if (a66ClientRequestModel._privateKey == null)
                {
                    throw new Exception("Token PrivateKey be empty");
                }
                if (a66ClientRequestModel._publicKey == null)
                {
                    throw new Exception("Token PublicKey be empty");
                }
                if (a66ClientRequestModel._requestModel == null)
                {
                    throw new Exception("Token RequestModel be empty");
                }
                if (!a66ClientRequestModel._privateKeyPassword.HasContent())
                {
                    throw new Exception("Token PrivateKeyPassword be empty");
                }
                if (!a66ClientRequestModel._apiUrl.HasContent())
                {
                    throw new Exception("Token APIUrl be empty");
                }
            }
        }

        private A66ClientResponseModel VerifySignAndReturnResponse(A66ClientRequestModel a66WebClientModel, string responseXML)
        {
            VerifySignature(responseXML, a66WebClientModel._publicKey);

            var a66SearchInCkycResponse = _xmlUtils.DeserializeToObject<A66CKYCSearchInResponse>(responseXML);
            return FillA66OuterResponseModel(a66SearchInCkycResponse, a66WebClientModel);
        }

        /// <summary>
        /// The outer model must be filled before it is serialized, since the signature covers that
        /// serialized text. Item1 of the tuple is the encrypted request XML and Item2 the encrypted
        /// session key.
        /// </summary>
        private string GetSignedRequest(A66ClientRequestModel a66WebClientModel, A66CKYCSearchInRequest a66SearchInCkycRequest)
        {
            var requestDataXML = _xmlUtils.ToXML(a66WebClientModel._requestModel);
            var encryptedDataWithAESSessionKey = EncryptRequestDataAndSessionKey(requestDataXML, a66WebClientModel._publicKey);

            a66SearchInCkycRequest.ApiToken = a66WebClientModel._token;
            a66SearchInCkycRequest.SessionKey = encryptedDataWithAESSessionKey.Item2;
            a66SearchInCkycRequest.RequestData = encryptedDataWithAESSessionKey.Item1;

            var a66SearchInCkycRequestXML = _xmlUtils.ToXML(a66SearchInCkycRequest);
            var signedXmlData = SignXmlData(a66WebClientModel._privateKey, a66WebClientModel._privateKeyPassword, a66SearchInCkycRequestXML);

            return signedXmlData;
        }

        /// <summary>
        /// Outer fields are copied first so rejection details and error text reach the caller even
        /// if the inner payload cannot be read. Status is set from the outer reply, then
        /// overwritten from the inner one when it is read.
        /// </summary>
        private A66ClientResponseModel FillA66OuterResponseModel(A66CKYCSearchInResponse a66SearchInCkycResponse, A66ClientRequestModel a66WebClientModel)
        {
            var a66ClientResponseModel = new A66ClientResponseModel();

            a66ClientResponseModel.ApiToken = a66SearchInCkycResponse.ApiToken;
            a66ClientResponseModel.RequestId = a66SearchInCkycResponse.RequestId;
            a66ClientResponseModel.SessionKey = a66SearchInCkycResponse.SessionKey;

            a66ClientResponseModel.RequestRejectionCode = a66SearchInCkycResponse.RequestRejectionCode;
            a66ClientResponseModel.RequestRejectionDescription = a66SearchInCkycResponse.RequestRejectionDescription;
            a66ClientResponseModel.ErrorMessage = a66SearchInCkycResponse.ErrorMessage;

            // Case-insensitive match on "Rejected by TW"; any other text counts as accepted.
            // Example: "REJECTED BY TW" gives false, so the status is Unexpected_Error, decryption
            // is skipped and only the outer rejection fields describe the failure.
            bool isRequestStatus = !a66SearchInCkycResponse.RequestStatus.EqualsCaseInsensitive("Rejected by TW");
            a66ClientResponseModel.RequestStatus = isRequestStatus ? RequestStatusEnum.Processed : RequestStatusEnum.Unexpected_Error;

            if(isRequestStatus)
            {
                try
                {
                    A66InternalResponseModel innerResponseModel = null;
                    // The caller's private key and password recover the session key, which then
                    // decrypts ResponseData; a failure in either step goes to the outer catch.
                    var responseXML = DecryptResponse(a66SearchInCkycResponse.SessionKey, a66WebClientModel._privateKeyPassword, a66WebClientModel._privateKey, a66SearchInCkycResponse.ResponseData);
                    // Kept apart from decryption so a parse error's message is stored and
                    // innerResponseModel stays null, which leads to the else branch.
                    try
                    {
                        innerResponseModel = _xmlUtils.DeserializeToObject<A66InternalResponseModel>(responseXML);
                    }
                    catch (Exception ex)
                    {
                        a66ClientResponseModel.RequestStatus = RequestStatusEnum.Unexpected_Error;
                        a66ClientResponseModel.ErrorMessage = ex.Message;
                    }

                    if (innerResponseModel != null)
                    {
                        a66ClientResponseModel.RequestId = innerResponseModel.RequestId;
                        a66ClientResponseModel.CKYCStatus = innerResponseModel.CKYCStatus;
                        a66ClientResponseModel.CKYCRejectionDescription = innerResponseModel.CKYCRejectionDescription;
                        a66ClientResponseModel.ApplicationReferenceNumber = innerResponseModel.ApplicationReferenceNumber;
                        a66ClientResponseModel.APITags = innerResponseModel.APITags;
                        a66ClientResponseModel.CKYCAvailable = innerResponseModel.CKYCAvailable;
                        a66ClientResponseModel.CKYCIDDetails = innerResponseModel.CKYCIDDetails;
                        a66ClientResponseModel.CKYCAccType = innerResponseModel.CKYCAccType;
                        a66ClientResponseModel.CKYCID = innerResponseModel.CKYCID;
                        a66ClientResponseModel.CKYCAge = innerResponseModel.CKYCAge;
                        a66ClientResponseModel.CKYCFatherName = innerResponseModel.CKYCFatherName;
                        a66ClientResponseModel.CKYCPhotoImageType = innerResponseModel.CKYCPhotoImageType;
                        a66ClientResponseModel.CKYCGenDate = innerResponseModel.CKYCGenDate;
                        a66ClientResponseModel.CKYCName = innerResponseModel.CKYCName;
                        a66ClientResponseModel.CKYCPhoto = innerResponseModel.CKYCPhoto;
                        a66ClientResponseModel.CKYCRequestId = innerResponseModel.CKYCRequestId;
                        a66ClientResponseModel.CKYCRequestDate = innerResponseModel.CKYCRequestDate;
                        a66ClientResponseModel.CKYCUpdatedDate = innerResponseModel.CKYCUpdatedDate;
                        a66ClientResponseModel.CKYCPhotoBytes = innerResponseModel.CKYCPhotoBytes;
                        a66ClientResponseModel.CKYCRemarks = innerResponseModel.CKYCRemarks;

                        // Only a non-empty inner status equal, ignoring case, to "Rejected by TW"
                        // gives Unexpected_Error; an empty or missing one gives Processed.
                        bool isInnerResponseStatus = innerResponseModel.RequestStatus.HasContent() && innerResponseModel.RequestStatus.EqualsCaseInsensitive("Rejected by TW");
                        a66ClientResponseModel.RequestStatus = isInnerResponseStatus ? RequestStatusEnum.Unexpected_Error : RequestStatusEnum.Processed;
                    }
                    else
                    {
                        a66ClientResponseModel.RequestStatus = RequestStatusEnum.Unexpected_Error;
                        // After a parse error this appends to that error's message with no
                        // separator: "X" becomes "XError while reading Response".
                        a66ClientResponseModel.ErrorMessage += "Error while reading Response";
                    }
                }
                catch (Exception e)
                {
                    // Replaces any earlier ErrorMessage, including the outer reply's, with this
                    // exception's message.
                    a66ClientResponseModel.RequestStatus = RequestStatusEnum.Unexpected_Error;
                    a66ClientResponseModel.ErrorMessage = e.Message;
                }
            }

            return a66ClientResponseModel;
        }
        #endregion
    }
}
