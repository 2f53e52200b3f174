/*
 * Layout handler for capture video projects, which switch between an Edit screen and a Preview
 * screen that share one set of panels. The constructor builds both screens and five panels and
 * passes all seven to Initialize in the order the ID constants give. On every mode change
 * UpdateLayout empties the host grids of both screens, then SetEditLayout or SetPreviewLayout adds
 * the shared panels to the grids of the active screen. The capture image list is shown only in
 * Edit, and in Preview the timeline row collapses when ShowsTimeline is false.
 */
using System.Collections.Generic;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.ProjectManager;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.DEPOAuthor.View;

namespace TalviTec.DorvaVik.DEPOAuthor.Model.ViewHandler
{
    /// <summary>
    /// EasyCaptureProject（編集）画面のレイアウトです。
    /// </summary>
    public class EasyCaptureProjectViewHandler : AbstractAuthorViewHandler
    {
        #region 定義
        /// <summary>
        /// Indexes into the array passed to Initialize; they must match the order of the
        /// constructor's array literal.
        /// </summary>
        private const int ID_EDIT_LAYOUT = 0;
        private const int ID_PREVIEW_LAYOUT = 1;
        /// <summary>
        /// GetTimeLinePanel is overridden to use this 2 rather than the base class's index 3.
        /// </summary>
        private const int ID_TIMELINE = 2;
        private const int ID_PROJECT = 3;
        private const int ID_CAPTURE = 4;
        private const int ID_CAPTURE_LIST = 5;
        private const int ID_SCRIPT = 6;
        #endregion

        /// <summary>
        /// EasyCaptureProjectViewHandler（編集）クラスのインスタンスを生成します。
        /// </summary>
        /// <param name="toolMgr">ツール管理者</param>
        /// <param name="commandProcessor">コマンド管理者</param>
        /// <param name="playControl">プレイヤについての成分</param>
        public EasyCaptureProjectViewHandler(IToolMgr toolMgr, IUiCommandProcessor commandProcessor, IPlayControl playControl)
        {
            IAuthorMgr authorMgr = (IAuthorMgr)toolMgr;
            // Throws InvalidCastException for a non-video project; the factory builds this handler
            // only for video projects whose mode is neither VideoOnly nor SlideVideo.
            IVideoProject project = (IVideoProject)toolMgr.Project;

            // 編集画面レイアウト生成
            EasyCaptureEditLayout layoutEdit = new EasyCaptureEditLayout(authorMgr, commandProcessor, playControl);

            // プレビュー画面レイアウト生成
            EasyCapturePreviewLayout layoutPreview = new EasyCapturePreviewLayout(authorMgr, commandProcessor, playControl);

            // タイムラインパネルの生成
            TimeLinePanel panel = new TimeLinePanel(this, authorMgr, commandProcessor, playControl);

            // プロジェクト情報パネルの生成
            ProjectInformation info = new ProjectInformation(this, (IAuthorMgr)toolMgr, playControl, commandProcessor);

            // キャプチャプレイヤエリアの生成
            CapturePlayer player = new CapturePlayer(project, commandProcessor, playControl);

            // キャプチャ画像リストエリアの生成
            CaptureImageListParent captureImageList = new CaptureImageListParent(this, project, commandProcessor, playControl);

            // 資料タブの生成
            MaterialTab materialTab = new MaterialTab(this, toolMgr, commandProcessor, playControl);

            // Initialize must come last: its AppMode assignment runs UpdateLayout, which casts the
            // entries by these indexes.
            Initialize(new IAuthorWindow[] { layoutEdit, layoutPreview, panel, info, player, captureImageList, materialTab});
        }

        /// <summary>
        /// 現在の表示をして挙げられる画面上のメインとなる画面のオブジェクトを取得します。
        /// </summary>
        /// <returns>メインとなる画面のオブジェクト</returns>
        public override IAuthorWindow GetMainView()
        {
            IAuthorWindow window = null;

            // Only Edit and Preview map to a screen; for any other mode the result is null.
            switch (AppMode)
            {
                case ApplicationMode.Edit:
                    window = ViewList[ID_EDIT_LAYOUT];
                    break;
                case ApplicationMode.Preview:
                    window = ViewList[ID_PREVIEW_LAYOUT];
                    break;
            }

            return window;
        }

