/*
 * Sends one A67 request as signed, encrypted XML and maps the verified reply onto an
 * A67ClientResponseModel. The sync and async entry points differ only in how the post is made:
 * both validate the input, serialize the inner request, encrypt it under a session key that is in
 * turn encrypted with the public key, place both with the token in an outer request, sign that
 * XML, post it, check the reply's signature, deserialize the outer reply and, unless it reports a
 * rejection, decrypt and deserialize the inner payload. Any exception is returned as an
 * Unexpected_Error response. Apart from the base class's crypto helpers, the only per-instance
 * state is the XML helper.
 */
using System;
using System.Threading.Tasks;
using ZALVINIA.LanviTix.SDK.CKYC.EncryptionHelpers;
using ZALVINIA.LanviTix.SDK.CKYC.Extensions;
using ZALVINIA.LanviTix.SDK.CKYC.Models.A67.ClientModel;
using ZALVINIA.LanviTix.SDK.CKYC.Models.A67.SDK;
using ZALVINIA.LanviTix.SDK.CKYC.Enums;

namespace ZALVINIA.LanviTix.SDK.CKYC.WebClients.APIWebClients
{
    public class A67WebClient : BaseAPIWebClient, IA67WebClient
    {
        #region Attributes
        /// <summary>
        /// Created once per client and reused for every serialization and deserialization this
        /// class does, outgoing and incoming.
        /// </summary>
        private XMLUtils _xmlUtils;
        #endregion

