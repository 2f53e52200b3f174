/*
 * Shows one caption as a block on a timeline canvas, keeping its CaptionData in Tag. Dragging the
 * block moves it horizontally, and the two adorner handles drag its left or right edge. While a
 * drag runs, playback is paused. Each proposed position is clamped between zero and the pixel
 * length of all source layers, snapped to other captions' edges within 5 pixels, and copied to the
 * scale's Position. Finished moves and resizes are only reported through events, while the context
 * menu sends delete commands to the command processor or opens the settings dialog.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using TalviTec.DorvaVik.DEPOAuthor.Model;
using TalviTec.DorvaVik.DEPOAuthor.ViewModel;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.DEPOAuthor.Properties;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
    public class TimeLinePanelUpdatedEventArgs : EventArgs
    {
        public TimeLineEventType Type { get; private set; }

        public TimeLinePanelUpdatedEventArgs(TimeLineEventType timeLineEventType)
        {
            this.Type = timeLineEventType;
        }
    }

    /// <summary>
    /// TimeLineCaptionBlock.xaml の相互作用ロジック
    /// </summary>
    public partial class TimeLineCaptionBlock : UserControl
    {
        /// <summary>
        /// Both delegates pass only the block itself, so handlers read the new Canvas.Left, Width
        /// and CaptionData from it.
        /// </summary>
        public delegate void BlockMoveEndedEventHandler(TimeLineCaptionBlock block);
        public delegate void BlockResizeEndedEventHandler(TimeLineCaptionBlock block);

        private IVideoProject _project;
        private IUiCommandProcessor _commandProcessor;
        private IPlayControl _playControl;

        private TimeLineScale _scale;
        private AdornerLayer _aLayer;

        /// <summary>
        /// Set on left button down and cleared on left button up; MouseMove repositions the block
        /// only while this is true.
        /// </summary>
        private bool _isDrag;
        /// <summary>
        /// Cursor position inside the block at press time, subtracted in MouseMove so the block
        /// keeps its grab point instead of jumping its left edge to the cursor.
        /// </summary>
        private Point _dragOffset;

        /// <summary>
        /// Press position in the parent canvas, compared with the release position to decide
        /// whether a move really happened.
        /// </summary>
        private Point _mouseDownPosition;

        public event BlockMoveEndedEventHandler BlockMoveEnded;
        public event BlockResizeEndedEventHandler BlockLeftResized;
        public event BlockResizeEndedEventHandler BlockRightResized;

        public TimeLineCaptionBlock(IVideoProject project, IUiCommandProcessor commandProcessor, IPlayControl playControl, TimeLineScale scale, CaptionData captionData)
        {
            InitializeComponent();

            _project = project;

            _commandProcessor = commandProcessor;
            _playControl = playControl;
            _scale = scale;
            
            // Runs after InitializeComponent because it writes to tblText.
            SetCaptionData(captionData);
        }

        /// <summary>
        /// Tag is the only store for the caption data, and GetCaptionData casts it back; the
        /// tooltip shows the start time in milliseconds formatted by ConvertTimeView.
        /// </summary>
        public void SetCaptionData(CaptionData captionData)
        {
            this.Tag = captionData;
            this.ToolTip = ConvertTimeView(captionData.StartTime);
            tblText.Text = captionData.Caption;
        }

        public void SetAdorner()
        {
            // GetAdornerLayer returns null when no ancestor supplies a layer, so this needs the
            // control already placed in a visual tree that has one.
            _aLayer = AdornerLayer.GetAdornerLayer(this);

            ResizingAdorner toAdd = new ResizingAdorner(this,true);

            // The DragDelta handlers resize the block live while a handle moves, and button
            // release on a handle raises the matching resize-ended event.
            toAdd.TopLeft.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(topLeft_PreviewMouseLeftButtonUp);
            toAdd.DragDeltaLeft += new ResizingAdorner.DeltaLeftResizingEventHandler(resizingAdorner_DragDeltaLeft);
            toAdd.TopRight.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(topRight_PreviewMouseLeftButtonUp);
            toAdd.DragDeltaRight += new ResizingAdorner.DeltaRightResizingEventHandler(resizingAdorner_DragDeltaRight);
            _aLayer.Add(toAdd);
        }

        public void SetEnabledAdorner(bool isEnabled)
        {
            // Uses the layer stored by SetAdorner, so SetAdorner has to run first.
            _aLayer.IsEnabled = isEnabled;
        }

        /// <summary>
        /// posX is the proposed left edge and width is the width that keeps the right edge where it
        /// is, so Left plus Width stays constant. Example: right edge at 100, posX -10, width 110
        /// gives Left 0 and Width 100.
        /// </summary>
        private void resizingAdorner_DragDeltaLeft(FrameworkElement adornedElement, double posX, double width)
        {
            _playControl.SetVideoPlayerStatus(VideoPlayerStatus.Pause);
            if (posX <= 0)
            {
                adornedElement.Width = width + posX;
                Canvas.SetLeft(adornedElement, 0);
                _scale.Position = _scale.CalculateTime(0);
            }
            else
            {
                // Snapping moves only the left edge, and the width absorbs the shift. Example:
                // posX 48, width 52, snapped to 50 gives width 50, and the right edge stays at
                // 100. A negative width leaves Width unchanged while Left still moves.
                var newPosX = AjustNearBlockForResize(posX);
                var newWidth = width + (posX - newPosX);

                if(newWidth >= 0)
                {
                    adornedElement.Width = newWidth;
                }

                Canvas.SetLeft(adornedElement, newPosX);
                _scale.Position = _scale.CalculateTime(newPosX);
            }
        }

        /// <summary>
        /// posX is the proposed right edge. The width becomes that edge minus the current Left,
        /// capped at the timeline end. Example: Left 200 with posX 347 snapped to 350 gives Width
        /// 150.
        /// </summary>
        private void resizingAdorner_DragDeltaRight(FrameworkElement adornedElement, double posX)
        {
            _playControl.SetVideoPlayerStatus(VideoPlayerStatus.Pause);
            // Despite its name, maxMsec holds a pixel position: the total source duration
            // converted by the scale.
            double maxMsec = _scale.CalculatePixel(_project.SourceLayers.GetAllDuration());

            if (posX >= maxMsec)
            {
                adornedElement.Width = maxMsec - Canvas.GetLeft(adornedElement);
                _scale.Position = _scale.CalculateTime(maxMsec);
            }
            else
            {
                var newPosX = AjustNearBlockForResize(posX);
                var newWidth = newPosX - Canvas.GetLeft(adornedElement);
                if (newWidth >= 0)
                {
                    adornedElement.Width = newWidth;
                }

                _scale.Position = _scale.CalculateTime(newPosX);
            }
        }

        private void topRight_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (BlockRightResized != null)
            {
                BlockRightResized(this);
            }
        }

        private void topLeft_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (BlockLeftResized != null)
            {
                BlockLeftResized(this);
            }
        }

        /// <summary>
        /// time is in milliseconds and is cast to int. The custom "f" specifier truncates to
        /// tenths, so 83450 becomes "0:01:23.4". "h" is only the hours component, so any whole days
        /// are not shown.
        /// </summary>
        protected string ConvertTimeView(long time)
        {
            TimeSpan span = new TimeSpan(0, 0, 0, 0, (int)time);
            return span.ToString(@"h\:mm\:ss\.f");
        }

        public CaptionData GetCaptionData()
        {
            return (CaptionData)this.Tag;
        }

        private void menuItemDelete_Click(object sender, RoutedEventArgs e)
        {
            var captionData = GetCaptionData();
            IUiCommand command = new DeleteCaptionUiCommand(this._project, captionData.CaptionId);
            DoCommand(command);
        }

        private void menuItemAllDelete_Click(object sender, RoutedEventArgs e)
        {
            // The default button is No, and any answer other than Yes leaves all captions
            // untouched.
            var result = MessageBox.Show(Properties.Resources.MSG_CAPTION_CLEAR_CONFIRMATION, Properties.Resources.TITLE_MSG,
                               MessageBoxButton.YesNo, MessageBoxImage.Asterisk,
                               MessageBoxResult.No);
            if (result != MessageBoxResult.Yes)
            {
                return;
            }

            IUiCommand command = new DeleteAllCaptionUiCommand(this._project);
            DoCommand(command);
        }

        private void menuItemProperty_Click(object sender, RoutedEventArgs e)
        {
            var captionData = GetCaptionData();
            // ShowDialog blocks until the dialog closes, and the using block then disposes it.
            // Setting Owner ties the dialog to the window that contains this block.
            using (var dialog = new CaptionSettingDialog(this._project, this._commandProcessor, this._playControl, captionData))
            {
                dialog.Owner = Window.GetWindow(this);
                dialog.ShowDialog();
            }
        }

        private void DoCommand(IUiCommand command)
        {
            this._commandProcessor.Do(command, true);
        }

        /// <summary>
        /// Starts a drag. The block is raised to Z-index 1 and drawn at half opacity. Capturing the
        /// mouse keeps MouseMove and MouseLeftButtonUp arriving even when the cursor leaves the
        /// block.
        /// </summary>
        private void ucCaptionBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this._isDrag = true;
            _playControl.SetVideoPlayerStatus(VideoPlayerStatus.Pause);
            var parent = this.Parent as Canvas;
            Panel.SetZIndex(this, 1);
            this.Opacity = 0.5;
            _dragOffset = e.GetPosition(this);

            _mouseDownPosition = e.GetPosition(parent);

            this.CaptureMouse();
        }

        /// <summary>
        /// The left edge is clamped to the range from 0 to the timeline end minus ActualWidth, and
        /// only positions strictly inside that range are snapped. Example: end 1000 px, width 100,
        /// cursor 950, offset 20 gives posX 930, which is at least 900, so Left becomes 900.
        /// </summary>
        private void ucCaptionBlock_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (_isDrag)
            {
                Point pt = Mouse.GetPosition(this.Parent as Canvas);

                double posX = pt.X - _dragOffset.X;
                double maxMsec = _scale.CalculatePixel(_project.SourceLayers.GetAllDuration());

                if (posX <= 0)
                {
                    Canvas.SetLeft(this, 0);
                    _scale.Position = _scale.CalculateTime(0);
                }
                else if (posX >= maxMsec - this.ActualWidth)
                {
                    Canvas.SetLeft(this, maxMsec - this.ActualWidth);
                    _scale.Position = _scale.CalculateTime(maxMsec - this.ActualWidth);
                }
                else
                {
                    posX = AjustNearBlockForMove(posX);
                    Canvas.SetLeft(this, posX);
                    _scale.Position = _scale.CalculateTime(posX);
                }
            }
        }

        /// <summary>
        /// Focus comes first so the thick border appears even on a plain click. BlockMoveEnded
        /// fires only if the release X differs from the press X, so a click without movement
        /// reports nothing.
        /// </summary>
        private void ucCaptionBlock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.Focus();
            if (_isDrag)
            {
                _isDrag = false;
                var parent = this.Parent as Canvas;
                Panel.SetZIndex(this, 0);
                this.Opacity = 1.0;

                this.ReleaseMouseCapture();

                if (MousePositionChanged(e.GetPosition(parent)))
                {
                    if (BlockMoveEnded != null)
                    {
                        BlockMoveEnded(this);
                    }
                }
            }
        }

        private void ucCaptionBlock_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.Focus();
        }

        /// <summary>
        /// For each other caption, its start and end pixels are tested first against this block's
        /// left edge and then against its right edge (posX plus the caption's Duration in pixels).
        /// The first match in list order wins. Example: duration 80 px, posX 416, another caption
        /// starting at 500: the right edge 496 is near 500, so the result is 420.
        /// </summary>
        private double AjustNearBlockForMove(double posX)
        {
            double newPosX = posX;

            var list = _project.CaptionDataTable.GetCaptionDataList();
            var caption = GetCaptionData();

            double captionDuration = _scale.CalculatePixel(caption.Duration);

            foreach (var item in list)
            {
                if (caption.CaptionId != item.CaptionId)
                {
                    double startTimePixel = _scale.CalculatePixel(item.StartTime);
                    double endTimePixel = _scale.CalculatePixel(item.EndTime);

                    if (CheckNearPosition(startTimePixel, posX))
                    {
                        newPosX = startTimePixel;
                        break;
                    }
                    else if (CheckNearPosition(endTimePixel, posX))
                    {
                        newPosX = endTimePixel;
                        break;
                    }
                    else if (CheckNearPosition(startTimePixel, posX + captionDuration))
                    {
                        newPosX = startTimePixel - captionDuration;
                        break;
                    }
                    else if (CheckNearPosition(endTimePixel, posX + captionDuration))
                    {
                        newPosX = endTimePixel - captionDuration;
                        break;
                    }
                }
            }

            return newPosX;
        }

        /// <summary>
        /// Unlike the move version, only the single edge being dragged is compared against other
        /// captions' starts and ends.
        /// </summary>
        private double AjustNearBlockForResize(double posX)
        {
            double newPosX = posX;

            var list = _project.CaptionDataTable.GetCaptionDataList();
            var caption = GetCaptionData();

            foreach (var item in list)
            {
                if (caption.CaptionId != item.CaptionId)
                {
                    double startTimePixel = _scale.CalculatePixel(item.StartTime);
                    double endTimePixel = _scale.CalculatePixel(item.EndTime);

                    if (CheckNearPosition(startTimePixel, posX))
                    {
                        newPosX = startTimePixel;
                        break;
                    }
                    else if (CheckNearPosition(endTimePixel, posX))
                    {
                        newPosX = endTimePixel;
                        break;
                    }
                }
            }

            return newPosX;
        }

        /// <summary>
        /// Inclusive window of 5 pixels on each side. With basePosX 100, values from 95 to 105
        /// match and 105.1 does not.
        /// </summary>
        private bool CheckNearPosition(double basePosX, double posX)
        {
            if (basePosX - 5 <= posX && posX <= basePosX + 5)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only X is compared because blocks move horizontally, so a purely vertical drag counts as
        /// no move.
        /// </summary>
        private bool MousePositionChanged(Point pt)
        {
            return _mouseDownPosition.X != pt.X;
        }

        /// <summary>
        /// Focus is shown by a stroke thickness of 4 and restored to 1 on LostFocus.
        /// </summary>
        private void ucCaptionBlock_GotFocus(object sender, RoutedEventArgs e)
        {
            this.rect.StrokeThickness = 4;
        }

        private void ucCaptionBlock_LostFocus(object sender, RoutedEventArgs e)
        {
            this.rect.StrokeThickness = 1;
        }
    }
}
