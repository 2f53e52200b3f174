/*
 * Manages the views of a plain video project, which has a single layout. The constructor builds
 * the layout and its four child windows, puts each child into its grid once, and registers all
 * five with Initialize in the order of the ID constants. Nothing is ever moved between layouts, so
 * only Edit mode is allowed, startup is always Edit, and layout updates do nothing.
 */
using System.Collections.Generic;
using TalviTec.DorvaVik.Author.ProjectManager;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.DEPOAuthor.View;

namespace TalviTec.DorvaVik.DEPOAuthor.Model.ViewHandler
{
    /// <summary>
    /// 動画プロジェクト用ビューハンドラー
    /// </summary>
    public class VideoProjectViewHandler : AbstractAuthorViewHandler
    {
        #region　ID定義
        /// <summary>
        /// 動画用
        /// </summary>
        private const int ID_LAYOUT = 0;

        /// <summary>
        /// プロジェクト情報
        /// </summary>
        private const int ID_PROJECT = 1;

        /// <summary>
        /// 動画情報
        /// </summary>
        private const int ID_VIDEO = 2;


        /// <summary>
        /// スクリプト
        /// </summary>
        private const int ID_SCRIPT = 3;

        /// <summary>
        /// タイムライン
        /// </summary>
        private const int ID_TIMELINE = 4;
        #endregion

        #region　フィールド

        private double _timeLineHeight = 230;
        #endregion
        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="toolMgr">ツールマネージャ</param>
        /// <param name="commandProcessor">コマンドプロセッサ</param>
        /// <param name="playControl">再生コントロール</param>
        public VideoProjectViewHandler(IToolMgr toolMgr, IUiCommandProcessor commandProcessor, IPlayControl playControl)
        {

            // Casts the tool manager's project to IVideoProject, the type the layout and the
            // player take.
            IVideoProject project = (IVideoProject)toolMgr.Project;
            //動画用
            VideoLayout layout = new VideoLayout(project, commandProcessor, playControl);

            //プロジェクト情報
            ProjectInformation projInfo = new ProjectInformation(this, (IAuthorMgr)toolMgr, playControl, commandProcessor);

            //動画情報
            VideoPlayer player = new VideoPlayer(project, playControl);


            //スクリプト
            MaterialTab script = new MaterialTab(this, toolMgr, commandProcessor, playControl);

            //タイムライン
            TimeLinePanel timeline = new TimeLinePanel(this, toolMgr, commandProcessor, playControl);

            // Each child is parented here once and stays in this layout for the handler's whole
            // life, unlike the slide handler, which moves shared controls between layouts.
            layout.gridProjectInfo.Children.Add(projInfo);

            layout.gridVideoPlayer.Children.Add(player);

            layout.gridMaterialTab.Children.Add(script);
            layout.gridTimeLine.Children.Add(timeline);

            // The array order matches the IDs (layout 0, projInfo 1, player 2, script 3, timeline
            // 4), which the ViewList lookups below rely on.
            Initialize(new IAuthorWindow[] { layout, projInfo, player, script, timeline });
        }

        #endregion


        public override IAuthorWindow GetMainView()
        {
            return ViewList[ID_LAYOUT];
        }

        public override List<IAuthorWindow> GetMainViewList()
        {
            // A one-element list that holds the only layout.
            return new List<IAuthorWindow>() { ViewList[ID_LAYOUT] };
        }

        public override IAuthorWindow GetPlayer()
        {
            return ViewList[ID_VIDEO];
        }

        public override IAuthorWindow GetTimeLinePanel()
        {
            return ViewList[ID_TIMELINE];
        }

        public override bool CanSet(ApplicationMode mode)
        {
            // Only Edit is accepted; Record and Preview return false.
            return mode == ApplicationMode.Edit;
        }

        public override void Resize()
        {
            return;
        }

        protected override void UpdateLayout(ApplicationMode mode)
        {
            //無し
        }

        protected override ApplicationMode GetStartupApplicationMode()
        {
            // Always Edit, regardless of the user setting, which agrees with CanSet.
            return ApplicationMode.Edit;
        }
    }
}
