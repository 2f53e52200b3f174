/*
 * Sets one download-permission flag on every slide in a project's sync data in a single call. It
 * is marked NoChange, so the command processor runs it immediately but never places it on the undo
 * stack and leaves the redo stack as it is.
 */
using TalviTec.DorvaVik.Author.ProjectDataManager;

namespace TalviTec.DorvaVik.Author.UiHelper
{
    /// <summary>
    /// 全スライドのダウンロードプロパティを更新する
    /// </summary>
    [UiCommand(UiCommandType.NoChange)]
    public class UpdateAllSyncSlideDownloadPropertyUiCommand : IUiCommand
    {
        #region Private fields
        /// <summary>
        /// ビデオプロジェクト
        /// </summary>
        private IVideoProject _videoProject;

        /// <summary>
        /// ダウンロードを許可する場合はtrue
        /// </summary>
        private bool _canDownload;
        #endregion

        #region "Constructors"
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="project">ビデオプロジェクト</param>
        /// <param name="canDownload">ダウンロードを許可する場合はtrue</param>
        public UpdateAllSyncSlideDownloadPropertyUiCommand(IVideoProject project, bool canDownload)
        {
            _videoProject = project;
            _canDownload = canDownload;
        }
        #endregion "Constructors"

        #region "IUiCommand members"
        /// <summary>
        /// コマンドを実行する
        /// </summary>
        public void Do()
        {
            // Applies the stored flag through the public property; no prior state is recorded,
            // since there is no Undo.
            _videoProject.SyncData.SetAllSlideCanDownload(this.CanDownload);
        }
        #endregion "IUiCommand members"

        #region "Public properties"
        /// <summary>
        /// ダウンロードを許可するかどうかを取得する
        /// </summary>
        public bool CanDownload
        {
            get { return _canDownload; }
        }
        #endregion "Public properties"
    }
}