        #region Constructor
        public A67WebClient()
        {
            _xmlUtils = new XMLUtils();
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Every step from validation to parsing runs inside the try, so failures of any kind reach
        /// the caller as a response with RequestStatus Unexpected_Error and the exception text in
        /// ErrorMessage.
        /// </summary>
        public A67ClientResponseModel Execute(A67ClientRequestModel a67ClientRequestModel)
        {
            try
            {
                // Must precede GetSignedRequest, which dereferences the keys and inner request
                // model without checking them.
                ValdiateInputParameter(a67ClientRequestModel);
                // Left empty here; GetSignedRequest sets its token, session key and request data.
                A67CKYCDownloadFromRequestModel a67CKYCDownloadFromRequestModel = new A67CKYCDownloadFromRequestModel();

                var signedXmlData = GetSignedRequest(a67ClientRequestModel, a67CKYCDownloadFromRequestModel);
                // A fresh TWWebClient per call; the signed XML string is the POST body.
                var outerResponseXML = new TWWebClient().WebClientPost(signedXmlData, a67ClientRequestModel._apiUrl);
                // Signature first, then parsing: an unverified reply throws before any of its
                // fields are read.
                return VerifySignAndReturnResponse(a67ClientRequestModel, outerResponseXML);
            }
            catch (Exception ex)
            {
                return CreateRequestFailureResponse(a67ClientRequestModel, ex);
            }
        }

        /// <summary>
        /// Uses null-conditional access because it also handles validation failures where the model
        /// or its inner request is null; for a null model the response carries null ApiToken and
        /// RequestId plus the validation message.
        /// </summary>
        private A67ClientResponseModel CreateRequestFailureResponse(A67ClientRequestModel a67ClientRequestModel, Exception ex)
        {
            return new A67ClientResponseModel
            {
                ApiToken = a67ClientRequestModel?._token,
                RequestId = a67ClientRequestModel?._requestModel?.RequestId,
                ErrorMessage = ex.Message,
                RequestStatus = RequestStatusEnum.Unexpected_Error,
            };
        }

        /// <summary>
        /// Mirrors Execute step for step; only the HTTP post is awaited, so signing, verification
        /// and decryption still run synchronously.
        /// </summary>
        public async Task<A67ClientResponseModel> ExecuteAsync(A67ClientRequestModel a67ClientRequestModel)
        {
            try
            {
                // Validation errors raised here are returned, not thrown, by the catch below.
                ValdiateInputParameter(a67ClientRequestModel);
                A67CKYCDownloadFromRequestModel a67CKYCDownloadFromRequestModel = new A67CKYCDownloadFromRequestModel();

                var signedXmlData = GetSignedRequest(a67ClientRequestModel, a67CKYCDownloadFromRequestModel);

                var outerResponseXML = await new TWWebClient().WebClientPostAsync(signedXmlData, a67ClientRequestModel._apiUrl);

                return VerifySignAndReturnResponse(a67ClientRequestModel, outerResponseXML);
            }
            catch (Exception ex)
            {
                return CreateRequestFailureResponse(a67ClientRequestModel, ex);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Throws on the first failing check in the order token, private key, public key, inner
        /// model, password, URL, so a model missing several values reports only the first. Strings
        /// go through HasContent, while the keys and the inner model are only compared with null.
        /// </summary>
        private void ValdiateInputParameter(A67ClientRequestModel a67ClientRequestModel)
        {
            if (a67ClientRequestModel == null)
            {
                throw new Exception("Input parameter object cannot be empty");
            }
            else
            {
                if (!a67ClientRequestModel._token.HasContent())
                {
                    throw new Exception("Token cannot be empty");
                }
                if (a67ClientRequestModel._privateKey == null)
                {
                    throw new Exception("Token PrivateKey be empty");
                }
                if (a67ClientRequestModel._publicKey == null)
                {
                    throw new Exception("Token PublicKey be empty");
                }
                if (a67ClientRequestModel._requestModel == null)
                {
                    throw new Exception("Token RequestModel be empty");
                }
                if (!a67ClientRequestModel._privateKeyPassword.HasContent())
                {
                    throw new Exception("Token PrivateKeyPassword be empty");
                }
                if (!a67ClientRequestModel._apiUrl.HasContent())
                {
                    throw new Exception("Token APIUrl be empty");
                }
            }
        }

        private A67ClientResponseModel VerifySignAndReturnResponse(A67ClientRequestModel a67WebClientModel, string responseXML)
        {
            // Throws ApplicationException when the reply's signature does not match the caller's
            // public key; Execute's catch turns that into an error response.
            VerifySignature(responseXML, a67WebClientModel._publicKey);

            var a67CKYCDownloadFromResponseModel = _xmlUtils.DeserializeToObject<A67CKYCDownloadFromResponseModel>(responseXML);
            return FillA67OuterResponseModel(a67CKYCDownloadFromResponseModel, a67WebClientModel);
        }

        /// <summary>
        /// Serializes the caller's inner request, encrypts it, and stores the encrypted XML (Item1)
        /// and encrypted session key (Item2) with the token on the outer model; the outer model is
        /// then serialized and signed, so any field set after serialization would be neither sent
        /// nor signed.
        /// </summary>
        private string GetSignedRequest(A67ClientRequestModel a67WebClientModel, A67CKYCDownloadFromRequestModel a67CKYCDownloadFromRequestModel)
        {
            var requestDataXML = _xmlUtils.ToXML(a67WebClientModel._requestModel);
            var encryptedDataWithAESSessionKey = EncryptRequestDataAndSessionKey(requestDataXML, a67WebClientModel._publicKey);

            a67CKYCDownloadFromRequestModel.ApiToken = a67WebClientModel._token;
            a67CKYCDownloadFromRequestModel.SessionKey = encryptedDataWithAESSessionKey.Item2;
            a67CKYCDownloadFromRequestModel.RequestData = encryptedDataWithAESSessionKey.Item1;

            var a67DownloadFromCkycRequestXML = _xmlUtils.ToXML(a67CKYCDownloadFromRequestModel);
            var signedXmlData = SignXmlData(a67WebClientModel._privateKey, a67WebClientModel._privateKeyPassword, a67DownloadFromCkycRequestXML);

            return signedXmlData;
        }

        /// <summary>
        /// Builds the response in two layers: outer reply fields first, then inner payload fields
        /// when the outer reply is not a rejection and the payload decrypts and parses. Because the
        /// outer fields are copied up front, a caller still sees the rejection code, description
        /// and error text when the inner layer fails.
        /// </summary>
        private A67ClientResponseModel FillA67OuterResponseModel(A67CKYCDownloadFromResponseModel a67CKYCDownloadFromResponseModel, A67ClientRequestModel a67WebClientModel)
        {
            var a67ClientResponseModel = new A67ClientResponseModel();

            a67ClientResponseModel.ApiToken = a67CKYCDownloadFromResponseModel.ApiToken;
            // Outer request id; replaced by the inner request id when the inner payload is read.
            a67ClientResponseModel.RequestId = a67CKYCDownloadFromResponseModel.RequestId;
            a67ClientResponseModel.SessionKey = a67CKYCDownloadFromResponseModel.SessionKey;

            a67ClientResponseModel.RequestRejectionCode = a67CKYCDownloadFromResponseModel.RequestRejectionCode;
            a67ClientResponseModel.RequestRejectionDescription = a67CKYCDownloadFromResponseModel.RequestRejectionDescription;
            a67ClientResponseModel.ErrorMessage = a67CKYCDownloadFromResponseModel.ErrorMessage;

            // Only the phrase "Rejected by TW", in any letter case, marks the outer reply as
            // rejected. Example: status "rejected by tw" sets Unexpected_Error and skips
            // decryption; status "Accepted" sets Processed and continues.
            bool isRequestStatus = !a67CKYCDownloadFromResponseModel.RequestStatus.EqualsCaseInsensitive("Rejected by TW");
            a67ClientResponseModel.RequestStatus = isRequestStatus ? RequestStatusEnum.Processed : RequestStatusEnum.Unexpected_Error;

            // Decryption is attempted only for a reply not marked as rejected; a rejected reply's
            // ResponseData is never read.
            if (isRequestStatus)
            {
                try
                {
                    A67InternalResponseModel innerResponseModel = null;
                    // Two-stage decryption: the private key and password recover the session key,
                    // which decrypts ResponseData into the inner XML; any failure here is caught
                    // by the outer catch.
                    var responseXML = DecryptResponse(a67CKYCDownloadFromResponseModel.SessionKey, a67WebClientModel._privateKeyPassword, a67WebClientModel._privateKey, a67CKYCDownloadFromResponseModel.ResponseData);
                    // A parse failure is caught separately so its message is kept and
                    // innerResponseModel stays null for the check below.
                    try
                    {
                        innerResponseModel = _xmlUtils.DeserializeToObject<A67InternalResponseModel>(responseXML);
                    }
                    catch (Exception ex)
                    {
                        a67ClientResponseModel.RequestStatus = RequestStatusEnum.Unexpected_Error;
                        a67ClientResponseModel.ErrorMessage = ex.Message;
                    }

                    if (innerResponseModel != null)
                    {
                        // Each inner field is copied by hand; a property added to both models
                        // needs its own line here or the response keeps its default value.
                        a67ClientResponseModel.RequestId = innerResponseModel.RequestId;
                        a67ClientResponseModel.ParentCompany = innerResponseModel.ParentCompany;
                        a67ClientResponseModel.CKYCStatus = innerResponseModel.CKYCStatus;
                        a67ClientResponseModel.CKYCRejectionCode = innerResponseModel.CKYCRejectionCode;
                        a67ClientResponseModel.CKYCRejectionDescription = innerResponseModel.CKYCRejectionDescription;
                        a67ClientResponseModel.ApplicationFormNo = innerResponseModel.ApplicationFormNo;
                        a67ClientResponseModel.CKYCConstiType = innerResponseModel.CKYCConstiType;
                        a67ClientResponseModel.CKYCAccType = innerResponseModel.CKYCAccType;
                        a67ClientResponseModel.CKYCNumber = innerResponseModel.CKYCNumber;
                        a67ClientResponseModel.CKYCNamePrefix = innerResponseModel.CKYCNamePrefix;
                        a67ClientResponseModel.CKYCFirstName = innerResponseModel.CKYCFirstName;
                        a67ClientResponseModel.CKYCMiddleName = innerResponseModel.CKYCMiddleName;
                        a67ClientResponseModel.CKYCLastName = innerResponseModel.CKYCLastName;
                        a67ClientResponseModel.CKYCFullName = innerResponseModel.CKYCFullName;
                        a67ClientResponseModel.CKYCMaidenNamePrefix = innerResponseModel.CKYCMaidenNamePrefix;
                        a67ClientResponseModel.CKYCMaidenFirstName = innerResponseModel.CKYCMaidenFirstName;
                        a67ClientResponseModel.CKYCMaidenMiddleName = innerResponseModel.CKYCMaidenMiddleName;
                        a67ClientResponseModel.CKYCMaidenLastName = innerResponseModel.CKYCMaidenLastName;
                        a67ClientResponseModel.CKYCMaidenFullName = innerResponseModel.CKYCMaidenFullName;
                        a67ClientResponseModel.CKYCSpouseNamePrefix = innerResponseModel.CKYCSpouseNamePrefix;
                        a67ClientResponseModel.CKYCSpouseFirstName = innerResponseModel.CKYCSpouseFirstName;
                        a67ClientResponseModel.CKYCSpouseMiddleName = innerResponseModel.CKYCSpouseMiddleName;
                        a67ClientResponseModel.CKYCSpouseLastName = innerResponseModel.CKYCSpouseLastName;
                        a67ClientResponseModel.CKYCSpouseFullName = innerResponseModel.CKYCSpouseFullName;
                        a67ClientResponseModel.CKYCMotherNamePrefix = innerResponseModel.CKYCMotherNamePrefix;
                        a67ClientResponseModel.CKYCMotherFirstName = innerResponseModel.CKYCMotherFirstName;
                        a67ClientResponseModel.CKYCMotherMiddletName = innerResponseModel.CKYCMotherMiddletName;
                        a67ClientResponseModel.CKYCMotherLastName = innerResponseModel.CKYCMotherLastName;
                        a67ClientResponseModel.CKYCMotherFullName = innerResponseModel.CKYCMotherFullName;
                        a67ClientResponseModel.CKYCGender = innerResponseModel.CKYCGender;
                        a67ClientResponseModel.CKYCDOB = innerResponseModel.CKYCDOB;
                        a67ClientResponseModel.CKYCPAN = innerResponseModel.CKYCPAN;
                        a67ClientResponseModel.CKYCFormSixty = innerResponseModel.CKYCFormSixty;
                        a67ClientResponseModel.CKYCPerAdd1 = innerResponseModel.CKYCPerAdd1;
                        a67ClientResponseModel.CKYCPerAdd2 = innerResponseModel.CKYCPerAdd2;
                        a67ClientResponseModel.CKYCPerAdd3 = innerResponseModel.CKYCPerAdd3;
                        a67ClientResponseModel.CKYCPerAddCity = innerResponseModel.CKYCPerAddCity;
                        a67ClientResponseModel.CKYCPerAddDistrict = innerResponseModel.CKYCPerAddDistrict;
                        a67ClientResponseModel.CKYCPerAddState = innerResponseModel.CKYCPerAddState;
                        a67ClientResponseModel.CKYCPerAddCountry = innerResponseModel.CKYCPerAddCountry;
                        a67ClientResponseModel.CKYCPerAddPin = innerResponseModel.CKYCPerAddPin;
                        a67ClientResponseModel.CKYCPerAddPOA = innerResponseModel.CKYCPerAddPOA;
                        a67ClientResponseModel.CKYCPerAddSameasCorAdd = innerResponseModel.CKYCPerAddSameasCorAdd;
                        a67ClientResponseModel.CKYCCorAdd1 = innerResponseModel.CKYCCorAdd1;
                        a67ClientResponseModel.CKYCCorAdd2 = innerResponseModel.CKYCCorAdd2;
                        a67ClientResponseModel.CKYCCorAdd3 = innerResponseModel.CKYCCorAdd3;
                        a67ClientResponseModel.CKYCCorAddCity = innerResponseModel.CKYCCorAddCity;
                        a67ClientResponseModel.CKYCCorAddDistrict = innerResponseModel.CKYCCorAddDistrict;
                        a67ClientResponseModel.CKYCCorAddState = innerResponseModel.CKYCCorAddState;
                        a67ClientResponseModel.CKYCCorAddCountry = innerResponseModel.CKYCCorAddCountry;
                        a67ClientResponseModel.CKYCCorAddPin = innerResponseModel.CKYCCorAddPin;
                        a67ClientResponseModel.CKYCCorAddPOA = innerResponseModel.CKYCCorAddPOA;
                        a67ClientResponseModel.CKYCResTelSTD = innerResponseModel.CKYCResTelSTD;
                        a67ClientResponseModel.CKYCResTelNumber = innerResponseModel.CKYCResTelNumber;
                        a67ClientResponseModel.CKYCOffTelSTD = innerResponseModel.CKYCOffTelSTD;
                        a67ClientResponseModel.CKYCOffTelNumber = innerResponseModel.CKYCOffTelNumber;
                        a67ClientResponseModel.CKYCMobileISD = innerResponseModel.CKYCMobileISD;
                        a67ClientResponseModel.CKYCMobileNumber = innerResponseModel.CKYCMobileNumber;
                        a67ClientResponseModel.CKYCEmailAdd = innerResponseModel.CKYCEmailAdd;
                        a67ClientResponseModel.CKYCRemarks = innerResponseModel.CKYCRemarks;
                        a67ClientResponseModel.CKYCDateofDeclaration = innerResponseModel.CKYCDateofDeclaration;
                        a67ClientResponseModel.CKYCPlaceofDeclaration = innerResponseModel.CKYCPlaceofDeclaration;
                        a67ClientResponseModel.CKYCKYCVerificationDate = innerResponseModel.CKYCKYCVerificationDate;
                        a67ClientResponseModel.CKYCTypeofDocSubmitted = innerResponseModel.CKYCTypeofDocSubmitted;
                        a67ClientResponseModel.CKYCKYCVerificationName = innerResponseModel.CKYCKYCVerificationName;
                        a67ClientResponseModel.CKYCKYCVerificationDesg = innerResponseModel.CKYCKYCVerificationDesg;
                        a67ClientResponseModel.CKYCKYCVerificationBranch = innerResponseModel.CKYCKYCVerificationBranch;
                        a67ClientResponseModel.CKYCKYCVerificationEmpcode = innerResponseModel.CKYCKYCVerificationEmpcode;

                        // Counts and the three detail collections are copied as they arrive; the
                        // counts are not compared with the collections' sizes.
                        a67ClientResponseModel.CKYCNumberofIds = innerResponseModel.CKYCNumberofIds;
                        a67ClientResponseModel.CKYCNumberofRelatedPersons = innerResponseModel.CKYCNumberofRelatedPersons;
                        a67ClientResponseModel.CKYCNumberofImages = innerResponseModel.CKYCNumberofImages;
                        a67ClientResponseModel.CKYCIDDetails = innerResponseModel.CKYCIDDetails;
                        a67ClientResponseModel.CKYCRelatedPersonDetails = innerResponseModel.CKYCRelatedPersonDetails;
                        a67ClientResponseModel.CKYCImageDetails = innerResponseModel.CKYCImageDetails;

                        // The inner status overrides the earlier one: only a non-empty value
                        // equal, ignoring case, to "Rejected by TW" gives Unexpected_Error, and an
                        // empty inner status gives Processed.
                        bool isInnerResponseStatus = innerResponseModel.RequestStatus.HasContent() && innerResponseModel.RequestStatus.EqualsCaseInsensitive("Rejected by TW");
                        a67ClientResponseModel.RequestStatus = isInnerResponseStatus ? RequestStatusEnum.Unexpected_Error : RequestStatusEnum.Processed;

                    }
                    else
                    {
                        a67ClientResponseModel.RequestStatus = RequestStatusEnum.Unexpected_Error;
                        // Appended, not assigned, so after a parse failure the text follows the
                        // parser's message directly: "X" becomes "XError while reading Response".
                        a67ClientResponseModel.ErrorMessage += "Error while reading Response";
                    }
                }
                catch (Exception e)
                {
                    // Any failure in decryption or mapping overwrites the outer reply's
                    // ErrorMessage with this exception's message.
                    a67ClientResponseModel.RequestStatus = RequestStatusEnum.Unexpected_Error;
                    a67ClientResponseModel.ErrorMessage = e.Message;
                }
            }
            // Returned in every branch; rejected, undecryptable and fully read replies all produce
            // a model, told apart by RequestStatus and ErrorMessage.
            return a67ClientResponseModel;
        }
        #endregion
    }
}
