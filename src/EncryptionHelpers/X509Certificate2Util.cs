/*
 * Extends X509Certificate2 so that disposing it can also delete the private key's container file
 * from a given folder. Callers set MachineKeyPath after construction. Dispose then joins that path
 * with the key's unique container name, deletes the file if present, and always disposes the base
 * certificate afterwards.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace ZALVINIA.LanviTix.SDK.CKYC.EncryptionHelpers
{
    /// <summary>
    /// This implementation is done for  X509Certificate2Util class 
    /// </summary>
    internal class X509Certificate2Util : X509Certificate2, IDisposable
    {
        #region Custom DISPOSE

        /// <summary>
        /// This is used to get machine key path.
        /// </summary>
        internal string MachineKeyPath { get; set; }

        internal X509Certificate2Util(byte[] rawData) : base(rawData)
        {
        }

        internal X509Certificate2Util(byte[] rawData, string password, X509KeyStorageFlags keyStorageFlags) : base(rawData, password, keyStorageFlags)
        {
        }

        internal X509Certificate2Util(byte[] rawData, string password) : base(rawData, password)
        {
        }

        /// <summary>
        /// This method is implemented for machine keys data.
        /// </summary>
        public void Dispose()
        {
            try
            {
                // With no path set, nothing is deleted. Any failure, such as a missing RSA private
                // key or a file in use, is swallowed so that base disposal still runs.
                if (MachineKeyPath != null)
                {
                    RSACryptoServiceProvider rsa = this.PrivateKey as RSACryptoServiceProvider;
                    string fileName = Path.Combine(MachineKeyPath, rsa.CspKeyContainerInfo.UniqueKeyContainerName);
                    if (File.Exists(fileName))
                    {
                        File.Delete(fileName);
                    }
                }
            }
            catch (Exception)
            {
            }
            base.Dispose();
        }

        #endregion
    }
}
