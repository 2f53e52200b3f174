/*
 * Sets the source video of a video project from a VideoInfo. It is marked NoUndo, so the command
 * processor runs it only when forced and then empties both undo and redo stacks; otherwise it just
 * raises NoUndoCommandRequested with it.
 */
using TalviTec.DorvaVik.Author.ProjectDataManager;

namespace TalviTec.DorvaVik.Author.UiHelper
{
    /// <summary>
    /// 親となるビデオプロジェクトファイル、またはソースビデオプロジェクトファイルを設定する
    /// <para>NoUndoUiCommand権限により、外部から呼び出される</para>
    /// </summary>
    [UiCommand(UiCommandType.NoUndo)]
    public class SetSourceVideoUiCommand : IUiCommand
    {
        #region "Private fields"
        /// <summary>
        /// ビデオプロジェクト
        /// </summary>
        private IVideoProject _videoProject;

        /// <summary>
        /// ソースビデオ情報
        /// </summary>
        private VideoInfo _videoInfo;
        #endregion

        #region "Constructors"
        /// <summary>
        /// コンストラクタ
        /// <param name="videoProject">ビデオプロジェクト</param>
        /// <param name="sourceVideoInfo">ソースビデオ情報</param>
        /// </summary>
        public SetSourceVideoUiCommand(IVideoProject videoProject, VideoInfo sourceVideoInfo)
        {
            _videoProject = videoProject;
            _videoInfo = sourceVideoInfo;
        }
        #endregion "Constructors"

        #region "IUiCommand members"
        /// <summary>
        /// コマンドを実行する
        /// </summary>
        public void Do()
        {
            // Passes the stored info through the public property; nothing is saved beforehand
            // because this command has no Undo and is never stacked.
            _videoProject.SetSourceVideo(this.SourceVideoInfo);
        }
        #endregion "IUiCommand members"

        #region "Public properties"
        /// <summary>
        /// ソースビデオ情報を取得する
        /// </summary>
        public VideoInfo SourceVideoInfo
        {
            get { return _videoInfo; }
        }
        #endregion "Public properties"
    }
}
