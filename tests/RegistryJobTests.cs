/*
 * Runs search and download end to end through the web clients against the registry at
 * RegistryFixture's Url; xUnit creates one RegistryFixture and shares it across all tests in this
 * class. The Search and Download helpers fill in the token, both key files, the password and the
 * URL. Search can override the token or the certificate used to check the reply, which is how the
 * failure test builds its refused cases. Search runs synchronously and Download asynchronously.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using ZALVINIA.LanviTix.SDK.CKYC.Enums;
using ZALVINIA.LanviTix.SDK.CKYC.Models.A66.ClientModel;
using ZALVINIA.LanviTix.SDK.CKYC.Models.A67.ClientModel;
using ZALVINIA.LanviTix.SDK.CKYC.WebClients.APIWebClients;

namespace ZALVINIA.LanviTix.SDK.CKYC.Tests
{
    /// <summary>
    /// Search and download through the web clients against the stand-in registry service, whose
    /// records.xml holds MRS ASHA VERMA (CKYC 30012345678901, born 15-08-1985, PAN ABCDE1234F).
    /// </summary>
    public class RegistryJobTests : IClassFixture<RegistryFixture>
    {
        private readonly RegistryFixture _registry;

        public RegistryJobTests(RegistryFixture registry)
        {
            _registry = registry;
        }

        /// <summary>
        /// registryCer picks the certificate the client uses to verify the reply's signature;
        /// passing client.cer instead makes that check fail.
        /// </summary>
        private A66ClientResponseModel Search(A66RequestData data, string token = RegistryFixture.Token, string registryCer = "registry.cer")
        {
            return new A66WebClient().Execute(new A66ClientRequestModel(token, TestSupport.Key("client.pfx"), TestSupport.Key(registryCer), data, TestSupport.Password, _registry.Url));
        }

        private Task<A67ClientResponseModel> Download(A67RequestData data)
        {
            return new A67WebClient().ExecuteAsync(new A67ClientRequestModel(RegistryFixture.Token, TestSupport.Key("client.pfx"), TestSupport.Key("registry.cer"), data, TestSupport.Password, _registry.Url));
        }

        [Fact]
        public void SearchFindsTheCustomerByIdNumber()
        {
            var today = DateTime.Today;
            // Subtracts one while this year's birthday is still ahead, matching the age the
            // registry is expected to return: a 40-year difference gives 39 before the birthday
            // and 40 on or after it.
            var age = today.Year - 1985 - (today < new DateTime(today.Year, 8, 15) ? 1 : 0);

            // The ID type is sent in lower case while the record holds "PAN", so this needs a
            // case-insensitive type match; APITag must come back as APITags.
            var found = Search(new A66RequestData { RequestId = "S-1", IDType = "pan", IDNumber = "ABCDE1234F", ApplicationReferenceNumber = "APP-9", APITag = "tag-9" });

            Assert.Equal(RequestStatusEnum.Processed, found.RequestStatus);
            Assert.Equal("Y", found.CKYCAvailable);
            Assert.Equal("30012345678901", found.CKYCID);
            Assert.Equal("MRS ASHA VERMA", found.CKYCName);
            Assert.Equal("MR RAMESH VERMA", found.CKYCFatherName);
            Assert.Equal(age.ToString(), found.CKYCAge);
            // Order matters here: the ID types are expected in the record's order.
            Assert.Equal(new[] { "PAN", "Passport" }, found.CKYCIDDetails.Select(id => id.CKYCAvailableIDType));
            Assert.NotEmpty(Convert.FromBase64String(found.CKYCPhoto));
            Assert.Equal(new[] { "S-1", "APP-9", "tag-9" }, new[] { found.RequestId, found.ApplicationReferenceNumber, found.APITags });
        }

        [Fact]
        public async Task DownloadReturnsTheWholeRecord()
        {
            var record = await Download(new A67RequestData { RequestId = "D-1", CKYCNumber = "30012345678901", DOB = "15-08-1985" });

            Assert.Equal(RequestStatusEnum.Processed, record.RequestStatus);
            Assert.Equal("D-1", record.RequestId);
            Assert.Equal("MRS ASHA VERMA", record.CKYCFullName);
            Assert.Equal("9876543210", record.CKYCMobileNumber);
            Assert.Equal(new[] { "ABCDE1234F", "K1234567" }, record.CKYCIDDetails.Select(id => id.CKYCIDNumber));
            Assert.Equal("Father MR RAMESH VERMA", record.CKYCRelatedPersonDetails.Select(p => p.CKYCRelationType + " " + p.CKYCFullName).Single());
            Assert.NotEmpty(Convert.FromBase64String(record.CKYCImageDetails.Single(i => i.CKYCImageType == "Photograph").CKYCImageData));
        }

        [Fact]
        public async Task WrongSecondFactorGivesTheCKYCRejectionAndNoRecord()
        {
            // Gives a mobile number as the second factor with no DOB, so the mobile comparison is
            // the one that must fail; no RequestId is set.
            var record = await Download(new A67RequestData { CKYCNumber = "30012345678901", MobileNumber = "9000000000" });

            Assert.Equal("CKYC02", record.CKYCRejectionCode);
            Assert.Null(record.CKYCFullName);
            // Checks for an empty list rather than null, since the response model starts its lists
            // empty.
            Assert.Empty(record.CKYCIDDetails);
        }

        [Fact]
        public void RejectionsAndUnverifiedRepliesComeBackAsUnexpectedError()
        {
            var data = new A66RequestData { IDType = "PAN", IDNumber = "ABCDE1234F" };

            // Each failure takes a different path: a refused token is expected in
            // RequestRejectionDescription, an unverifiable reply signature in ErrorMessage, and a
            // missing ID number in the record-level CKYCRejectionDescription, yet all three give
            // Unexpected_Error.
            var refusedToken = Search(data, token: "other-token");
            var wrongCertificate = Search(data, registryCer: "client.cer");
            var missingIdNumber = Search(new A66RequestData { IDType = "PAN" });

            Assert.Equal(RequestStatusEnum.Unexpected_Error, refusedToken.RequestStatus);
            Assert.Equal("ApiToken not accepted", refusedToken.RequestRejectionDescription);
            Assert.Equal(RequestStatusEnum.Unexpected_Error, wrongCertificate.RequestStatus);
            Assert.Equal("Response Signature not verified", wrongCertificate.ErrorMessage);
            Assert.Equal(RequestStatusEnum.Unexpected_Error, missingIdNumber.RequestStatus);
            Assert.Equal("IDNumber is required", missingIdNumber.CKYCRejectionDescription);
        }
    }
}
