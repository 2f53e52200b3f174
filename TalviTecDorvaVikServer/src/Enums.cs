namespace TalviTec.DorvaVik.Server
{
    /// <summary>
    /// 素材の種別
    /// </summary>
    public enum MaterialType
    {
        /// <summary>ファイル</summary>
        File = 1,
    }

    /// <summary>
    /// MP4 変換の状態
    /// </summary>
    public enum Mp4Status
    {
        /// <summary>変換済み</summary>
        Finish = 1,
    }

    /// <summary>
    /// ソースの種別
    /// </summary>
    public enum SourceType
    {
        /// <summary>ストリーム</summary>
        Stream = 1,
    }
}
