namespace TalviTec.DorvaVik.Author.DafConvert.Ex
{
    /// <summary>
    /// DAFファイルのエントリ（テーブル）
    /// </summary>
    public class DafEntry
    {
        /// <summary>エントリ種別（sync, metadata, wmv, web など）</summary>
        public string EntryType { get; set; }

        /// <summary>エントリ名（テーブルは "種別.xml"、ファイルは種別フォルダからの相対パス）</summary>
        public string EntryName { get; set; }
    }
}
