/*
 * Draws one tag command as a draggable block with resizable edges on a timeline canvas, keeps the
 * command itself in Tag, and converts between milliseconds and pixels through the shared
 * TimeLineScale. Pressing the left button fixes a pixel range inside the tag's reference command
 * and captures the mouse. Each move then clamps the left edge to that range, snaps it to nearby
 * tag blocks and moves the scale's Position to match, and the release raises BlockMoveEnded when X
 * changed. After SetAdorner, edge handles resize the block with the same snapping and raise
 * BlockLeftResized or BlockRightResized on release. Context menu items delete one or all capture
 * commands through the command processor, or open the tag dialog.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.DEPOAuthor.Model;
using TalviTec.DorvaVik.DEPOAuthor.Properties;
using TalviTec.DorvaVik.DEPOAuthor.ViewModel;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
    /// <summary>
    /// TimeLineTagBlock.xaml の相互作用ロジック
    /// </summary>
    public partial class TimeLineTagBlock : ICaptureCommandIconControl
    {
        private readonly IUiCommandProcessor _commandProcessor;
        /// <summary>
        /// Allowed pixel span for the block's left edge while dragging; it is recomputed on every
        /// left-button press from the reference command and is read only by UserControl_MouseMove.
        /// </summary>
        private readonly MoveRange _range = new MoveRange();
        private readonly IPlayControl _playControl;
        private readonly IVideoProject _project;
        private readonly TimeLineScale _scale;

        /// <summary>
        /// Adorner layer found by SetAdorner; it stays null until then, so SetEnabledAdorner must
        /// not be called first.
        /// </summary>
        private AdornerLayer _aLayer;

        /// <summary>
        /// Pointer position inside the block at the press, subtracted during moves so the block
        /// keeps the same grab point instead of jumping its left edge to the pointer.
        /// </summary>
        private Point _dragOffset;
        /// <summary>
        /// True between a left press on the block and its release; mouse moves are ignored at all
        /// other times.
        /// </summary>
        private bool _isDrag;
        /// <summary>
        /// Press position in canvas coordinates; only its X is compared on release to decide
        /// whether the block moved.
        /// </summary>
        private Point _mouseDownPosition;

        public TimeLineTagBlock(IVideoProject project, IUiCommandProcessor commandProcessor, IPlayControl playControl,
            ICaptureCommand command, TimeLineScale scale)
        {
            InitializeComponent();
            _project = project;
            _commandProcessor = commandProcessor;
            _playControl = playControl;
            _scale = scale;
            // Called last because it writes to tblText and rect, which exist only after
            // InitializeComponent.
            SetCaptureCommand(command);
        }

        #region ICaptureCommandIconControl メンバ

        public ICaptureCommand GetCaptureCommand()
        {
            // Throws if Tag holds anything other than an ICaptureCommand; within this class,
            // SetCaptureCommand is the only place that sets it.
            return (ICaptureCommand) Tag;
        }

        public void SetCaptureCommand(ICaptureCommand command)
        {
            Tag = command;
            // The command must be a TagCommand, since the text line and SetBlockColor cast it;
            // StartPosition is truncated to whole milliseconds for the tooltip.
            ToolTip = ConvertTimeView((int) command.StartPosition);
            tblText.Text = ((TagCommand) command).Text;
            SetBlockColor();
        }

        #endregion
        /// <summary>
        /// Call this method for set the style like BlockColor.
        /// </summary>
        private void SetBlockColor()
        {
            TagCommand command = (TagCommand)GetCaptureCommand();
            // Color is a string parsed by WPF's ColorConverter, such as a named colour or a hex
            // value; a string it cannot parse makes the conversion throw.
            rect.Fill = new SolidColorBrush((Color)System.Windows.Media.ColorConverter.ConvertFromString(command.Color));
            // Any ColorType other than these three leaves the stroke as it was, which matters
            // because UserControl_LostFocus calls this method to restore the look.
            switch (command.ColorType)
            {
                case TagColorType.Yellow:
                    rect.Stroke = Brushes.Yellow;
                    break;

                case TagColorType.Blue:
                    rect.Stroke = Brushes.Blue;
                    break;

                case TagColorType.YellowGreen:
                    rect.Stroke = Brushes.Lime;
                    break;
            }
        }

        /// <summary>
        /// This method for set an adorner to marker.
        /// Because Adorner is not a part of visualizerTree, set an adorner on demand.
        /// </summary>
        public void SetAdorner()
        {
            // GetAdornerLayer returns null when no AdornerLayer lies above this control, so call
            // this only once the block sits in a loaded visual tree, or the Add below fails.
            _aLayer = AdornerLayer.GetAdornerLayer(this);

            // Each call adds a new adorner with new handler subscriptions, so repeated calls stack
            // handles on the block.
            ResizingAdorner resizingAdorner = new ResizingAdorner(this, true);
            resizingAdorner.TopLeft.PreviewMouseLeftButtonUp += topLeft_PreviewMouseLeftButtonUp;
            resizingAdorner.DragDeltaLeft += resizingAdorner_DragDeltaLeft;
            resizingAdorner.TopRight.PreviewMouseLeftButtonUp += topRight_PreviewMouseLeftButtonUp;
            resizingAdorner.DragDeltaRight += resizingAdorner_DragDeltaRight;
            _aLayer.Add(resizingAdorner);
        }

        /// <summary>
        /// Change the adorner mode between on and off.
        /// </summary>
        /// <param name="isEnabled">It which the adorner is enabled.</param>
        public void SetEnabledAdorner(bool isEnabled)
        {
            // This toggles the whole layer returned for this block, which may also carry adorners
            // of other elements.
            _aLayer.IsEnabled = isEnabled;
        }

        private void resizingAdorner_DragDeltaLeft(FrameworkElement adornedElement, double posX, double width)
        {
            // Playback is stopped first because the scale's Position is moved below to follow the
            // edge.
            _playControl.SetVideoPlayerStatus(VideoPlayerStatus.Stop);

            // posX is the requested new left edge and width the width that goes with it; a left
            // edge before the canvas start is clamped to 0 and the overshoot is taken off the
            // width, e.g. posX -10 with width 110 gives width 100 at left 0.
            if (posX <= 0)
            {
                adornedElement.Width = width + posX;
                Canvas.SetLeft(adornedElement, 0);
                _scale.Position = _scale.CalculateTime(0);
            }
            else
            {
                //近隣に他のブロックが存在した場合、近隣までに止める。
                double ajustPosX = AjustNearBlockForResize(posX);

                // Snapping moves the left edge while the right edge stays put, so the width
                // changes by the shift: posX 100 with width 50, snapped to 97, gives width 53.
                double ajustWidth = width + (posX - ajustPosX);
                // A negative Width would throw when assigned, so it is skipped, but the left edge
                // is still moved.
                if (ajustWidth >= 0)
                {
                    adornedElement.Width = ajustWidth;
                }
                Canvas.SetLeft(adornedElement, ajustPosX);
                _scale.Position = _scale.CalculateTime(ajustPosX);
            }
        }

        private void resizingAdorner_DragDeltaRight(FrameworkElement adornedElement, double posX)
        {
            _playControl.SetVideoPlayerStatus(VideoPlayerStatus.Stop);

            // Total source duration in pixels is the right-hand limit; posX here is the requested
            // right edge.
            double width = _scale.CalculatePixel(_project.SourceLayers.GetAllDuration());
            if (posX >= width)
            {
                // Clamped so the right edge lands exactly on the end of the sources.
                adornedElement.Width = width - Canvas.GetLeft(adornedElement);
                _scale.Position = _scale.CalculateTime(width);
            }
            else
            {
                //近隣に他のブロックが存在した場合、近隣までに止める。
                double ajustPosX = AjustNearBlockForResize(posX);

                // The left edge does not change, so the width is the snapped right edge minus the
                // current left, e.g. left 40 with a snapped edge at 120 gives 80.
                double ajustWidth = ajustPosX - Canvas.GetLeft(adornedElement);
                if (ajustWidth >= 0)
                {
                    adornedElement.Width = ajustWidth;
                }
                _scale.Position = _scale.CalculateTime(ajustPosX);
            }
        }

        /// <summary>
        /// The next delegate sypply the event occur when the block is moved.
        /// </summary>
        /// <param name="block"></param>
        public delegate void BlockMoveEndedEventHandler(TimeLineTagBlock block);

        /// <summary>
        /// Raised only by UserControl_MouseLeftButtonUp, and only when the release X differs from
        /// the press X.
        /// </summary>
        public event BlockMoveEndedEventHandler BlockMoveEnded;

        /// <summary>
        /// Raised on every release over the right handle, whether or not the width changed.
        /// </summary>
        private void topRight_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (BlockRightResized != null)
            {
                BlockRightResized(this);
            }
        }

        /// <summary>
        /// The next delegate sypply the event occur when the block is resized at an edge
        /// </summary>
        /// <param name="block"></param>
        public delegate void BlockResizeEndedEventHandler(TimeLineTagBlock block);

        public event BlockResizeEndedEventHandler BlockLeftResized;
        public event BlockResizeEndedEventHandler BlockRightResized;
        /// <summary>
        /// Like the right handle, raised on every release of the left handle, whether or not
        /// anything changed.
        /// </summary>
        private void topLeft_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (BlockLeftResized != null)
            {
                BlockLeftResized(this);
            }
        }

        private void menuItemDelete_Click(object sender, RoutedEventArgs e)
        {
            //削除コマンド生成
            ICaptureCommand command = GetCaptureCommand();
            // Only the command's id is passed; the processor runs the deletion with the flag true.
            IUiCommand delCommand = new DeleteCaptureCommandUiCommand(_project, command.CommandId);
            DoCommand(delCommand);
        }

        private void menuItemAllDelete_Click(object sender, RoutedEventArgs e)
        {
            // The default button is No, so confirming the dialog without choosing keeps the
            // commands.
            if (MessageBox.Show(Properties.Resources.MSG_SYNC_COMMAND_CLEAR_CONFIRMATION, Properties.Resources.TITLE_MSG, MessageBoxButton.YesNo, MessageBoxImage.Information,
                                MessageBoxResult.No) == MessageBoxResult.Yes)
            {
                IUiCommand allDelCommand = new DeleteAllCaptureCommandUiCommand(_project);
                DoCommand(allDelCommand);
            }
        }

        private void UserControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _isDrag = true;
            _playControl.SetVideoPlayerStatus(VideoPlayerStatus.Stop);

            // The tag may only move inside its reference command: the left-edge range runs from
            // the reference start to its end minus the tag's own duration, e.g. a reference at
            // 1000 ms lasting 5000 ms and a 1000 ms tag allow left edges from 1000 to 5000 ms,
            // converted to pixels.
            TagCommand tagCommand = (TagCommand) GetCaptureCommand();
            ICaptureCommand referenceCommand = _project.VoiceImageData.GetCaptureCommand(tagCommand.ReferenceCommandId);
            _range.StartX = _scale.CalculatePixel(referenceCommand.StartPosition);
            _range.EndX = _scale.CalculatePixel(referenceCommand.StartPosition + referenceCommand.Duration -
                                                tagCommand.Duration);

            Canvas canvas = Parent as Canvas;
            // The block is raised and made half transparent while dragged;
            // UserControl_MouseLeftButtonUp restores z-index 0 and full opacity.
            Panel.SetZIndex(this, 1);
            Opacity = .5;
            _dragOffset = e.GetPosition(this);
            _mouseDownPosition = e.GetPosition(canvas);
            // Capturing keeps move and release events coming to this block even when the pointer
            // leaves it.
            CaptureMouse();
        }

        private void menuItemProperty_Click(object sender, RoutedEventArgs e)
        {
            TagCommand voiceCommand = (TagCommand)GetCaptureCommand();
            using (TagSettingDialog dialog = new TagSettingDialog(_project, _commandProcessor, _playControl, voiceCommand))
            {
                dialog.Owner = Window.GetWindow(this);
                dialog.ShowDialog();
            }
        }

        private void UserControl_MouseMove(object sender, MouseEventArgs e)
        {
            if (_isDrag)
            {
                Point newPoint = Mouse.GetPosition(Parent as Canvas);
                // Subtracting the grab offset turns the pointer position into the block's left
                // edge.
                double posX = newPoint.X - _dragOffset.X;

                // Clamping returns early, so an edge held at a range limit is never snapped to a
                // neighbour.
                if (posX <= _range.StartX)
                {
                    //始点にfocusしたらとめる
                    Canvas.SetLeft(this, _range.StartX);
                    _scale.Position = _scale.CalculateTime(_range.StartX);
                    return;
                }
                if (posX >= _range.EndX)
                {
                    //終点にfocusしたらとめる
                    Canvas.SetLeft(this, _range.EndX);
                    _scale.Position = _scale.CalculateTime(_range.EndX);
                    return;
                }
                
                //近隣に他のブロックが存在した場合、近隣までに止める。
                posX = AjustNearBlockForMove(posX);
                Canvas.SetLeft(this, posX);
                _scale.Position = _scale.CalculateTime(posX);
            }
        }

        private void UserControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Focus is taken on every release, which thickens the stroke through
            // UserControl_GotFocus.
            Focus();
            if (_isDrag)
            {
                _isDrag = false;
                Canvas canvas = Parent as Canvas;
                Panel.SetZIndex(this, 0);
                Opacity = 1;
                ReleaseMouseCapture();
                // Only X is compared, so a click without horizontal movement does not raise
                // BlockMoveEnded.
                if (MousePositionChanged(e.GetPosition(canvas)))
                {
                    if (BlockMoveEnded != null)
                    {
                        BlockMoveEnded(this);
                    }
                }
            }
        }

        private void UserControl_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            Focus();
        }

        /// <summary>
        /// When the block is near with other blocks, The methos measure it.
        /// </summary>
        /// <param name="posX">The X position of mouse</param>
        /// <returns>The position which ajusted near with block</returns>
        private double AjustNearBlockForMove(double posX)
        {
            // Other tags are scanned in list order, and the first match ends the loop. The block's
            // left edge is tried against each neighbour's start and then its end. Then the right
            // edge (left plus duration) is tried, and a match there shifts the left edge back by
            // the duration. With a 40 px duration and a neighbour starting at 200, posX 158 puts
            // the right edge at 198 and returns 160.
            double jistPos = posX;

            List<ICaptureCommand> captureCommands = _project.VoiceImageData.GetCaptureCommandList(CaptureCommandType.Tag);
            TagCommand command = (TagCommand) GetCaptureCommand();

            // Converted to pixels so it can be added to posX.
            double duration = _scale.CalculatePixel(command.Duration);

            foreach (ICaptureCommand item in captureCommands)
            {
                //自分自身は飛ばす
                if (command.CommandId != item.CommandId)
                {
                    double start = _scale.CalculatePixel(item.StartPosition);
                    double end = _scale.CalculatePixel(item.EndPosition);
                    //始点
                    if (CheckNearPosition(start, posX))
                    {
                        jistPos = start;
                        break;
                    }
                    //終点
                    if (CheckNearPosition(end, posX))
                    {
                        jistPos = end;
                        break;
                    }
                    //始点
                    if (CheckNearPosition(start, posX + duration))
                    {
                        jistPos = start - duration;
                        break;
                    }
                    //終点
                    if (CheckNearPosition(end, posX + duration))
                    {
                        jistPos = end - duration;
                        break;
                    }
                }
            }
            return jistPos;
        }

        /// <summary>
        /// When the block is near with other blocks, The methos measure it.
        /// </summary>
        /// <param name="posX">The X position of mouse</param>
        /// <returns>The position which ajusted near with block</returns>
        private double AjustNearBlockForResize(double posX)
        {
            // Unlike the move case, only the single dragged edge is compared with each other tag's
            // start and end; the first tag in list order that matches wins.
            double jistPos = posX;

            List<ICaptureCommand> captureCommands = _project.VoiceImageData.GetCaptureCommandList(CaptureCommandType.Tag);
            TagCommand command = (TagCommand) GetCaptureCommand();

            foreach (ICaptureCommand item in captureCommands)
            {
                //自分自身は飛ばす
                if (command.CommandId != item.CommandId)
                {
                    double start = _scale.CalculatePixel(item.StartPosition);
                    double end = _scale.CalculatePixel(item.EndPosition);
                    //始点
                    if (CheckNearPosition(start, posX))
                    {
                        jistPos = start;
                        break;
                    }
                    //終点
                    if (CheckNearPosition(end, posX))
                    {
                        jistPos = end;
                        break;
                    }
                }
            }
            return jistPos;
        }

        private bool CheckNearPosition(double basePosX, double posX)
        {
            // Inclusive 5-pixel tolerance on each side: with base 100, any posX from 95 to 105
            // counts as near.
            if (basePosX - 5 <= posX && posX <= basePosX + 5)
            {
                return true;
            }
            return false;
        }

        private bool MousePositionChanged(Point pt)
        {
            return _mouseDownPosition.X != pt.X;
        }

        private void DoCommand(IUiCommand command)
        {
            _commandProcessor.Do(command, true);
        }

        private void UserControl_GotFocus(object sender, RoutedEventArgs e)
        {
            // A focused block shows a 4 px stroke, and UserControl_LostFocus restores 1 px.
            rect.StrokeThickness = 4;
        }

        private void UserControl_LostFocus(object sender, RoutedEventArgs e)
        {
            // SetBlockColor is applied again before the thickness reset so the stroke brush
            // matches the command's colour type.
            SetBlockColor();
            rect.StrokeThickness = 1;
        }

        protected string ConvertTimeView(int time)
        {
            // The milliseconds are added to a fixed date only so DateTime formatting can be used;
            // e.g. 83500 gives 1 minute 23.5 seconds past midnight, rendered by
            // TIME_CODE_FORMAT_DECI_SEC, and 24 hours or more roll over into the next day.
            var tbase = new DateTime(2000, 1, 1);
            var t = new TimeSpan(0, 0, 0, 0, time);
            return tbase.Add(t).ToString(Properties.Resources.TIME_CODE_FORMAT_DECI_SEC);
        }
    }
}
