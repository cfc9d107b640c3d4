/*
 * Looks up a customer by ID type and number and, when the search finds one, downloads the full
 * record and prints selected fields to the console. The client key file and the registry
 * certificate come from the keys folder beside the executable. They go into each request model
 * together with the token and URL from the command line. The search runs synchronously; only an
 * exact "Y" in CKYCAvailable leads on to the asynchronous download, which reuses the CKYC number
 * the search returned.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ZALVINIA.LanviTix.SDK.CKYC.Models.A66.ClientModel;
using ZALVINIA.LanviTix.SDK.CKYC.Models.A67.ClientModel;
using ZALVINIA.LanviTix.SDK.CKYC.WebClients.APIWebClients;

namespace Example
{
    /// <summary>
    /// Searches the registry for a customer by ID, then downloads the record found, with the test
    /// keys in stubs/keys.
    /// </summary>
    internal static class Program
    {
        private static async Task Main(string[] args)
        {
            // Environment.Exit ends the process here, so the reads of args[0] to args[4] below
            // never run with a wrong count; exit code 2 signals a usage error.
            if (args.Length != 5)
            {
                Console.Error.WriteLine("usage: mono Example.exe <url> <ApiToken> <ID type> <ID number> <date of birth dd-MM-yyyy>");
                Environment.Exit(2);
            }
            // The fixed password must open client.pfx; it is the same text as
            // RegistryServer.KeyPassword.
            string url = args[0], token = args[1], password = "stubpass";
            var keys = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "keys");
            var clientPfx = File.ReadAllBytes(Path.Combine(keys, "client.pfx"));
            var registryCer = File.ReadAllBytes(Path.Combine(keys, "registry.cer"));

            var searchData = new A66RequestData { RequestId = "SEARCH-1", IDType = args[2], IDNumber = args[3], ApplicationReferenceNumber = "APP-1" };
            var found = new A66WebClient().Execute(new A66ClientRequestModel(token, clientPfx, registryCer, searchData, password, url));
            // Null texts interpolate as empty, so only the error fields that are set show up, run
            // together with no separator.
            Console.WriteLine($"Search: {found.RequestStatus} {found.ErrorMessage}{found.RequestRejectionDescription}{found.CKYCRejectionDescription}");
            Console.WriteLine($"  available {found.CKYCAvailable}, CKYC number {found.CKYCID}, name {found.CKYCName}, father {found.CKYCFatherName}, age {found.CKYCAge}");
            Console.WriteLine($"  IDs {string.Join(", ", found.CKYCIDDetails.Select(id => id.CKYCAvailableIDType + " " + id.CKYCAvailableIDTypeStatus))}, photo {found.CKYCPhotoImageType}");
            if (found.CKYCAvailable != "Y")
            {
                return;
            }

            // The date of birth goes on exactly as typed, with no parsing, so it must already be
            // in dd-MM-yyyy form.
            var downloadData = new A67RequestData { RequestId = "DOWNLOAD-1", CKYCNumber = found.CKYCID, DOB = args[4] };
            var record = await new A67WebClient().ExecuteAsync(new A67ClientRequestModel(token, clientPfx, registryCer, downloadData, password, url));
            Console.WriteLine($"Download: {record.RequestStatus} {record.ErrorMessage}{record.RequestRejectionDescription}{record.CKYCRejectionCode} {record.CKYCRejectionDescription}");
            Console.WriteLine($"  {record.CKYCNumber} {record.CKYCFullName}, {record.CKYCGender}, born {record.CKYCDOB}, PAN {record.CKYCPAN}, mobile {record.CKYCMobileNumber}");
            Console.WriteLine($"  address {record.CKYCPerAdd1}, {record.CKYCPerAddCity} {record.CKYCPerAddPin}");
            // These Select calls need non-null lists; the A67ClientResponseModel constructor
            // starts all three empty.
            Console.WriteLine($"  IDs {string.Join(", ", record.CKYCIDDetails.Select(id => id.CKYCIDType + " " + id.CKYCIDNumber + " " + id.CKYCIDStatus))}");
            Console.WriteLine($"  related {string.Join(", ", record.CKYCRelatedPersonDetails.Select(person => person.CKYCRelationType + " " + person.CKYCFullName))}");
            Console.WriteLine($"  images {string.Join(", ", record.CKYCImageDetails.Select(image => image.CKYCImageType + " (" + image.CKYCImageData.Length + " base64 chars)"))}");
        }
    }
}
