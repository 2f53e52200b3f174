/*
 * Shows the open authoring project as a tree of sources, index and caption counts, slides,
 * scripts, documents, captures and metadata, and runs context-menu actions on the selected node:
 * import, screen capture, narration batch creation, delete, display on/off and property editing.
 * The constructor takes the project from the manager, preloads the slide icons, subscribes to
 * change events chosen by project kind and mode, and builds the tree. Each subscribed handler
 * calls RefreshWindow, one of them only conditionally, and RefreshWindow rebuilds the whole tree
 * from the project. Each node's Tag holds either a NODE_INDEX constant or a model object
 * (SourceLayerData, ISyncSlide, CaptureInfo). GetTagIndex folds both into one index, which drives
 * menu enabling and visibility and the dialog each click opens. Dispose detaches the handlers by
 * repeating the constructor's kind and mode checks.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.IO;
using System.ComponentModel;
using System.Diagnostics;
using TalviTec.DorvaVik.AuthorCommon.View;
using TalviTec.DorvaVik.AuthorCommon.Model;
using TalviTec.DorvaVik.Author.SettingsManager;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.ProjectManager;
using TalviTec.DorvaVik.Author.Ui;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.DEPOAuthor.Model;
using TalviTec.DorvaVik.DEPOAuthor.Properties;
using TalviTec.DorvaVik.DEPOAuthor.Model.ViewHandler;
using TalviTec.DorvaVik.Framework;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
    /// <summary>
    /// ProjectInformation.xaml の相互作用ロジック
    /// </summary>
    public partial class ProjectInformation : UserControl, IAuthorWindow, IDisposable
    {
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Node codes are grouped by hundreds: 0 is the project root, 1xx source material, 3xx
        /// slides, 4xx scripts, 5xx documents, 6xx metadata, 7xx captures and 8xx capture scripts.
        /// Within a group, codes ending in 11 or 21 mark the red placeholder shown when the group
        /// is empty. The switches in UpdateContextMenu, ucProjectInformation_ContextMenuOpening,
        /// ctxImport_Click and ctxSceenCapture_Click key on these values, so renumbering one means
        /// checking all of them.
        /// </summary>
        private const int NODE_INDEX_ROOT = 0;
        private const int NODE_INDEX_SRCFILE_ROOT = 100;
        private const int NODE_INDEX_SRC_ROOT = 110;
        /// <summary>
        /// These three codes are never stored in a Tag. GetTagIndex derives them from a
        /// SourceLayerData tag: NARRATION for a narration layer, ERROR for a layer without source,
        /// and INFO otherwise.
        /// </summary>
        private const int NODE_INDEX_SRC_ERROR = 111;
        private const int NODE_INDEX_SRC_INFO = 112;
        private const int NODE_INDEX_SRC_NARRATION = 113;
        private const int NODE_INDEX_SRC_ROOT_ERROR = 120;
        private const int NODE_INDEX_SRC_INDEX = 130;
        private const int NODE_INDEX_SRC_CAPTION = 140;
        /// <summary>
        /// Only NODE_INDEX_SLIDE (the folder) and NODE_INDEX_SLIDE_ERROR are written into Tags.
        /// OTHERS, JPEG, VIDEO, DW and URL come from GetSlideNodeIndex, which maps the slide type
        /// of an ISyncSlide tag.
        /// </summary>
        private const int NODE_INDEX_SLIDE = 300;
        private const int NODE_INDEX_SLIDE_OTHERS = 301;
        private const int NODE_INDEX_SLIDE_JPEG = 302;
        private const int NODE_INDEX_SLIDE_VIDEO = 303;
        private const int NODE_INDEX_SLIDE_DW = 304;
        private const int NODE_INDEX_SLIDE_URL = 305;
        private const int NODE_INDEX_SLIDE_ERROR = 321;
        /// <summary>
        /// Script nodes are only built for SlideVideo projects. SLD and PNT label the page-command
        /// and pointer-command count nodes made by GetScriptTypeNodeList.
        /// </summary>
        private const int NODE_INDEX_SCRIPT = 400;
        private const int NODE_INDEX_SCRIPT_SLD = 401;
        private const int NODE_INDEX_SCRIPT_PNT = 402;
        private const int NODE_INDEX_SCRIPT_ERROR = 411;
        private const int NODE_INDEX_DOC = 500;
        private const int NODE_INDEX_DOC_INFO = 501;
        private const int NODE_INDEX_DOC_ERROR = 511;
        /// <summary>
        /// When the title is empty, GetMetaDataNode replaces the title node's tag with
        /// NODE_INDEX_METADATA_ERROR. It stays in the metadata case list of UpdateContextMenu, so
        /// the property menu still works there.
        /// </summary>
        private const int NODE_INDEX_METADATA = 600;
        private const int NODE_INDEX_METADATA_TITLE = 601;
        private const int NODE_INDEX_METADATA_AUTHOR = 602;
        private const int NODE_INDEX_METADATA_COPYRIGHT = 603;
        private const int NODE_INDEX_METADATA_DESCRIPTION = 604;
        private const int NODE_INDEX_METADATA_KEYWORDS = 605;
        private const int NODE_INDEX_METADATA_ERROR = 611;
        private const int NODE_INDEX_CAPTURE = 700;
        private const int NODE_INDEX_CAPTURE_CHD = 701;
        private const int NODE_INDEX_CAPTURE_ERROR = 711;
        /// <summary>
        /// Both count nodes under the capture-script folder and its empty placeholder share
        /// NODE_INDEX_CAPTURE_SCRIPT_CHD. The context menu is therefore hidden for all of them.
        /// </summary>
        private const int NODE_INDEX_CAPTURE_SCRIPT = 800;
        private const int NODE_INDEX_CAPTURE_SCRIPT_CHD = 801;

        /// <summary>
        /// GetProjectType returns one of these codes from the project's runtime type and mode.
        /// InitializeWindow picks the tree layout by them, and ProjectInformation_VideoPlayerOpen
        /// picks the player type by them.
        /// </summary>
        private const int PROJECT_TYPE_VIDEO = 1;
        private const int PROJECT_TYPE_SLIDE = 2;
        private const int PROJECT_TYPE_DOCUMENT = 3;
        private const int PROJECT_TYPE_CAPTURE = 4;

        /// <summary>
        /// Set once in the constructor and cleared in Dispose(true); the handlers assume they are
        /// still set when a menu item is clicked.
        /// </summary>
        private IAuthorMgr _authMgr;
        private IAuthorViewHandler _viewHandler;
        /// <summary>
        /// The project cast from the manager. Its runtime type (IVideoProject or IDocumentProject)
        /// and, for video, its Mode decide which events are hooked, which tree is built and which
        /// menu entries show.
        /// </summary>
        private IMetaDataProject _project;
        private IUiCommandProcessor _commandProcessor;
        private IPlayControl _playControl;

        #region アイコンリスト

        /// <summary>
        /// Slide icons loaded once in the constructor. Their order is a contract with
        /// GetSlideImageIndex: 0 xdw, 1 jpeg, 2 url, 3 video, 4 pptx, 5 pdf. Reordering the Adds
        /// changes every slide icon.
        /// </summary>
        private List<BitmapImage> _imageList;

        #endregion

        #region デストラクタ、Dispose処理

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~ProjectInformation()
        {
            // Runs only if Dispose was never called. Dispose(false) skips all handler removal and
            // reference clearing, so the finalizer does no real work besides logging.
            Logger.Debug("~ProjectInformation()");
            //アンマネージリソースの開放処理
            Dispose(false);
        }

        /// <summary>
        /// 解放処理
        /// </summary>
        public void Dispose()
        {
            Logger.Debug("ProjectInformation.Dispose()");
            //アンマネージリソースの開放処理
            Dispose(true);
            // After an explicit Dispose the finalizer is no longer needed, so it is suppressed to
            // avoid a second, empty Dispose(false) pass.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// クラスで使用したリソースを解放します
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Handler removal happens only on the explicit path. During finalization the model
            // objects may already be collected, so they are not touched.
            if (disposing)
            {
                //マネージリソースを開放する
                //イベントの解除
                if (_project != null)
                {
                    // Mirrors the constructor's MetaData check, so a handler is only removed where
                    // one could have been added.
                    if (_project.MetaData != null)
                    {
                        _project.MetaData.MetaDataItemUpdated -= new MetaDataItemUpdatedEventHandler(Metadata_MetaDataItemUpdated);
                    }

                    // Removal repeats the constructor's type test and order. A removal for a
                    // handler never added is harmless for delegate events, but a member accessed
                    // here that is null would throw, so the null checks below match those in the
                    // constructor.
                    if (_project is IVideoProject)
                    {
                        ((IVideoProject)_project).TimeIndexStateUpdated -= new TimeIndexesUpdatedEventHandler(ProjectInformation_TimeIndexStateUpdated);
                        ((IVideoProject)_project).CaptionStateUpdated -= new CaptionDataStateUpdatedEventHandler(ProjectInformation_CaptionStateUpdated);
                        ((IVideoProject)_project).CaptionDataTable.CaptionRemoved -= new CaptionDataDeletedEventHandler(CaptionDataTable_CaptionRemoved);
                        ((IVideoProject)_project).CaptionDataTable.CaptionCleared -= new EventHandler(CaptionDataTable_CaptionCleared);
                        ((IVideoProject)_project).SourceLayerStateUpdated -= new SourceLayersUpdatedEventHandler(ProjectInformation_SourceLayerStateUpdated);
                        ((IVideoProject)_project).SourceLayers.SourceLayerAdded -= new SourceLayerUpdatedEventHandler(SourceLayers_SourceLayerAdded);
                        ((IVideoProject)_project).SourceLayers.SourceLayerReplaced -= new SourceLayerUpdatedEventHandler(SourceLayers_SourceLayerReplaced);
                        ((IVideoProject)_project).SourceLayers.SourceLayerRemoved -= new SourceLayerUpdatedEventHandler(SourceLayers_SourceLayerRemoved);
                        ((IVideoProject)_project).SourceLayers.SourceChanged -= new SourceLayerUpdatedEventHandler(SourceLayers_SourceChanged);
                        ((IVideoProject)_project).SourceLayers.ValidateTimeInfoRemoved -= new SourceLayerUpdatedEventHandler(SourceLayers_ValidateTimeInfoRemoved);
                        ((IVideoProject)_project).SourceLayers.ValidateTimeInfoCleared -= new EventHandler(SourceLayers_ValidateTimeInfoCleared);
                        ((IVideoProject)_project).NarrationDatas.NarrationAdded -= new NarrationDataUpdatedEventHandler(NarrationDatas_NarrationAdded);
                        ((IVideoProject)_project).NarrationDatas.NarrationCleared -= new EventHandler(NarrationDatas_NarrationCleared);
                        ((IVideoProject)_project).NarrationDatas.NarrationRemoved -= new NarrationDataDeletedEventHandler(NarrationDatas_NarrationRemoved);
                        ((IVideoProject)_project).NarrationDatas.NarrationStateUpdated -= new EventHandler(NarrationDatas_NarrationStateUpdated);
                        // TimeIndexTable may be null; the constructor hooks its events only when
                        // it exists, and this keeps removal consistent with that.
                        if (((IVideoProject)_project).TimeIndexTable != null)
                        {
                            ((IVideoProject)_project).TimeIndexTable.TimeIndexRemoved -= new TimeIndexUpdatedEventHandler(TimeIndexTable_TimeIndexRemoved);
                            ((IVideoProject)_project).TimeIndexTable.TimeIndexCleared -= new EventHandler(TimeIndexTable_TimeIndexCleared);
                        }         

                        // Mode is read again at dispose time. The slide-sync and capture handlers
                        // come off only if the project is still in the mode it had when they were
                        // hooked.
                        if (((IVideoProject)_project).Mode == VideoProjectMode.SlideVideo)
                        {
                            ((IVideoProject)_project).SyncCommandStateUpdated -= new SyncCommandsUpdatedEventHandler(ProjectInformation_SyncCommandStateUpdated);
                            ((IVideoProject)_project).LimitsImageDeliveryTypeChanged -= new LimitsImageDeliveryTypeChangedEventHandler(ProjectInformation_LimitsImageDeliveryTypeChanged);

                            // SyncData is optional even in SlideVideo mode; the same null test
                            // guards both subscribing and unsubscribing.
                            if (((IVideoProject)_project).SyncData != null)
                            {
                                ((IVideoProject)_project).SyncData.ImportSlideCompleted -= new System.ComponentModel.AsyncCompletedEventHandler(SyncData_ImportSlideCompleted);
                                ((IVideoProject)_project).SyncData.SlideDeleted -= new EventHandler(SyncData_SlideDeleted);
                                ((IVideoProject)_project).SyncData.SyncSlideUpdated -= new SyncSlideUpdatedEventHandler(SyncData_SyncSlideUpdated);
                                ((IVideoProject)_project).SyncData.SyncCommandRemoved -= new SyncCommandUpdatedEventHandler(SyncData_SyncCommandRemoved);
                                ((IVideoProject)_project).SyncData.SyncCommandCleared -= new EventHandler(SyncData_SyncCommandCleared);
                                ((IVideoProject)_project).SyncData.SyncCommandOffset -= new EventHandler(SyncData_SyncCommandOffset);
                                ((IVideoProject)_project).SyncData.SyncCommandScriptImported -= new ScriptImportedEventHandler(SyncData_SyncCommandScriptImported);
                            }
                        }
                        else if (((IVideoProject)_project).Mode == VideoProjectMode.EasyCapture)
                        {
                            ((IVideoProject)_project).VoiceImageData.CaptureImageImportCompleted -= new System.ComponentModel.AsyncCompletedEventHandler(VoiceImageData_CaptureImageImportCompleted);
                            ((IVideoProject)_project).VoiceImageData.CaptureCommandRemoved -= new EventHandler(VoiceImageData_CaptureCommandRemoved);
                            ((IVideoProject)_project).VoiceImageData.CaptureCommandCleared -= new EventHandler(VoiceImageData_CaptureCommandCleared);
                            ((IVideoProject)_project).VoiceImageData.CaptureCommandUpdated -= new CaptureCommandUpdatedEventHandler(VoiceImageData_CaptureCommandUpdated);
                            ((IVideoProject)_project).VoiceImageData.CaptureCommandsUpdated -= new CaptureCommandsUpdatedEventHandler(VoiceImageData_CaptureCommandsUpdated);
                            ((IVideoProject)_project).VoiceImageData.CaptureImageImported -= new System.ComponentModel.AsyncCompletedEventHandler(VoiceImageData_CaptureImageImportCompleted);
                            ((IVideoProject)_project).VoiceImageData.CaptureImageRemoved -= new CaptureImageRemovedEventHandler(VoiceImageData_CaptureImageRemoved);
                            ((IVideoProject)_project).VoiceImageData.CaptureUpdated -= new CaptureUpdatedEventHandler(VoiceImageData_CaptureUpdated);
                        }
                    }
                    else if (_project is IDocumentProject)
                    {
                        // Document projects hook only the import-completed event, and only when
                        // DocumentData exists.
                        if (((IDocumentProject)_project).DocumentData != null)
                        {
                            ((IDocumentProject)_project).DocumentData.ImportSourceFileCompleted -= new System.ComponentModel.AsyncCompletedEventHandler(DocumentData_ImportSourceFileCompleted);
                        }
                    }
                }

                // Dropping the references lets the project and the managers be collected even
                // while this control is still referenced.
                _viewHandler = null;
                _authMgr = null;
                _project = null;
                _playControl = null;
                _commandProcessor = null;
                // _imageList is created before the constructor's early return, so it is never null
                // here, even for a control built without a project.
                _imageList.Clear();
            }
        }

        #endregion
        #region コンストラクタ、イベントハンドラの記述

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="viewHandler"></param>
        /// <param name="authMgr"></param>
        public ProjectInformation(IAuthorViewHandler viewHandler, IAuthorMgr authMgr, IPlayControl playControl, IUiCommandProcessor commandProcessor)
        {
            // Must run first: it creates the named elements (treeViewProject, the context menu
            // items) that later steps and handlers use.
            InitializeComponent();

            // Created before the null-project return so Dispose can always clear it.
            _imageList = new List<BitmapImage>();

            _viewHandler = viewHandler;
            _authMgr = authMgr;
            // This cast expects the manager's project to implement IMetaDataProject. A null
            // project is allowed and is handled below. IToolMgr.Project gives document projects too.
            _project = (IMetaDataProject)((IToolMgr)authMgr).Project;

            // メンバーに格納
            _playControl = playControl;
            _commandProcessor = commandProcessor;

            // Without a project nothing is loaded or hooked and InitializeWindow is not called, so
            // the tree stays empty. Dispose still works because every project access there is
            // null-guarded.
            if (_project == null)
            {
                return;
            }

            // ローカルのアイコンパスを算出
            string xdwIconPath = Properties.Resources.FOLDER_NAME_COMMON_CONTENTS + Properties.Resources.FILE_NAME_XDW_IMAGE_PATH;
            string jpegIconPath = Properties.Resources.FOLDER_NAME_COMMON_CONTENTS + Properties.Resources.FILE_NAME_JPEG_IMAGE_PATH;
            string urlIconPath = Properties.Resources.FOLDER_NAME_COMMON_CONTENTS + Properties.Resources.FILE_NAME_URL_IMAGE_PATH;
            string videoIconPath = Properties.Resources.FOLDER_NAME_COMMON_CONTENTS + Properties.Resources.FILE_NAME_VIDEO_IMAGE_PATH;
            string pptxIconPath = Properties.Resources.FOLDER_NAME_COMMON_CONTENTS + Properties.Resources.FILE_NAME_PPTX_IMAGE_PATH;
            string pdfIconPath = Properties.Resources.FOLDER_NAME_COMMON_CONTENTS + Properties.Resources.FILE_NAME_PDF_IMAGE_PATH;

            // The order of these six Adds fixes the index used by GetSlideImageIndex: xdw=0,
            // jpeg=1, url=2, video=3, pptx=4, pdf=5.
            _imageList.Add(AuthorCommonUtility.GetBitmapImage(new Uri(xdwIconPath, UriKind.Relative)));
            _imageList.Add(AuthorCommonUtility.GetBitmapImage(new Uri(jpegIconPath, UriKind.Relative)));
            _imageList.Add(AuthorCommonUtility.GetBitmapImage(new Uri(urlIconPath, UriKind.Relative)));
            _imageList.Add(AuthorCommonUtility.GetBitmapImage(new Uri(videoIconPath, UriKind.Relative)));
            _imageList.Add(AuthorCommonUtility.GetBitmapImage(new Uri(pptxIconPath, UriKind.Relative)));
            _imageList.Add(AuthorCommonUtility.GetBitmapImage(new Uri(pdfIconPath, UriKind.Relative)));

            // 各表示情報の読み込むにあたってのイベントを追加
            if (_project.MetaData != null)
            {
                // Metadata changes refresh the tree for every project kind, as long as the project
                // has a MetaData object.
                _project.MetaData.MetaDataItemUpdated += new MetaDataItemUpdatedEventHandler(Metadata_MetaDataItemUpdated);
            }

            // Video projects of every mode hook the time-index, caption, source-layer and
            // narration events. Unlike MetaData, TimeIndexTable and SyncData, these collections
            // are used without a null check.
            if (_project is IVideoProject)
            {
                ((IVideoProject)_project).TimeIndexStateUpdated += new TimeIndexesUpdatedEventHandler(ProjectInformation_TimeIndexStateUpdated);
                ((IVideoProject)_project).CaptionStateUpdated += new CaptionDataStateUpdatedEventHandler(ProjectInformation_CaptionStateUpdated);
                ((IVideoProject)_project).CaptionDataTable.CaptionRemoved += new CaptionDataDeletedEventHandler(CaptionDataTable_CaptionRemoved);
                ((IVideoProject)_project).CaptionDataTable.CaptionCleared += new EventHandler(CaptionDataTable_CaptionCleared);
                ((IVideoProject)_project).SourceLayerStateUpdated += new SourceLayersUpdatedEventHandler(ProjectInformation_SourceLayerStateUpdated);
                ((IVideoProject)_project).SourceLayers.SourceLayerAdded += new SourceLayerUpdatedEventHandler(SourceLayers_SourceLayerAdded);
                ((IVideoProject)_project).SourceLayers.SourceLayerReplaced += new SourceLayerUpdatedEventHandler(SourceLayers_SourceLayerReplaced);
                ((IVideoProject)_project).SourceLayers.SourceLayerRemoved += new SourceLayerUpdatedEventHandler(SourceLayers_SourceLayerRemoved);
                ((IVideoProject)_project).SourceLayers.SourceChanged += new SourceLayerUpdatedEventHandler(SourceLayers_SourceChanged);
                ((IVideoProject)_project).SourceLayers.ValidateTimeInfoRemoved += new SourceLayerUpdatedEventHandler(SourceLayers_ValidateTimeInfoRemoved);
                ((IVideoProject)_project).SourceLayers.ValidateTimeInfoCleared += new EventHandler(SourceLayers_ValidateTimeInfoCleared);
                ((IVideoProject)_project).NarrationDatas.NarrationAdded += new NarrationDataUpdatedEventHandler(NarrationDatas_NarrationAdded);
                ((IVideoProject)_project).NarrationDatas.NarrationCleared += new EventHandler(NarrationDatas_NarrationCleared);
                ((IVideoProject)_project).NarrationDatas.NarrationRemoved += new NarrationDataDeletedEventHandler(NarrationDatas_NarrationRemoved);
                ((IVideoProject)_project).NarrationDatas.NarrationStateUpdated += new EventHandler(NarrationDatas_NarrationStateUpdated);
                // The null check here is the reason Dispose repeats it; without it the two
                // removals would throw for a project without a time-index table.
                if (((IVideoProject)_project).TimeIndexTable != null)
                {                
                    ((IVideoProject)_project).TimeIndexTable.TimeIndexRemoved += new TimeIndexUpdatedEventHandler(TimeIndexTable_TimeIndexRemoved);
                    ((IVideoProject)_project).TimeIndexTable.TimeIndexCleared += new EventHandler(TimeIndexTable_TimeIndexCleared);
                }

                // Slide-sync events exist only in SlideVideo mode, and capture events
                // only in EasyCapture mode. VideoOnly mode hooks neither.
                if (((IVideoProject)_project).Mode == VideoProjectMode.SlideVideo)
                {
                    ((IVideoProject)_project).SyncCommandStateUpdated += new SyncCommandsUpdatedEventHandler(ProjectInformation_SyncCommandStateUpdated);
                    ((IVideoProject)_project).LimitsImageDeliveryTypeChanged += new LimitsImageDeliveryTypeChangedEventHandler(ProjectInformation_LimitsImageDeliveryTypeChanged);

                    // The slide import, slide, and sync-command events live on SyncData, so they
                    // can only be hooked once the project has sync data.
                    if (((IVideoProject)_project).SyncData != null)
                    {
                        ((IVideoProject)_project).SyncData.ImportSlideCompleted += new AsyncCompletedEventHandler(SyncData_ImportSlideCompleted);
                        ((IVideoProject)_project).SyncData.SlideDeleted += new EventHandler(SyncData_SlideDeleted);
                        ((IVideoProject)_project).SyncData.SyncSlideUpdated += new SyncSlideUpdatedEventHandler(SyncData_SyncSlideUpdated);
                        ((IVideoProject)_project).SyncData.SyncCommandRemoved += new SyncCommandUpdatedEventHandler(SyncData_SyncCommandRemoved);
                        ((IVideoProject)_project).SyncData.SyncCommandCleared += new EventHandler(SyncData_SyncCommandCleared);
                        ((IVideoProject)_project).SyncData.SyncCommandOffset += new EventHandler(SyncData_SyncCommandOffset);
                        ((IVideoProject)_project).SyncData.SyncCommandScriptImported += new ScriptImportedEventHandler(SyncData_SyncCommandScriptImported);
                    }
                }
                else if (((IVideoProject)_project).Mode == VideoProjectMode.EasyCapture)
                {
                    ((IVideoProject)_project).VoiceImageData.CaptureImageImportCompleted += new System.ComponentModel.AsyncCompletedEventHandler(VoiceImageData_CaptureImageImportCompleted);
                    ((IVideoProject)_project).VoiceImageData.CaptureCommandRemoved += new EventHandler(VoiceImageData_CaptureCommandRemoved);
                    ((IVideoProject)_project).VoiceImageData.CaptureCommandCleared += new EventHandler(VoiceImageData_CaptureCommandCleared);
                    ((IVideoProject)_project).VoiceImageData.CaptureCommandUpdated += new CaptureCommandUpdatedEventHandler(VoiceImageData_CaptureCommandUpdated);
                    ((IVideoProject)_project).VoiceImageData.CaptureCommandsUpdated += new CaptureCommandsUpdatedEventHandler(VoiceImageData_CaptureCommandsUpdated);
                    ((IVideoProject)_project).VoiceImageData.CaptureImageImported += new System.ComponentModel.AsyncCompletedEventHandler(VoiceImageData_CaptureImageImportCompleted);
                    ((IVideoProject)_project).VoiceImageData.CaptureImageRemoved += new CaptureImageRemovedEventHandler(VoiceImageData_CaptureImageRemoved);
                    ((IVideoProject)_project).VoiceImageData.CaptureUpdated += new CaptureUpdatedEventHandler(VoiceImageData_CaptureUpdated);
                }
            }
            else if (_project is IDocumentProject)
            {
                // The only event a document project hooks besides metadata. Its handler switches
                // to the UI thread before refreshing.
                if (((IDocumentProject)_project).DocumentData != null)
                {
                    ((IDocumentProject)_project).DocumentData.ImportSourceFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(DocumentData_ImportSourceFileCompleted);
                }
            }

            // ウィンドウの初期化
            InitializeWindow();
        }

        /// <summary>
        /// メインのアクティブ化後の非アクティブ化チェック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ucProjectInformation_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs once the control is loaded. It hides menu entries the current project kind can
            // never use, while UpdateContextMenu later enables or disables the visible ones per
            // selected node.
            if (_project is IVideoProject)
            {
                // In VideoOnly mode there are no slides or captures, so the display toggles and
                // delete entries are hidden together with their separators.
                if (((IVideoProject)_project).Mode == VideoProjectMode.VideoOnly)
                {
                    // 同期用メニューを非表示
                    separator1.Visibility = Visibility.Collapsed;
                    ctxDownLoadOK.Visibility = Visibility.Collapsed;
                    ctxDownLoadNG.Visibility = Visibility.Collapsed;
                    separator2.Visibility = Visibility.Collapsed;
                    ctxDelete.Visibility = Visibility.Collapsed;
                }
                else if (((IVideoProject)_project).Mode == VideoProjectMode.EasyCapture)
                {
                    // 同期用メニューを非表示
                    separator1.Visibility = Visibility.Collapsed;
                    // EasyCapture keeps separator2 and ctxDelete, because capture images can be
                    // deleted. It drops only the slide display toggles.
                    ctxDownLoadOK.Visibility = Visibility.Collapsed;
                    ctxDownLoadNG.Visibility = Visibility.Collapsed;
                }
                // VideoProjectMode.SlideVideo orther
            }
            else if (_project is IDocumentProject)
            {
                // 同期用メニューを非表示
                separator1.Visibility = Visibility.Collapsed;
                // Document projects have no slides, captures or layers to delete, so they hide the
                // same entries as VideoOnly.
                ctxDownLoadOK.Visibility = Visibility.Collapsed;
                ctxDownLoadNG.Visibility = Visibility.Collapsed;
                separator2.Visibility = Visibility.Collapsed;
                ctxDelete.Visibility = Visibility.Collapsed;
            }
        }

        #endregion
        #region IAuthorWindowの実装

        /// <summary>
        /// アプリケーションモードでビューをセットアップする
        /// </summary>
        /// <param name="mode"></param>
        public void SetApplicationMode(ApplicationMode mode)
        {
            // Only Preview collapses the menu. Other modes do not restore it here;
            // ucProjectInformation_ContextMenuOpening sets the visibility again each time the menu
            // opens.
            if (mode == ApplicationMode.Preview)
            {
                contextProjectInfo.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// 選択状態をセットしする
        /// </summary>
        /// <param name="selectedItem"></param>
        public void SetSelectedItem(object selectedItem)
        {
            // Part of IAuthorWindow. Selection flows the other way: GetTagIndex pushes the tree's
            // selection to the view handler, and nothing is taken in here.
            return;
        }

        /// <summary>
        /// ステータスをセットする
        /// </summary>
        /// <param name="status"></param>
        public void SetStatus(string status)
        {
            // Part of IAuthorWindow; this view shows no status text.
            return;
        }

        #endregion

        #region IAuthorProcess,IAuthorProcess2 の実装

        /// <summary>
        /// ソースレイヤが追加/変更/削除された
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProjectInformation_SourceLayerStateUpdated(object sender, SourceLayersUpdatedEventArgs e)
        {
            // Each model change triggers a full rebuild through RefreshWindow rather than an
            // update of one node. The tree's selection therefore returns to the root after any
            // change.
            RefreshWindow();
        }
        /// <summary>
        /// ソースレイヤが追加されたイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SourceLayers_SourceLayerAdded(object sender, SourceLayerUpdatedEventArgs e)
        {
            // Added, replaced, removed and source-changed layers all rebuild the same way, because
            // the source folder header and the layer nodes are recreated from SourceLayers.
            RefreshWindow();
        }
        /// <summary>
        /// ソースレイヤが置換したイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SourceLayers_SourceLayerReplaced(object sender, SourceLayerUpdatedEventArgs e)
        {
            RefreshWindow();
        }
        /// <summary>
        /// ソースレイヤが削除されたイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SourceLayers_SourceLayerRemoved(object sender, SourceLayerUpdatedEventArgs e)
        {
            RefreshWindow();
        }
        /// <summary>
        /// ソースレイヤのソースが変更されたイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SourceLayers_SourceChanged(object sender, SourceLayerUpdatedEventArgs e)
        {
            RefreshWindow();
        }
        /// <summary>
        /// ソースレイヤの集合が無効となったイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SourceLayers_ValidateTimeInfoRemoved(object sender, SourceLayerUpdatedEventArgs e)
        {
            // Refreshes only when the affected layer has lost its source, the case where its node
            // switches to the error header. A removal that leaves the layer with a source does not
            // rebuild the tree.
            if (e.SourceLayer.HasSource == false)
            {
                // ナレーションが追加・置換された場合だけ、現在の画面を更新する
                // ストリームのみが削除された場合は無視
                RefreshWindow();
            }
        }
        /// <summary>
        /// ソースレイヤの集合が無効となったイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SourceLayers_ValidateTimeInfoCleared(object sender, EventArgs e)
        {
            // Clearing validation info for all layers always rebuilds, since any layer's header
            // may change.
            RefreshWindow();
        }
        /// <summary>
        /// ナレーションが変更された
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NarrationDatas_NarrationStateUpdated(object sender, EventArgs e)
        {
            // Narration text and duration appear in the layer header made by
            // GetNarrationNodeHeader, so narration changes need a rebuild.
            RefreshWindow();
        }
        /// <summary>
        /// ナレーションが削除された
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NarrationDatas_NarrationRemoved(object sender, NarrationDeletedEventArgs e)
        {
            RefreshWindow();
        }
        /// <summary>
        /// ナレーションが初期化された
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NarrationDatas_NarrationCleared(object sender, EventArgs e)
        {
            RefreshWindow();
        }
        /// <summary>
        /// ナレーションが追加された
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NarrationDatas_NarrationAdded(object sender, NarrationUpdatedEventArgs e)
        {
            RefreshWindow();
        }
        /// <summary>
        /// メタデータの更新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Metadata_MetaDataItemUpdated(object sender, MetaDataItemUpdatedEventArgs e)
        {
            RefreshWindow();
        }

        /// <summary>
        /// ドキュメントファイルインポートイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DocumentData_ImportSourceFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // Completion of an asynchronous import may be reported off the UI thread, and the
            // tree's elements may only be touched from the dispatcher thread. The check reposts
            // the call when needed.
            if (Dispatcher.CheckAccess() == false)
            {
                // BeginInvoke queues the same handler on the UI thread and returns at once; on the
                // second pass CheckAccess succeeds and the refresh runs. The original sender is
                // replaced by this, which the handler does not use.
                this.Dispatcher.BeginInvoke(new AsyncCompletedEventHandler(DocumentData_ImportSourceFileCompleted), new object[] { this, e });
                return;
            }

            RefreshWindow();
        }

        /// <summary>
        /// スライドデータファイルインポートイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SyncData_ImportSlideCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (Dispatcher.CheckAccess() == false)
            {
                // Same marshalling as the document import: the slide import finishes
                // asynchronously, and RefreshWindow must run on the dispatcher thread.
                this.Dispatcher.BeginInvoke(new AsyncCompletedEventHandler(SyncData_ImportSlideCompleted), new object[] { this, e });
                return;
            }
            
            RefreshWindow();
        }

        /// <summary>
        /// タイムインデックスプロパティ変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProjectInformation_TimeIndexStateUpdated(object sender, TimeIndexesUpdatedEventArgs e)
        {
            // The index node label shows TimeIndexTable's count, so index changes need a rebuild.
            RefreshWindow();
        }
        /// <summary>
        /// タイムインデックス削除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TimeIndexTable_TimeIndexRemoved(object sender, TimeIndexUpdatedEventArgs e)
        {
            RefreshWindow();
        }
        /// <summary>
        /// タイムインデックス全削除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TimeIndexTable_TimeIndexCleared(object sender, EventArgs e)
        {
            RefreshWindow();
        }

        /// <summary>
        /// 同期再生コマンドの追加/削除/コマンド値変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProjectInformation_SyncCommandStateUpdated(object sender, SyncCommandsUpdatedEventArgs e)
        {
            // Page and pointer command counts in the script node come from SyncData.Commands, so
            // command changes rebuild.
            RefreshWindow();
        }

        /// <summary>
        /// キャプションデータ全削除の場合のイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CaptionDataTable_CaptionCleared(object sender, EventArgs e)
        {
            // The caption node label shows CaptionDataTable.Count.
            RefreshWindow();
        }

        /// <summary>
        /// キャプションデータ削除の場合のイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CaptionDataTable_CaptionRemoved(object sender, CaptionDataDeletedEventArgs e)
        {
            RefreshWindow();
        }
        /// <summary>
        /// キャプションデータの更新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProjectInformation_CaptionStateUpdated(object sender, CaptionDatasUpdatedEventArgs e)
        {
            RefreshWindow();
        }

        /// <summary>
        /// スクリプト追加のイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SyncData_SyncCommandScriptImported(object sender, ScriptImportedEventArgs e)
        {
            // Imported scripts add commands, which changes the counts shown under the script node.
            RefreshWindow();
        }
        /// <summary>
        /// スクリプトのオフセット発生のイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SyncData_SyncCommandOffset(object sender, EventArgs e)
        {
            RefreshWindow();
        }
        /// <summary>
        /// スクリプトのクリアのイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SyncData_SyncCommandCleared(object sender, EventArgs e)
        {
            RefreshWindow();
        }
        /// <summary>
        /// スクリプトの削除のイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SyncData_SyncCommandRemoved(object sender, SyncCommandUpdatedEventArgs e)
        {
            RefreshWindow();
        }
        /// <summary>
        /// スライド属性の更新のイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SyncData_SyncSlideUpdated(object sender, SyncSlideUpdatedEventArgs e)
        {
            // Slide labels include title, page count and display status, all read again on
            // rebuild.
            RefreshWindow();
        }
        /// <summary>
        /// スライドの削除のイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SyncData_SlideDeleted(object sender, EventArgs e)
        {
            RefreshWindow();
        }

        /// <summary>
        /// 静止画像ファイルインポートイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void VoiceImageData_CaptureImageImportCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // Subscribed to both CaptureImageImportCompleted and CaptureImageImported, so either
            // event goes through the same UI-thread marshalling.
            if (Dispatcher.CheckAccess() == false)
            {
                this.Dispatcher.BeginInvoke(new AsyncCompletedEventHandler(VoiceImageData_CaptureImageImportCompleted), new object[] { this, e });
                return;
            }

            RefreshWindow();
        }

        /// <summary>
        /// キャプチャ更新のイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VoiceImageData_CaptureCommandUpdated(object sender, CaptureCommandUpdatedEventArgs e)
        {
            // Capture command changes alter the change and tag counts shown by
            // GetCaptureScriptNode.
            RefreshWindow();
        }

        /// <summary>
        /// キャプチャコマンド複数順番入れ替えイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VoiceImageData_CaptureCommandsUpdated(object sender, CaptureCommandsUpdatedEventArgs e)
        {
            RefreshWindow();
        }

        /// <summary>
        /// キャプチャコマンド全削除のイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VoiceImageData_CaptureCommandCleared(object sender, EventArgs e)
        {
            RefreshWindow();
        }

        /// <summary>
        /// キャプチャコマンド削除のイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VoiceImageData_CaptureCommandRemoved(object sender, EventArgs e)
        {
            RefreshWindow();
        }

        /// <summary>
        /// キャプチャ削除のイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VoiceImageData_CaptureImageRemoved(object sender, CaptureImageRemovedEventArgs e)
        {
            // A removed capture image drops its child under the capture folder, or turns the
            // folder into the empty placeholder.
            RefreshWindow();
        }

        /// <summary>
        /// キャプチャ更新のイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VoiceImageData_CaptureUpdated(object sender, CaptureUpdatedEventArgs e)
        {
            RefreshWindow();
        }

        /// <summary>
        /// 制限超えソース画像配信方法変更イベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ProjectInformation_LimitsImageDeliveryTypeChanged(object sender, LimitsImageDeliveryTypeChangedEventArgs e)
        {
            // Hooked only in SlideVideo mode; the change rebuilds the tree like any other model
            // event.
            RefreshWindow();
        }

        #endregion

        #region イベントハンドラ

        /// <summary>
        /// ツリービュー左クリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void treeViewProject_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Re-evaluates the menu on each left click, even when the selection did not change, so
            // the menu matches the node under the click.
            UpdateContextAndLayoutAndUpdateSelectedItem();
        }

        /// <summary>
        /// ツリービュー右クリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void treeViewProject_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            //右クリックされたアイテムをSelectedにする
            System.Windows.Controls.TreeViewItem item = sender as System.Windows.Controls.TreeViewItem;
            // sender is the TreeViewItem the handler is attached to; for any other sender nothing
            // happens.
            if (item != null)
            {
                // Selecting the item raises SelectedItemChanged, which updates the menu state
                // before the context menu opens on it.
                item.IsSelected = true;

                // マウスダウン上書きギミック
                e.Handled = true;
            }
        }

        /// <summary>
        /// ツリービューの選択要素変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void treeViewProject_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Selection changes also come from the keyboard and from the root being selected at
            // each rebuild, so the menu is updated here too.
            UpdateContextAndLayoutAndUpdateSelectedItem();
        }

        /// <summary>
        /// コンテキストメニュー表示イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ucProjectInformation_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            // Decides whether the menu may open. Preview always hides it; otherwise structural or
            // count-only nodes hide it, and every other node, including no selection (-1), shows
            // it.
            ApplicationMode mode = _viewHandler.AppMode;
            if (mode == ApplicationMode.Preview)
            {
                contextProjectInfo.Visibility = Visibility.Collapsed;
            }
            else
            {
                // GetTagIndex also pushes a slide or capture selection to the view handler, so
                // opening the menu can change the view handler's selected item.
                int tagIndex = GetTagIndex((TreeViewItem)treeViewProject.SelectedItem);
                switch (tagIndex)
                {
                    // These nodes have no action: root, folders, the no-source placeholder, the
                    // index and caption counts, and all script and capture-script nodes.
                    case NODE_INDEX_ROOT:
                    case NODE_INDEX_SRCFILE_ROOT:
                    case NODE_INDEX_SRC_ROOT:
                    case NODE_INDEX_SRC_ROOT_ERROR:
                    case NODE_INDEX_SRC_INDEX:
                    case NODE_INDEX_SRC_CAPTION:
                    case NODE_INDEX_SCRIPT:
                    case NODE_INDEX_SCRIPT_SLD:
                    case NODE_INDEX_SCRIPT_PNT:
                    case NODE_INDEX_SCRIPT_ERROR:
                    case NODE_INDEX_CAPTURE_SCRIPT:
                    case NODE_INDEX_CAPTURE_SCRIPT_CHD:
                        contextProjectInfo.Visibility = Visibility.Collapsed;
                        break;
                    default:
                        contextProjectInfo.Visibility = Visibility.Visible;
                        break;
                }
            }
        }

        /// <summary>
        /// ソース取込み
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ctxImport_Click(object sender, RoutedEventArgs e)
        {
            // -1 stays when the tag type is not recognized, and the default case then throws
            // MdDataNotConsistentException. So every node this menu can reach must produce one of
            // the listed codes.
            int tagIndex = -1;

            if (treeViewProject.SelectedItem == null)
            {
                return;
            }
            // 選択要素をもとに、取込み対象のソース種別とソースレイヤインデックスを取得する
            if (((TreeViewItem)treeViewProject.SelectedItem).Tag is Int32)
            {
                // Folder and placeholder nodes carry their code directly; the branches below
                // translate object tags to the code their kind uses.
                tagIndex = (int)((TreeViewItem)treeViewProject.SelectedItem).Tag;
            }
            else if (((TreeViewItem)treeViewProject.SelectedItem).Tag is ISyncSlide)
            {
                tagIndex = GetSlideNodeIndex((ISyncSlide)((TreeViewItem)treeViewProject.SelectedItem).Tag);
            }
            else if (((TreeViewItem)treeViewProject.SelectedItem).Tag is SourceLayerData)
            {
                // Every layer node maps to SRC_INFO here, whether it is video, narration or
                // without source, so all of them open the source import dialog.
                tagIndex = NODE_INDEX_SRC_INFO;
            }
            else if (((TreeViewItem)treeViewProject.SelectedItem).Tag is CaptureInfo)
            {
                // CaptureInfo tags map to the capture group, so a capture child opens the capture
                // image import dialog.
                tagIndex = NODE_INDEX_CAPTURE_CHD;
            }

            switch (tagIndex)
            {
                case NODE_INDEX_SRC_INFO:
                case NODE_INDEX_SRC_INDEX:
                    // ビデオ/サイレントビデオ/ナレーション画像/JPEGの場合は、ソース取込み
                    int layerId = ((SourceLayerData)((TreeViewItem)treeViewProject.SelectedItem).Tag).LayerId;

                    // The layer id comes from the selected node's SourceLayerData tag.
                    // IsExecuteSourceImport decides whether this layer may take another source;
                    // when it refuses, the error message is shown and no dialog opens.
                    if (((IVideoProject)_project).SourceLayers.IsExecuteSourceImport(layerId) == false)
                    {
                        MessageBox.Show(Properties.Resources.MSG_EX_SOURCE_IMPORT_MAXLEGNTH,
                            Properties.Resources.TITLE_MSG, MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                    // The dialog is disposed when the using block ends, after the modal ShowDialog
                    // returns.
                    using (SourceImportDialog sourceImportDialog
                        = new SourceImportDialog(_authMgr, _commandProcessor, _playControl, layerId, false))
                    {
                        sourceImportDialog.Owner = Window.GetWindow(this);
                        sourceImportDialog.ShowDialog();
                    }
                    break;
                // Slide import followed by optional narration generation: import slides, collect
                // speaker notes from the new PowerPoint pages, synthesize one audio per note, then
                // add the narrations and page commands in one batch.
                case NODE_INDEX_SLIDE:
                case NODE_INDEX_SLIDE_OTHERS:
                case NODE_INDEX_SLIDE_JPEG:
                case NODE_INDEX_SLIDE_VIDEO:
                case NODE_INDEX_SLIDE_DW:
                case NODE_INDEX_SLIDE_URL:
                case NODE_INDEX_SLIDE_ERROR:
                    {
                        // 取り込んでいない許容量を割り出す
                        IVideoProject project = (IVideoProject)_project;
                        // Page count before the dialog. Afterwards, pages from this position
                        // onward in order are treated as the newly imported ones, so notes of
                        // existing slides are not narrated again.
                        int startSlideCount = ((IVideoProject)_project).SyncData.GetPagesSortedByOrder().Length;
                        // スライドファイルインポート時には現在のノートパソコン画面を非表示にする
                        _playControl.SetVideoPlayerStatus(VideoPlayerStatus.Pause);

                        // インポートダイアログ
                        using (MaterialSyncImportDialog view = new MaterialSyncImportDialog(project, _commandProcessor, Properties.Resources.TITLE_MSG))
                        {
                            view.Owner = Window.GetWindow(this);
                            // Modal, so the code below sees the pages the dialog added, or the
                            // unchanged list if it was cancelled.
                            view.ShowDialog();
                        }

                        // ノートナレーション取得
                        ISyncPage[] pages = project.SyncData.GetPagesSortedByOrder();
                        // pptNarrationList and tempNarrationList grow together: entry i of each
                        // belongs to the same note, which the audio step below relies on.
                        List<PPTNarration> pptNarrationList = new List<PPTNarration>();
                        List<string> tempNarrationList = new List<string>();
                        // バッチ処理
                        bool StartBatch = false;

                        // 処理対象ストリームレイヤの数を計算
                        int MaxContentCount = 50 - project.SourceLayers.Count;

                        // ノートナレーションを読込み
                        for (int i = startSlideCount; i < pages.Length; )
                        {
                            // 取り込み対象ストリームレイヤの許容量以上の場合は処理中断
                            if (pptNarrationList.Count >= MaxContentCount)
                            {
                                // The cap is 50 minus the current layer count. With 3 layers at
                                // most 47 narrations are collected, and notes after that are
                                // ignored.
                                break;
                            }

                            // Only PowerPoint pages with a non-empty note start a narration.
                            // Example with new pages 5..9, where 5 has a note, 6 and 7 have
                            // AnimationCount 1, 8 has no note and 9 has a note: the result is two
                            // narrations, pages [5,6,7] and [9].
                            if (!String.IsNullOrEmpty(pages[i].Note) && pages[i].PageType == SlidePageType.PowerPoint)
                            {
                                // ノートあり
                                PPTNarration pptNarration = new PPTNarration(pages[i].Note);
                                // The note text is what gets synthesized; its position matches the
                                // PPTNarration added below.
                                tempNarrationList.Add(pages[i].Note);
                                // Always true here, since the outer condition already requires a
                                // PowerPoint page.
                                if (pages[i].PageType == SlidePageType.PowerPoint)
                                {
                                    pptNarration.SyncPage.Add(pages[i]);
                                    // アニメーションの読み込み処理
                                    i++;
                                    // Consecutive pages with AnimationCount 1 join the current
                                    // narration and share its audio. The loop leaves i at the
                                    // first page not absorbed, so the outer loop continues from
                                    // there without an extra increment.
                                    while (i < pages.Length && pages[i].AnimationCount == 1)
                                    {
                                        pptNarration.SyncPage.Add(pages[i]);
                                        i++;
                                    }
                                }
                                pptNarrationList.Add(pptNarration);
                                // At least one note was found, so the talker dialog and synthesis
                                // run. With no notes the import ends after the timeline reload.
                                StartBatch = true;
                            }
                            else
                            {
                                // Pages that are not PowerPoint or have no note are skipped one at
                                // a time.
                                i++;
                            }
                        }

                        // バッチ処理へ
                        if (StartBatch)
                        {
                            // ダイアログ
                            using (NarrationTalkerSettingDialog view = new NarrationTalkerSettingDialog(project))
                            {
                                    view.Owner = Window.GetWindow(this);
                                    view.ShowDialog();
                                    // Synthesis only runs when the talker settings dialog is
                                    // confirmed; cancelling leaves the imported slides without
                                    // narration.
                                    if (view.DialogResult == true)
                                    {
                                        // 音声合成
                                        try
                                        {
                                            Window processStatusWindow =
                                                new ProcessStatusDisplayDialog(
                                                new CreateWavesState(_authMgr),
                                                string.Empty, false, false, false, null);
                                            // ナレーション音声を一括作成
                                            _authMgr.CreateWavesAsync(tempNarrationList, project.NarrationDatas.PPTTalkerName);
                                            // CreateWavesAsync starts before the status window
                                            // opens, so the modal window shows the running job
                                            // through CreateWavesState, and its DialogResult
                                            // reports how the job ended.
                                            processStatusWindow.Owner = Window.GetWindow(this);
                                            processStatusWindow.ShowDialog();
                                            // Narrations and commands are only added when the
                                            // status window reports true.
                                            if (processStatusWindow.DialogResult == true)
                                            {
                                                // New narrations are placed one after another,
                                                // starting at the total duration of the existing
                                                // layers, so they follow the current material.
                                                long start = project.SourceLayers.GetAllDuration();
                                                // Read from the project after synthesis. Entry i is
                                                // paired with pptNarrationList[i] by position, so
                                                // both lists must hold the same number of items in
                                                // the same order.
                                                List<NarrationData> dataList = project.NarrationDatas.PPTNarrationDataList;
                                                // 現在のスクリプトの数を求める
                                                List<ISyncCommand> cmdList = new List<ISyncCommand>();
                                                // Commands left before the limit of 500. With 480
                                                // existing commands, at most 20 page commands are
                                                // added.
                                                int MAX_CMD_NO = (500 - project.SyncData.GetSyncCommands().Length);
                                                // ページコマンド仮格納
                                                int cmdOffset = 0;
                                                // Once the command limit is hit, later narrations
                                                // are still placed in time, but no more page
                                                // commands are made for them.
                                                bool StartDataCut = false;
                                                for (int i = 0; i < dataList.Count; i++)
                                                {
                                                    // The wave header is read before Duration and
                                                    // StartTime are used below.
                                                    _authMgr.ReadWaveHeader(dataList[i]);
                                                    dataList[i].StartTime = start;
                                                    // After the cut only the running start time
                                                    // advances, so narration start times stay
                                                    // back-to-back.
                                                    if (StartDataCut)
                                                    {
                                                        start = start + dataList[i].Duration;
                                                    }
                                                    else
                                                    {
                                                        long cmdStart = start;
                                                        // The narration's time is split evenly across its
                                                        // pages, with a floor of 501. Duration 3000 over 3
                                                        // pages gives 1000; duration 1200 over 3 pages gives
                                                        // 400, which is raised to 501.
                                                        long cmdRefresh = dataList[i].Duration / pptNarrationList[i].SyncPage.Count;
                                                        if (cmdRefresh < 501)
                                                        {
                                                            cmdRefresh = 501;
                                                        }
                                                        foreach (ISyncPage page in pptNarrationList[i].SyncPage)
                                                        {
                                                            // コマンド数が最大数を超えた場合は、それ以上は処理しない
                                                            if (cmdOffset >= MAX_CMD_NO)
                                                            {
                                                                StartDataCut = true;
                                                                break;
                                                            }
                                                            // A page is only added if its slot ends within the
                                                            // narration. With start 10000 and duration 1200
                                                            // (step 501): 10000 and 10501 are added, then
                                                            // 11002+501=11503 exceeds 11200, so the third page
                                                            // gets no command. With duration 3000 (step 1000)
                                                            // all three fit, because 12000+1000 equals the end.
                                                            if (cmdStart + cmdRefresh > start + dataList[i].Duration)
                                                            {
                                                                break;
                                                            }
                                                            // Each page command switches to that page at its
                                                            // computed time.
                                                            ISyncCommand cmd = new PageCommand(0, page.PageId, cmdStart);
                                                            cmdList.Add(cmd);
                                                            cmdStart = cmdStart + cmdRefresh;
                                                            cmdOffset = cmdOffset + 1;
                                                        }
                                                        // The next narration starts where this one ends,
                                                        // whether or not all its pages got a command.
                                                        start = start + dataList[i].Duration;
                                                    }
                                                }

                                                AddNarrationBatchUiCommand addnarrationCommand = new AddNarrationBatchUiCommand(project, dataList,cmdList);
                                                // Narrations and page commands go to the command
                                                // processor together as one
                                                // AddNarrationBatchUiCommand.
                                                _commandProcessor.Do(addnarrationCommand, true);

                                            }
                                        }
                                        catch (MdApplicationException ex)
                                        {
                                            // Only MdApplicationException is caught. Other
                                            // exceptions from synthesis or command creation leave
                                            // this handler.
                                            MessageBox.Show(ex.Message,
                                                Properties.Resources.TITLE_MSG, MessageBoxButton.OK, MessageBoxImage.Error);
                                        }
                                    }
                            }
                        }

                        // トラックバー再描画
                        TimeLinePanel view1 = _viewHandler.GetTimeLinePanel() as TimeLinePanel;
                        // Runs whether or not narrations were added, so the timeline always
                        // reflects the import; if the panel is not a TimeLinePanel, nothing
                        // happens.
                        if (view1 != null)
                        {
                            view1.LoadTimeLineNarration();
                        }
                    }
                    break;
                // The document error node carries NODE_INDEX_DOC_INFO, so it also reaches this
                // case.
                case NODE_INDEX_DOC:
                case NODE_INDEX_DOC_INFO:
                case NODE_INDEX_DOC_ERROR:
                    // ドキュメントファイル取込み
                    using (DocumentImportDialog docDialog
                        = new DocumentImportDialog((IDocumentProject)_project, _commandProcessor))
                    {
                        docDialog.Owner = Window.GetWindow(this);
                        docDialog.ShowDialog();
                    }
                    break;
                // The capture folder, its children (CaptureInfo tags) and its placeholder all open
                // the capture image import dialog.
                case NODE_INDEX_CAPTURE:
                case NODE_INDEX_CAPTURE_CHD:
                case NODE_INDEX_CAPTURE_ERROR:
                    // ImportBitmapDialogWindow 静止画像取込みダイアログ
                    using (CaptureImageImportDialog view = new CaptureImageImportDialog((IVideoProject)_project,
                                                                                _commandProcessor, _playControl))
                    {
                        view.Owner = Window.GetWindow(this);
                        view.ShowDialog();
                    }
                    break;
                default:
                    // Reached for nodes whose code has no import action, including -1 for no
                    // recognized tag.
                    throw new MdDataNotConsistentException();
            }
        }

        /// <summary>
        /// ナレーション取込み
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ctxNarrtionImport_Click(object sender, RoutedEventArgs e)
        {
            // The menu item is only enabled for the SRC_ERROR, SRC_INFO and SRC_NARRATION codes,
            // which GetTagIndex derives only from SourceLayerData tags, so the cast matches when
            // the item is clickable.
            int layerId = ((SourceLayerData)((TreeViewItem)treeViewProject.SelectedItem).Tag).LayerId;

            // ナレーション設定ダイアログ
            using (NarrationSettingDialog view = new NarrationSettingDialog(_authMgr, _commandProcessor, _playControl, layerId))
            {
                // The dialog is loaded asynchronously while a status window waits on
                // NarrationSettingOpenState; the dialog itself only opens if that wait ends with
                // true.
                Window processStatusWindow =
                                                 new ProcessStatusDisplayDialog(
                                                 new NarrationSettingOpenState(view),
                                                 string.Empty, false, false, false, null);
                // Started before the status window is shown, so the modal status window covers the
                // whole loading time.
                view.InitializeAsync();
                processStatusWindow.Owner = Window.GetWindow(this);
                processStatusWindow.ShowDialog();
                if (processStatusWindow.DialogResult == true)
                {
                    view.Owner = Window.GetWindow(this);
                    view.ShowDialog();
                }
                else
                {
                    // On failure or cancel of the load the dialog is closed without being shown;
                    // the using block disposes it either way.
                    view.Close();
                }
            }
        }

        /// <summary>
        /// キャプチャ画像取込み
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ctxCaptureImageImport_Click(object sender, RoutedEventArgs e)
        {
            // ImportBitmapDialogWindow 静止画像取込みダイアログ
            using (CaptureImageImportDialog view = new CaptureImageImportDialog((IVideoProject)_project,
                                                                        _commandProcessor, _playControl))
            {
                // Any exception while showing the dialog is reported in a message box and the
                // dialog is closed, so a failed capture import does not end the handler with an
                // exception.
                try
                {
                    view.Owner = Window.GetWindow(this);
                    view.ShowDialog();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, Properties.Resources.TITLE_MSG, MessageBoxButton.OK, MessageBoxImage.Error);

                    view.Close();
                }
            }
        }

        /// <summary>
        /// スクリーンキャプチャ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ctxSceenCapture_Click(object sender, RoutedEventArgs e)
        {
            int tagIndex = -1;
            // Capture files go to the work folder from a freshly created DepoSettings.
            string folder = ((IDepoSettings)new DepoSettings()).WorkFolder;

            // 選択要素をもとに、インポート対象のソース種別とソースレイヤインデックスを取得する
            if (((TreeViewItem)treeViewProject.SelectedItem).Tag is Int32)
            {
                // Same tag translation as ctxImport_Click, except that CaptureInfo tags are not
                // recognized here and fall to the default throw.
                tagIndex = (int)((TreeViewItem)treeViewProject.SelectedItem).Tag;
            }
            else if (((TreeViewItem)treeViewProject.SelectedItem).Tag is ISyncSlide)
            {
                tagIndex = GetSlideNodeIndex((ISyncSlide)((TreeViewItem)treeViewProject.SelectedItem).Tag);
            }
            else if (((TreeViewItem)treeViewProject.SelectedItem).Tag is SourceLayerData)
            {
                tagIndex = NODE_INDEX_SRC_INFO;
            }

            switch (tagIndex)
            {
                case NODE_INDEX_SRC_INFO:
                case NODE_INDEX_SRC_INDEX:
                    // ビデオ/サイレントビデオ/ナレーション画像/JPEGの場合は、ソース取込み
                    int layerId = ((SourceLayerData)((TreeViewItem)treeViewProject.SelectedItem).Tag).LayerId;

                    // Same import guard as the import menu: a layer refused by
                    // IsExecuteSourceImport gets the message and no dialog.
                    if (((IVideoProject)_project).SourceLayers.IsExecuteSourceImport(layerId) == false)
                    {
                        MessageBox.Show(Properties.Resources.MSG_EX_SOURCE_IMPORT_MAXLEGNTH,
                            Properties.Resources.TITLE_MSG, MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                    using (PcScreenCaptureSourceDialog sourceImportview
                        = new PcScreenCaptureSourceDialog((IVideoProject)_project, _commandProcessor, _playControl, folder, layerId))
                    {
                        // While capturing, the dialog can ask for a layer's player to be closed;
                        // the handler closes the matching media player in the view.
                        sourceImportview.VideoPlayerOpen += new PcScreenCaptureSourceDialog.VideoPlayerOpenEventHandler(ProjectInformation_VideoPlayerOpen);
                        ShowCaptureDialog(sourceImportview);
                    }
                    break;
                // Slide nodes capture the screen into image files for slides, not into a layer.
                case NODE_INDEX_SLIDE:
                case NODE_INDEX_SLIDE_OTHERS:
                case NODE_INDEX_SLIDE_JPEG:
                case NODE_INDEX_SLIDE_VIDEO:
                case NODE_INDEX_SLIDE_DW:
                case NODE_INDEX_SLIDE_URL:
                case NODE_INDEX_SLIDE_ERROR:
                    // スクリーンキャプチャ_画像ファイル取込み
                    using (PcScreenCaptureDialog captureview 
                                            = new PcScreenCaptureDialog((IVideoProject)_project, _commandProcessor, _playControl, folder, Properties.Resources.TITLE_MSG))
                    {
                        try
                        {
                            ShowCaptureDialog(captureview);
                        }
                        catch (Exception ex)
                        {
                            // Capture failures are shown with the exception text inserted into the
                            // capture error message, and the dialog is closed.
                            MessageBox.Show(string.Format(Properties.Resources.MSG_SCREEN_CAPTURE_ERROR,ex.Message), Properties.Resources.TITLE_MSG, MessageBoxButton.OK, MessageBoxImage.Error);

                            captureview.Close();
                        }
                    }
                    break;
                default:
                    // Menu state only enables this item for source and slide codes outside
                    // EasyCapture, so other codes mean the selection and menu are out of step.
                    throw new MdDataNotConsistentException();
            }
        }

        /// <summary>
        /// ビデオ開放イベントハンドラ
        /// </summary>
        /// <param name="layerId"></param>
        private void ProjectInformation_VideoPlayerOpen(int layerId)
        {
            // The player type depends on the project: capture projects keep the layer's player in
            // CapturePlayer.AudioControls, the others in VideoPlayer.MediaControls, both indexed
            // by layer id.
            if (GetProjectType() == PROJECT_TYPE_CAPTURE)
            {
                ((CapturePlayer)_viewHandler.GetPlayer()).AudioControls[layerId]._mediaPlayer.Close();
            }
            else
            {
                ((VideoPlayer)_viewHandler.GetPlayer()).MediaControls[layerId]._mediaPlayer.Close();
            }
        }

        /// <summary>
        /// 削除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ctxDelete_Click(object sender, RoutedEventArgs e)
        {
            // Only slides and capture images can be deleted; any other tag is ignored. Both
            // confirmations default to No.
            if (((TreeViewItem)treeViewProject.SelectedItem).Tag is ISyncSlide)
            {
                // The slide title is inserted into the confirmation text, so the user sees what
                // will be removed.
                if (MessageBox.Show(string.Format(Properties.Resources.MSG_SYNC_SLIDE_REMOVE_CONFIRMATION, ((ISyncSlide)((TreeViewItem)treeViewProject.SelectedItem).Tag).Title), Properties.Resources.TITLE_MSG,
                        MessageBoxButton.YesNo, MessageBoxImage.Information, MessageBoxResult.No) == MessageBoxResult.Yes)
                {
                    ISyncSlide slide = (ISyncSlide)((TreeViewItem)treeViewProject.SelectedItem).Tag;
                    DeleteSyncSlideUiCommand command = new DeleteSyncSlideUiCommand((IVideoProject)_project, slide.SlideId);
                    DoCommand(command);
                }
            }
            else if (((TreeViewItem)treeViewProject.SelectedItem).Tag is CaptureInfo)
            {
                CaptureInfo captureInfo = (CaptureInfo)((TreeViewItem)treeViewProject.SelectedItem).Tag;
                // The capture is named by the file name of its full-size image.
                if (MessageBox.Show(string.Format(Properties.Resources.MSG_CAPTURE_REMOVE_CONFIRMATION, Path.GetFileName(captureInfo.FullSizeFilePath)), Properties.Resources.TITLE_MSG,
                        MessageBoxButton.YesNo, MessageBoxImage.Information, MessageBoxResult.No) == MessageBoxResult.Yes)
                {
                    // The capture is removed by id through the command processor; DoCommand turns
                    // an MdApplicationException into a message.
                    DeleteCaptureImageUiCommand command = new DeleteCaptureImageUiCommand((IVideoProject)_project, captureInfo.CaptureId);
                    DoCommand(command);
                }
            }
        }

        /// <summary>
        /// 表示状態を表示に変更する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ctxDownLoadOK_Click(object sender, RoutedEventArgs e)
        {
            if (treeViewProject.SelectedItem == null)
            {
                return;
            }

            // On the slide folder (tag NODE_INDEX_SLIDE) the change applies to all slides. Other
            // integer-tagged nodes do nothing, and a tag that is neither int nor slide throws.
            if (((TreeViewItem)treeViewProject.SelectedItem).Tag is Int32)
            {
                // 全スライド表示状態変更
                if ((int)((TreeViewItem)treeViewProject.SelectedItem).Tag == NODE_INDEX_SLIDE)
                {
                    UpdateAllDownloadSetting(true);
                }
            }
            else if (((TreeViewItem)treeViewProject.SelectedItem).Tag is ISyncSlide)
            {
                ISyncSlide slide = (ISyncSlide)((TreeViewItem)treeViewProject.SelectedItem).Tag;
                // On one slide only that slide's display flag is set.
                UpdateDownloadSetting(slide.SlideId, true);
            }
            else
            {
                throw new MdDataNotConsistentException();
            }
        }

        /// <summary>
        /// 表示状態を非表示に変更する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ctxDownLoadNG_Click(object sender, RoutedEventArgs e)
        {
            // Same dispatch as ctxDownLoadOK_Click with the flag set to false.
            if (treeViewProject.SelectedItem == null)
            {
                return;
            }

            if (((TreeViewItem)treeViewProject.SelectedItem).Tag is Int32)
            {
                // 全スライド表示状態変更
                if ((int)((TreeViewItem)treeViewProject.SelectedItem).Tag == NODE_INDEX_SLIDE)
                {
                    UpdateAllDownloadSetting(false);
                }
            }
            else if (((TreeViewItem)treeViewProject.SelectedItem).Tag is ISyncSlide)
            {
                ISyncSlide slide = (ISyncSlide)((TreeViewItem)treeViewProject.SelectedItem).Tag;
                UpdateDownloadSetting(slide.SlideId, false);
            }
            else
            {
                throw new MdDataNotConsistentException();
            }
        }

        /// <summary>
        /// プロパティ表示ダイアログ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ctxProperty_Click(object sender, RoutedEventArgs e)
        {
            // The player is paused before the property dialog opens, as is done
            // for slide import.
            _playControl.SetVideoPlayerStatus(VideoPlayerStatus.Pause);

            // The metadata dialog edits _project, which may be a video or a document project.
            using (ContentsMetaSettingsDialog view = new ContentsMetaSettingsDialog(_project, _commandProcessor, Properties.Resources.TITLE_MSG))
            {
                view.Owner = Window.GetWindow(this);
                view.ShowDialog();
            }
        }

        /// <summary>
        /// キャプチャプロパティダイアログを表示する
        /// </summary>
        /// <param name="dialog"></param>
        void ShowCaptureDialog(Window dialog)
        {
            // The main window is hidden while the capture dialog is modal, so it does not appear
            // in the screenshots. The dialog's owner is that hidden window.
            Window mainWindow = Window.GetWindow(this);
            try
            {
                mainWindow.Visibility = Visibility.Hidden;

                // PCスクリーンキャプチャダイアログ
                dialog.Owner = mainWindow;
                dialog.ShowDialog();
            }
            finally
            {
                // finally restores the main window even when ShowDialog throws; the callers catch
                // and report the exception after that.
                mainWindow.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// コマンド実行
        /// </summary>
        /// <param name="command"></param>
        void DoCommand(IUiCommand command)
        {
            // Shared by delete and display changes. A refused command shows its message instead of
            // propagating.
            try
            {
                _commandProcessor.Do(command, true);
            }
            catch (MdApplicationException ex)
            {
                MessageBox.Show(ex.Message,
                    Properties.Resources.TITLE_MSG, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        #endregion

        #region ツリー初期化と差し替え

        /// <summary>
        /// ウィンドウを初期化する
        /// </summary>
        private void InitializeWindow()
        {
            // Without a project nothing is built. Otherwise the project type chooses the layout;
            // each Init method replaces the tree's items completely.
            if (_project != null)
            {
                switch (GetProjectType())
                {
                    case PROJECT_TYPE_VIDEO:
                        InitVideoProject((IVideoProject)_project);
                        break;
                    case PROJECT_TYPE_SLIDE:
                        InitSlideProject((IVideoProject)_project);
                        break;
                    case PROJECT_TYPE_DOCUMENT:
                        InitDocProject((IDocumentProject)_project);
                        break;
                    case PROJECT_TYPE_CAPTURE:
                        InitEasyCaptureProject((IVideoProject)_project);
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// ウィンドウ表示を更新する
        /// </summary>
        private void RefreshWindow()
        {
            // 表示更新
            InitializeWindow();

            // ツリーの展開
            // 最上位ノードを取得
            TreeViewItem node = (TreeViewItem)treeViewProject.ItemContainerGenerator.ContainerFromIndex(0);
            // The container for the root may not be generated yet right after the items are
            // replaced; then the expand step is skipped and the tree stays collapsed.
            if (node != null)
            {
                // Expands every level under the root, so each rebuild shows the full tree open.
                node.ExpandSubtree();
            }
        }
        /// <summary>
        /// 現在のプロジェクトのプロジェクト種別を返却する
        /// プロジェクトが有効でない場合は、ドキュメントプロジェクトを返却
        /// </summary>
        private int GetProjectType()
        {
            // Video projects are split by Mode: VideoOnly gives VIDEO, EasyCapture gives CAPTURE,
            // and every other mode gives SLIDE.
            if (_project is IVideoProject)
            {
                if (((IVideoProject)_project).Mode.Equals(VideoProjectMode.VideoOnly))
                {
                    return PROJECT_TYPE_VIDEO;
                }
                else if (((IVideoProject)_project).Mode.Equals(VideoProjectMode.EasyCapture))
                {
                    return PROJECT_TYPE_CAPTURE;
                }
                else
                {
                    return PROJECT_TYPE_SLIDE;
                }
            }
            else
            {
                // Any project that is not an IVideoProject, including null, counts as a document;
                // InitializeWindow checks for null before relying on this.
                return PROJECT_TYPE_DOCUMENT;
            }
        }

        #endregion

        #region コマンド

        /// <summary>
        /// 次スライド表示/表示/非表示ボタンの状態を変更する
        /// </summary>
        /// <param name="slideId"></param>
        void UpdateDownloadSetting(int slideId, bool canDownload)
        {
            // The display flag of one slide is changed through an undo-capable UI command rather
            // than directly on the slide.
            UpdateSyncSlideDownloadPropertyUiCommand command
                = new UpdateSyncSlideDownloadPropertyUiCommand((IVideoProject)_project, slideId, canDownload);
            DoCommand(command);
        }

        /// <summary>
        /// 全ての次スライド表示/表示/非表示ボタンの状態を変更する
        /// </summary>
        void UpdateAllDownloadSetting(bool canDownload)
        {
            // One command sets the display flag of all slides at once.
            UpdateAllSyncSlideDownloadPropertyUiCommand command
                = new UpdateAllSyncSlideDownloadPropertyUiCommand((IVideoProject)_project, canDownload);
            DoCommand(command);
        }

        #endregion

        #region ユーティリティ関数

        /// <summary>
        /// スライド要素からスライド種別毎のスライドのタグ名（インデックス）を取得する
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        int GetSlideNodeIndex(ISyncSlide slide)
        {
            // 親階層
            if (slide.SlideType == SlidePageType.JpegImage)
            {
                // Maps a slide's type to its menu code. PowerPoint slides map to
                // NODE_INDEX_SLIDE_OTHERS and document slides to NODE_INDEX_SLIDE_DW; any other
                // type throws ArgumentException, which also propagates out of GetTagIndex.
                return NODE_INDEX_SLIDE_JPEG;
            }
            else if (slide.SlideType == SlidePageType.PowerPoint)
            {
                return NODE_INDEX_SLIDE_OTHERS;
            }
            else if (slide.SlideType == SlidePageType.Url)
            {
                return NODE_INDEX_SLIDE_URL;
            }
            else if (slide.SlideType == SlidePageType.Movie)
            {
                return NODE_INDEX_SLIDE_VIDEO;
            }
            else if (slide.SlideType == SlidePageType.Document)
            {
                return NODE_INDEX_SLIDE_DW;
            }
            else
            {
                throw new ArgumentException();
            }
        }

        /// <summary>
        /// 左クリック時にレイアウトを更新し、コンテキストメニューを選択要素の状態に合わせる
        /// </summary>
        void UpdateContextAndLayoutAndUpdateSelectedItem()
        {
            // 基本的にレイアウトは亜コンテキストに依存
            // ビュー側で変更する必要はない。
            UpdateContextMenu((TreeViewItem)treeViewProject.SelectedItem);
            // The layout is refreshed after the menu items change enabled state.
            this.UpdateLayout();
        }

        #endregion

        #region ビュー側の初期ビルド

        /// <summary>
        /// ビデオプロジェクトの初回描画
        /// </summary>
        private void InitVideoProject(IVideoProject videoProject)
        {
            // The lock keeps two rebuilds on this instance from interleaving. The tree is cleared
            // first, so the old nodes are gone before the new ones are built.
            lock (this)
            {
                treeViewProject.Items.Clear();

                TreeViewItem rootNode = GetRootNode();

                TreeViewItem rootSrcNode = GetSourceVideoNode(videoProject,
                    GetVideoIndexNumber(videoProject),
                    GetVideoCaptionNumber(videoProject));
                TreeViewItem metaNode = GetMetaDataNode(((IMetaDataProject)videoProject).MetaData);

                // VideoOnly layout: source material, then metadata.
                rootNode.Items.Add(rootSrcNode);
                rootNode.Items.Add(metaNode);

                // レイアウトを更新する
                treeViewProject.Items.Clear();
                // The root is added only after its subtree is complete, so the view never shows a
                // partly built tree.
                treeViewProject.Items.Add(rootNode);
            }
        }
        /// <summary>
        /// スライドプロジェクトの初回描画
        /// </summary>
        /// <param name="videoProject"></param>
        private void InitSlideProject(IVideoProject videoProject)
        {
            lock (this)
            {
                treeViewProject.Items.Clear();

                TreeViewItem rootNode = GetRootNode();

                TreeViewItem rootSrcNode = GetSourceVideoNode(videoProject,
                    GetVideoIndexNumber(videoProject),
                    GetVideoCaptionNumber(videoProject));
                TreeViewItem slideNode = GetSlideNode();
                TreeViewItem scriptNode = GetScriptNode();
                TreeViewItem metaNode = GetMetaDataNode(((IMetaDataProject)videoProject).MetaData);

                rootNode.Items.Add(rootSrcNode);
                // SlideVideo layout: sources, slides, scripts, then metadata. The slide and script
                // nodes read SyncData, which must exist here.
                rootNode.Items.Add(slideNode);
                rootNode.Items.Add(scriptNode);
                rootNode.Items.Add(metaNode);

                // レイアウトを更新する
                treeViewProject.Items.Clear();
                treeViewProject.Items.Add(rootNode);
            }
        }
        /// <summary>
        /// かんたんキャプチャプロジェクトの初回描画
        /// </summary>
        /// <param name="videoProject"></param>
        private void InitEasyCaptureProject(IVideoProject videoProject)
        {
            lock (this)
            {
                treeViewProject.Items.Clear();

                TreeViewItem rootNode = GetRootNode();

                TreeViewItem rootSrcNode = GetSourceVideoNode(videoProject,
                    GetVideoIndexNumber(videoProject),
                    GetVideoCaptionNumber(videoProject));
                TreeViewItem metaNode = GetMetaDataNode(((IMetaDataProject)videoProject).MetaData);
                // The new CaptureInfo objects are not read. Both nodes are built from the
                // project's VoiceImageData.
                TreeViewItem captureNode = GetCaptureNode(new CaptureInfo());
                TreeViewItem captureScriptNode = GetCaptureScriptNode(new CaptureInfo());

                rootNode.Items.Add(rootSrcNode);
                // EasyCapture places metadata before the capture and capture-script folders,
                // unlike the other layouts where metadata is last.
                rootNode.Items.Add(metaNode);
                rootNode.Items.Add(captureNode);
                rootNode.Items.Add(captureScriptNode);

                // レイアウトを更新する
                treeViewProject.Items.Clear();
                treeViewProject.Items.Add(rootNode);
            }
        }
        /// <summary>
        /// ドキュメントプロジェクトの初回描画
        /// </summary>
        /// <param name="videoProject"></param>
        private void InitDocProject(IDocumentProject documentProject)
        {
            lock (this)
            {
                TreeViewItem rootNode = GetRootNode();

                // Document layout: document folder, then metadata. The tree is only cleared just
                // before the new root is added.
                TreeViewItem docNode = GetDocumentNode(documentProject.DocumentData);
                rootNode.Items.Add(docNode);

                TreeViewItem metaNode = GetMetaDataNode(((IMetaDataProject)documentProject).MetaData);
                rootNode.Items.Add(metaNode);

                // レイアウトを更新する
                treeViewProject.Items.Clear();
                treeViewProject.Items.Add(rootNode);
            }
        }

        /// <summary>
        /// スライドノードを取得する
        /// </summary>
        /// <returns></returns>
        private TreeViewItem GetSlideNode()
        {
            string folderIconPath = Properties.Resources.FOLDER_NAME_CONTENTS + Properties.Resources.IMAGE_INDEX_PROJECT_FOLDER;

            TreeViewItem item = new TreeViewItem();
            Image imageIcon = new Image();

            TextBlock headTextblock = new TextBlock();
            StackPanel stackPanel = new StackPanel();

            item.Tag = NODE_INDEX_SLIDE;

            headTextblock.Text = Properties.Resources.LABEL_PROJECT_WINDOW_NODE_SLIDE;

            imageIcon.Source = AuthorCommonUtility.GetBitmapImage(new Uri(folderIconPath, UriKind.Relative));

            stackPanel.Orientation = System.Windows.Controls.Orientation.Horizontal;
            stackPanel.Children.Add(imageIcon);
            stackPanel.Children.Add(headTextblock);

            item.Header = stackPanel;

            ISyncData syncData = ((IVideoProject)_project).SyncData;
            // No slides yields a single red placeholder tagged NODE_INDEX_SLIDE_ERROR in place of
            // the slide children.
            if (syncData.Slides.Length == 0)
            {
                // リソースXMLが存在しない場合
                item.Items.Add(GetSlideErrorNode());
            }
            else
            {
                // リソースXMLの内容
                foreach (TreeViewItem ti in GetSlideFileNodeList(syncData))
                {
                    item.Items.Add(ti);
                }
            }

            return item;
        }

        /// <summary>
        /// JPEGファイルのノードののリストを取得する
        /// </summary>
        /// <param name="syncData"></param>
        /// <returns></returns>
        private TreeViewItem[] GetSlideFileNodeList(ISyncData syncData)
        {
            // One child per slide, in the order of syncData.Slides.
            TreeViewItem[] childList = new TreeViewItem[syncData.Slides.Length];

            for (int i = 0; i < childList.Length; i++)
            {
                ISyncSlide syncSlide = syncData.Slides[i];
                string resourceStatus = null;

                // The display-status text is chosen per slide from CanDownload; URL slides do not
                // include it in their label.
                if (syncSlide.CanDownload == true)
                {
                    resourceStatus = Properties.Resources.LABEL_PROJECT_WINDOW_NODE_SLIDE_DOWNLOAD_OK;
                }
                else
                {
                    resourceStatus = Properties.Resources.LABEL_PROJECT_WINDOW_NODE_SLIDE_DOWNLOAD_NG;
                }

                childList[i] = new TreeViewItem();
                Image imageIcon = new Image();

                TextBlock headTextblock = new TextBlock();
                StackPanel stackPanel = new StackPanel();

                // URL slides use their own label format without the status and load their icon
                // from the URL path rather than from _imageList.
                if (syncSlide.SlideType == SlidePageType.Url)
                {
                    // 表示位置を固定にする対策として、「次スライド表示」欄の記述を変更するため分岐させた
                    string urlIconPath = Properties.Resources.FOLDER_NAME_COMMON_CONTENTS + Properties.Resources.FILE_NAME_URL_IMAGE_PATH;

                    headTextblock.Text =
                        string.Format(Properties.Resources.LABEL_PROJECT_WINDOW_NODE_SLIDE_URL, syncSlide.Title, syncSlide.PageCount);

                    imageIcon.Source = AuthorCommonUtility.GetBitmapImage(new Uri(urlIconPath, UriKind.Relative));

                    stackPanel.Orientation = System.Windows.Controls.Orientation.Horizontal;
                    stackPanel.Children.Add(imageIcon);
                    stackPanel.Children.Add(headTextblock);

                    childList[i].Header = stackPanel;
                }
                else
                {
                    int iconIndex = GetSlideImageIndex(syncSlide);

                    headTextblock.Text =
                        string.Format(Properties.Resources.LABEL_PROJECT_WINDOW_NODE_SLIDE_FILE, syncSlide.Title, syncSlide.PageCount, resourceStatus);

                    // Other slide types share the icons preloaded in _imageList; the index comes
                    // from GetSlideImageIndex.
                    imageIcon.Source = _imageList[iconIndex];

                    stackPanel.Orientation = System.Windows.Controls.Orientation.Horizontal;
                    stackPanel.Children.Add(imageIcon);
                    stackPanel.Children.Add(headTextblock);

                    childList[i].Header = stackPanel;
                }

                // The slide itself is the tag. GetTagIndex and the click handlers recover both the
                // slide and its menu code from it.
                childList[i].Tag = syncSlide;
            }

            return childList;
        }

        /// <summary>
        /// JPEGファイルのエラー時のノードを取得する
        /// </summary>
        /// <returns></returns>
        private TreeViewItem GetSlideErrorNode()
        {
            // Error placeholders use a 16-pixel error icon and bold red text, the same style as
            // the other empty-group nodes.
            TreeViewItem item = new TreeViewItem();
            Image imageIcon = new Image();
            imageIcon.Height = 16;
            TextBlock headTextblock = new TextBlock();
            StackPanel stackPanel = new StackPanel();

            item.Tag = NODE_INDEX_SLIDE_ERROR;
            item.FontWeight = FontWeights.Bold;
            item.Foreground = Brushes.Red;

            headTextblock.Text = Properties.Resources.LABEL_PROJECT_WINDOW_NODE_SLIDE_ERROR;

            imageIcon.Source = GetIcons.ErrorIcon;

            stackPanel.Orientation = System.Windows.Controls.Orientation.Horizontal;
            stackPanel.Children.Add(imageIcon);
            stackPanel.Children.Add(headTextblock);

            item.Header = stackPanel;

            return item;
        }

        /// <summary>
        ///  スライドファイルに対応する画像アイコンのインデックスを取得
        /// </summary>
        /// <param name="fileInfo"></param>
        /// <returns></returns>
        private int GetSlideImageIndex(ISyncSlide slide)
        {
            int index = 0;

            switch (slide.SlideType)
            {
                case SlidePageType.Document:
                    // A document slide gets the pdf icon (5) when its Url ends in .pdf in any
                    // letter case, and otherwise the xdw icon (0).
                    if (Path.GetExtension(slide.Url).ToLower() == ".pdf")
                    {
                        index = 5;
                    }
                    else
                    {
                        index = 0;
                    }
                    break;
                case SlidePageType.JpegImage:
                    index = 1;
                    break;
                case SlidePageType.Url:
                    index = 2;
                    break;
                case SlidePageType.Movie:
                    index = 3;
                    break;
                case SlidePageType.PowerPoint:
                    index = 4;
                    break;
                default:
                    // Types without an icon throw ArgumentException.
                    throw new ArgumentException();
            }

            return index;
        }

        /// <summary>
        /// スクリプトノードを取得する
        /// </summary>
        /// <returns></returns>
        private TreeViewItem GetScriptNode()
        {
            ISyncData syncData = ((IVideoProject)_project).SyncData;

            TreeViewItem[] childList = null;

            // No commands yields a single red placeholder; otherwise there are always two count
            // nodes, even when one of the counts is zero.
            if (syncData.Commands.Length == 0)
            {
                childList = new TreeViewItem[1];
                childList[0] = GetScriptErrorNode();
            }
            else
            {
                // リソースXMLの内容を取得
                childList = GetScriptTypeNodeList(syncData);
            }

            string folderIconPath = Properties.Resources.FOLDER_NAME_CONTENTS + Properties.Resources.IMAGE_INDEX_PROJECT_FOLDER;

            TreeViewItem item = new TreeViewItem();
            Image imageIcon = new Image();

            TextBlock headTextblock = new TextBlock();
            StackPanel stackPanel = new StackPanel();

            item.Tag = NODE_INDEX_SCRIPT;

            headTextblock.Text = Properties.Resources.LABEL_PROJECT_WINDOW_NODE_SCRIPT;

            imageIcon.Source = AuthorCommonUtility.GetBitmapImage(new Uri(folderIconPath, UriKind.Relative));

            stackPanel.Orientation = System.Windows.Controls.Orientation.Horizontal;
            stackPanel.Children.Add(imageIcon);
            stackPanel.Children.Add(headTextblock);

            item.Header = stackPanel;

            foreach (TreeViewItem ti in childList)
            {
                item.Items.Add(ti);
            }

            return item;
        }

        /// <summary>
        /// スクリプトファイルに対応する、スクリプト種別ノード（詳細）のリストを返却する
        /// </summary>
        /// <param name="videoProject"></param>
        /// <returns></returns>
        private TreeViewItem[] GetScriptTypeNodeList(ISyncData syncData)
        {
            // カウント版
            int slideCmdCount = 0;
            int pointerCmdCount = 0;

            // Counts page and pointer commands in one pass; any other command type throws
            // MdDataNotConsistentException, which aborts the rebuild.
            foreach (ISyncCommand cmd in syncData.Commands)
            {
                switch (cmd.Type)
                {
                    case SyncCommandType.Page:
                        slideCmdCount++;
                        break;
                    case SyncCommandType.Pointer:
                        pointerCmdCount++;
                        break;
                    default:
                        throw new MdDataNotConsistentException();
                }
            }

            string folderIconPath1 = Properties.Resources.FOLDER_NAME_CONTENTS + Properties.Resources.FILE_NAME_SLIDE;

            TreeViewItem item1 = new TreeViewItem();
            Image imageIcon1 = new Image();

            TextBlock headTextblock1 = new TextBlock();
            StackPanel stackPanel1 = new StackPanel();

            item1.Tag = NODE_INDEX_SCRIPT_SLD;

            headTextblock1.Text = string.Format(Properties.Resources.LABEL_PROJECT_WINDOW_NODE_SCRIPT_PAGE, slideCmdCount);

            imageIcon1.Source = AuthorCommonUtility.GetBitmapImage(new Uri(folderIconPath1, UriKind.Relative));

            stackPanel1.Orientation = System.Windows.Controls.Orientation.Horizontal;
            stackPanel1.Children.Add(imageIcon1);
            stackPanel1.Children.Add(headTextblock1);

            item1.Header = stackPanel1;

            string folderIconPath2 = Properties.Resources.FOLDER_NAME_CONTENTS + Properties.Resources.FILE_NAME_POINTER;

            TreeViewItem item2 = new TreeViewItem();
            Image imageIcon2 = new Image();

            TextBlock headTextblock2 = new TextBlock();
            StackPanel stackPanel2 = new StackPanel();

            item2.Tag = NODE_INDEX_SCRIPT_PNT;

            headTextblock2.Text = string.Format(Properties.Resources.LABEL_PROJECT_WINDOW_NODE_SCRIPT_POINTER, pointerCmdCount);

            imageIcon2.Source = AuthorCommonUtility.GetBitmapImage(new Uri(folderIconPath2, UriKind.Relative));

            stackPanel2.Orientation = System.Windows.Controls.Orientation.Horizontal;
            stackPanel2.Children.Add(imageIcon2);
            stackPanel2.Children.Add(headTextblock2);

            item2.Header = stackPanel2;

            // The page count node comes first, then the pointer count node.
            TreeViewItem[] returnValue = { item1, item2 };

            return returnValue;
        }

        /// <summary>
        /// スクリプトのエラー時のノードを取得する
        /// </summary>
        /// <returns></returns>
        private TreeViewItem GetScriptErrorNode()
        {
            TreeViewItem item = new TreeViewItem();
            Image imageIcon = new Image();
            imageIcon.Height = 16;
            TextBlock headTextblock = new TextBlock();
            StackPanel stackPanel = new StackPanel();

            item.Tag = NODE_INDEX_SCRIPT_ERROR;
            item.FontWeight = FontWeights.Bold;
            item.Foreground = Brushes.Red;

            headTextblock.Text = Properties.Resources.LABEL_PROJECT_WINDOW_NODE_SCRIPT_ERROR;

            imageIcon.Source = GetIcons.ErrorIcon;

            stackPanel.Orientation = System.Windows.Controls.Orientation.Horizontal;
            stackPanel.Children.Add(imageIcon);
            stackPanel.Children.Add(headTextblock);

            item.Header = stackPanel;

            return item;
        }

        /// <summary>
        /// ドキュメントノードを取得する
        /// </summary>
        /// <returns></returns>
        private TreeViewItem GetDocumentNode(IDocumentData documentData)
        {
            string folderIconPath = Properties.Resources.FOLDER_NAME_CONTENTS + Properties.Resources.IMAGE_INDEX_PROJECT_FOLDER;

            TreeViewItem item = new TreeViewItem();
            Image imageIcon = new Image();

            TextBlock headTextblock = new TextBlock();
            StackPanel stackPanel = new StackPanel();

            item.Tag = NODE_INDEX_DOC;

            headTextblock.Text = Properties.Resources.LABEL_PROJECT_WINDOW_NODE_DOC;

            imageIcon.Source = AuthorCommonUtility.GetBitmapImage(new Uri(folderIconPath, UriKind.Relative));

            stackPanel.Orientation = System.Windows.Controls.Orientation.Horizontal;
            stackPanel.Children.Add(imageIcon);
            stackPanel.Children.Add(headTextblock);

            item.Header = stackPanel;
            // A document with at least one source file shows the file node; zero shows the red
            // placeholder.
            if (documentData.SourceFileCount > 0)
            {
                item.Items.Add(GetDocumentInfoNode(documentData));
            }
            else
            {
                item.Items.Add(GetDocumentErrorNode());
            }

            return item;
        }

        /// <summary>
        /// ドキュメントファイルのノードを取得する
        /// </summary>
        /// <returns></returns>
        private TreeViewItem GetDocumentInfoNode(IDocumentData documentData)
        {
            TreeViewItem item = new TreeViewItem();
            Image imageIcon = new Image();

            TextBlock headTextblock = new TextBlock();
            StackPanel stackPanel = new StackPanel();

            // 「ドキュメント(ファイル名)」の表示
            headTextblock.Text = string.Format(Properties.Resources.LABEL_PROJECT_WINDOW_NODE_DOCUMENT,
                                               documentData.GetMainSourceFile().Title,
                                               documentData.SourceFileCount);

            // The icon is picked from the file name kept in the main source file's Description,
            // while the label shows its Title and the total file count.
            string iconPath = GetDocumentIconPath(documentData.GetMainSourceFile().Description);

            imageIcon.Source = AuthorCommonUtility.GetBitmapImage(new Uri(iconPath, UriKind.Relative));

            stackPanel.Orientation = System.Windows.Controls.Orientation.Horizontal;
            stackPanel.Children.Add(imageIcon);
            stackPanel.Children.Add(headTextblock);

            item.Header = stackPanel;
            // The tooltip shows the full Description, because the label shows only the title.
            item.ToolTip = documentData.GetMainSourceFile().Description;
            item.Tag = NODE_INDEX_DOC_INFO;

            return item;
        }

        /// <summary>
        /// ドキュメントファイルのアイコンパスを取得する
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private string GetDocumentIconPath(string fileName)
        {
            string iconPath = Properties.Resources.FOLDER_NAME_CONTENTS;

            string extention = Path.GetExtension(fileName);
            // The match is case-sensitive: ".pdf" gets the PDF icon but ".PDF" gets
            // DOCUMENT_OTHER, as does a name without an extension.
            switch (extention)
            {
                case ".bmp":
                    iconPath += Properties.Resources.DOCUMENT_BMP;
                    break;
                case ".csv":
                    iconPath += Properties.Resources.DOCUMENT_CSV;
                    break;
                case ".doc":
                    iconPath += Properties.Resources.DOCUMENT_DOC;
                    break;
                case ".docx":
                    iconPath += Properties.Resources.DOCUMENT_DOCX;
                    break;
                case ".gif":
                    iconPath += Properties.Resources.DOCUMENT_GIF;
                    break;
                case ".html":
                case ".htm":
                    iconPath += Properties.Resources.DOCUMENT_HTML;
                    break;
                case ".jpg":
                case ".jpeg":
                    iconPath += Properties.Resources.DOCUMENT_JPG;
                    break;
                case ".pdf":
                    iconPath += Properties.Resources.DOCUMENT_PDF;
                    break;
                case ".png":
                    iconPath += Properties.Resources.DOCUMENT_PNG;
                    break;
                case ".ppt":
                    iconPath += Properties.Resources.DOCUMENT_PPT;
                    break;
                case ".pptx":
                    iconPath += Properties.Resources.DOCUMENT_PPTX;
                    break;
                case ".txt":
                    iconPath += Properties.Resources.DOCUMENT_TXT;
                    break;
                case ".wav":
                    iconPath += Properties.Resources.DOCUMENT_WAV;
                    break;
                case ".xbd":
                    iconPath += Properties.Resources.DOCUMENT_XBD;
                    break;
                case ".xdw":
                    iconPath += Properties.Resources.DOCUMENT_XDW;
                    break;
                case ".xls":
                    iconPath += Properties.Resources.DOCUMENT_XLS;
                    break;
                case ".xlsx":
                    iconPath += Properties.Resources.DOCUMENT_XLSX;
                    break;
                case ".xml":
                    iconPath += Properties.Resources.DOCUMENT_XML;
                    break;
                case ".zip":
                    iconPath += Properties.Resources.DOCUMENT_ZIP;
                    break;
                default:
                    //拡張子なしと同アイコン
                    iconPath += Properties.Resources.DOCUMENT_OTHER;
                    break;
            }

            return iconPath;
        }

        /// <summary>
        /// ドキュメントファイルのエラー時のノードを取得する
        /// </summary>
        /// <returns></returns>
        private TreeViewItem GetDocumentErrorNode()
        {
            TreeViewItem item = new TreeViewItem();
            Image imageIcon = new Image();
            imageIcon.Height = 16;
            TextBlock headTextblock = new TextBlock();
            StackPanel stackPanel = new StackPanel();

            item.FontWeight = FontWeights.Bold;
            item.Foreground = Brushes.Red;
            // The placeholder is tagged NODE_INDEX_DOC_INFO, so the import menu treats it like a
            // document file node.
            item.Tag = NODE_INDEX_DOC_INFO;

            headTextblock.Text = Properties.Resources.LABEL_PROJECT_WINDOW_NODE_DOCUMENT_NULL;

            imageIcon.Source = GetIcons.ErrorIcon;

            stackPanel.Orientation = System.Windows.Controls.Orientation.Horizontal;
            stackPanel.Children.Add(imageIcon);
            stackPanel.Children.Add(headTextblock);

            item.Header = stackPanel;

            return item;
        }

        /// <summary>
        /// 取込みソースのノードを取得する
        /// </summary>
        /// <param name="videoProject"></param>
        /// <param name="indexNumber"></param>
        /// <returns></returns>
        private TreeViewItem GetSourceVideoNode(IVideoProject project,
            int indexNumber, int captionNumber)
        {
            // Builds the source folder with three parts: the material node with one child per
            // layer, the time-index count node and, outside EasyCapture, the caption count node.
            string folderIconPath = Properties.Resources.FOLDER_NAME_CONTENTS + Properties.Resources.IMAGE_INDEX_PROJECT_FOLDER;

            TreeViewItem rootNode = new TreeViewItem();
            Image imageIcon = new Image();
            TextBlock headTextblock = new TextBlock();
            StackPanel stackPanel = new StackPanel();

            rootNode.Tag = NODE_INDEX_SRCFILE_ROOT;

            headTextblock.Text = Properties.Resources.LABEL_PROJECT_WINDOW_NODE_SRCFILE;

            imageIcon.Source = AuthorCommonUtility.GetBitmapImage(new Uri(folderIconPath, UriKind.Relative));

            stackPanel.Orientation = System.Windows.Controls.Orientation.Horizontal;
            stackPanel.Children.Add(imageIcon);
            stackPanel.Children.Add(headTextblock);

            rootNode.Header = stackPanel;

            // 素材要素ノード
            string srcIconPath = Properties.Resources.FOLDER_NAME_CONTENTS + Properties.Resources.IMAGE_INDEX_PROJECT_SOURCEFOLDER;

            TreeViewItem srcRootNode = new TreeViewItem();
            Image srcImageIcon = new Image();
            srcImageIcon.Height = 16;

            TextBlock srcHeadTextblock = new TextBlock();
            StackPanel srcStackPanel = new StackPanel();
            // The material node turns into a red NODE_INDEX_SRC_ROOT_ERROR placeholder when
            // SourceLayers has no source. The layer children are still added below it.
            if (project.SourceLayers.HasSource)
            {
                srcRootNode.Tag = NODE_INDEX_SRC_ROOT;

                srcHeadTextblock.Text = Properties.Resources.LABEL_SOURCE_NODE_SRCFILE;

                srcImageIcon.Source = AuthorCommonUtility.GetBitmapImage(new Uri(srcIconPath, UriKind.Relative));
            }
            else
            {
                srcRootNode.Tag = NODE_INDEX_SRC_ROOT_ERROR;

                srcRootNode.FontWeight = FontWeights.Bold;
                srcRootNode.Foreground = Brushes.Red;

                srcHeadTextblock.Text = Properties.Resources.LABEL_PROJECT_WINDOW_NODE_SRCFILE_NULL;

                srcImageIcon.Source = GetIcons.ErrorIcon;
            }

            srcStackPanel.Orientation = System.Windows.Controls.Orientation.Horizontal;
            srcStackPanel.Children.Add(srcImageIcon);
            srcStackPanel.Children.Add(srcHeadTextblock);

            srcRootNode.Header = srcStackPanel;
            rootNode.Items.Add(srcRootNode);

            // Each layer gets a child tagged with its SourceLayerData, also for layers without
            // source, so every layer can be selected for import.
            foreach (SourceLayerData sourceLayer in project.SourceLayers.GetSourceLayers())
            {
                TreeViewItem typeNode = new TreeViewItem();
                Image typeImageIcon = new Image();

                TextBlock typeHeadTextblock = new TextBlock();
                StackPanel typeStackPanel = new StackPanel();
                typeNode.Tag = sourceLayer;

                typeHeadTextblock.FontWeight = FontWeights.Regular;
                if (sourceLayer.HasSource)
                {
                    // Narration layers are labelled from the narration text and duration, other
                    // layers from the source file name and duration.
                    if (sourceLayer.SourceType.Equals(SourceType.Narration))
                    {
                        string imageIconPath = Properties.Resources.FOLDER_NAME_CONTENTS + Properties.Resources.IMAGE_INDEX_PROJECT_NARRATION;

                        typeImageIcon.Source =
                            AuthorCommonUtility.GetBitmapImage(new Uri(imageIconPath, UriKind.Relative));

                        // 要素内テキスト
                        typeHeadTextblock.Text = GetNarrationNodeHeader(sourceLayer);
                        // Commentが10文字を超える場合は要素内テキストにToolTipを積む。
                        string comment = sourceLayer.SourceInfo.NarrationData.NarrationText;
                        // The header shortens the text to 20 Shift-JIS bytes, so comments over 10
                        // characters get a tooltip with the full text.
                        if (comment.Length > 10)
                        {
                            typeStackPanel.ToolTip = string.Format(Properties.Resources.TOOLTIP_NARRATION_FULL_COMMENT,comment);
                        }
                    }
                    else
                    {
                        // A source with video gets the video icon, one with audio only the sound
                        // icon; with neither, no icon is set.
                        if (sourceLayer.HasVideo)
                        {
                            string imageIconPath = Properties.Resources.FOLDER_NAME_COMMON_CONTENTS + Properties.Resources.FILE_NAME_VIDEO_IMAGE_PATH;

                            typeImageIcon.Source = AuthorCommonUtility.GetBitmapImage(new Uri(imageIconPath, UriKind.Relative));
                        }
                        else if (sourceLayer.HasAudio)
                        {
                            string imageIconPath = Properties.Resources.FOLDER_NAME_CONTENTS + Properties.Resources.IMAGE_INDEX_PROJECT_SOUND;

                            typeImageIcon.Source = AuthorCommonUtility.GetBitmapImage(new Uri(imageIconPath, UriKind.Relative));
                        }

                        // 要素内テキスト
                        typeHeadTextblock.Text = GetSourceNodeHeader(sourceLayer);
                    }
                }
                else
                {
                    // A layer without source keeps the video icon but shows an error header with
                    // its layer number.
                    string imageIconPath = Properties.Resources.FOLDER_NAME_COMMON_CONTENTS + Properties.Resources.FILE_NAME_VIDEO_IMAGE_PATH;

                    typeImageIcon.Source = AuthorCommonUtility.GetBitmapImage(new Uri(imageIconPath, UriKind.Relative));

                    // 要素内テキスト
                    typeHeadTextblock.Text = GetSourceNodeErrorHeader(sourceLayer);
                }

                typeStackPanel.Orientation = System.Windows.Controls.Orientation.Horizontal;
                typeStackPanel.Children.Add(typeImageIcon);
                typeStackPanel.Children.Add(typeHeadTextblock);

                typeNode.Header = typeStackPanel;

                srcRootNode.Items.Add(typeNode);
            }

            // インデックス要素子ノード
            string indexIconPath = Properties.Resources.FOLDER_NAME_CONTENTS + Properties.Resources.IMAGE_INDEX_PROJECT_INDEX;

            TreeViewItem indexNode = new TreeViewItem();
            Image indexImageIcon = new Image();

            TextBlock indexHeadTextblock = new TextBlock();
            StackPanel indexStackPanel = new StackPanel();

            indexNode.Tag = NODE_INDEX_SRC_INDEX;

            // Shows the number of time indexes from GetVideoIndexNumber.
            indexHeadTextblock.Text = string.Format(Properties.Resources.LABEL_PROJECT_WINDOW_NODE_SRCFILE_INDEX, indexNumber.ToString());

            indexImageIcon.Source = AuthorCommonUtility.GetBitmapImage(new Uri(indexIconPath, UriKind.Relative));

            indexStackPanel.Orientation = System.Windows.Controls.Orientation.Horizontal;
            indexStackPanel.Children.Add(indexImageIcon);
            indexStackPanel.Children.Add(indexHeadTextblock);

            indexNode.Header = indexStackPanel;

            rootNode.Items.Add(indexNode);

            // Read from _project rather than the project parameter; the two are the same object in
            // every call from this control.
            if (((IVideoProject)_project).Mode.Equals(VideoProjectMode.EasyCapture) == false)
            {
                // キャプション要素ノード
                string captionIconPath = Properties.Resources.FOLDER_NAME_CONTENTS + Properties.Resources.IMAGE_INDEX_PROJECT_CAPTION;

                TreeViewItem captionNode = new TreeViewItem();
                Image captionImageIcon = new Image();

                TextBlock captionHeadTextblock = new TextBlock();
                StackPanel captionStackPanel = new StackPanel();

                captionNode.Tag = NODE_INDEX_SRC_CAPTION;

                captionHeadTextblock.Text = string.Format(Properties.Resources.LABEL_PROJECT_WINDOW_NODE_SRCFILE_CAPTION, captionNumber.ToString());

                captionImageIcon.Source = AuthorCommonUtility.GetBitmapImage(new Uri(captionIconPath, UriKind.Relative));

                captionStackPanel.Orientation = System.Windows.Controls.Orientation.Horizontal;
                captionStackPanel.Children.Add(captionImageIcon);
                captionStackPanel.Children.Add(captionHeadTextblock);

                captionNode.Header = captionStackPanel;

                rootNode.Items.Add(captionNode);
            }

            return rootNode;
        }

        /// <summary>
        /// ソースファイルノードヘッダ文字列取得
        /// </summary>
        /// <param name="sourceLayer"></param>
        /// <returns></returns>
        private string GetSourceNodeHeader(SourceLayerData sourceLayer)
        {
            // Example: layer 3 with clip.mp4 lasting 65432 gives "#3:clip.mp4(" + the duration
            // formatted + ")". ConvertTimeFormatSeconds treats the duration as milliseconds, adds
            // it to a fixed midnight origin and formats it with TIME_CODE_FORMAT_DECI_SEC.
            return "#" + sourceLayer.LayerId + ":" +
                sourceLayer.SourceInfo.SourceData.FileName + "(" +
                ConvertTimeFormatSeconds(sourceLayer.SourceInfo.SourceData.Duration) + ")";
        }
        /// <summary>
        /// ナレーションファイルノードヘッダ文字列取得
        /// </summary>
        /// <param name="sourceLayer"></param>
        /// <returns></returns>
        private string GetNarrationNodeHeader(SourceLayerData sourceLayer)
        {
            // 文字数
            int iLength = 20;   // 4-byte code可能性
            // 文章取得
            string comment = sourceLayer.SourceInfo.NarrationData.NarrationText;
            // The narration text is shortened to at most 20 Shift-JIS bytes before the layer
            // number and formatted duration are added.
            return "#" + sourceLayer.LayerId + ":" +
                LeftB(comment, iLength) + "(" +
                ConvertTimeFormatSeconds(sourceLayer.SourceInfo.NarrationData.Duration) + ")";

        }
        /// <summary>
        /// 複数バイト文字を含む文字列から指定したバイト数に切る
        /// </summary>
        /// <param name="sData"></param>
        /// <param name="nLen"></param>
        /// <returns></returns>
        private string LeftB(string sData, int nLen)
        {
            // ※文字列中の改行は、スペースに置き換える
            string sTarget = sData.Replace("\r\n", " ");
            // Length is measured in Shift-JIS bytes, where ASCII takes one byte and full-width
            // Japanese characters take two, so the limit of 20 holds 20 ASCII or 10 full-width
            // characters.
            Encoding enc = Encoding.GetEncoding("Shift-JIS");

            byte[] bData = enc.GetBytes(sTarget);
            // Text that already fits is returned with CRLF replaced by spaces but without an
            // ellipsis.
            if (bData.Length <= nLen)
            {
                return sTarget;
            }

            // とりあえずナレーションに切る文字数は20文字なので問題ないと思うが、手抜き処理
            string sResult = sTarget.Substring(0, enc.GetString(bData, 0, nLen).Length);
            // Decoding the first nLen bytes gives a first character count. If the cut split a
            // two-byte character, that prefix can encode to more than nLen bytes, and the loop
            // drops characters until it fits. Thirty ASCII characters give 20 characters plus
            // "..."; fifteen full-width characters give 10 plus "...".
            while (enc.GetByteCount(sResult) > nLen)
            {
                sResult = sResult.Substring(0, sResult.Length - 1);
            }
            // The ellipsis is added after the byte limit is met, so the shown text can be 3
            // characters longer than nLen bytes.
            return sResult + "...";
        }
        /// <summary>
        /// ソースファイルエラーノードヘッダ文字列取得
        /// </summary>
        /// <param name="sourceLayer"></param>
        /// <returns></returns>
        private string GetSourceNodeErrorHeader(SourceLayerData sourceLayer)
        {
            // Layers without source show only their number and the generic error message.
            return "#" + sourceLayer.LayerId + ":" +
                Properties.Resources.MSG_PROJECT_INFO_ERROR;
        }

        /// <summary>
        /// ビデオソースファイル取込みインデックスの数を取得する
        /// </summary>
        /// <param name="videoProject"></param>
        /// <returns></returns>
        private int GetVideoIndexNumber(IVideoProject videoProject)
        {
            int indexNumber = 0;

            // The count is the length of the array returned by GetTimeIndexes; the table is used
            // without a null check.
            return indexNumber = videoProject.TimeIndexTable.GetTimeIndexes().Length;
        }
        /// <summary>
        /// ビデオソースファイルキャプションの取込み数を取得する
        /// </summary>
        /// <param name="videoProject"></param>
        /// <returns></returns>
        private int GetVideoCaptionNumber(IVideoProject videoProject)
        {
            // The caption count shown in the source folder.
            return videoProject.CaptionDataTable.Count;
        }

        /// <summary>
        /// 表示最上位要素を取得する
        /// </summary>
        /// <returns>ルートトレビューアイテム</returns>
        private TreeViewItem GetRootNode()
        {
            string folderIconPath = Properties.Resources.FOLDER_NAME_CONTENTS + Properties.Resources.IMAGE_INDEX_PROJECT_FOLDER;

            TreeViewItem item = new TreeViewItem();
            Image imageIcon = new Image();

            TextBlock headTextblock = new TextBlock();
            StackPanel stackPanel = new StackPanel();

            // The root is created selected, so after each rebuild the selection returns to the
            // root and SelectedItemChanged updates the menu for it.
            item.Tag = NODE_INDEX_ROOT;

            headTextblock.Text = Properties.Resources.LABEL_PROJECT_WINDOW_NODE_ROOT;

            imageIcon.Source = AuthorCommonUtility.GetBitmapImage(new Uri(folderIconPath, UriKind.Relative));

            stackPanel.Orientation = System.Windows.Controls.Orientation.Horizontal;
            stackPanel.Children.Add(imageIcon);
            stackPanel.Children.Add(headTextblock);

            item.Header = stackPanel;
            // Root要素を最初から選択状態にしておく。
            item.IsSelected = true;
            return item;
        }

        /// <summary>
        /// メタデータノードを取得する
        /// </summary>
        /// <param name="metaData"></param>
        /// <returns></returns>
        private TreeViewItem GetMetaDataNode(IMetaData metaData)
        {
            string folderIconPath = Properties.Resources.FOLDER_NAME_CONTENTS + Properties.Resources.IMAGE_INDEX_PROJECT_FOLDER;
            string metaDataImageIconPath = Properties.Resources.FOLDER_NAME_CONTENTS + Properties.Resources.IMAGE_INDEX_PROJECT_METADATA;

            string metaTitle = string.Empty;
            string metaAuthor = string.Empty;
            string metaCopyright = string.Empty;
            string metaDescription = string.Empty;
            string metaKeywords = string.Empty;

            // A missing MetaData or MetaDataItem leaves all five values empty, so the title turns
            // into the error node and the other labels show empty values.
            if (metaData != null && metaData.MetaDataItem != null)
            {
                metaTitle = metaData.MetaDataItem.Title;
                metaAuthor = metaData.MetaDataItem.Author;
                metaCopyright = metaData.MetaDataItem.Copyright;
                metaDescription = metaData.MetaDataItem.Description;
                metaKeywords = metaData.MetaDataItem.Keywords;
            }

            TreeViewItem rootNode = new TreeViewItem();
            TreeViewItem titleNode = new TreeViewItem();
            TreeViewItem authorNode = new TreeViewItem();
            TreeViewItem copyrightNode = new TreeViewItem();
            TreeViewItem descriptionNode = new TreeViewItem();
            TreeViewItem keywordsNode = new TreeViewItem();

            Image rootImageIcon = new Image();
            Image titleImageIcon = new Image();
            Image authorImageIcon = new Image();
            Image copyrightImageIcon = new Image();
            Image descriptionImageIcon = new Image();
            Image keywordsImageIcon = new Image();

            TextBlock rootHeadTextblock = new TextBlock();
            TextBlock titleHeadTextblock = new TextBlock();
            TextBlock authorHeadTextblock = new TextBlock();
            TextBlock copyrightHeadTextblock = new TextBlock();
            TextBlock descriptionHeadTextblock = new TextBlock();
            TextBlock keywordsHeadTextblock = new TextBlock();

            StackPanel rootStackPanel = new StackPanel();
            StackPanel titleStackPanel = new StackPanel();
            StackPanel authorStackPanel = new StackPanel();
            StackPanel copyrightStackPanel = new StackPanel();
            StackPanel descriptionStackPanel = new StackPanel();
            StackPanel keywordsStackPanel = new StackPanel();

            rootNode.Tag = NODE_INDEX_METADATA;

            rootHeadTextblock.Text = Properties.Resources.LABEL_PROJECT_WINDOW_NODE_METADATA;

            rootImageIcon.Source = AuthorCommonUtility.GetBitmapImage(new Uri(folderIconPath, UriKind.Relative));

            rootStackPanel.Orientation = System.Windows.Controls.Orientation.Horizontal;
            rootStackPanel.Children.Add(rootImageIcon);
            rootStackPanel.Children.Add(rootHeadTextblock);

            rootNode.Header = rootStackPanel;
            titleNode.Tag = NODE_INDEX_METADATA_TITLE;
            // Only the title is required. Null or empty swaps the node for a red placeholder whose
            // tag becomes NODE_INDEX_METADATA_ERROR.
            if (metaTitle != null && metaTitle != string.Empty)
            {
                titleHeadTextblock.Text = string.Format(Properties.Resources.LABEL_PROJECT_WINDOW_NODE_METADATA_TITLE, metaData.MetaDataItem.Title);

                titleImageIcon.Source = AuthorCommonUtility.GetBitmapImage(new Uri(metaDataImageIconPath, UriKind.Relative));

                titleStackPanel.Orientation = System.Windows.Controls.Orientation.Horizontal;
                titleStackPanel.Children.Add(titleImageIcon);
                titleStackPanel.Children.Add(titleHeadTextblock);

                titleNode.Header = titleStackPanel;
            }
            else
            {
                Image errorImageIcon = new Image();
                errorImageIcon.Height = 16;
                TextBlock errorHeadTextblock = new TextBlock();
                StackPanel errorStackPanel = new StackPanel();
                titleNode.Tag = NODE_INDEX_METADATA_ERROR;
                titleNode.FontWeight = FontWeights.Bold;
                titleNode.Foreground = Brushes.Red;

                errorHeadTextblock.Text = Properties.Resources.LABEL_PROJECT_WINDOW_NODE_METADATA_TITLE_ERROR;

                errorImageIcon.Source = GetIcons.ErrorIcon;

                errorStackPanel.Orientation = System.Windows.Controls.Orientation.Horizontal;
                errorStackPanel.Children.Add(errorImageIcon);
                errorStackPanel.Children.Add(errorHeadTextblock);

                titleNode.Header = errorStackPanel;
            }

            authorNode.Tag = NODE_INDEX_METADATA_AUTHOR;

            authorHeadTextblock.Text =
                string.Format(Properties.Resources.LABEL_PROJECT_WINDOW_NODE_METADATA_AUTHOR, metaAuthor);

            authorImageIcon.Source = AuthorCommonUtility.GetBitmapImage(new Uri(metaDataImageIconPath, UriKind.Relative));

            authorStackPanel.Orientation = System.Windows.Controls.Orientation.Horizontal;
            authorStackPanel.Children.Add(authorImageIcon);
            authorStackPanel.Children.Add(authorHeadTextblock);

            authorNode.Header = authorStackPanel;

            copyrightNode.Tag = NODE_INDEX_METADATA_COPYRIGHT;

            copyrightHeadTextblock.Text =
                string.Format(Properties.Resources.LABEL_PROJECT_WINDOW_NODE_METADATA_COPYRIGHT, metaCopyright);

            copyrightImageIcon.Source = AuthorCommonUtility.GetBitmapImage(new Uri(metaDataImageIconPath, UriKind.Relative));

            copyrightStackPanel.Orientation = System.Windows.Controls.Orientation.Horizontal;
            copyrightStackPanel.Children.Add(copyrightImageIcon);
            copyrightStackPanel.Children.Add(copyrightHeadTextblock);

            copyrightNode.Header = copyrightStackPanel;

            // CRLF becomes a space so a multi-line description stays on one tree line; a lone LF
            // is not replaced.
            if (!string.IsNullOrEmpty(metaDescription))
            {
                // ツリー中の改行を消す
                metaDescription = metaDescription.Replace("\r\n", " ");
            }
            descriptionNode.Tag = NODE_INDEX_METADATA_DESCRIPTION;

            descriptionHeadTextblock.Text =
                string.Format(Properties.Resources.LABEL_PROJECT_WINDOW_NODE_METADATA_DESCRIPTION, metaDescription);

            descriptionImageIcon.Source = AuthorCommonUtility.GetBitmapImage(new Uri(metaDataImageIconPath, UriKind.Relative));

            descriptionStackPanel.Orientation = System.Windows.Controls.Orientation.Horizontal;
            descriptionStackPanel.Children.Add(descriptionImageIcon);
            descriptionStackPanel.Children.Add(descriptionHeadTextblock);

            descriptionNode.Header = descriptionStackPanel;

            if (!string.IsNullOrEmpty(metaKeywords))
            {
                // ツリー中の改行を消す
                metaKeywords = metaKeywords.Replace("\r\n", " ");
            }
            keywordsNode.Tag = NODE_INDEX_METADATA_KEYWORDS;

            keywordsHeadTextblock.Text =
                string.Format(Properties.Resources.LABEL_PROJECT_WINDOW_NODE_METADATA_KEYWORDS, metaKeywords);

            keywordsImageIcon.Source = AuthorCommonUtility.GetBitmapImage(new Uri(metaDataImageIconPath, UriKind.Relative));

            keywordsStackPanel.Orientation = System.Windows.Controls.Orientation.Horizontal;
            keywordsStackPanel.Children.Add(keywordsImageIcon);
            keywordsStackPanel.Children.Add(keywordsHeadTextblock);

            keywordsNode.Header = keywordsStackPanel;

            // The title node comes first, so the placeholder appears in the title's place when the
            // title is empty.
            rootNode.Items.Add(titleNode);
            rootNode.Items.Add(authorNode);
            rootNode.Items.Add(copyrightNode);
            rootNode.Items.Add(descriptionNode);
            rootNode.Items.Add(keywordsNode);

            return rootNode;
        }

        /// <summary>
        /// キャプチャノードを取得する
        /// </summary>
        /// <param name="captureInfo"></param>
        /// <returns></returns>
        private TreeViewItem GetCaptureNode(CaptureInfo captureInfo)
        {
            TreeViewItem rootNode = new TreeViewItem();
            Image rootImageIcon = new Image();

            TextBlock rootHeadTextblock = new TextBlock();
            StackPanel rootStackPanel = new StackPanel();

            string folderIconPath = Properties.Resources.FOLDER_NAME_CONTENTS + Properties.Resources.IMAGE_INDEX_PROJECT_FOLDER;

            rootNode.Tag = NODE_INDEX_CAPTURE;

            rootHeadTextblock.Text = Properties.Resources.LABEL_PROJECT_WINDOW_NODE_CAPTURE;

            rootImageIcon.Source = AuthorCommonUtility.GetBitmapImage(new Uri(folderIconPath, UriKind.Relative));

            rootStackPanel.Orientation = System.Windows.Controls.Orientation.Horizontal;
            rootStackPanel.Children.Add(rootImageIcon);
            rootStackPanel.Children.Add(rootHeadTextblock);

            rootNode.Header = rootStackPanel;

            List<CaptureInfo> captureInfoList = ((IVideoProject)_project).VoiceImageData.CaptureInfoList;
            // One child per capture image in list order; an empty list gives a red placeholder.
            if (captureInfoList.Count > 0)
            {
                // 静止画像ファイルに取込んだキャプチャ
                foreach (CaptureInfo info in captureInfoList)
                {
                    TreeViewItem typeNode = new TreeViewItem();
                    Image typeImageIcon = new Image();

                    TextBlock typeHeadTextblock = new TextBlock();
                    StackPanel typeStackPanel = new StackPanel();

                    string imageIconPath = Properties.Resources.FOLDER_NAME_COMMON_CONTENTS + Properties.Resources.FILE_NAME_JPEG_IMAGE_PATH;

                    typeNode.Tag = NODE_INDEX_CAPTURE_CHD;

                    typeHeadTextblock.Text = Path.GetFileName(info.FullSizeFilePath);

                    typeImageIcon.Source = AuthorCommonUtility.GetBitmapImage(new Uri(imageIconPath, UriKind.Relative));

                    typeStackPanel.Orientation = System.Windows.Controls.Orientation.Horizontal;
                    typeStackPanel.Children.Add(typeImageIcon);
                    typeStackPanel.Children.Add(typeHeadTextblock);

                    typeNode.Header = typeStackPanel;

                    // This overwrites the NODE_INDEX_CAPTURE_CHD set above. The final tag is the
                    // CaptureInfo itself, which GetTagIndex and the click handlers map back to
                    // that code.
                    typeNode.Tag = info;

                    rootNode.Items.Add(typeNode);
                }
            }
            else
            {
                // エラー時
                TreeViewItem errorNode = new TreeViewItem();
                Image errorImageIcon = new Image();
                errorImageIcon.Height = 16;

                TextBlock errorHeadTextblock = new TextBlock();
                StackPanel errorStackPanel = new StackPanel();

                errorNode.Tag = NODE_INDEX_CAPTURE_ERROR;
                errorNode.FontWeight = FontWeights.Bold;
                errorNode.Foreground = Brushes.Red;

                // The empty capture folder reuses the "no source file" label text.
                errorHeadTextblock.Text = Properties.Resources.LABEL_PROJECT_WINDOW_NODE_SRCFILE_NULL;

                errorImageIcon.Source = GetIcons.ErrorIcon;

                errorStackPanel.Orientation = System.Windows.Controls.Orientation.Horizontal;
                errorStackPanel.Children.Add(errorImageIcon);
                errorStackPanel.Children.Add(errorHeadTextblock);

                errorNode.Header = errorStackPanel;

                rootNode.Items.Add(errorNode);
            }

            return rootNode;
        }

        /// <summary>
        /// キャプチャスクリプトノードを取得する
        /// </summary>
        /// <param name="captureInfo"></param>
        /// <returns></returns>
        private TreeViewItem GetCaptureScriptNode(CaptureInfo captureInfo)
        {
            TreeViewItem rootNode = new TreeViewItem();
            Image rootImageIcon = new Image();

            TextBlock rootHeadTextblock = new TextBlock();
            StackPanel rootStackPanel = new StackPanel();

            string folderIconPath = Properties.Resources.FOLDER_NAME_CONTENTS + Properties.Resources.IMAGE_INDEX_PROJECT_FOLDER;

            rootNode.Tag = NODE_INDEX_CAPTURE_SCRIPT;

            rootHeadTextblock.Text = Properties.Resources.LABEL_PROJECT_WINDOW_NODE_CAPTURESCRIPT;

            rootImageIcon.Source = AuthorCommonUtility.GetBitmapImage(new Uri(folderIconPath, UriKind.Relative));

            rootStackPanel.Orientation = System.Windows.Controls.Orientation.Horizontal;
            rootStackPanel.Children.Add(rootImageIcon);
            rootStackPanel.Children.Add(rootHeadTextblock);

            rootNode.Header = rootStackPanel;

            // キャプチャコマンドの有無
            if (((IVideoProject)_project).VoiceImageData.CaptureCommandCount > 0)
            {
                // キャプチャコマンド
                TreeViewItem scriptNode1 = new TreeViewItem();
                Image scriptImageIcon1 = new Image();

                TextBlock scriptHeadTextblock1 = new TextBlock();
                StackPanel scriptStackPanel1 = new StackPanel();

                string commandIconPath = Properties.Resources.FOLDER_NAME_CONTENTS + Properties.Resources.FILE_NAME_CAPTURE;

                // When capture commands exist, two count nodes are shown: capture change commands
                // and tag commands, both tagged NODE_INDEX_CAPTURE_SCRIPT_CHD.
                scriptNode1.Tag = NODE_INDEX_CAPTURE_SCRIPT_CHD;

                scriptHeadTextblock1.Text =
                    string.Format(Properties.Resources.LABEL_PROJECT_WINDOW_NODE_CAPTURE_COMMAND, ((IVideoProject)_project).VoiceImageData.CaptureChangeCommandCount);

                scriptImageIcon1.Source = AuthorCommonUtility.GetBitmapImage(new Uri(commandIconPath, UriKind.Relative));

                scriptStackPanel1.Orientation = System.Windows.Controls.Orientation.Horizontal;
                scriptStackPanel1.Children.Add(scriptImageIcon1);
                scriptStackPanel1.Children.Add(scriptHeadTextblock1);

                scriptNode1.Header = scriptStackPanel1;

                // タグコマンド
                TreeViewItem scriptNode2 = new TreeViewItem();
                Image scriptImageIcon2 = new Image();

                TextBlock scriptHeadTextblock2 = new TextBlock();
                StackPanel scriptStackPanel2 = new StackPanel();

                string tagIconPath = Properties.Resources.FOLDER_NAME_CONTENTS + Properties.Resources.FILE_NAME_TAG;

                scriptNode2.Tag = NODE_INDEX_CAPTURE_SCRIPT_CHD;

                scriptHeadTextblock2.Text =
                    string.Format(Properties.Resources.LABEL_PROJECT_WINDOW_NODE_TAG_COMMAND, ((IVideoProject)_project).VoiceImageData.TagCommandCount);

                scriptImageIcon2.Source = AuthorCommonUtility.GetBitmapImage(new Uri(tagIconPath, UriKind.Relative));

                scriptStackPanel2.Orientation = System.Windows.Controls.Orientation.Horizontal;
                scriptStackPanel2.Children.Add(scriptImageIcon2);
                scriptStackPanel2.Children.Add(scriptHeadTextblock2);

                scriptNode2.Header = scriptStackPanel2;

                rootNode.Items.Add(scriptNode1);
                rootNode.Items.Add(scriptNode2);
            }
            else
            {
                TreeViewItem errorNode = new TreeViewItem();
                Image errorImageIcon = new Image();
                errorImageIcon.Height = 16;

                TextBlock errorHeadTextblock = new TextBlock();
                StackPanel errorStackPanel = new StackPanel();

                errorNode.FontWeight = FontWeights.Bold;
                errorNode.Foreground = Brushes.Red;
                // The placeholder shares the children's tag, so like them it hides the context
                // menu.
                errorNode.Tag = NODE_INDEX_CAPTURE_SCRIPT_CHD;

                errorHeadTextblock.Text = Properties.Resources.LABEL_PROJECT_WINDOW_NODE_CAPTURESCRIPT_ERROR;

                errorImageIcon.Source = GetIcons.ErrorIcon;

                errorStackPanel.Orientation = System.Windows.Controls.Orientation.Horizontal;
                errorStackPanel.Children.Add(errorImageIcon);
                errorStackPanel.Children.Add(errorHeadTextblock);

                errorNode.Header = errorStackPanel;

                rootNode.Items.Add(errorNode);
            }

            return rootNode;
        }

        /// <summary>
        /// 経過時間を表す時間文字列に変換する。
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        private string ConvertTimeFormatSeconds(long time)
        {
            // 基準となるDateTime
            DateTime origin = new DateTime(2000, 1, 1);
            // ミリ秒をTimeSpanを変換
            TimeSpan ts = new TimeSpan(0, 0, 0, 0, (int)time);
            // 加算
            return (origin + ts).ToString(Properties.Resources.TIME_CODE_FORMAT_DECI_SEC);
        }

        #endregion

        #region ツリー制御＆コンテキスト制御

        /// <summary>
        /// Tagの文字列情報をもとに処理対象要素のインデックスを取得する
        /// またビューハンドルのselectしているアイテムを変更する。
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private int GetTagIndex(TreeViewItem node)
        {
            // ツリー選択要素にもとづくコンテキストメニューの表示/非表示決定
            int tagIndex = -1;

            //タグ情報により、編集/ 複製 / 削除可否 を判定する
            if (node == null)
            {
                // With no selected node the code is -1 and the view handler's selection is
                // cleared; a -1 code leaves import and capture disabled.
                tagIndex = -1;
                _viewHandler.SetSelectedItem(null);
            }
            else if (node.Tag is Int32)
            {
                // Integer-tagged nodes (folders, counts, placeholders, metadata) also clear the
                // view handler's selection.
                tagIndex = (int)node.Tag;
                _viewHandler.SetSelectedItem(null);
            }
            else if (node.Tag is SourceLayerData)
            {
                SourceLayerData srcData = ((SourceLayerData)node.Tag);
                // Narration layers are checked before HasSource, so they map to
                // NODE_INDEX_SRC_NARRATION even without a source. This branch leaves the view
                // handler's selection as it was.
                if (srcData.SourceType == SourceType.Narration)
                {
                    // レイヤ取込み要素
                    tagIndex = NODE_INDEX_SRC_NARRATION;
                }
                else if (!srcData.HasSource)
                {
                    // エラー時
                    tagIndex = NODE_INDEX_SRC_ERROR;
                    _viewHandler.SetSelectedItem(null);
                }
                else
                {
                    // ビデオ/サイレントビデオ/JPEG/ナレーション画像
                    tagIndex = NODE_INDEX_SRC_INFO;
                    _viewHandler.SetSelectedItem(null);
                }
            }
            else if (node.Tag is CaptureInfo)
            {
                // ビデオ/サイレントビデオ/JPEG/ナレーション画像
                tagIndex = NODE_INDEX_CAPTURE_CHD;
                // Selecting a capture selects it in the view handler as well, so other views can
                // follow the tree.
                _viewHandler.SetSelectedItem((CaptureInfo)node.Tag);
            }
            else if (node.Tag is ISyncSlide)
            {
                // A slide's code comes from its type; an unknown type throws from
                // GetSlideNodeIndex before the view handler is updated.
                tagIndex = GetSlideNodeIndex((ISyncSlide)node.Tag);
                _viewHandler.SetSelectedItem((ISyncSlide)node.Tag);
            }

            // Read by ucProjectInformation_ContextMenuOpening and UpdateContextMenu; the click
            // handlers derive their own codes from the tag.
            return tagIndex;
        }
        /// <summary>
        /// 選択要素にもとづきメニューのグレーアウト化を更新する
        /// </summary>
        /// <param name="node"></param>
        private void UpdateContextMenu(TreeViewItem node)
        {
            // コンテキストメニューを一旦非表示にする
            contextProjectInfo.Visibility = Visibility.Collapsed;

            // 選択ごとのメニューを更新
            // タグ情報は汎用的。都度取得する。
            int tagIndex = GetTagIndex(node);

            // 編集可能とする対象
            switch (tagIndex)
            {
                case NODE_INDEX_SRC_ERROR:
                case NODE_INDEX_SRC_INFO:
                case NODE_INDEX_SRC_NARRATION:
                case NODE_INDEX_SLIDE:
                case NODE_INDEX_SLIDE_OTHERS:
                case NODE_INDEX_SLIDE_JPEG:
                case NODE_INDEX_SLIDE_VIDEO:
                case NODE_INDEX_SLIDE_DW:
                case NODE_INDEX_SLIDE_URL:
                case NODE_INDEX_SLIDE_ERROR:
                case NODE_INDEX_DOC:
                case NODE_INDEX_DOC_INFO:
                case NODE_INDEX_DOC_ERROR:
                case NODE_INDEX_CAPTURE:
                case NODE_INDEX_CAPTURE_CHD:
                case NODE_INDEX_CAPTURE_ERROR:
                    // Import is offered for layer nodes, slides, documents and captures, including
                    // their empty placeholders, matching the cases ctxImport_Click can handle.
                    ctxSourceImport.IsEnabled = true;
                    break;
                default:
                    ctxSourceImport.IsEnabled = false;
                    break;
            }

            switch (tagIndex)
            {
                case NODE_INDEX_SRC_ERROR:
                case NODE_INDEX_SRC_INFO:
                case NODE_INDEX_SRC_NARRATION:
                case NODE_INDEX_SLIDE:
                case NODE_INDEX_SLIDE_OTHERS:
                case NODE_INDEX_SLIDE_JPEG:
                case NODE_INDEX_SLIDE_VIDEO:
                case NODE_INDEX_SLIDE_DW:
                case NODE_INDEX_SLIDE_URL:
                case NODE_INDEX_SLIDE_ERROR:
                    // Screen capture is enabled for layer and slide codes except in EasyCapture.
                    // These codes only occur in video projects, so the cast holds.
                    ctxSceenCapture.IsEnabled = (((IVideoProject)_project).Mode == VideoProjectMode.EasyCapture)? false : true;
                    break;
                default:
                    ctxSceenCapture.IsEnabled = false;
                    break;
            }

            switch (tagIndex)
            {
                // Display on/off is enabled for the slide folder and non-URL slides; URL slides
                // and the empty placeholder cannot be toggled.
                case NODE_INDEX_SLIDE:
                case NODE_INDEX_SLIDE_OTHERS:
                case NODE_INDEX_SLIDE_JPEG:
                case NODE_INDEX_SLIDE_VIDEO:
                case NODE_INDEX_SLIDE_DW:
                    // OK/NG時のメニュー
                    ctxDownLoadOK.IsEnabled = true;
                    ctxDownLoadNG.IsEnabled = true;
                    break;
                default:
                    ctxDownLoadOK.IsEnabled = false;
                    ctxDownLoadNG.IsEnabled = false;
                    break;
            }

            switch (tagIndex)
            {
                // Only single slides and single capture images can be deleted, matching the two
                // tag types ctxDelete_Click acts on.
                case NODE_INDEX_SLIDE_OTHERS:
                case NODE_INDEX_SLIDE_JPEG:
                case NODE_INDEX_SLIDE_VIDEO:
                case NODE_INDEX_SLIDE_DW:
                case NODE_INDEX_SLIDE_URL:
                case NODE_INDEX_CAPTURE_CHD:
                    ctxDelete.IsEnabled = true;
                    break;
                default:
                    ctxDelete.IsEnabled = false;
                    break;
            }

            switch (tagIndex)
            {
                // Narration import is enabled for every layer node, with or without source and
                // whether narration or not.
                case NODE_INDEX_SRC_ERROR:
                case NODE_INDEX_SRC_INFO:
                case NODE_INDEX_SRC_NARRATION:
                    ctxNarrtionImport.IsEnabled = true;
                    break;
                default:
                    ctxNarrtionImport.IsEnabled = false;
                    break;
            }

            switch (tagIndex)
            {
                // The metadata folder and all its children, including the title error placeholder,
                // open the property dialog.
                case NODE_INDEX_METADATA:
                case NODE_INDEX_METADATA_TITLE:
                case NODE_INDEX_METADATA_AUTHOR:
                case NODE_INDEX_METADATA_COPYRIGHT:
                case NODE_INDEX_METADATA_DESCRIPTION:
                case NODE_INDEX_METADATA_KEYWORDS:
                case NODE_INDEX_METADATA_ERROR:
                    ctxProperty.IsEnabled = true;
                    break;
                default:
                    ctxProperty.IsEnabled = false;
                    break;
            }
        }
        #endregion
    }
}
