namespace TalviTec.DorvaVik.Author.DafConvert.Ex
{
    /// <summary>
    /// DAFファイルのエントリ（ファイル）
    /// </summary>
    public class DafFileEntry : DafEntry
    {
        /// <summary>サブ種別（web の下のフォルダ名）。無い場合は null</summary>
        public string SubType { get; set; }

        /// <summary>ファイルサイズ</summary>
        public long FileSize { get; set; }
    }
}
