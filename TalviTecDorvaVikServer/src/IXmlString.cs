namespace TalviTec.DorvaVik.Server
{
    /// <summary>
    /// XML 文字列として書き出し、読み戻せるデータ
    /// </summary>
    public interface IXmlString
    {
        /// <summary>XML 文字列を返します</summary>
        string ToXml();

        /// <summary>ToXml の書いた XML 文字列を読み込みます</summary>
        void Parse(string xml);
    }
}
