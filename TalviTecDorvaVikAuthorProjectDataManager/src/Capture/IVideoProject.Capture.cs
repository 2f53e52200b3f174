namespace TalviTec.DorvaVik.Author.ProjectDataManager
{
    public partial interface IVideoProject
    {
        /// <summary>
        /// かんたんキャプチャーのデータ（キャプチャ画像、キャプチャ・タグコマンド）
        /// </summary>
        VoiceImageData VoiceImageData { get; }

        /// <summary>
        /// キャプチャ・タグコマンドを追加・更新したときに発生する
        /// </summary>
        event CaptureCommandsUpdatedEventHandler CaptureCommandStateUpdated;
    }
}
