/*
 * Manages the slide video project's three mode layouts (record, edit and preview) and the panels
 * they share. The constructor creates one instance of every panel and registers all eleven windows
 * with Initialize, in an order that matches the ID constants used by the later ViewList lookups.
 * When the mode changes, UpdateLayout calls the matching Set*Layout method. That method moves the
 * shared player, material tab, page display, page list and timeline into the new layout's grids,
 * first detaching each one from the other layouts, because a WPF element can have only one parent
 * panel. Panels used by a single layout are added there once and never removed.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using log4net;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.ProjectManager;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.DEPOAuthor.View;

namespace TalviTec.DorvaVik.DEPOAuthor.Model.ViewHandler
{
    /// <summary>
    /// スライド動画ビューの管理クラス
    /// </summary>
    public class SlideProjectViewHandler : AbstractAuthorViewHandler
    {

        #region IDの定義

        /// <summary>
        /// 録画画面用
        /// </summary>
        private const int ID_RECORD_LAYOUT = 0;

        /// <summary>
        /// 編集画面用
        /// </summary>
        private const int ID_EDIT_LAYOUT = 1;

        /// <summary>
        /// プレビュー画面用
        /// </summary>
        private const int ID_PREVIEW_LAYOUT = 2;

        /// <summary>
        /// タイムライン
        /// </summary>
        private const int ID_TIMELINE = 3;

        /// <summary>
        /// プロジェクト情報
        /// </summary>
        private const int ID_PROJECT = 4;

        /// <summary>
        /// 動画情報
        /// </summary>
        private const int ID_VIDEO = 5;

        /// <summary>
        /// スクリプト
        /// </summary>
        private const int ID_SCRIPT = 6;

        /// <summary>
        /// コメント情報
        /// </summary>
        private const int ID_COMMENT = 7;

        /// <summary>
        /// 現在ページ情報
        /// </summary>
        private const int ID_PAGE = 8;

        /// <summary>
        /// ページリスト
        /// </summary>
        private const int ID_PAGE_LIST = 9;

        /// <summary>
        /// ポインタ座標変更
        /// </summary>
        private const int ID_POINT = 10;

        #endregion

        #region 関数

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="toolMgr">ツールマネージャ</param>
        /// <param name="commandProcessor">ユーザーコマンドプロセッサ</param>
        /// <param name="playControl">再生コントロール</param>
        public SlideProjectViewHandler(IToolMgr toolMgr, IUiCommandProcessor commandProcessor, IPlayControl playControl)
        {
            // プロジェクトを取得
            IVideoProject project = (IVideoProject)toolMgr.Project;

            // 録画画面用
            SlideVideoRecordLayout recordlayout = new SlideVideoRecordLayout(project, commandProcessor, playControl);

            // 編集画面用
            SlideVideoEditLayout editlayout = new SlideVideoEditLayout(project, commandProcessor, playControl);

            // プレビュー画面用
            SlideVideoPreviewLayout previewlayout = new SlideVideoPreviewLayout(project, commandProcessor, playControl);

            // プロジェクト情報
            ProjectInformation projectInfo = new ProjectInformation(this, (IAuthorMgr)toolMgr, playControl, commandProcessor);

            // 動画情報
            VideoPlayer player = new VideoPlayer(project, playControl);

            // スクリプト
            MaterialTab script = new MaterialTab(this, toolMgr, commandProcessor, playControl);

            // 現在ページ情報
            MaterialSyncPageDisplay page = new MaterialSyncPageDisplay(this, project, commandProcessor, playControl);

            // ページリスト
            MaterialSyncPageListParent pageList = new MaterialSyncPageListParent(this, project, commandProcessor, playControl);

            // ポインタ座標変更
            PointerPositionEdit point = new PointerPositionEdit(project, commandProcessor, playControl);

            // コメント情報
            CommentDisplay comment = new CommentDisplay(project, playControl);

            // タイムライン
            TimeLinePanel timeline = new TimeLinePanel(this, toolMgr, commandProcessor, playControl);

            // The array order must follow the ID constants: recordlayout 0, editlayout 1,
            // previewlayout 2, timeline 3, projectInfo 4, player 5, script 6, comment 7, page 8,
            // pageList 9, point 10. Casts such as (VideoPlayer)ViewList[ID_VIDEO] fail if the two
            // disagree.
            Initialize(new IAuthorWindow[] { recordlayout, editlayout, previewlayout, timeline, projectInfo, player, script, comment, page, pageList, point });

        }

        /// <summary>
        /// メインウィンドウを取得
        /// </summary>
        /// <returns>スライドウィンドウ</returns>
        public override IAuthorWindow GetMainView()
        {
            // Stays null when AppMode matches none of the three cases below.
            IAuthorWindow mainWindow = null;

            // アプリケーションモードに合ったウィンドウを取得
            switch (AppMode)
            {
                case ApplicationMode.Record:
                    // The casts are to the concrete layout types and would throw
                    // InvalidCastException if the constructor's array order stopped matching the
                    // IDs.
                    mainWindow = (SlideVideoRecordLayout)ViewList[ID_RECORD_LAYOUT];
                    break;
                case ApplicationMode.Edit:
                    mainWindow = (SlideVideoEditLayout)ViewList[ID_EDIT_LAYOUT];
                    break;
                case ApplicationMode.Preview:
                    mainWindow = (SlideVideoPreviewLayout)ViewList[ID_PREVIEW_LAYOUT];
                    break;
            }

            return mainWindow;
        }

        /// <summary>
        /// メインウィンドウのリストを取得
        /// </summary>
        /// <returns>メインウィンドウのリスト</returns>
        public override List<IAuthorWindow> GetMainViewList()
        {
            // Builds a new list on each call, in the fixed order record, edit, preview, so
            // changing the returned list does not alter ViewList.
            return new List<IAuthorWindow>() { ViewList[ID_RECORD_LAYOUT], ViewList[ID_EDIT_LAYOUT], ViewList[ID_PREVIEW_LAYOUT] };
        }

        /// <summary>
        /// プレイヤーを取得
        /// </summary>
        /// <returns>プレイヤー</returns>
        public override IAuthorWindow GetPlayer()
        {
            // The single VideoPlayer shared by all three layouts; Set*Layout moves it into the
            // gridVideoPlayer of the layout for the current mode.
            return ViewList[ID_VIDEO];
        }

        /// <summary>
        /// ビューの表示モードの切り替えが可能かどうか取得
        /// </summary>
        /// <param name="mode">アプリケーションビューの種類</param>
        /// <returns>表示切り替え可能ならtrue、不可ならfalse</returns>
        public override bool CanSet(ApplicationMode mode)
        {
            // Every mode is allowed for slide projects, since each mode has its own layout.
            return true;
        }

        /// <summary>
        /// ビューのサイズ変更時の処理
        /// </summary>
        public override void Resize()
        {
        }

        /// <summary>
        /// レイアウトを更新
        /// </summary>
        /// <param name="mode">ウィンドウの種類</param>
        protected override void UpdateLayout(ApplicationMode mode)
        {
            // Only the three known modes trigger a rearrangement; any other value leaves the
            // panels where they are.
            switch (mode)
            {
                case ApplicationMode.Record:
                    {
                        // Each Set*Layout step first checks whether the panel is already in the
                        // target grid, so repeating the same mode adds nothing twice.
                        SetRecordLayout();
                        break;
                    }
                case ApplicationMode.Edit:
                    {
                        SetEditLayout();
                        break;
                    }
                case ApplicationMode.Preview:
                    {
                        SetPreviewLayout();
                        break;
                    }
            }
        }

        /// <summary>
        /// アプリケーション起動モード取得
        /// </summary>
        /// <returns>起動モード</returns>
        protected override ApplicationMode GetStartupApplicationMode()
        {

            // ユーザー設定から起動モードを取得して返す
            return GetStartupApplicationModeUserSetting();
        }

        /// <summary>
        /// 録画モードにレイアウトを実施
        /// </summary>
        private void SetRecordLayout()
        {
            // Fetches the shared panels and both other layouts, because a shared panel may have to
            // be detached from either of them. The project information, pointer and comment panels
            // are not touched here, since each belongs to one other layout.
            SlideVideoRecordLayout recordlayout = (SlideVideoRecordLayout)ViewList[ID_RECORD_LAYOUT];
            VideoPlayer player = (VideoPlayer)ViewList[ID_VIDEO];
            MaterialTab script = (MaterialTab)ViewList[ID_SCRIPT];
            MaterialSyncPageDisplay page = (MaterialSyncPageDisplay)ViewList[ID_PAGE];
            MaterialSyncPageListParent pageList = (MaterialSyncPageListParent)ViewList[ID_PAGE_LIST];
            TimeLinePanel timeline = (TimeLinePanel)ViewList[ID_TIMELINE];

            SlideVideoEditLayout editlayout = (SlideVideoEditLayout)ViewList[ID_EDIT_LAYOUT];
            SlideVideoPreviewLayout previewlayout = (SlideVideoPreviewLayout)ViewList[ID_PREVIEW_LAYOUT];

            //録画モードのタブにプレイヤーが搭載されていなかったら搭載する
            if (recordlayout.gridVideoPlayer.Children.IndexOf(player) < 0)
            {
                // The player is detached from the other layouts before it is added here, because
                // WPF throws when an element that already has a parent panel is added to another
                // one. IndexOf returns 0 when the player is that grid's first child, and
                // RemoveAt(0) then removes it. A result of -1 (absent), or any other index, leaves
                // that grid unchanged.
                int index;
                if ((index = editlayout.gridVideoPlayer.Children.IndexOf(player)) == 0)
                {
                    editlayout.gridVideoPlayer.Children.RemoveAt(index);
                }

                // Checked independently of the edit grid, since the player has at most one parent
                // and that parent could be either layout.
                if ((index = previewlayout.gridVideoPlayer.Children.IndexOf(player)) == 0)
                {
                    previewlayout.gridVideoPlayer.Children.RemoveAt(index);
                }
                // With no parent left, the player becomes a child of the record layout's player
                // grid.
                recordlayout.gridVideoPlayer.Children.Add(player);
            }

            //録画モードのタブにタブコントロールが搭載されていなかったら搭載する
            if (recordlayout.gridMaterialTab.Children.IndexOf(script) < 0)
            {
                // The material tab is shared only by the record and edit layouts, so only the edit
                // grid is checked.
                int index;
                if ((index = editlayout.gridMaterialTab.Children.IndexOf(script)) == 0)
                {
                    editlayout.gridMaterialTab.Children.RemoveAt(index);
                }
                recordlayout.gridMaterialTab.Children.Add(script);
            }

            //録画モードのタブに現在ページ表示部分が搭載されていなかったら搭載する
            if (recordlayout.gridMaterialSyncPageDisplay.Children.IndexOf(page) < 0)
            {
                // The page display is placed only in the record or preview layout and never in
                // edit, so only the preview grid is checked.
                int index;
                if ((index = previewlayout.gridMaterialSyncPageDisplay.Children.IndexOf(page)) == 0)
                {
                    previewlayout.gridMaterialSyncPageDisplay.Children.RemoveAt(index);
                }
                recordlayout.gridMaterialSyncPageDisplay.Children.Add(page);
            }

            //録画モードのタブにページリストが搭載されていなかったら搭載する
            if (recordlayout.gridMaterialSyncPageListParent.Children.IndexOf(pageList) < 0)
            {
                // The page list is shared by record and edit only; this handler never puts it in
                // the preview layout.
                int index;
                if ((index = editlayout.gridMaterialSyncPageListParent.Children.IndexOf(pageList)) == 0)
                {
                    editlayout.gridMaterialSyncPageListParent.Children.RemoveAt(index);
                }
                recordlayout.gridMaterialSyncPageListParent.Children.Add(pageList);
            }

            //録画モードのタブにタイムラインが搭載されていなかったら搭載する
            if (recordlayout.gridTemp.Children.IndexOf(timeline) < 0)
            {
                // In record mode the timeline goes into gridTemp rather than a gridTimeLine, so it
                // is first detached from the gridTimeLine of both the edit and preview layouts.
                int index;
                if ((index = editlayout.gridTimeLine.Children.IndexOf(timeline)) == 0)
                {
                    editlayout.gridTimeLine.Children.RemoveAt(index);
                }
                if ((index = previewlayout.gridTimeLine.Children.IndexOf(timeline)) == 0)
                {
                    previewlayout.gridTimeLine.Children.RemoveAt(index);
                }

                recordlayout.gridTemp.Children.Add(timeline);
            }

        }

        /// <summary>
        /// 編集モードにレイアウトを実施
        /// </summary>
        private void SetEditLayout()
        {
            // Edit mode gathers the project information, player, material tab, pointer editor,
            // page list and timeline.
            SlideVideoEditLayout editlayout = (SlideVideoEditLayout)ViewList[ID_EDIT_LAYOUT];
            ProjectInformation projectinfo = (ProjectInformation)ViewList[ID_PROJECT];
            VideoPlayer player = (VideoPlayer)ViewList[ID_VIDEO];
            MaterialTab script = (MaterialTab)ViewList[ID_SCRIPT];
            PointerPositionEdit point = (PointerPositionEdit)ViewList[ID_POINT];
            MaterialSyncPageListParent pageList = (MaterialSyncPageListParent)ViewList[ID_PAGE_LIST];
            TimeLinePanel timeline = (TimeLinePanel)ViewList[ID_TIMELINE];

            SlideVideoRecordLayout recordlayout = (SlideVideoRecordLayout)ViewList[ID_RECORD_LAYOUT];
            SlideVideoPreviewLayout previewlayout = (SlideVideoPreviewLayout)ViewList[ID_PREVIEW_LAYOUT];

            //編集モードのタブにプロジェクト情報のタブが搭載されていなかったら搭載する
            if (editlayout.gridProjectInformation.Children.IndexOf(projectinfo) < 0)
            {
                // The project information panel appears only in the edit layout, so it is added
                // the first time without a detach step; later calls find it already in place.
                editlayout.gridProjectInformation.Children.Add(projectinfo);
            }

            //編集モードのタブにタブコントロールが搭載されていなかったら搭載する
            if (editlayout.gridMaterialTab.Children.IndexOf(script) < 0)
            {

                // Detaches the material tab from the record layout, the only other place it can
                // be, when it is the first child of that grid.
                int index;
                if ((index = recordlayout.gridMaterialTab.Children.IndexOf(script)) == 0)
                {
                    recordlayout.gridMaterialTab.Children.RemoveAt(index);
                }
                editlayout.gridMaterialTab.Children.Add(script);
            }

            //編集モードのタブにプレイヤーが搭載されていなかったら搭載する
            if (editlayout.gridVideoPlayer.Children.IndexOf(player) < 0)
            {
                // Same detach-then-add as in record mode: the player may be sitting in either the
                // record or the preview layout.
                int index;
                if ((index = recordlayout.gridVideoPlayer.Children.IndexOf(player)) == 0)
                {
                    recordlayout.gridVideoPlayer.Children.RemoveAt(index);
                }

                if ((index = previewlayout.gridVideoPlayer.Children.IndexOf(player)) == 0)
                {
                    previewlayout.gridVideoPlayer.Children.RemoveAt(index);
                }
                editlayout.gridVideoPlayer.Children.Add(player);
            }

            //編集モードのタブにポインターのタブが搭載されていなかったら搭載する
            if (editlayout.gridPointerPositionEdit.Children.IndexOf(point) < 0)
            {
                // Like the project information panel, the pointer editor belongs to the edit
                // layout alone.
                editlayout.gridPointerPositionEdit.Children.Add(point);
            }

            //編集モードのタブにページリストが搭載されていなかったら搭載する
            if (editlayout.gridMaterialSyncPageListParent.Children.IndexOf(pageList) < 0)
            {
                int index;
                if ((index = recordlayout.gridMaterialSyncPageListParent.Children.IndexOf(pageList)) == 0)
                {
                    // The page list is removed only from the record layout, because it is never
                    // placed in preview.
                    recordlayout.gridMaterialSyncPageListParent.Children.RemoveAt(index);
                }
                editlayout.gridMaterialSyncPageListParent.Children.Add(pageList);
            }

            //編集モードのタブにタイムラインが取り付けられていなかったら取り付ける
            if (editlayout.gridTimeLine.Children.IndexOf(timeline) < 0)
            {
                // The timeline is looked for in the record layout's gridTemp, where
                // SetRecordLayout puts it, and in the preview layout's gridTimeLine.
                int index;
                if ((index = recordlayout.gridTemp.Children.IndexOf(timeline)) == 0)
                {
                    recordlayout.gridTemp.Children.RemoveAt(index);
                }

                if ((index = previewlayout.gridTimeLine.Children.IndexOf(timeline)) == 0)
                {
                    previewlayout.gridTimeLine.Children.RemoveAt(index);
                }

                // Added last, once no other grid holds the timeline.
                editlayout.gridTimeLine.Children.Add(timeline);
            }

            // 「表示」メニューの「タイムライン」チェックボタンが入っていたらレイアウトを調整する
            if (ViewSettings.ShowsTimeline == true)
            {
                // Copies the preview layout's timeline row height into the edit layout, so a
                // height chosen in preview carries over; when the setting is off, the edit row is
                // left as it is.
                SlideVideoPreviewLayout preview = (SlideVideoPreviewLayout)ViewList[ID_PREVIEW_LAYOUT];
                editlayout.rowTimeLine.Height = preview.rowTimeLine.Height;
            }
        }

        /// <summary>
        /// プレビューモードにレイアウトを実施
        /// </summary>
        private void SetPreviewLayout()
        {
            SlideVideoPreviewLayout previewlayout = (SlideVideoPreviewLayout)ViewList[ID_PREVIEW_LAYOUT];
            SlideVideoEditLayout editlayout = (SlideVideoEditLayout)ViewList[ID_EDIT_LAYOUT];

            // プレビューモードはタイムラインの「表示」メニューのチェック状態によって大きさを変える
            if (ShowsTimeline() == true)
            {
                // Reuses the edit layout's timeline row height and enables gsTimeLine.
                previewlayout.rowTimeLine.Height = editlayout.rowTimeLine.Height;
                previewlayout.gsTimeLine.IsEnabled = true;
            }
            else
            {
                // A zero-pixel row hides the timeline, and gsTimeLine is disabled along with it.
                previewlayout.rowTimeLine.Height = new GridLength(0);
                previewlayout.gsTimeLine.IsEnabled = false;
            }

            // Preview gathers the player, comment display, current page display and timeline. This
            // handler does not place the material tab, page list, pointer or project information
            // panels in this layout.
            VideoPlayer player = (VideoPlayer)ViewList[ID_VIDEO];
            CommentDisplay comment = (CommentDisplay)ViewList[ID_COMMENT];
            MaterialSyncPageDisplay page = (MaterialSyncPageDisplay)ViewList[ID_PAGE];
            TimeLinePanel timeline = (TimeLinePanel)ViewList[ID_TIMELINE];

            // Needed only for detaching; the edit layout was already fetched above for the row
            // height.
            SlideVideoRecordLayout recordlayout = (SlideVideoRecordLayout)ViewList[ID_RECORD_LAYOUT];

            //プレビューモードのタブにプレイヤーが搭載されていなかったら搭載する
            if (previewlayout.gridVideoPlayer.Children.IndexOf(player) < 0)
            {
                int index;
                if ((index = editlayout.gridVideoPlayer.Children.IndexOf(player)) == 0)
                {
                    editlayout.gridVideoPlayer.Children.RemoveAt(index);
                }
                if ((index = recordlayout.gridVideoPlayer.Children.IndexOf(player)) == 0)
                {
                    recordlayout.gridVideoPlayer.Children.RemoveAt(index);
                }
                // The player ends up in the preview grid whichever layout held it before.
                previewlayout.gridVideoPlayer.Children.Add(player);
            }

            //プレビューモードのタブにコメント情報のタブが搭載されていなかったら搭載する
            if (previewlayout.gridCommentDisplay.Children.IndexOf(comment) < 0)
            {
                // The comment display exists only in the preview layout, so it is added once
                // without a detach step.
                previewlayout.gridCommentDisplay.Children.Add(comment);
            }

            //プレビューモードのタブに現在ページ表示部分が搭載されていなかったら搭載する
            if (previewlayout.gridMaterialSyncPageDisplay.Children.IndexOf(page) < 0)
            {
                int index;
                // The only other place the page display can be is the record layout.
                if ((index = recordlayout.gridMaterialSyncPageDisplay.Children.IndexOf(page)) == 0)
                {
                    recordlayout.gridMaterialSyncPageDisplay.Children.RemoveAt(index);
                }
                previewlayout.gridMaterialSyncPageDisplay.Children.Add(page);
            }




            //プレビューモードのタブにタイムラインが取り付けられていなかったら取り付ける
            if (previewlayout.gridTimeLine.Children.IndexOf(timeline) < 0)
            {
                int index;
                // Takes the timeline out of the record layout's gridTemp and the edit layout's
                // gridTimeLine before adding it here.
                if ((index = recordlayout.gridTemp.Children.IndexOf(timeline)) == 0)
                {
                    recordlayout.gridTemp.Children.RemoveAt(index);
                }
                if ((index = editlayout.gridTimeLine.Children.IndexOf(timeline)) == 0)
                {
                    editlayout.gridTimeLine.Children.RemoveAt(index);
                }
                previewlayout.gridTimeLine.Children.Add(timeline);
            }
        }
        #endregion

        #region ログ

        /// <summary>ログ出力用 </summary>
        private static readonly ILog Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

    }
}
