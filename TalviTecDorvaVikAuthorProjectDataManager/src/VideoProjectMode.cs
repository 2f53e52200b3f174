namespace TalviTec.DorvaVik.Author.ProjectDataManager
{
    /// <summary>
    /// ビデオプロジェクトの種類
    /// </summary>
    public enum VideoProjectMode
    {
        /// <summary>
        /// 動画のみ（字幕を付ける）
        /// </summary>
        VideoOnly,

        /// <summary>
        /// スライド動画（字幕と同期コマンドを付ける）
        /// </summary>
        SlideVideo,

        /// <summary>
        /// かんたんキャプチャー（音声と静止画）
        /// </summary>
        EasyCapture
    }
}