        /// <summary>
        /// 画面上のメインとなる画面のオブジェクトを取得します。
        /// </summary>
        /// <returns>メインとなる画面のオブジェクトを含んだリスト</returns>
        public override List<IAuthorWindow> GetMainViewList()
        {
            // Both screens are returned, whatever the current mode is.
            return new List<IAuthorWindow> 
            { 
                ViewList[ID_EDIT_LAYOUT],
                ViewList[ID_PREVIEW_LAYOUT]
            };
        }

        /// <summary>
        /// プレイヤのオブジェクトを取得します。
        /// </summary>
        /// <returns>プレイヤのオブジェクト</returns>
        public override IAuthorWindow GetPlayer()
        {
            // The CapturePlayer at index 4 serves as the player.
            return ViewList[ID_CAPTURE];
        }

        /// <summary>
        /// タイムラインパネルを取得します。
        /// </summary>
        /// <returns>タイムラインパネルのオブジェクト</returns>
        public override IAuthorWindow GetTimeLinePanel()
        {
            return ViewList[ID_TIMELINE];
        }


        /// <summary>
        /// 表示モードを変更可能かどうかを判定します。
        /// </summary>
        /// <param name="mode">設定を調べるアプリケーションの表示モード</param>
        /// <returns>表示モードの変更ができるかどうか</returns>
        /// <remarks>
        /// 表示モード:Edit, Previewが変更可能
        /// </remarks>
        public override bool CanSet(ApplicationMode mode)
        {
            // 現在の表示モードが編集、プレビューならば通る
            if (mode == ApplicationMode.Edit ||
                mode == ApplicationMode.Preview)
            {
                // Record and every other mode are refused, so once set, AppMode holds only Edit or
                // Preview.
                return true;
            }

            return false;
        }

        /// <summary>   
        /// ウィンドウサイズが変更された時に行う処理が存在する場合は記載してください。
        /// </summary>
        public override void Resize()
        {
        }

        #region Initialize method
        /// <summary>
        /// 現在のアプリケーションの表示モードごとに変更処理を行います。
        /// </summary>
        /// <paramref name="mode">変更するアプリケーションの表示モード</paramref>
        protected override void UpdateLayout(ApplicationMode mode)
        {
            // Clearing first detaches every shared panel from both screens; WPF throws if an
            // element that still has a parent is added to another panel.
            ChildrenClear();

            switch (mode)
            {
                case ApplicationMode.Edit:
                    SetEditLayout();
                    break;
                case ApplicationMode.Preview:
                    SetPreviewLayout();
                    break;
            }
        }

        /// <summary>
        /// 初期配置となる画面を画面のレイアウトを取得します。
        /// </summary>
        /// <returns>画面のレイアウト</returns>
        protected override ApplicationMode GetStartupApplicationMode()
        {
            // Record mode is not supported here, so a Record startup setting falls back to Edit.
            ApplicationMode mode = GetStartupApplicationModeUserSetting();
            if (mode == ApplicationMode.Record)
            {
                return ApplicationMode.Edit;
            }
            // Any other stored mode is returned as is; if CanSet refuses it, Initialize's AppMode
            // assignment throws InvalidOperationException.
            return mode;
        }
        #endregion

        #region Helper

