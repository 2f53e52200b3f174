namespace TalviTec.DorvaVik.Author
{
    /// <summary>
    /// 復号
    /// </summary>
    public interface IDecryptor
    {
        /// <summary>実装クラスの鍵と IV で復号します</summary>
        byte[] Decrypt(byte[] encrypted);

        /// <summary>指定の鍵と IV で復号します</summary>
        byte[] Decrypt(byte[] encrypted, byte[] key, byte[] iv);
    }
}
