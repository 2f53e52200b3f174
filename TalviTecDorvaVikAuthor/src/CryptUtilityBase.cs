using System.IO;
using System.Security.Cryptography;

namespace TalviTec.DorvaVik.Author
{
    /// <summary>
    /// 共通鍵暗号による暗号化・復号の基底クラス。アルゴリズム、鍵、IV は派生クラスが返します
    /// </summary>
    public abstract class CryptUtilityBase
    {
        /// <summary>IV を返します</summary>
        protected abstract byte[] GetIV();

        /// <summary>鍵を返します</summary>
        protected abstract byte[] GetKey();

        /// <summary>暗号アルゴリズムを返します</summary>
        protected abstract SymmetricAlgorithm GetAlgorithm();

        protected byte[] Encrypt(byte[] decrypted)
        {
            return Encrypt(decrypted, GetKey(), GetIV());
        }

        protected byte[] Encrypt(byte[] decrypted, byte[] key, byte[] iv)
        {
            using (SymmetricAlgorithm algorithm = GetAlgorithm())
            using (ICryptoTransform transform = algorithm.CreateEncryptor(key, iv))
            {
                return Transform(transform, decrypted);
            }
        }

        protected byte[] Decrypt(byte[] encrypted)
        {
            return Decrypt(encrypted, GetKey(), GetIV());
        }

        protected byte[] Decrypt(byte[] encrypted, byte[] key, byte[] iv)
        {
            using (SymmetricAlgorithm algorithm = GetAlgorithm())
            using (ICryptoTransform transform = algorithm.CreateDecryptor(key, iv))
            {
                return Transform(transform, encrypted);
            }
        }

        private static byte[] Transform(ICryptoTransform transform, byte[] data)
        {
            using (var output = new MemoryStream())
            {
                using (var stream = new CryptoStream(output, transform, CryptoStreamMode.Write))
                {
                    stream.Write(data, 0, data.Length);
                }
                return output.ToArray();
            }
        }
    }
}