        /// <summary>
        /// レイアウトが「Edit」の場合の設定をします
        /// </summary>
        private void SetEditLayout()
        {
            // 各部品の取得
            EasyCaptureEditLayout layoutEdit = (EasyCaptureEditLayout)ViewList[ID_EDIT_LAYOUT];
            // The Preview layout is fetched only to copy its timeline row height.
            EasyCapturePreviewLayout layoutPreview = (EasyCapturePreviewLayout)ViewList[ID_PREVIEW_LAYOUT];
            ProjectInformation info = (ProjectInformation)ViewList[ID_PROJECT];
            MaterialTab materialTab = (MaterialTab)ViewList[ID_SCRIPT];
            CapturePlayer player = (CapturePlayer)ViewList[ID_CAPTURE];
            CaptureImageListParent captureImageList = (CaptureImageListParent)ViewList[ID_CAPTURE_LIST];
            TimeLinePanel panel = (TimeLinePanel)ViewList[ID_TIMELINE];

            // パネルを格納するグリッドの生成
            layoutEdit.gridProjectInfo.Children.Add(info);
            layoutEdit.gridMaterialTab.Children.Add(materialTab);
            layoutEdit.gridCaptureImageDisplay.Children.Add(player);
            // The capture image list goes only into the Edit screen; SetPreviewLayout leaves it
            // detached after ChildrenClear.
            layoutEdit.gridCaptureImageList.Children.Add(captureImageList);
            layoutEdit.gridTimeLine.Children.Add(panel);


            // タイムラインの表示設定
            if (ViewSettings.ShowsTimeline)
            {
                // Reads the raw user setting rather than ShowsTimeline(), which would always be
                // true in Edit. When the setting is on, the Edit row takes the Preview row's
                // current height; otherwise the Edit row keeps its own height.
                layoutEdit.rowTimeLine.Height = layoutPreview.rowTimeLine.Height;
            }
        }

        /// <summary>
        /// レイアウトが「Preview」の場合の設定をします
        /// </summary>
        private void SetPreviewLayout()
        {
            // 各部品の取得
            EasyCaptureEditLayout layoutEdit = (EasyCaptureEditLayout)ViewList[ID_EDIT_LAYOUT];
            EasyCapturePreviewLayout layoutPreview = (EasyCapturePreviewLayout)ViewList[ID_PREVIEW_LAYOUT];
            ProjectInformation info = (ProjectInformation)ViewList[ID_PROJECT];
            MaterialTab materialTab = (MaterialTab)ViewList[ID_SCRIPT];
            CapturePlayer player = (CapturePlayer)ViewList[ID_CAPTURE];
            TimeLinePanel panel = (TimeLinePanel)ViewList[ID_TIMELINE];

            // パネルを格納するグリッドの生成
            layoutPreview.gridProjectInfo.Children.Add(info);
            layoutPreview.gridMaterialTab.Children.Add(materialTab);
            layoutPreview.gridCaptureImageDisplay.Children.Add(player);
            layoutPreview.gridTimeLine.Children.Add(panel);

            // タイムラインの表示設定
            if (ShowsTimeline())
            {
                // AppMode is already Preview when this runs, so ShowsTimeline() here equals the
                // user setting. A shown timeline copies the Edit row's height and enables the
                // video player grid.
                layoutPreview.rowTimeLine.Height = layoutEdit.rowTimeLine.Height;
                layoutPreview.gridVideoPlayer.IsEnabled = true;
            }
            else
            {
                // A zero-height row hides the timeline, and the video player grid is disabled with
                // it.
                layoutPreview.rowTimeLine.Height = new System.Windows.GridLength(0);
                layoutPreview.gridVideoPlayer.IsEnabled = false;
            }
            
        }

        /// <summary>
        /// 子を格納するコレクションを空にして、参照を格納している要素を解放します。
        /// </summary>
        private void ChildrenClear()
        {
            // Both screens are cleared, not only the one being left, so the panels are free for
            // whichever mode comes next.
            EasyCapturePreviewLayout layoutPreview = (EasyCapturePreviewLayout)ViewList[ID_PREVIEW_LAYOUT];
            EasyCaptureEditLayout layoutEdit = (EasyCaptureEditLayout)ViewList[ID_EDIT_LAYOUT];

            //グリッド内を空にする
            // プレビュー画面
            layoutPreview.gridProjectInfo.Children.Clear();
            layoutPreview.gridMaterialTab.Children.Clear();
            layoutPreview.gridCaptureImageDisplay.Children.Clear();
            layoutPreview.gridTimeLine.Children.Clear();

            // エディット画面
            layoutEdit.gridProjectInfo.Children.Clear();
            layoutEdit.gridMaterialTab.Children.Clear();
            layoutEdit.gridCaptureImageDisplay.Children.Clear();
            // Only the Edit screen has a capture image list grid to clear.
            layoutEdit.gridCaptureImageList.Children.Clear();
            layoutEdit.gridTimeLine.Children.Clear();
        }

        #endregion
    }
}
