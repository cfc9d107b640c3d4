// Stand-in for the CKYC registry service, for the SDK's tests and example only. It checks each
// request as the service does and answers it from records.xml, with the keys in keys/.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;
using ZALVINIA.LanviTix.SDK.CKYC.EncryptionHelpers;
using ZALVINIA.LanviTix.SDK.CKYC.Extensions;
using ZALVINIA.LanviTix.SDK.CKYC.Models;
using ZALVINIA.LanviTix.SDK.CKYC.Models.A66.ClientModel;
using ZALVINIA.LanviTix.SDK.CKYC.Models.A66.SDK;
using ZALVINIA.LanviTix.SDK.CKYC.Models.A67.ClientModel;
using ZALVINIA.LanviTix.SDK.CKYC.Models.A67.SDK;
using ZALVINIA.LanviTix.SDK.CKYC.WebClients.APIWebClients;
using SearchIDDetails = ZALVINIA.LanviTix.SDK.CKYC.Models.A66.Common.CKYCIDDetails;

namespace Stubs.Registry
{
    /// <summary>
    /// Serves search (A66) and download (A67) requests on a loopback URL prefix until disposed.
    /// </summary>
    public class RegistryServer : IDisposable
    {
        public const string KeyPassword = "stubpass";
        private const string Rejected = "Rejected by TW";
        private const string Processed = "Processed";
        private const string DateFormat = "dd-MM-yyyy";
        private static readonly string Folder = AppDomain.CurrentDomain.BaseDirectory;

        private readonly HttpListener _listener = new HttpListener();
        private readonly string _apiToken;
        private readonly BaseAPIWebClient _crypto = new BaseAPIWebClient();
        private readonly XMLUtils _xmlUtils = new XMLUtils();
        private readonly byte[] _registryPfx = File.ReadAllBytes(Path.Combine(Folder, "keys", "registry.pfx"));
        private readonly byte[] _clientCer = File.ReadAllBytes(Path.Combine(Folder, "keys", "client.cer"));

