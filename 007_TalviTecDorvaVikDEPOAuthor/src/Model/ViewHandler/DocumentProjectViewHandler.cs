/*
 * Layout handler for document projects, which show a single fixed Edit screen. The constructor
 * builds a DocumentLayout and a ProjectInformation panel, puts the panel into the layout's
 * project-info grid once and passes both to Initialize. Since Edit is the only mode and
 * UpdateLayout is empty, the panel never moves afterwards. There is no player or timeline, so
 * those getters return null.
 */
using System.Collections.Generic;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.ProjectManager;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.DEPOAuthor.View;

namespace TalviTec.DorvaVik.DEPOAuthor.Model.ViewHandler
{
    /// <summary>
    /// 汎用ドキュメント（編集）画面のレイアウトです。
    /// </summary>
    public class DocumentProjectViewHandler : AbstractAuthorViewHandler
    {
        /// <summary>
        /// Positions in the array given to Initialize: the layout at 0 and the project information
        /// panel at 1.
        /// </summary>
        private const int ID_LAYOUT = 0;
        private const int ID_PROJECT = 1;

        /// <summary>
        /// DocumentProjectViewHandler（編集）クラスのインスタンスを生成します。
        /// </summary>
        /// <param name="toolMgr">ツール管理者</param>
        /// <param name="commandProcessor">コマンド製作者</param>
        /// <param name="playControl">プレイヤについての成分</param>
        public DocumentProjectViewHandler(IToolMgr toolMgr, IUiCommandProcessor commandProcessor, IPlayControl playControl)
        {
            // The cast throws InvalidCastException if the project is not an IDocumentProject.
            IDocumentProject project = (IDocumentProject)toolMgr.Project;
            DocumentLayout layout = new DocumentLayout(toolMgr, commandProcessor, playControl);
            ProjectInformation info = new ProjectInformation(this, (IAuthorMgr)toolMgr, playControl, commandProcessor);

            // Placed here because UpdateLayout does nothing and would never add it.
            layout.gridProjectInfo.Children.Add(info);

            Initialize(new IAuthorWindow[] { layout, info });
        }

        /// <summary>
        /// 表示モードを変更可能かどうかを判定します。
        /// 表示モードEditのみ可能です。
        /// </summary>
        /// <param name="mode">設定を調べるアプリケーションの表示モード</param>
        /// <returns>表示モードの変更ができるかどうか</returns>
        public override bool CanSet(ApplicationMode mode)
        {
            // Assigning any other mode to AppMode throws InvalidOperationException.
            return mode == ApplicationMode.Edit;
        }

        /// <summary>
        /// 現在の表示をして挙げられる画面上のメインとなる画面のオブジェクトを取得します。
        /// </summary>
        /// <returns>メインとなる画面のオブジェクト</returns>
        public override IAuthorWindow GetMainView()
        {
            return ViewList[ID_LAYOUT];
        }

        /// <summary>
        /// 画面上のメインとなる画面のオブジェクトを取得します。
        /// </summary>
        /// <returns>メインとなる画面のオブジェクトを含んだリスト</returns>
        public override List<IAuthorWindow> GetMainViewList()
        {
            return new List<IAuthorWindow> { ViewList[ID_LAYOUT] };
        }

        /// <summary>
        /// プレイヤのオブジェクトを取得します。
        /// </summary>
        /// <returns>プレイヤのオブジェクト</returns>
        public override IAuthorWindow GetPlayer()
        {
            // Callers must handle null; this screen has no player.
            return null;
        }

        /// <summary>
        /// タイムラインパネルを取得します。
        /// </summary>
        /// <returns>タイムラインパネルのオブジェクト</returns>
        public override IAuthorWindow GetTimeLinePanel()
        {
            // Returns null instead of using the base lookup, which would read index 3 of this
            // two-element array.
            return null;
        }

        /// <summary>   
        /// ウィンドウサイズが変更された時に行う処理が存在する場合は記載してください。
        /// </summary>
        public override void Resize()
        {
        }

        /// <summary>
        /// 指定した表示モードへの変更をしません。
        /// 現在の設定をそのまま用います。
        /// </summary>
        /// <paramref name="mode">変更対象となるアプリケーションの表示モード</paramref>
        protected override void UpdateLayout(ApplicationMode mode)
        {
        }

        /// <summary>
        /// 初期配置となるアプリケーションの表示モードを編集画面モードで固定します。
        /// </summary>
        /// <returns>編集画面モード</returns>
        protected override ApplicationMode GetStartupApplicationMode()
        {
            // Fixed to Edit, ignoring the user's startup setting, so it always passes CanSet.
            return ApplicationMode.Edit;
        }
    }
}
