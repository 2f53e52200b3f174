using System.Security.Cryptography;
using TalviTec.DorvaVik.Author;

namespace TalviTec.DorvaVik.DEPOAuthor.ViewModel
{
    /// <summary>
    /// Encrypts the lane layout file with RC2, using the key and IV held in this class.
    /// </summary>
    public sealed class TimeLineConfigurationEncryptor : CryptUtilityBase, IEncryptor
    {
        private readonly byte[] _iv = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        private readonly byte[] _key = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

        protected override byte[] GetIV()
        {
            return _iv;
        }

        protected override byte[] GetKey()
        {
            return _key;
        }

        protected override SymmetricAlgorithm GetAlgorithm()
        {
            // Must match the decryptor's algorithm, key and IV, or a saved file cannot be read
            // back.
            return new RC2CryptoServiceProvider();
        }

        public new byte[] Encrypt(byte[] decrypted)
        {
            return base.Encrypt(decrypted);
        }

        public new byte[] Encrypt(byte[] decrypted, byte[] key, byte[] iv)
        {
            return base.Encrypt(decrypted, key, iv);
        }
    }

    /// <summary>
    /// Decrypts the lane layout file; its algorithm, key and IV must match the encryptor's.
    /// </summary>
    public sealed class TimeLineConfigurationDecryptor : CryptUtilityBase, IDecryptor
    {
        private byte[] _key = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        private byte[] _iv = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

        protected override byte[] GetIV()
        {
            return _iv;
        }

        protected override byte[] GetKey()
        {
            return _key;
        }

        protected override SymmetricAlgorithm GetAlgorithm()
        {
            return new RC2CryptoServiceProvider();
        }

        public new byte[] Decrypt(byte[] encrypted)
        {
            return base.Decrypt(encrypted);
        }

        public new byte[] Decrypt(byte[] encrypted, byte[] key, byte[] iv)
        {
            return base.Decrypt(encrypted, key, iv);
        }
    }

}
