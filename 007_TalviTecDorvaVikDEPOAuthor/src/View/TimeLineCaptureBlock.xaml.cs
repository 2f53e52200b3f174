/*
 * Shows one capture command as a block on a timeline canvas, with a thumbnail, a title and a
 * tooltip of its start time. The command object is kept in Tag, so GetCaptureCommand returns
 * whatever SetCaptureCommand last stored. Dragging runs through mouse-down, mouse-move and
 * mouse-up on the block. Those handlers move the block inside its parent canvas and raise
 * BlockMoveEnded. Resizing runs through the adorner that SetAdorner attaches and raises
 * BlockResizeEnded. The context-menu handlers build delete or delete-all commands for the shared
 * command processor, or open the command's settings dialog.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

using TalviTec.DorvaVik.AuthorCommon.Model;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.ProjectManager;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.DEPOAuthor.Model;
using TalviTec.DorvaVik.DEPOAuthor.Properties;
using TalviTec.DorvaVik.DEPOAuthor.ViewModel;
using TalviTec.DorvaVik.Framework;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
    /// <summary>
    /// TimeLineCaptureBlock.xaml の相互作用ロジック
    /// </summary>
    public partial class TimeLineCaptureBlock : UserControl, ICaptureCommandIconControl
    {
        private readonly IUiCommandProcessor _commandProcessor;
        private readonly IPlayControl _playControl;
        private readonly IVideoProject _project;
        private readonly TimeLineScale _scale;
        /// <summary>
        /// Set only by SetAdorner. SetEnabledAdorner reads it, so SetAdorner has to run first.
        /// </summary>
        private AdornerLayer _aLayer;
        private IAuthorMgr _authMgr;

        /// <summary>
        /// Cursor position inside the block at mouse-down. Moves subtract it so the same point of
        /// the block stays under the cursor, instead of the left edge jumping to the cursor.
        /// </summary>
        private Point _dragOffset;
        private bool _isDrag;
        /// <summary>
        /// Cursor position in the parent canvas at mouse-down. Mouse-up compares its X with the
        /// release point to decide whether a move happened.
        /// </summary>
        private Point _mouseDownPosition;

        public TimeLineCaptureBlock(IAuthorMgr authMgr, IUiCommandProcessor commandProcessor,
                                IPlayControl playControl, TimeLineScale scale,
                                ICaptureCommand captureCommand, CaptureInfo captureInfo)
        {
            InitializeComponent();

            _authMgr = authMgr;
            // The cast requires the author manager's project to be an IVideoProject; any other
            // project type throws InvalidCastException here.
            _project = ((IVideoProject) authMgr.Project);

            _commandProcessor = commandProcessor;
            _scale = scale;
            _playControl = playControl;

            SetCaptureCommand(captureCommand, captureInfo);
        }

        #region ICaptureCommandIconControl メンバー

        public ICaptureCommand GetCaptureCommand()
        {
            // Casts Tag back to the command, so anything other than an ICaptureCommand stored in
            // Tag makes this throw.
            return (ICaptureCommand) Tag;
        }

        public void SetCaptureCommand(ICaptureCommand captureCommand, CaptureInfo captureInfo)
        {
            Tag = captureCommand;

            imgThumbnail.Source = AuthorCommonUtility.GetBitmapImage(captureInfo.SmallSizeFilePath);
            tblTitle.Text = captureInfo.Title;
            // The start position is read as milliseconds, cast to int and turned into a time code
            // by ConvertTimeView.
            ToolTip = ConvertTimeView((int) (captureCommand.StartPosition));
        }

        #endregion

        public event BlockMoveEndedEventHandler BlockMoveEnded;
        public event BlockResizeEndedEventHandler BlockResizeEnded;

        /// <summary>
        /// リサイジングアダーナーを取り付ける
        /// </summary>
        public void SetAdorner()
        {
            _aLayer = AdornerLayer.GetAdornerLayer(this);
            var resizingAdorner = new ResizingAdorner(this, false);
            resizingAdorner.PreviewMouseLeftButtonUp += resizingAdorner_PreviewMouseLeftButtonUp;
            resizingAdorner.DragDeltaLeft += resizingAdorner_DragDeltaLeft;

            _aLayer.Add(resizingAdorner);
        }

        /// <summary>
        /// Adornerの有効無効（ドラッグ中のリサイズを防ぐ為）
        /// </summary>
        public void SetEnabledAdorner(bool isEnabled)
        {
            _aLayer.IsEnabled = isEnabled;
        }

        /// <summary>
        /// ブロックのリサイズ
        /// </summary>
        private void resizingAdorner_DragDeltaLeft(FrameworkElement adornedElement, double posX, double width)
        {
            _playControl.SetVideoPlayerStatus(VideoPlayerStatus.Play);

            // Dragging the left edge past the canvas start pins the block at 0 and takes the
            // overshoot off the width: posX -10 with width 100 gives width 90 at left 0.
            if (posX <= 0)
            {
                adornedElement.Width = width + posX;
                Canvas.SetLeft(adornedElement, 0);

                // The scale position follows the block's left edge, converted from pixels to time,
                // so the current time tracks the start being edited.
                _scale.Position = _scale.CalculateTime(0);
            }
            else
            {
                adornedElement.Width = width;
                Canvas.SetLeft(adornedElement, posX);

                _scale.Position = _scale.CalculateTime(posX);
            }
        }


        /// <summary>
        /// ブロックのリサイズ終了
        /// </summary>
        private void resizingAdorner_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Fires on any left-button release over the adorner, which is treated as the end of a
            // resize.
            if (BlockResizeEnded != null)
            {
                BlockResizeEnded(this);
            }
        }

        #region イベント処理

        private void menuItemDelete_Click(object sender, RoutedEventArgs e)
        {
            var captureCommand = GetCaptureCommand();

            // Only this block's command is removed, identified by its CommandId.
            IUiCommand uiCommand = new DeleteCaptureCommandUiCommand(_project, captureCommand.CommandId);

            DoCommand(uiCommand);
        }

        private void menuItemAllDelete_Click(object sender, RoutedEventArgs e)
        {
            // The default button is No, so pressing Enter keeps everything; any answer other than
            // Yes returns early.
            if (MessageBox.Show(Properties.Resources.MSG_SYNC_COMMAND_CLEAR_CONFIRMATION
                                , Properties.Resources.TITLE_MSG
                , MessageBoxButton.YesNo
                                , MessageBoxImage.Asterisk
                , MessageBoxResult.No) != MessageBoxResult.Yes)
                return;

            IUiCommand uiCommand = new DeleteAllCaptureCommandUiCommand(_project);

            DoCommand(uiCommand);
        }

        private void menuItemProperty_Click(object sender, RoutedEventArgs e)
        {
            var captureCommand = GetCaptureCommand();

            // The dialog is disposed once it closes. Setting its owner to this block's window
            // keeps the modal dialog tied to that window.
            using (var dialog = new CaptureImageCommandSettingDialog(_project, _commandProcessor,
                                                                captureCommand, _playControl))
            {
                dialog.Owner = Window.GetWindow(this);
                dialog.ShowDialog();
            }
        }

        #endregion

        protected string ConvertTimeView(int time)
        {
            // The fixed date only carries the span so a DateTime format string can render it; for
            // example, time 65300 gives a time of day of 0:01:05.3 before formatting.
            var dt = new DateTime(2000, 1, 1);
            var ts1 = new TimeSpan(0, 0, 0, 0, time);

            return dt.Add(ts1).ToString(Properties.Resources.TIME_CODE_FORMAT_DECI_SEC);
        }

        #region ドラッグ&ドロップ-

        #region BlockMoveEnded

        public delegate void BlockMoveEndedEventHandler(TimeLineCaptureBlock block);

        #endregion

        #region BlockResizeEnded

        public delegate void BlockResizeEndedEventHandler(TimeLineCaptureBlock block);

        private void UserControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Set before anything else so MouseMove starts positioning at once; mouse-up is the
            // only place that clears it.
            _isDrag = true;

            _playControl.SetVideoPlayerStatus(VideoPlayerStatus.Play);

            var timeline = Parent as Canvas;

            // The block is raised above its siblings and made half transparent while dragged;
            // mouse-up restores z-index 0 and full opacity.
            Panel.SetZIndex(this, 1);
            Opacity = 0.5;

            _dragOffset = e.GetPosition(this);
            _mouseDownPosition = e.GetPosition(timeline);

            // Capturing the mouse keeps move and up events coming to this block even when the
            // cursor leaves it.
            CaptureMouse();
        }

        private void UserControl_MouseMove(object sender, MouseEventArgs e)
        {
            if (_isDrag)
            {
                var position = Mouse.GetPosition(Parent as Canvas);
                var posX = (position.X - _dragOffset.X);

                // The total source duration in pixels is the right bound, so the block's right
                // edge cannot pass the end of the media.
                var max = _scale.CalculatePixel(_project.SourceLayers.GetAllDuration());

                // Clamps the left edge into 0..max-ActualWidth: with max 500 and width 40, posX
                // 470 gives left 460, and posX -5 gives 0.
                if (posX <= 0)
                {
                    Canvas.SetLeft(this, 0);
                }
                else if (posX >= max - ActualWidth)
                {
                    Canvas.SetLeft(this, max - ActualWidth);
                }
                else
                {
                    Canvas.SetLeft(this, posX);
                }
            }
        }

        private void UserControl_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Focus is taken on every mouse-up, drag or not, which brings the thicker frame from
            // GotFocus.
            Focus();

            if (_isDrag)
            {
                _isDrag = false;
                var timeline = Parent as Canvas;

                Panel.SetZIndex(this, 0);
                Opacity = 1;

                ReleaseMouseCapture();

                // Only a horizontal change of the cursor counts, so a click without a drag raises
                // nothing. The test compares cursor points, not the block's final left, so a
                // clamped drag still counts as a move.
                if (MousePositionChanged(e.GetPosition(timeline)) && BlockMoveEnded != null)
                {
                    BlockMoveEnded(this);
                }
            }
        }

        /// <summary>
        /// マウスのポジションに変化があるか
        /// </summary>
        private bool MousePositionChanged(Point pt)
        {
            return (_mouseDownPosition.X != pt.X);
        }

        #endregion

        #region コマンド処理

        private void DoCommand(IUiCommand command)
        {
            try
            {
                // An MdApplicationException from the processor is shown to the user; other
                // exception types are not caught and propagate.
                _commandProcessor.Do(command, true);
            }
            catch (MdApplicationException e)
            {
                MessageBox.Show(e.Message, Properties.Resources.TITLE_MSG
                    , MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        #endregion

        #region 枠追加

        private void UserControl_GotFocus(object sender, RoutedEventArgs e)
        {
            // Focus is shown by thickening the block's frame, and LostFocus sets it back to 1.
            rect.StrokeThickness = 4;
        }

        private void UserControl_LostFocus(object sender, RoutedEventArgs e)
        {
            rect.StrokeThickness = 1;
        }

        #endregion

        #endregion
    }
}
