/*
 * Creates and checks enveloped XML digital signatures that cover a whole document. SignedData
 * signs with a certificate's RSA private key and returns the document text with a Signature
 * element appended to its root. VerifySignature reloads such text, finds that element and checks
 * it against a certificate's public key. Both load XML with whitespace preserved and no resolver,
 * so the whitespace the signer saw is kept when the digest is recomputed.
 */
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;

namespace ZALVINIA.LanviTix.SDK.CKYC.EncryptionHelpers
{
    internal class SignatureUtil
    {
        /// <summary>
        /// This method is implemented  for  SignedData method with private certificate data.
        /// </summary>
        internal string SignedData(X509Certificate2 privateCert, string request)
        {
            try
            {
                // The cast throws InvalidCastException for another key type. A certificate without
                // a private key yields null here, and ComputeSignature then fails.
                RSACryptoServiceProvider privateKey = (RSACryptoServiceProvider)privateCert.PrivateKey;
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.PreserveWhitespace = true;
                doc.LoadXml(request);

                SignedXml signedXml = new SignedXml(doc);
                signedXml.SigningKey = privateKey;

                Reference reference = new Reference();
                // An empty Uri references the whole document. The enveloped transform leaves the
                // Signature element out of the digest, so appending it later does not change what
                // was signed.
                reference.Uri = string.Empty;

                XmlDsigEnvelopedSignatureTransform xmlDsigEnvelopedSignatureTransform = new XmlDsigEnvelopedSignatureTransform();
                reference.AddTransform(xmlDsigEnvelopedSignatureTransform);
                signedXml.AddReference(reference);

                KeyInfo keyInfo = new KeyInfo();
                // KeyInfo carries only the signing certificate itself plus its subject name,
                // letting a verifier see which certificate signed.
                KeyInfoX509Data keyInfoX509Data = new KeyInfoX509Data(privateCert, X509IncludeOption.EndCertOnly);

                keyInfoX509Data.AddSubjectName(privateCert.Subject);

                keyInfo.AddClause(keyInfoX509Data);
                signedXml.KeyInfo = keyInfo;

                signedXml.ComputeSignature();
                var signatureData = signedXml.GetXml();
                // The signature element belongs to no document yet, so it must be imported into
                // doc before it can be appended as the root's last child.
                XmlNode signatureData1 = doc.ImportNode(signatureData, true);
                doc.DocumentElement.AppendChild(signatureData1);

                return doc.InnerXml;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// This method is implemented  for VerifySignature method with Signed request.
        /// </summary>
        internal bool VerifySignature(X509Certificate2 publicCert, string request)
        {
            try
            {
                XmlDocument publicDoc = new XmlDocument();
                publicDoc.XmlResolver = null;
                publicDoc.PreserveWhitespace = true;
                publicDoc.LoadXml(request);

                SignedXml signedXml = new SignedXml(publicDoc);
                // Takes the first element whose tag name is exactly Signature. A prefixed name
                // such as ds:Signature is not matched, and with no match the null node makes
                // LoadXml throw.
                XmlNode domNode = publicDoc.GetElementsByTagName("Signature")[0];
                signedXml.LoadXml((XmlElement)domNode);

                // Passing true checks the signature against the certificate's key only, without
                // building or validating its chain.
                return signedXml.CheckSignature(publicCert, true);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
