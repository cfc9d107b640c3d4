using System.Security.Cryptography;

namespace ZALVINIA.LanviTix.SDK.CKYC.EncryptionHelpers
{
    /// <summary>
    /// Holds the inputs for AESEncryption and RSAEncryption. Each method reads only the members it
    /// uses.
    /// </summary>
    internal class EncryptionDecryptionParameter
    {
        public EncryptionDecryptionParameter()
        {
            // ECB is the default, so callers that leave the mode unset get the same mode that
            // EncryptionUtils always uses.
            CipherMode = CipherMode.ECB;
        }

        /// <summary>
        /// This parameter is used to represent an  public Key for encryption.
        /// </summary>
        internal byte[] PublicKey { get; set; }

        /// <summary>
        /// This parameter is used to represent an  privatekey for encryption.
        /// </summary>
        internal byte[] PrivateKey { get; set; }


        /// <summary>
        /// This parameter is used to represent an  CER and PVK files password for encryption.
        /// </summary>
        internal string PrivateKeyPassword { get; set; }

        /// <summary>
        /// This parameter is used to represent an  Plain Text data.
        /// </summary>
        internal string PlainText { get; set; }

        /// <summary>
        /// This parameter is used to represent an  cipher Text data.
        /// </summary>
        internal string CipherText { get; set; }

        /// <summary>
        /// This parameter is used to represent an  Shared Key.
        /// </summary>
        internal string SharedKey { get; set; }

        /// <summary>
        /// This parameter is used to represent an  Machine Key Path.
        /// </summary>
        internal string MachineKeyPath { get; set; }

        /// <summary>
        /// This parameter is used to represent an  Cipher Mode.
        /// </summary>
        internal CipherMode CipherMode { get; set; }
    }
}
