/*
 * Starts an import of an array of slides into the sync data, with no undo support. A page title
 * given to the second constructor selects which ImportSlideAsync overload Do calls. The first
 * constructor leaves the title null.
 */
using TalviTec.DorvaVik.Author.ProjectDataManager;

//******************************
//
// シンクスライド追加UIコマンド
//
//******************************
namespace TalviTec.DorvaVik.Author.UiHelper
{
    /// <summary>
    /// シンクスライド追加UIコマンドです
    /// </summary>
    [UiCommand(UiCommandType.NoUndo)]
    public class AddSyncSlideUiCommand : IUiCommand
    {
        private IVideoProject _videoProject;
        private ISyncSlide[] _slides;
        private string _pageTitle;

        /// <summary>
        /// シンクスライド追加UIコマンドのコンストラクタです
        /// </summary>
        /// <param name="project">プロジェクトオブジェクト</param>
        /// <param name="slides">スライドの配列</param>
        public AddSyncSlideUiCommand(IVideoProject project, ISyncSlide[] slides)
        {
            _videoProject = project;
            _slides = slides;
            _pageTitle = null;
        }

        /// <summary>
        /// シンクスライド追加UIコマンドのコンストラクタです
        /// </summary>
        /// <param name="project">プロジェクトオブジェクト</param>
        /// <param name="slides">スライドの配列</param>
        /// <param name="pageTitle">ページ名</param>
        public AddSyncSlideUiCommand(IVideoProject project, ISyncSlide[] slides, string pageTitle)
        {
            _videoProject = project;
            _slides = slides;
            // Passing null here makes Do behave exactly as it does with the two-argument
            // constructor.
            _pageTitle = pageTitle;
        }

        /// <summary>
        /// シンクスライド追加を実行します
        /// </summary>
        public void Do()
        {
            // Only a null title selects the one-argument overload. Any other value is passed on as
            // the page title.
            if (_pageTitle == null)
            {
                _videoProject.SyncData.ImportSlideAsync(_slides);
            }
            else
            {
                _videoProject.SyncData.ImportSlideAsync(_slides, _pageTitle);
            }
        }
    }
}
