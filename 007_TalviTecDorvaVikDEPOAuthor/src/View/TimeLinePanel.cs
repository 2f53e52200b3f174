/*
 * Shows the project's timelines as rows of equal height, with headers stacked on the left and
 * contents on the right, and draws one block per project item on the caption, time index, capture
 * and tag rows. A TimeLineScale, shared with the TimeLineSet and every block, converts between
 * time and pixels and holds the playback position, which stays in step with the play control both
 * ways. Dragging or resizing a block turns its pixels into times and submits an update command,
 * and a rejected command shows a message and redraws.
 */
using System;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.DEPOAuthor.Model.ViewHandler;
using TalviTec.DorvaVik.DEPOAuthor.ViewModel;
using TalviTec.DorvaVik.Author.ProjectManager;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.DEPOAuthor.Model;
using TalviTec.DorvaVik.Framework;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
    /// <summary>
    /// タイムラインパネル：TimeLineSet のタイムラインを上から順に、左にヘッダ、右にコンテンツで並べる
    /// </summary>
    public partial class TimeLinePanel : UserControl, IAuthorWindow
    {
        /// <summary>
        /// タイムライン1本の高さ
        /// </summary>
        private const double TIME_LINE_HEIGHT = 40;

        /// <summary>
        /// Set once in the constructor. _scale is also handed to the TimeLineSet and to every
        /// block, so all of them convert time and pixels the same way.
        /// </summary>
        private readonly IAuthorViewHandler _viewHandler;
        private readonly IAuthorMgr _authorMgr;
        private readonly IUiCommandProcessor _commandProcessor;
        private readonly IPlayControl _playControl;
        private readonly TimeLineScale _scale;
        private readonly TimeLineSet _timeLineSet;

        /// <summary>
        /// Re-raised from the TimeLineSet's events of the same names, with this panel as the
        /// sender.
        /// </summary>
        public event TimeLinePanelUpdatedEventHandler SelectTimeLineCompleted;
        public event TimeLinePanelUpdatedEventHandler ReorderTimeLineCompleted;
        public event TimeLinePanelUpdatedEventHandler CreateTimeLineCompleted;
        public event TimeLinePanelUpdatedEventHandler DeleteTimeLineCompleted;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="viewHandler">ビューハンドラ</param>
        /// <param name="toolMgr">ツールマネージャ（IAuthorMgr）</param>
        /// <param name="commandProcessor">コマンドプロセッサ</param>
        /// <param name="playControl">再生コントロール</param>
        public TimeLinePanel(IAuthorViewHandler viewHandler, IToolMgr toolMgr, IUiCommandProcessor commandProcessor, IPlayControl playControl)
        {
            // InitializeComponent must run first so the XAML elements (stackHeader, stackContents,
            // gridContents, rectCursor) exist before ShowTimeLines uses them.
            InitializeComponent();

            _viewHandler = viewHandler;
            // The tool manager must also be an IAuthorMgr; otherwise the cast throws
            // InvalidCastException.
            _authorMgr = (IAuthorMgr)toolMgr;
            _commandProcessor = commandProcessor;
            _playControl = playControl;
            _scale = new TimeLineScale(0);
            // The scale needs the total duration before any row is laid out, because UpdateScale
            // sizes gridContents from it.
            _scale.Duration = _authorMgr.Project.SourceLayers.GetAllDuration();

            _timeLineSet = new TimeLineSet(viewHandler, _authorMgr, commandProcessor, playControl, _scale);
            _timeLineSet.SelectTimeLineCompleted += TimeLineSet_SelectTimeLineCompleted;
            _timeLineSet.ReorderTimeLineCompleted += TimeLineSet_ReorderTimeLineCompleted;
            _timeLineSet.CreateTimeLineCompleted += TimeLineSet_CreateTimeLineCompleted;
            _timeLineSet.DeleteTimeLineCompleted += TimeLineSet_DeleteTimeLineCompleted;
            // Any change to the list, such as an add, a removal or a reorder, rebuilds both stacks
            // through ShowTimeLines.
            _timeLineSet.ListTimeLine.CollectionChanged += ListTimeLine_CollectionChanged;

            _scale.PositionChanged += _scale_PositionChanged;
            _scale.MagnificationChanged += _scale_MagnificationChanged;
            // Dispose removes the handlers on the project and the play control again, while the
            // handlers on _scale and _timeLineSet stay attached.
            _authorMgr.Project.SourceLayerStateUpdated += Project_SourceLayerStateUpdated;
            _authorMgr.Project.CaptionStateUpdated += Project_CaptionStateUpdated;
            _authorMgr.Project.TimeIndexStateUpdated += Project_TimeIndexStateUpdated;
            _authorMgr.Project.CaptureCommandStateUpdated += Project_CaptureCommandStateUpdated;
            _playControl.PlayerTimeChanged += _playControl_PlayerTimeChanged;

            // Builds the initial rows and blocks once all handlers are attached.
            ShowTimeLines();
        }

        #region タイムライン操作（MainWindow から）

        /// <summary>
        /// 取り込み後のタイムラインの初期化：全体の長さが収まる倍率にする
        /// </summary>
        public void InitializeTimeLine()
        {
            // Unlike the source layer handler, which changes the magnification only when the
            // duration no longer fits, this method always recomputes it.
            _scale.Duration = _authorMgr.Project.SourceLayers.GetAllDuration();
            _scale.SetMagnification();
        }

        /// <summary>
        /// タイムラインの構成を保存する
        /// </summary>
        public void SaveTimeLine()
        {
            _timeLineSet.SaveTimeLineInApplicationConfiguration();
        }

        /// <summary>
        /// ナレーションのレイヤーのタイムラインを追加する
        /// </summary>
        public void LoadTimeLineNarration()
        {
            _timeLineSet.LoadTimeLineNarration();
        }

        /// <summary>
        /// ソースのタイムラインを追加する
        /// </summary>
        public void AddTimeLine()
        {
            // Timelines created from here are always of the Source type.
            _timeLineSet.CreateTimeLine(TimeLineType.Source);
        }

        /// <summary>
        /// 選択中のタイムラインを削除する
        /// </summary>
        public void DeleteTimeLine()
        {
            // Only the Type of the selected timeline is passed to the TimeLineSet.
            _timeLineSet.DeleteTimeLine(_timeLineSet.CurrentSelectedTimeLine.Type);
        }

        /// <summary>
        /// 選択中のタイムラインを上下に移動する
        /// </summary>
        public void ReorderTimeLine(ReorderTimeLineDirection direction)
        {
            _timeLineSet.ReorderTimeLine(direction);
        }

        /// <summary>
        /// These four queries pass the TimeLineSet's flags through, so callers can check them
        /// before calling AddTimeLine, DeleteTimeLine or ReorderTimeLine.
        /// </summary>
        public bool CanAddTimeLine()
        {
            return _timeLineSet.IsAddTimeLine;
        }

        public bool CanRemoveTimeLine()
        {
            return _timeLineSet.IsRemoveTimeLine;
        }

        public bool IsHighestTimeLine()
        {
            return _timeLineSet.IsHighestTimeLine;
        }

        public bool IsLowestTimeLine()
        {
            return _timeLineSet.IsLowestTimeLine;
        }

        public TimeLine GetCurrentSelectedTimeLine()
        {
            return _timeLineSet.CurrentSelectedTimeLine;
        }

        #endregion

        #region 表示

        /// <summary>
        /// TimeLineSet の並びどおりにヘッダとコンテンツを並べ直す
        /// </summary>
        private void ShowTimeLines()
        {
            // Both stacks are cleared before refilling, so a rebuild after a list change leaves no
            // stale rows. Header i and contents i are added together and share row i.
            stackHeader.Children.Clear();
            stackContents.Children.Clear();
            foreach (TimeLine line in _timeLineSet.ListTimeLine)
            {
                // Each line's header and contents are cast to FrameworkElement so their height can
                // be set. Both get TIME_LINE_HEIGHT (40), which lines up the left and right rows.
                FrameworkElement header = (FrameworkElement)line.TimeLineHeader;
                FrameworkElement contents = (FrameworkElement)line.TimeLineContents;
                header.Height = TIME_LINE_HEIGHT;
                contents.Height = TIME_LINE_HEIGHT;
                stackHeader.Children.Add(header);
                stackContents.Children.Add(contents);
            }
            // The rows are new or reordered, so the width, the cursor and every block are
            // refreshed.
            UpdateScale();
            DrawBlocks();
        }

        /// <summary>
        /// コンテンツの幅と再生位置の線を倍率に合わせる
        /// </summary>
        private void UpdateScale()
        {
            // Example: if CalculatePixel maps the full duration to 2400, gridContents becomes 2400
            // wide, and the cursor's left edge goes to the pixel for the current position.
            gridContents.Width = _scale.CalculatePixel(_scale.Duration);
            Canvas.SetLeft(rectCursor, _scale.CalculatePixel(_scale.Position));
        }

        private void ListTimeLine_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            ShowTimeLines();
        }

        private void Project_SourceLayerStateUpdated(object sender, SourceLayersUpdatedEventArgs e)
        {
            // The total duration may have grown or shrunk, so it is read again first.
            _scale.Duration = _authorMgr.Project.SourceLayers.GetAllDuration();
            // 今の倍率に収まらなくなったときだけ倍率を下げる
            if (_scale.CalculateSize(_scale.Magnification) < 0)
            {
                _scale.SetMagnification();
            }
            // Blocks are not redrawn here; only the content width and the cursor follow the new
            // duration.
            UpdateScale();
        }

        private void _scale_MagnificationChanged(object sender, EventArgs e)
        {
            // A new magnification changes every pixel position, so the width, the cursor and all
            // blocks are recomputed.
            UpdateScale();
            DrawBlocks();
        }

        private void Project_CaptionStateUpdated(object sender, CaptionDatasUpdatedEventArgs e)
        {
            // Any caption, time index or capture command change redraws every block row, not only
            // the row affected.
            DrawBlocks();
        }

        private void Project_TimeIndexStateUpdated(object sender, TimeIndexesUpdatedEventArgs e)
        {
            DrawBlocks();
        }

        private void Project_CaptureCommandStateUpdated(object sender, CaptureCommandsUpdatedEventArgs e)
        {
            DrawBlocks();
        }

        /// <summary>
        /// ブロックのドラッグで動いた位置に再生位置を合わせる
        /// </summary>
        private void _scale_PositionChanged(object sender, EventArgs e)
        {
            // The cursor moves first. SetVideoPlayerTime is skipped when the player already
            // reports this time, so a position that came from _playControl_PlayerTimeChanged is
            // not sent back to the player.
            Canvas.SetLeft(rectCursor, _scale.CalculatePixel(_scale.Position));
            if (_playControl.PlayerTime != _scale.Position)
            {
                _playControl.SetVideoPlayerTime(_scale.Position);
            }
        }

        private void _playControl_PlayerTimeChanged(object sender, PlayerTimeEventArgs e)
        {
            // This is the player-to-timeline direction of the position sync;
            // _scale_PositionChanged handles the reverse direction.
            _scale.Position = e.PlayerTime;
        }

        #endregion

        #region ブロック

        /// <summary>
        /// 表示テキスト・タイムインデックス・キャプチャ・タグのタイムラインに、プロジェクトのデータのブロックを置き直す
        /// </summary>
        private void DrawBlocks()
        {
            // Rows of other types (Source, Page, Point, Mouse) get no blocks from this method.
            IVideoProject project = _authorMgr.Project;
            foreach (TimeLine line in _timeLineSet.ListTimeLine)
            {
                switch (line.Type)
                {
                    case TimeLineType.Caption:
                        // Each case clears its canvas before adding blocks, so repeated redraws
                        // never duplicate them.
                        Canvas captionCanvas = ClearCanvas(((TimeLineCaptionContents)line.TimeLineContents).canvasLine);
                        foreach (CaptionData caption in project.CaptionDataTable.GetCaptionDataList())
                        {
                            var block = new TimeLineCaptionBlock(project, _commandProcessor, _playControl, _scale, caption);
                            // A move keeps the caption's length, while resizing either edge lets
                            // the changed edge be recomputed.
                            block.BlockMoveEnded += b => UpdateCaption(b, true);
                            block.BlockLeftResized += b => UpdateCaption(b, false);
                            block.BlockRightResized += b => UpdateCaption(b, false);
                            // SetAdorner waits for Loaded, which comes after the block has been
                            // added to the canvas and is part of the visual tree.
                            block.Loaded += delegate { block.SetAdorner(); };
                            AddBlock(captionCanvas, block, caption.StartTime, caption.EndTime);
                        }
                        break;
                    case TimeLineType.Time:
                        Canvas indexCanvas = ClearCanvas(((TimeLineTimeIndexContents)line.TimeLineContents).canvasLine);
                        TimeIndexItem[] indexes = project.TimeIndexTable.GetTimeIndexes();
                        for (int i = 0; i < indexes.Length; i++)
                        {
                            // 次のタイムインデックス（最後は全体の終わり）までの幅で置く
                            long end = (i + 1 < indexes.Length) ? indexes[i + 1].Position : project.SourceLayers.GetAllDuration();
                            // Example: indexes at 0, 5000 and 12000 with a total duration of 20000
                            // give blocks spanning 0–5000, 5000–12000 and 12000–20000.
                            var block = new TimeLineTimeIndexBlock(project, _commandProcessor, _playControl, _scale, indexes[i]);
                            // Both moving and resizing a time index only update its Position,
                            // taken from the block's left edge.
                            block.BlockMoveEnded += UpdateTimeIndex;
                            block.BlockResizeEnded += UpdateTimeIndex;
                            block.Loaded += delegate { block.SetAdorner(); };
                            AddBlock(indexCanvas, block, indexes[i].Position, end);
                        }
                        break;
                    case TimeLineType.Capture:
                        Canvas captureCanvas = ClearCanvas(((TimeLineCaptureContents)line.TimeLineContents).canvasLine);
                        foreach (ICaptureCommand command in project.VoiceImageData.GetCaptureCommandList(CaptureCommandType.Capture))
                        {
                            // Each capture block also receives the CaptureInfo that the command
                            // refers to through ReferenceCaptureId.
                            var block = new TimeLineCaptureBlock(_authorMgr, _commandProcessor, _playControl, _scale, command,
                                                                 project.VoiceImageData.GetCaptureInfo(command.ReferenceCaptureId));
                            // Capture blocks raise one resize event for either edge, while tag
                            // blocks below raise separate left and right events; all of these are
                            // treated as non-move updates.
                            block.BlockMoveEnded += b => UpdateCaptureCommand(b, b.GetCaptureCommand(), true);
                            block.BlockResizeEnded += b => UpdateCaptureCommand(b, b.GetCaptureCommand(), false);
                            block.Loaded += delegate { block.SetAdorner(); };
                            AddBlock(captureCanvas, block, command.StartPosition, command.EndPosition);
                        }
                        break;
                    case TimeLineType.Tag:
                        Canvas tagCanvas = ClearCanvas(((TimeLineTagContents)line.TimeLineContents).canvasLine);
                        foreach (ICaptureCommand command in project.VoiceImageData.GetCaptureCommandList(CaptureCommandType.Tag))
                        {
                            var block = new TimeLineTagBlock(project, _commandProcessor, _playControl, command, _scale);
                            block.BlockMoveEnded += b => UpdateCaptureCommand(b, b.GetCaptureCommand(), true);
                            block.BlockLeftResized += b => UpdateCaptureCommand(b, b.GetCaptureCommand(), false);
                            block.BlockRightResized += b => UpdateCaptureCommand(b, b.GetCaptureCommand(), false);
                            block.Loaded += delegate { block.SetAdorner(); };
                            AddBlock(tagCanvas, block, command.StartPosition, command.EndPosition);
                        }
                        break;
                }
            }
        }

        private static Canvas ClearCanvas(Canvas canvas)
        {
            canvas.Children.Clear();
            return canvas;
        }

        /// <summary>
        /// 開始から終了までの位置と幅でブロックを置く。選んだブロックのデータが選択項目になる（削除の対象）
        /// </summary>
        private void AddBlock(Canvas canvas, FrameworkElement block, long startTime, long endTime)
        {
            // The width is the pixel length of the span, not of the end position: a span from 2000
            // to 5000 is placed at the pixel for 2000 and sized as CalculatePixel(3000).
            block.Width = _scale.CalculatePixel(endTime - startTime);
            block.Height = TIME_LINE_HEIGHT;
            Canvas.SetLeft(block, _scale.CalculatePixel(startTime));
            // Focus drives selection: the block's Tag becomes the handler's selected item, and
            // losing focus clears it to null.
            block.GotFocus += (sender, e) => _viewHandler.SetSelectedItem(block.Tag);
            block.LostFocus += (sender, e) => _viewHandler.SetSelectedItem(null);
            canvas.Children.Add(block);
        }

        /// <summary>
        /// 動かしたブロックの新しい開始・終了時間：移動は長さを保つ。端の変更は位置と幅から求め、動いていない端の時間は保つ
        /// </summary>
        private void GetBlockTimes(FrameworkElement block, long startTime, long endTime, bool isMove, out long newStart, out long newEnd)
        {
            // The half-pixel test keeps an edge's stored time when that edge did not really move,
            // so converting pixels back to time cannot shift it by rounding. Example: if
            // CalculatePixel(1000) is 10.0 and the left edge is at 10.3, the start stays 1000; at
            // 25 it becomes CalculateTime(25).
            double left = Canvas.GetLeft(block);
            newStart = (Math.Abs(left - _scale.CalculatePixel(startTime)) < 0.5) ? startTime : _scale.CalculateTime(left);
            double right = left + block.Width;
            // A move keeps the duration exactly: a block from 1000 to 3000 moved to a new start of
            // 4000 gets an end of 6000.
            newEnd = isMove ? newStart + (endTime - startTime)
                   : (Math.Abs(right - _scale.CalculatePixel(endTime)) < 0.5) ? endTime : _scale.CalculateTime(right);
        }

        private void UpdateCaption(TimeLineCaptionBlock block, bool isMove)
        {
            // The caption object is changed in place with the new times and then passed to
            // UpdateCaptionUiCommand.
            CaptionData caption = block.GetCaptionData();
            long start, end;
            GetBlockTimes(block, caption.StartTime, caption.EndTime, isMove, out start, out end);
            caption.StartTime = start;
            caption.EndTime = end;
            DoBlockCommand(new UpdateCaptionUiCommand(_authorMgr.Project, caption));
        }

        private void UpdateTimeIndex(TimeLineTimeIndexBlock block)
        {
            TimeIndexItem item = block.GetTimeIndex();
            // Only the left edge matters for a time index; its end comes from the next index when
            // the blocks are redrawn.
            item.Position = _scale.CalculateTime(Canvas.GetLeft(block));
            DoBlockCommand(new UpdateTimeIndexUiCommand(_authorMgr.Project, item));
        }

        private void UpdateCaptureCommand(FrameworkElement block, ICaptureCommand command, bool isMove)
        {
            // The setters are on the concrete CaptureCommand, so the interface is cast. The
            // original positions are read from command before they are overwritten.
            CaptureCommand updated = (CaptureCommand)command;
            long start, end;
            GetBlockTimes(block, command.StartPosition, command.EndPosition, isMove, out start, out end);
            updated.StartPosition = start;
            updated.EndPosition = end;
            DoBlockCommand(new UpdateCaptureCommandUiCommand(_authorMgr.Project, updated));
        }

        /// <summary>
        /// ブロックの変更を実行する。拒否されたらメッセージを出してブロックを元の位置に戻す
        /// </summary>
        private void DoBlockCommand(IUiCommand command)
        {
            try
            {
                // Runs the update through the command processor; only MdApplicationException is
                // caught, and any other exception propagates.
                _commandProcessor.Do(command, true);
            }
            catch (MdApplicationException e)
            {
                MessageBox.Show(e.Message, Properties.Resources.TITLE_MSG, MessageBoxButton.OK, MessageBoxImage.Error);
                DrawBlocks();
            }
        }

        #endregion

        #region TimeLineSet のイベント

        private void TimeLineSet_SelectTimeLineCompleted(object sender, TimeLineSetUpdatedEventArgs e)
        {
            // Each forwarder raises its event only when it has subscribers, passes along just the
            // timeline Type, and uses this panel as the sender.
            if (SelectTimeLineCompleted != null)
            {
                SelectTimeLineCompleted(this, new TimeLinePanelUpdatedEventArgs(e.Type));
            }
        }

        private void TimeLineSet_ReorderTimeLineCompleted(object sender, TimeLineSetUpdatedEventArgs e)
        {
            if (ReorderTimeLineCompleted != null)
            {
                ReorderTimeLineCompleted(this, new TimeLinePanelUpdatedEventArgs(e.Type));
            }
        }

        private void TimeLineSet_CreateTimeLineCompleted(object sender, TimeLineSetUpdatedEventArgs e)
        {
            if (CreateTimeLineCompleted != null)
            {
                CreateTimeLineCompleted(this, new TimeLinePanelUpdatedEventArgs(e.Type));
            }
        }

        private void TimeLineSet_DeleteTimeLineCompleted(object sender, TimeLineSetUpdatedEventArgs e)
        {
            if (DeleteTimeLineCompleted != null)
            {
                DeleteTimeLineCompleted(this, new TimeLinePanelUpdatedEventArgs(e.Type));
            }
        }

        #endregion

        #region IAuthorWindow

        /// <summary>
        /// Selection and status are not shown by this panel; both methods do nothing.
        /// </summary>
        public void SetSelectedItem(Object selectedItem)
        {
        }

        /// <summary>
        /// プレビューでは編集できないようにする（スクロールはできる）
        /// </summary>
        public void SetApplicationMode(ApplicationMode mode)
        {
            // Disabling the two stacks blocks input to the headers and blocks in Preview; any
            // other mode enables them again.
            stackHeader.IsEnabled = (mode != ApplicationMode.Preview);
            stackContents.IsEnabled = (mode != ApplicationMode.Preview);
        }

        public void SetStatus(string status)
        {
        }

        public void Dispose()
        {
            // Unsubscribes from the list, the project and the play control so they no longer call
            // into this panel.
            _timeLineSet.ListTimeLine.CollectionChanged -= ListTimeLine_CollectionChanged;
            _authorMgr.Project.SourceLayerStateUpdated -= Project_SourceLayerStateUpdated;
            _authorMgr.Project.CaptionStateUpdated -= Project_CaptionStateUpdated;
            _authorMgr.Project.TimeIndexStateUpdated -= Project_TimeIndexStateUpdated;
            _authorMgr.Project.CaptureCommandStateUpdated -= Project_CaptureCommandStateUpdated;
            _playControl.PlayerTimeChanged -= _playControl_PlayerTimeChanged;
        }

        #endregion
    }
}
