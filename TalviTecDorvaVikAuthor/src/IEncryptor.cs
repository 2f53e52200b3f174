namespace TalviTec.DorvaVik.Author
{
    /// <summary>
    /// 暗号化
    /// </summary>
    public interface IEncryptor
    {
        /// <summary>実装クラスの鍵と IV で暗号化します</summary>
        byte[] Encrypt(byte[] decrypted);

        /// <summary>指定の鍵と IV で暗号化します</summary>
        byte[] Encrypt(byte[] decrypted, byte[] key, byte[] iv);
    }
}