        public RegistryServer(string urlPrefix, string apiToken)
        {
            if (!new Uri(urlPrefix).IsLoopback)
            {
                throw new ArgumentException("The stand-in binds loopback addresses only: " + urlPrefix);
            }
            _apiToken = apiToken;
            _listener.Prefixes.Add(urlPrefix);
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return; // the listener was closed
                }
                byte[] reply;
                try
                {
                    using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    {
                        reply = Encoding.UTF8.GetBytes(Answer(reader.ReadToEnd()));
                    }
                    context.Response.ContentType = "text/xml; charset=utf-8";
                }
                catch (Exception ex)
                {
                    context.Response.StatusCode = 500;
                    reply = Encoding.UTF8.GetBytes(ex.Message);
                }
                context.Response.OutputStream.Write(reply, 0, reply.Length);
                context.Response.Close();
            }
        }

        private string Answer(string body)
        {
            var request = new XmlDocument { XmlResolver = null };
            request.LoadXml(body);
            if (request.DocumentElement.Name == "A67DownloadFromCkycRequest")
            {
                var downloadEnvelope = new A67CKYCDownloadFromResponseModel();
                var downloadQuery = Open<A67RequestData>(body, request.DocumentElement, downloadEnvelope);
                if (downloadQuery != null)
                {
                    downloadEnvelope.ResponseData = Seal(downloadEnvelope, Download(downloadQuery));
                }
                return Sign(downloadEnvelope);
            }
            var searchEnvelope = new A66CKYCSearchInResponse();
            var searchQuery = Open<A66RequestData>(body, request.DocumentElement, searchEnvelope);
            if (searchQuery != null)
            {
                searchEnvelope.ResponseData = Seal(searchEnvelope, Search(searchQuery));
            }
            return Sign(searchEnvelope);
        }

        /// <summary>
        /// Checks the request's signature and token and decrypts its data; on a failure it marks
        /// the envelope rejected and returns null.
        /// </summary>
        private T Open<T>(string body, XmlElement request, BaseEncryptedResponseModel envelope) where T : class
        {
            envelope.ApiToken = request["ApiToken"]?.InnerText;
            try
            {
                _crypto.VerifySignature(body, _clientCer);
            }
            catch (Exception)
            {
                return Reject<T>(envelope, "TW01", "Request signature not verified");
            }
            if (envelope.ApiToken != _apiToken)
            {
                return Reject<T>(envelope, "TW02", "ApiToken not accepted");
            }
            try
            {
                var data = _crypto.DecryptResponse(request["SessionKey"]?.InnerText, KeyPassword, _registryPfx, request["RequestData"]?.InnerText);
                return _xmlUtils.DeserializeToObject<T>(data);
            }
            catch (Exception)
            {
                return Reject<T>(envelope, "TW03", "Request data could not be decrypted or read");
            }
        }

        private static T Reject<T>(BaseEncryptedResponseModel envelope, string code, string description) where T : class
        {
            envelope.RequestStatus = Rejected;
            envelope.RequestRejectionCode = code;
            envelope.RequestRejectionDescription = description;
            return null;
        }

        /// <summary>
        /// Encrypts the inner result with a fresh session key for the caller; returns the encrypted
        /// data and puts the encrypted key on the envelope.
        /// </summary>
        private string Seal(BaseEncryptedResponseModel envelope, object result)
        {
            var encrypted = _crypto.EncryptRequestDataAndSessionKey(_xmlUtils.ToXML(result), _clientCer);
            envelope.RequestStatus = Processed;
            envelope.SessionKey = encrypted.Item2;
            return encrypted.Item1;
        }

        private string Sign(BaseEncryptedResponseModel envelope)
        {
            return _crypto.SignXmlData(_registryPfx, KeyPassword, _xmlUtils.ToXML(envelope));
        }

        private List<A67InternalResponseModel> Records()
        {
            return _xmlUtils.DeserializeToObject<List<A67InternalResponseModel>>(File.ReadAllText(Path.Combine(Folder, "records.xml")));
        }

        private A66InternalResponseModel Search(A66RequestData query)
        {
            var result = new A66InternalResponseModel
            {
                RequestId = query.RequestId,
                ApplicationReferenceNumber = query.ApplicationReferenceNumber,
                APITags = query.APITag,
                RequestStatus = Processed,
                CKYCAvailable = "N",
            };
            if (!query.IDNumber.HasContent())
            {
                result.RequestStatus = Rejected;
                result.CKYCRejectionDescription = "IDNumber is required";
                return result;
            }
            var record = Records().FirstOrDefault(r => r.CKYCIDDetails.Any(id => id.CKYCIDType.EqualsCaseInsensitive(query.IDType) && id.CKYCIDNumber == query.IDNumber));
            if (record == null)
            {
                return result;
            }
            var photo = record.CKYCImageDetails.FirstOrDefault(image => image.CKYCImageType == "Photograph");
            var dob = DateTime.ParseExact(record.CKYCDOB, DateFormat, CultureInfo.InvariantCulture);
            var today = DateTime.Today;
            result.CKYCAvailable = "Y";
            result.CKYCID = record.CKYCNumber;
            result.CKYCAccType = record.CKYCAccType;
            result.CKYCName = record.CKYCFullName;
            result.CKYCFatherName = record.CKYCRelatedPersonDetails.FirstOrDefault(person => person.CKYCRelationType == "Father")?.CKYCFullName;
            result.CKYCAge = (today.Year - dob.Year - (dob.AddYears(today.Year - dob.Year) > today ? 1 : 0)).ToString();
            result.CKYCPhotoImageType = photo?.CKYCImageType;
            result.CKYCPhoto = photo?.CKYCImageData;
            result.CKYCIDDetails = record.CKYCIDDetails.Select(id => new SearchIDDetails { CKYCAvailableIDType = id.CKYCIDType, CKYCAvailableIDTypeStatus = id.CKYCIDStatus }).ToList();
            result.CKYCGenDate = result.CKYCRequestDate = today.ToString(DateFormat);
            result.CKYCUpdatedDate = record.CKYCKYCVerificationDate;
            return result;
        }

        /// <summary>
        /// Answers the whole record when the second factor the request gives (DOB, else mobile
        /// number, else pincode with birth year) matches it.
        /// </summary>
        private A67InternalResponseModel Download(A67RequestData query)
        {
            var record = Records().FirstOrDefault(r => r.CKYCNumber == query.CKYCNumber);
            var result = new A67InternalResponseModel { RequestStatus = Processed };
            if (!query.CKYCNumber.HasContent() || !query.DOB.HasContent() && !query.MobileNumber.HasContent() && !(query.Pincode.HasContent() && query.BirthYear.HasContent()))
            {
                result.RequestStatus = Rejected;
                result.CKYCRejectionDescription = "CKYCNumber and one of DOB, MobileNumber or Pincode with BirthYear are required";
            }
            else if (record == null)
            {
                result.CKYCRejectionCode = "CKYC01";
                result.CKYCRejectionDescription = "No record holds this CKYC number";
            }
            else if (query.DOB.HasContent() ? query.DOB != record.CKYCDOB
                : query.MobileNumber.HasContent() ? query.MobileNumber != record.CKYCMobileNumber
                : query.Pincode != record.CKYCPerAddPin || !record.CKYCDOB.EndsWith("-" + query.BirthYear))
            {
                result.CKYCRejectionCode = "CKYC02";
                result.CKYCRejectionDescription = "The second factor does not match the record";
            }
            else
            {
                result = record;
                result.RequestStatus = Processed;
            }
            result.RequestId = query.RequestId;
            result.ParentCompany = query.ParentCompany;
            result.ApplicationFormNo = query.ApplicationFormNo;
            return result;
        }
    }
}
