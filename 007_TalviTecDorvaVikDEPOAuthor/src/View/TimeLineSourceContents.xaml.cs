/*
 * Shows one source layer of a video project as a row of blocks on a canvas, one block for each
 * ValidateTimeInfo, with each block's left edge and width converted from times to pixels by the
 * shared TimeLineScale. The layer data lives in the control's Tag and is replaced whenever the
 * project raises a change event for this layer id. Those events, and the scale's magnification
 * change, redraw, move or resize the blocks. Dragging a block with the left button moves it along
 * the canvas and snaps it to nearby block edges in any layer. On release, a move that overlaps no
 * other block in this layer is sent to the command processor; one that overlaps puts the block
 * back. Dispose detaches every handler this control attached.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.ProjectManager;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.AuthorCommon.Model;
using TalviTec.DorvaVik.DEPOAuthor.ViewModel;
using TalviTec.DorvaVik.DEPOAuthor.Model.ViewHandler;
using System;
using TalviTec.DorvaVik.DEPOAuthor.Properties;
using System.Reflection;
using log4net;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
    /// <summary>
    /// タイムラインソースコンテンツ
    /// </summary>
    public partial class TimeLineSourceContents : System.Windows.Controls.UserControl , IDisposable , ITimeLineContents
    {
        #region フィールド
        /// <summary>
        /// Used only by the finalizer and Dispose to trace calls.
        /// </summary>
        private static readonly ILog Logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// オーサーマネージャ
        /// </summary>
        private IAuthorMgr _authMgr = null;

        /// <summary>
        /// コマンドプロセッサ
        /// </summary>
        private IUiCommandProcessor _commandProcessor = null;

	    /// <summary>
	    /// プレイコントロール
	    /// </summary>
	    private IPlayControl _playControl = null;
	    
        /// <summary>
        /// プロジェクト
        /// </summary>
        private IVideoProject _project = null;

        /// <summary>
        /// タイムラインスケール
        /// </summary>
        private TimeLineScale _scale = null;

        /// <summary>
        /// アウトビューマネージャ
        /// </summary>
        private IAuthorViewHandler _viewHandler;

        /// <summary>
        /// ソースブロックのフォーカスイベント
        /// </summary>
        public event TimeLineUiUpdatedEventHandler SelectTimeLineCompleted;

        #endregion

        #region コンストラクタ
        /// <summary>
        /// デストラクタ
        /// </summary>
        ~TimeLineSourceContents()
        {
            Logger.Debug("~TimeLineSourceContents()");
            // With false, Dispose(bool) does nothing, so the finalizer never touches managed
            // objects or events that may already be gone.
            Dispose(false);
        }

        public void Dispose()
        {
            Logger.Debug("TimeLineSourceContents.Dispose()");
            Dispose(true);
            // After an explicit Dispose the finalizer has nothing left to do, so it is suppressed.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // All cleanup is inside this branch, so only an explicit Dispose call releases blocks
            // and handlers.
            if (disposing)
            {
                // Blocks are released first, while the handler fields are still set.
                DisposeBlocks();
                if (_project != null)
                {
                    _project.SourceLayers.OutputVideoChanged -= SourceLayers_OutputVideoChanged;
                    _project.SourceLayers.OutputAudioChanged -= SourceLayers_OutputAudioChanged;
                    _project.SourceLayers.SourceChanged -= SourceLayers_SourceChanged;
                    _project.SourceLayers.ValidateTimeInfoDivided -= SourceLayers_ValidateTimeInfoDivided;
                    _project.SourceLayers.ValidateTimeInfoUpdated -= SourceLayers_ValidateTimeInfoUpdated;
                    // Removing a newly created delegate works because delegates compare equal when
                    // their target and method match.
                    _project.SourceLayers.ValidateTimeInfoRemoved -= new SourceLayerUpdatedEventHandler(SourceLayers_ValidateTimeInfoRemoved);
                    // Setting _project to null makes a second Dispose skip the unsubscribe step
                    // instead of failing on null.
                    _project = null;
                }
                if (_scale != null)
                {
                    _scale.MagnificationChanged -= _scale_MagnificationChanged;
                    _scale = null;
                }
                _authMgr = null;
                _commandProcessor = null;
                _playControl = null;
                _viewHandler = null;
            }
        }

        /// <summary>
        /// TimeLineSourceContents()
        /// </summary>
        /// <param name="layerData">ソースレイヤデータ</param>
        /// <param name="commandProcessor">コマンドプロセッサ</param>
        /// <param name="scale">タイムラインスケール</param>
        public TimeLineSourceContents(SourceLayerData layerData, IAuthorViewHandler viewHandler, IAuthorMgr authMgr, IUiCommandProcessor commandProcessor, IPlayControl playControl, TimeLineScale scale)
        {
            // Must run first so that canvasLine and gridSourceContents exist before blocks are
            // drawn.
            InitializeComponent();
            _viewHandler = viewHandler;
            _authMgr = authMgr;
            // The cast throws InvalidCastException if the manager's project does not implement
            // IVideoProject.
            _project = (IVideoProject)authMgr.Project;
            _commandProcessor = commandProcessor;
            _playControl = playControl;
            _scale = scale;
            // The project events fire for every layer, so each handler compares the layer id in
            // its arguments with this control's Tag.
            _project.SourceLayers.OutputVideoChanged += new SourceLayerUpdatedEventHandler(SourceLayers_OutputVideoChanged);
            _project.SourceLayers.OutputAudioChanged += new SourceLayerUpdatedEventHandler(SourceLayers_OutputAudioChanged);
            _project.SourceLayers.SourceChanged += new SourceLayerUpdatedEventHandler(SourceLayers_SourceChanged);
            _project.SourceLayers.ValidateTimeInfoDivided += new SourceLayerUpdatedEventHandler(SourceLayers_ValidateTimeInfoDivided);
            _project.SourceLayers.ValidateTimeInfoUpdated += new SourceLayerUpdatedEventHandler(SourceLayers_ValidateTimeInfoUpdated);
            _project.SourceLayers.ValidateTimeInfoRemoved += new SourceLayerUpdatedEventHandler(SourceLayers_ValidateTimeInfoRemoved);
            _scale.MagnificationChanged +=new EventHandler(_scale_MagnificationChanged);
            // The dictionary must exist before InitializeSourceBlocks, because DisposeBlocks
            // enumerates it first.
            _sourceBlocks = new Dictionary<int, TimeLineSourceBlock>();
            // The Tag must be set before drawing, because DrawSourceBlocks and SetThumbnail read
            // the layer from it.
            SetSourceLayer(layerData);
            InitializeSourceBlocks();
        }
        #endregion

        #region プロパティ

        /// <summary>
        /// ソースブロック
        /// </summary>
        public Dictionary<int, TimeLineSourceBlock> SourceBlocks
        {
            // Returns the live dictionary, keyed by InfoId, not a copy.
            get { return _sourceBlocks; }
        }

        #endregion

        #region ソースブロックサイズ・位置制御
        /// <summary>
        /// 倍率変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _scale_MagnificationChanged(object sender, EventArgs e)
        {
            // A zoom change keeps every time the same but changes its pixel value, so each left
            // edge and width is recomputed.
            RePositioningSourceBlock();
        }

        /// <summary>
        /// ソースブロックサイズ更新
        /// </summary>
        private void RevisionSourceBlock()
        {
            // The layer is looked up again in the project by id, so widths come from the project's
            // current list rather than from the Tag; if the layer no longer exists, widths are
            // left as they are.
            int layerId = GetSourceLayerData().LayerId;
            SourceLayerData lData = _project.SourceLayers.GetSourceLayer(layerId);
            if (lData == null)
            {
                return;
            }
            List<ValidateTimeInfo> vInfols = lData.SourceInfo.ValidateTimeInfoList;
            for(int i = 0; i < vInfols.Count;i++){
                // Infos without a block are skipped, so a list that is out of step with the
                // dictionary does not throw here.
                if (!_sourceBlocks.ContainsKey(vInfols[i].InfoId))
                {
                    continue;
                }
                _sourceBlocks[vInfols[i].InfoId].Width = _scale.CalculatePixel(vInfols[i].Duration);
            }
        }

        /// <summary>
        /// ソースブロック位置調整
        /// </summary>
        private void RePositioningSourceBlock()
        {
            // Left edges come from the info each block holds, while RevisionSourceBlock takes
            // widths from the project's list.
            foreach(var block in _sourceBlocks.Values){
                ValidateTimeInfo info = block.GetValidateTimeInfo();
                //開始位置調整
                double left = _scale.CalculatePixel(info.StartTime);
                Canvas.SetLeft(block, left );
            }
            //幅調整
            RevisionSourceBlock();
        }
        #endregion


        #region ソースデータ変更イベント
        /// <summary>
        /// ソースレイヤデータ画像変更通知
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SourceLayers_OutputVideoChanged(object sender, SourceLayerUpdatedEventArgs e)
        {
            // レイヤにタグ情報から更新する
            ResetSourceLayer(e.SourceLayer);
        }

        /// <summary>
        /// 音声変更通知
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SourceLayers_OutputAudioChanged(object sender, SourceLayerUpdatedEventArgs e)
        {
            // レイヤにタグ情報から更新する
            ResetSourceLayer(e.SourceLayer);
        }

        /// <summary>
        /// ソース変更通知
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SourceLayers_SourceChanged(object sender, SourceLayerUpdatedEventArgs e)
        {
            // A source change rebuilds every block from the new data, not just the Tag.
            if (GetSourceLayerData().LayerId != e.SourceLayer.LayerId)
            {
                return;
            }
            // タグ情報から復元
            SetSourceLayer(e.SourceLayer);
            InitializeSourceBlocks();
        }

        /// <summary>
        /// ソースレイヤデータをセットする
        /// </summary>
        /// <param name="layerData"></param>
        private void ResetSourceLayer(SourceLayerData layerData)
        {
            // Video and audio output changes only replace the Tag; the existing blocks and their
            // thumbnails are left untouched.
            if (GetSourceLayerData().LayerId != layerData.LayerId)
            {
                return;
            }
            // タグ情報から復元
            SetSourceLayer(layerData);
        }

        /// <summary>
        /// 有効時間情報分割日
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SourceLayers_ValidateTimeInfoDivided(object sender, SourceLayerUpdatedEventArgs e)
        {
            // A split keeps the original block for e.InfoId with its shortened info, and the
            // second part is taken to be the info with the highest id.
            int layerId = GetSourceLayerData().LayerId;
            if( e.SourceLayer.LayerId != layerId)
            {
                return;
            }
            SetSourceLayer(e.SourceLayer);
            // Reads back the layer just stored at the previous step, so this equals e.SourceLayer.
            SourceLayerData layer = GetSourceLayerData();
            // A block must already exist for e.InfoId, otherwise the indexer throws
            // KeyNotFoundException.
            TimeLineSourceBlock orgBlock = _sourceBlocks[e.InfoId];
            ValidateTimeInfo updInfo = layer.SourceInfo.GetValidateTimeInfo(e.InfoId);
            orgBlock.SetValidateTimeInfo(updInfo);
            // For example, if splitting info 3 in a layer holding ids 1 to 4 creates id 5,
            // GetMaxInfoId returns 5 and that part gets a new block.
            int newId = layer.SourceInfo.GetMaxInfoId();
            ValidateTimeInfo newInfo = layer.SourceInfo.GetValidateTimeInfo(newId);
            DrawSourceBlock(newInfo);
            // Every block is moved and resized because the split changes the original block's
            // duration.
            RePositioningSourceBlock();
        }

        /// <summary>
        /// 有効時間情報更新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SourceLayers_ValidateTimeInfoUpdated(object sender, SourceLayerUpdatedEventArgs e)
        {
            int layerId = GetSourceLayerData().LayerId;
            if (e.SourceLayer.LayerId != layerId)
            {
                return;
            }
            SetSourceLayer(e.SourceLayer);
            // The block must already exist for e.Info.InfoId; otherwise the indexer throws. The
            // left edge and the width are both set here.
            TimeLineSourceBlock block = _sourceBlocks[e.Info.InfoId];
            // The block's stored info is replaced first, so later calls to
            // RePositioningSourceBlock use the new start time.
            block.SetValidateTimeInfo(e.Info);
            Canvas.SetLeft(block, _scale.CalculatePixel(e.Info.StartTime));
            block.Width = _scale.CalculatePixel(e.Info.Duration);

            //　トリム変更時にスライダーバーが飛ぶのに対応
            _viewHandler.SetSelectedItem(e.Info);
        }

        /// <summary>
        /// 有効時間情報削除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SourceLayers_ValidateTimeInfoRemoved(object sender, SourceLayerUpdatedEventArgs e)
        {
            // A removal detaches the block's handlers and takes it off the canvas and out of the
            // dictionary; other blocks keep their positions.
            int layerId = GetSourceLayerData().LayerId;
            if (e.SourceLayer.LayerId != layerId)
            {
                return;
            }
            SetSourceLayer(e.SourceLayer);
            RemoveBlock(e.InfoId);
        }
        #endregion

        #region ソースブロック制御

        /// <summary>
        /// ソースブロックの初期化
        /// </summary>
        private void InitializeSourceBlocks()
        {
            // Clearing before drawing matters: DrawSourceBlock uses Dictionary.Add, which throws
            // on an InfoId that is already present.
            DisposeBlocks();
            DrawSourceBlocks();
        }

        /// <summary>
        /// ソースブロックを削除する
        /// </summary>
        public void DisposeBlocks()
        {
            // Each block is detached and disposed, then the dictionary and every canvas child are
            // cleared.
            foreach (TimeLineSourceBlock block in _sourceBlocks.Values)
            {
                ReleaseBlockEvent(block);
                block.Dispose();
            }
            _sourceBlocks.Clear();
            canvasLine.Children.Clear();
        }

        /// <summary>
        /// ソースブロックを削除する
        /// </summary>
        /// <param name="infoId"></param>
        private void RemoveBlock(int infoId)
        {
            // infoId must be a key in the dictionary, otherwise the indexer throws
            // KeyNotFoundException.
            ReleaseBlockEvent(_sourceBlocks[infoId]);
            canvasLine.Children.Remove(_sourceBlocks[infoId]);
            _sourceBlocks.Remove(infoId);
        }

        /// <summary>
        /// ソースブロックを描画する
        /// </summary>
        public void DrawSourceBlocks()
        {
            // Blocks are drawn in list order from the layer held in the Tag.
            List<ValidateTimeInfo> infoList = GetSourceLayerData().SourceInfo.ValidateTimeInfoList;
            foreach (ValidateTimeInfo info in infoList)
            {
                DrawSourceBlock(info);
            }
        }

        /// <summary>
        /// ソースブロックを描画する
        /// </summary>
        /// <param name="info"></param>
        private void DrawSourceBlock(ValidateTimeInfo info)
        {
            // Each block gets the current layer data from the Tag along with its own info.
            TimeLineSourceBlock block = new TimeLineSourceBlock(_authMgr, _commandProcessor, _playControl, GetSourceLayerData(), info);
            // The width comes from EndTime - StartTime in pixels at the current zoom, and the left
            // edge comes from StartTime.
            block.Width = _scale.CalculatePixel(info.EndTime - info.StartTime);
            SetThumbnail(block);
            HookEvent(block);
            canvasLine.Children.Add(block);
            Canvas.SetLeft(block, _scale.CalculatePixel(info.StartTime));
            // A duplicate InfoId makes Add throw ArgumentException after the block is already on
            // the canvas.
            _sourceBlocks.Add(info.InfoId, block);
        }

        /// <summary>
        /// ブロックイベントフック
        /// </summary>
        /// <param name="block"></param>
        private void HookEvent(TimeLineSourceBlock block)
        {
            // Each handler attached here has a matching removal in ReleaseBlockEvent, which must
            // be kept in step with this method.
            block.MouseLeftButtonDown += new MouseButtonEventHandler(block_MouseLeftButtonDown);
            block.MouseLeftButtonUp += new MouseButtonEventHandler(block_MouseLeftButtonUp);
            block.MouseRightButtonUp += new MouseButtonEventHandler(block_MouseRightButtonUp);
            block.MouseMove += new MouseEventHandler(block_MouseMove);

            block.GotFocus += new RoutedEventHandler(block_GotFocus);
            block.LostFocus += new RoutedEventHandler(block_LostFocus);
        }

        /// <summary>
        /// ブロックイベント解放
        /// </summary>
        /// <param name="block"></param>
        private void ReleaseBlockEvent(TimeLineSourceBlock block)
        {
            // Each removal takes the method group again; delegate equality makes it detach the
            // handler added in HookEvent.
            block.MouseLeftButtonDown -= new MouseButtonEventHandler(block_MouseLeftButtonDown);
            block.MouseLeftButtonUp -= new MouseButtonEventHandler(block_MouseLeftButtonUp);
            block.MouseRightButtonUp -= new MouseButtonEventHandler(block_MouseRightButtonUp);
            block.MouseMove -= new MouseEventHandler(block_MouseMove);
            block.GotFocus -= new RoutedEventHandler(block_GotFocus);
            block.LostFocus -= new RoutedEventHandler(block_LostFocus);
        }

        /// <summary>
        /// サムネイル画像のセット
        /// </summary>
        /// <param name="block"></param>
        private void SetThumbnail(TimeLineSourceBlock block)
        {
            SourceLayerData layerData = GetSourceLayerData();

            // The checks are ordered: narration takes the fixed narration image, then a layer with
            // video gets a thumbnail made from its source path, then an audio-only layer takes the
            // fixed audio image. A layer with none of these keeps whatever image the block has.
            if (layerData.SourceType == SourceType.Narration)
            {
                // The relative URI is the contents folder resource joined directly with the image
                // file name resource.
                string path = Properties.Resources.FOLDER_NAME_CONTENTS + Properties.Resources.TIMELINE_THUMBNAIL_NARRATION;
                block.imgThumbnail.Source = AuthorCommonUtility.GetBitmapImage(new Uri(path, UriKind.Relative));
                return;
            }
            if (layerData.HasVideo)
            {
                block.CreateTumbnail(layerData.SourceInfo.SourceData.Path);
                return;
            }
            if (layerData.HasAudio)
            {
                string path = Properties.Resources.FOLDER_NAME_CONTENTS + Properties.Resources.TIMELINE_THUMBNAIL_AUDIO;
                block.imgThumbnail.Source = AuthorCommonUtility.GetBitmapImage(new Uri(path, UriKind.Relative));
            }
        }

        /// <summary>
        /// タグにソースレイヤデータをセットする
        /// </summary>
        /// <param name="layerData"></param>
        public void SetSourceLayer(SourceLayerData layerData)
        {
            // The Tag is the only place the layer data is kept, and it is overwritten on every
            // change event for this layer.
            this.Tag = layerData;
        }

        /// <summary>
        /// タグからソースレイヤデータを取得する
        /// </summary>
        /// <returns></returns>
        public SourceLayerData GetSourceLayerData()
        {
            // Returns null if no Tag is set, and throws InvalidCastException if the Tag holds
            // another type.
            return (SourceLayerData)this.Tag;
        }

        #endregion

        #region ソースブロックイベント

        /// <summary>
        /// ソースブロックフォーカスゲットイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void block_GotFocus(object sender, RoutedEventArgs e)
        {
            // The block's own Tag becomes the selected item in the view handler.
            _viewHandler.SetSelectedItem(((TimeLineSourceBlock)sender).Tag);
        }

        /// <summary>
        /// ソースブロックフォーカスロストイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void block_LostFocus(object sender, RoutedEventArgs e)
        {
            // Losing focus clears the selection.
            _viewHandler.SetSelectedItem(null);
        }

        /// <summary>
        /// ソースブロック情報更新
        /// </summary>
        /// <param name="target"></param>
        private void UpdateSourceBlock(TimeLineSourceBlock target)
        {
            // This is the only path that turns a dragged position into a model change.
            SourceLayerData lData = GetSourceLayerData();
            List<ValidateTimeInfo> infoList = lData.SourceInfo.ValidateTimeInfoList;
            ValidateTimeInfo targetInfo = target.GetValidateTimeInfo();
            // 指定座標から更新時間を求める
            long startTime = 0;
            //スナップ位置ある場合は、調整位置を使用する
            if (targetInfo.UpdateStartTime != 0)
            {
                // A nonzero UpdateStartTime is the time snapped to during the drag. A snap to time
                // 0 cannot be told apart from no snap, so the pixel conversion is used then.
                startTime = targetInfo.UpdateStartTime;
            }
            else
            {
                startTime = _scale.CalculateTime(Canvas.GetLeft(target));
            }

            // The duration is kept and only the start moves.
            long endTime = startTime + targetInfo.Duration;
            // 時間が被らないこと
            foreach (ValidateTimeInfo info in infoList)
            {
                // The four checks treat ranges as half-open [start, end), so blocks that only
                // touch are allowed. For example, with another block at 1000-2000, a start of 1500
                // and a duration of 800 is rejected, while a start of 2000 and an end of 2800
                // passes every check.
                if (info.InfoId == targetInfo.InfoId)
                {
                    continue;
                }
                if (info.StartTime <= startTime && startTime < info.EndTime)
                {
                    // No model change was made, so repositioning puts the dragged block back at
                    // its stored StartTime.
                    RePositioningSourceBlock();
                    return;
                }
                if (info.StartTime < endTime && endTime <= info.EndTime)
                {
                    RePositioningSourceBlock();
                    return;
                }
                if (startTime <= info.StartTime && info.StartTime < endTime)
                {
                    RePositioningSourceBlock();
                    return;
                }
                if (startTime < info.EndTime && info.EndTime <= endTime)
                {
                    RePositioningSourceBlock();
                    return;
                }
            }

            // ナレーションと動画で処理を分ける
            IUiCommand command;
            // Narration changes the StartTime of the layer's existing NarrationData object in
            // place before building the command. Other sources get a new info that copies the id
            // and SourceStartTime and has the end set to start plus duration.
            if (lData.SourceType == SourceType.Narration)
            {
                // 更新前の状態を退避
                NarrationData updInfo = lData.SourceInfo.NarrationData;
                updInfo.StartTime = startTime;
                command = new UpdateNarrationUiCommand(_project, updInfo, false);
            }
            else
            {
                // 更新情報を生成
                ValidateTimeInfo info = new ValidateTimeInfo();
                ValidateTimeInfo baseInfo = target.GetValidateTimeInfo();
                info.InfoId = baseInfo.InfoId;
                info.SourceStartTime = baseInfo.SourceStartTime;
                info.StartTime = startTime;
                info.EndTime = startTime + baseInfo.Duration;

                command = new UpdateValidateTimeInfoUiCommand(_project, info);
            }
            // The block's new position reaches the model only through this command.
            _commandProcessor.Do(command,true);
        }

        /// <summary>
        /// 余白部分クリック処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridSourceContents_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Marking the event handled stops it bubbling further, and listeners are told with a
            // Select event that empty space was clicked.
            e.Handled = true;         
             if(SelectTimeLineCompleted != null)
            {
                TimeLineUiUpdatedEventArgs arg = new TimeLineUiUpdatedEventArgs(TimeLineEventType.Select);
                SelectTimeLineCompleted(this, arg);
            }
        }
        #endregion

        #region ソースブロックドラッグイベント

        /// <summary>
        /// ソースブロックドラッグ開始
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void block_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The flag gates MouseMove and MouseLeftButtonUp, so moves without a prior left press
            // are ignored.
            _isDrag = true;
            _playControl.SetVideoPlayerStatus(VideoPlayerStatus.Pause);
            TimeLineSourceBlock block = sender as TimeLineSourceBlock;
            _project.SourceLayers.SelectedId = block.LayerData.LayerId;
            Panel.SetZIndex(block, 1);
            // The block is raised above its siblings and made half transparent while it is
            // dragged.
            block.Opacity = 0.5;
            // The offset inside the block keeps the grab point under the pointer, and the canvas
            // position is kept so the release can tell whether anything moved.
            _dragOffset = e.GetPosition(block);
            _mouseDownPosition = e.GetPosition(canvasLine);
            // Capturing the mouse lets move and release events reach the block even when the
            // pointer leaves it.
            block.CaptureMouse();
        }

        /// <summary>
        /// ソースブロックドラッグ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void block_MouseMove(object sender, MouseEventArgs e)
        {
            if (_isDrag == true)
            {
                TimeLineSourceBlock block = sender as TimeLineSourceBlock;
                // 位置を更新
                Point pt = e.GetPosition(canvasLine);
                // For example, a block grabbed 20 px from its left with the pointer at x=320 gets
                // a left edge of 300.
                double posX = pt.X - _dragOffset.X;
                // Canvasからはみ出す方向はずらさない
                block.GetValidateTimeInfo().UpdateStartTime = 0;
                // A block pushed past either end of the canvas is clamped there without snapping.
                if (posX <= 0)
                {
                    Canvas.SetLeft(block, 0);
                    return;
                }
                else if (posX >= canvasLine.ActualWidth - block.ActualWidth)
                {
                    Canvas.SetLeft(block, canvasLine.ActualWidth - block.ActualWidth);
                    return;
                }
                // 他のブロックに近接したら調整する
                posX = AjustNearBlock(block.GetValidateTimeInfo(), posX);
                // Only the on-screen position changes during a drag; the model is untouched until
                // release.
                Canvas.SetLeft(block, posX);
            }
        }
        
        /// <summary>
        /// ソースブロックドラッグ終了
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void block_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Releasing without a preceding press on a block does nothing.
            if (_isDrag == true)
            {
                // ドラッグフラグOFF
                _isDrag = false;

                // ドラッグ操作を解除
                TimeLineSourceBlock block = sender as TimeLineSourceBlock;
                // Focus raises GotFocus, which selects the block's item.
                block.Focus();
                Panel.SetZIndex(block, 0);
                block.Opacity = 1;
                block.ReleaseMouseCapture();
                // Only a change in X counts, so a click or a purely vertical drag does not update
                // the model.
                if (MousePositionChanged(e.GetPosition(canvasLine)) == true)
                {

                    UpdateSourceBlock(block);
                }
            }
        }

        /// <summary>
        /// ソースブロック右クリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void block_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            // A right click selects the block and its layer without starting a drag.
            TimeLineSourceBlock block = sender as TimeLineSourceBlock;
            block.Focus();
            _project.SourceLayers.SelectedId = block.LayerData.LayerId;
        }

        /// <summary>
        /// 他のブロックと近接している場合に、近接しているブロックの境界線に吸着させる
        /// </summary>
        /// <param name="targetInfo"></param>
        /// <param name="posX"></param>
        private double AjustNearBlock(ValidateTimeInfo targetInfo, double posX)
        {
            // Blocks in every layer are checked, with a tolerance of 5 px on either side of each
            // edge. The break leaves only the inner loop, so within a layer the first match wins,
            // but a match in a later layer overrides an earlier one. Every check uses the
            // unadjusted posX.
            double adjustPosX = posX;

            // 更新前ソースデータに情報を退避
            targetInfo.UpdateStartTime = 0;

            SourceLayerData[] slList = _project.SourceLayers.GetSourceLayers();
            // The width is taken from the stored times, so it matches the width the block was
            // drawn with.
            double targetWidth = _scale.CalculatePixel(targetInfo.EndTime - targetInfo.StartTime);
            foreach( SourceLayerData layer in slList)
            {
                foreach( ValidateTimeInfo info in layer.SourceInfo.ValidateTimeInfoList)
                {
                    // Only the dragged block itself is skipped; a block in another layer with the
                    // same InfoId is still a snap target.
                    if (CheckSameBlock(layer.LayerId, info.InfoId, targetInfo.InfoId))
                    {
                        continue;
                    }

                    double blockStartPosX = _scale.CalculatePixel(info.StartTime);
                    double blockEndPosX = _scale.CalculatePixel(info.EndTime);
                    double targetEndPosX = posX + targetWidth;

                    //　前側の境界と一致する場合
                    if (blockStartPosX - 5 <= posX && posX <= blockStartPosX + 5)
                    {
                        adjustPosX = blockStartPosX;
                        targetInfo.UpdateStartTime = info.StartTime;
                        break;
                    }
                    //　後ろ側の境界と一致する場合
                    if (blockEndPosX - 5 <= posX && posX <= blockEndPosX + 5)
                    {
                        adjustPosX = blockEndPosX;
                        targetInfo.UpdateStartTime = info.EndTime;
                        break;
                    }
                    //　前側の境界と一致する場合
                    if (blockStartPosX - 5 <= targetEndPosX && targetEndPosX <= blockStartPosX + 5)
                    {
                        adjustPosX = blockStartPosX - targetWidth;
                        targetInfo.UpdateStartTime = info.StartTime - targetInfo.Duration;
                        break;
                    }
                    //　後ろ側の境界と一致する場合
                    if (blockEndPosX - 5 <= targetEndPosX && targetEndPosX <= blockEndPosX + 5)
                    {
                        adjustPosX = blockEndPosX - targetWidth;
                        targetInfo.UpdateStartTime = info.EndTime - targetInfo.Duration;
                        break;
                    }
                }
            }

            return adjustPosX;
        }

        /// <summary>
        /// IDが同じブロックかチェックする
        /// </summary>
        /// <param name="layerId"></param>
        /// <param name="infoId"></param>
        /// <param name="targetInfoId"></param>
        /// <returns></returns>
        private bool CheckSameBlock(int layerId , int infoId , int targetInfoId)
        {
            // Both the layer and the info id must match, because info ids repeat across layers.
            return layerId == GetSourceLayerData().LayerId && infoId == targetInfoId;
        }

        /// <summary>
        /// ドラッグ開始時マウス位置と、ドラッグ終了時マウス位置を比較し
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        private bool MousePositionChanged(Point pt)
        {
            // The doubles are compared exactly, so any horizontal movement at all counts as a
            // change.
            if (_mouseDownPosition.X == pt.X)
            {
                return false;
            }
            return true;
        }
        #endregion
        /// <summary>
        /// 背景色変更
        /// </summary>
        /// <param name="color"></param>
        public void UpdateBackground(SolidColorBrush color)
        {
            // Replaces the background brush of the whole row grid.
            gridSourceContents.Background = color;
        }

        #region メンバ変数
        /// <summary>
        /// ソースブロックリスト
        /// </summary>
        private Dictionary<int, TimeLineSourceBlock> _sourceBlocks = null;
        /// <summary>
        /// バーのドラッグオフセット
        /// </summary>
        private Point _dragOffset = new Point();
        /// <summary>
        /// ドラッグ状態
        /// </summary>
        private Boolean _isDrag = false;
        /// <summary>
        /// マウスドラッグ開始ポイント
        /// </summary>
        private Point _mouseDownPosition = new Point();
        #endregion

    }
}
