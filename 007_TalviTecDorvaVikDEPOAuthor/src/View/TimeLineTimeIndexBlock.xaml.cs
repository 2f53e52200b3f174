/*
 * Draws one time index item as a block on a timeline canvas, showing its title and a position
 * tooltip. The user can drag the block sideways, resize it from its left edge through an adorner,
 * or delete it or edit it from a context menu. The item lives in Tag through SetTimeIndex and
 * GetTimeIndex. A drag records the start point and captures the mouse, clamps Canvas.Left while
 * moving, and on release raises BlockMoveEnded only if the pointer's X changed. The block does not
 * save a new position itself; listeners of BlockMoveEnded and BlockResizeEnded read it. SetAdorner
 * must run before SetEnabledAdorner.
 */
#region

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.DEPOAuthor.Model;
using TalviTec.DorvaVik.DEPOAuthor.Properties;
using TalviTec.DorvaVik.DEPOAuthor.ViewModel;
using TalviTec.DorvaVik.Server;

#endregion

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
    /// <summary>
    /// Interaction logic for TimeLineTimeIndexBlock.xaml
    /// </summary>
    public partial class TimeLineTimeIndexBlock : UserControl
    {
        /// <summary>
        /// Both delegates pass the block itself, so a listener can read its Canvas.Left, Width and
        /// GetTimeIndex.
        /// </summary>
        public delegate void BlockMoveEndedEventHandler(TimeLineTimeIndexBlock block);

        public delegate void BlockResizeEndedEventHandler(TimeLineTimeIndexBlock block);

        #region Constructors

        #region Initializer

        public TimeLineTimeIndexBlock(IVideoProject project, IUiCommandProcessor commandProcessor,
            IPlayControl playControl, TimeLineScale scale, TimeIndexItem index)
        {
            InitializeComponent();

            _project = project;
            _commandProcessor = commandProcessor;
            _playControl = playControl;
            _scale = scale;

            SetTimeIndex(index);
        }

        #endregion

        #endregion

        #region Events

        public event BlockMoveEndedEventHandler BlockMoveEnded;

        public event BlockResizeEndedEventHandler BlockResizeEnded;

        #endregion

        #region Helper Methods

        /// <summary>
        /// タイムインデックスブロックにデータを設定する
        /// </summary>
        /// <param name="timeIndex">タイムインデックスオプションデータ</param>
        public void SetTimeIndex(TimeIndexItem timeIndex)
        {
            Tag = timeIndex;
            // Position is read as milliseconds by ConvertTimeView.
            ToolTip = ConvertTimeView(timeIndex.Position);
            tblText.Text = timeIndex.Title;
        }


        /// <summary>
        /// アドーナーを追加し左へのリサイズのみサポートする
        /// </summary>
        public void SetAdorner()
        {
            // GetAdornerLayer returns null when no adorner layer sits above this element, so this
            // needs the block to be in such a visual tree; the layer is kept for
            // SetEnabledAdorner.
            _aLayer = AdornerLayer.GetAdornerLayer(this);

            //Apply the resizing adorner
            var adorner = new ResizingAdorner(this, false);
            // A left-button release on the adorner raises BlockResizeEnded; drags on its left
            // handle resize the block.
            adorner.PreviewMouseLeftButtonUp += resizingAdorner_PreviewMouseLeftButtonUp;
            adorner.DragDeltaLeft += resizingAdorner_DragDeltaLeft;
            _aLayer.Add(adorner);
        }

        public void SetEnabledAdorner(bool isEnabled)
        {
            // Switches the whole layer found in SetAdorner, which can also hold other elements'
            // adorners; SetAdorner must have run first.
            _aLayer.IsEnabled = isEnabled;
        }

        #endregion

        #region Controls Event Handler

        private void resizingAdorner_DragDeltaLeft(FrameworkElement adornedElement, double posX, double width)
        {
            // posX is the proposed new left edge and width the proposed width. A negative posX
            // pins the left at 0 and shrinks the width by the overshoot: posX −5 with width 100
            // gives width 95 at left 0. The scale's Position follows the left edge.
            _playControl.SetVideoPlayerStatus(VideoPlayerStatus.Stop);
            if (posX <= 0)
            {
                adornedElement.Width = width + posX;
                Canvas.SetLeft(adornedElement, 0);
                _scale.Position = _scale.CalculateTime(0);
            }
            else
            {
                adornedElement.Width = width;
                Canvas.SetLeft(adornedElement, posX);
                _scale.Position = _scale.CalculateTime(posX);
            }
        }

        protected string ConvertTimeView(long time)
        {
            // For example, 5400500 ms is 5400.5 s, which the format renders as "1:30:00.5".
            TimeSpan ts = new TimeSpan(0, 0, 0, 0, (int) time);
            return ts.ToString("h\\:mm\\:ss\\.f"); // 9:00:00.5
        }

        public TimeIndexItem GetTimeIndex()
        {
            return (TimeIndexItem) Tag;
        }

        private void menuItemDelete_Click(object sender, RoutedEventArgs e)
        {
            TimeIndexItem timeIndex = GetTimeIndex();
            // Deletes only this block's item, identified by its IndexId.
            IUiCommand command = new DeleteTimeIndexUiCommand(_project, timeIndex.IndexId);
            DoCommand(command);
        }

        private void menuItemAllDelete_Click(object sender, RoutedEventArgs e)
        {
            // No is the default button, so pressing Enter without choosing keeps the indexes; all
            // are deleted only on Yes.
            if (MessageBox.Show(Properties.Resources.MSG_INDEX_CLEAR_CONFIRMATION, Properties.Resources.TITLE_MSG,MessageBoxButton.YesNo,MessageBoxImage.Asterisk,MessageBoxResult.No) == MessageBoxResult.Yes)
            {
                IUiCommand command = new DeleteAllTimeIndexUiCommand(_project);
                DoCommand(command);
            }
        }

        private void menuItemProperty_Click(object sender, RoutedEventArgs e)
        {
            TimeIndexItem timeIndex = GetTimeIndex();
            // The dialog is modal and owned by this block's window, and it is disposed once
            // ShowDialog returns.
            using (var dialog = new TimeIndexSettingDialog(_project, _commandProcessor, _playControl, timeIndex))
            {
                dialog.Owner = Window.GetWindow(this);
                dialog.ShowDialog();
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Both delete commands go through here with the extra true argument, while the properties
        /// dialog gets the processor directly.
        /// </summary>
        private void DoCommand(IUiCommand command)
        {
            _commandProcessor.Do(command, true);
        }

        #endregion

        #region Fields

        private readonly IUiCommandProcessor _commandProcessor;
        private readonly IPlayControl _playControl;
        private readonly IVideoProject _project;
        private readonly TimeLineScale _scale;
        private AdornerLayer _aLayer;
        /// <summary>
        /// Pointer position inside the block at mouse-down; it is subtracted while moving so the
        /// block keeps its grip point instead of jumping its left edge under the pointer.
        /// </summary>
        private Point _dragOffset;
        private bool _isDrag;
        /// <summary>
        /// Canvas-relative pointer position at mouse-down, compared with the position at release.
        /// </summary>
        private Point _mouseDownPosition;

        #endregion

        #region Drag & Drop Methods

        private void ucIndexBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _isDrag = true;
            // Stops playback, lifts the block above its siblings and half-fades it as drag
            // feedback; capturing the mouse keeps move and up events arriving after the pointer
            // leaves the block.
            _playControl.SetVideoPlayerStatus(VideoPlayerStatus.Stop);
            var can = Parent as Canvas;
            Panel.SetZIndex(this, 1);
            Opacity = 0.5;
            _dragOffset = e.GetPosition(this);

            _mouseDownPosition = e.GetPosition(can);

            CaptureMouse();
        }

        private void ucIndexBlock_MouseMove(object sender, MouseEventArgs e)
        {
            if (_isDrag)
            {
                var canvasPoint = Mouse.GetPosition(Parent as Canvas);
                double x = canvasPoint.X - _dragOffset.X;
                // The canvas width is the total duration of all source layers in pixels. With
                // width 800, ActualWidth 50, pointer at 900 and offset 10, x is 890, which is ≥
                // 750, so Left is clamped to 750.
                double canvasWidth = _scale.CalculatePixel(_project.SourceLayers.GetAllDuration());

                if (x <= 0)
                {
                    Canvas.SetLeft(this, 0);
                }
                else if (x >= (canvasWidth - ActualWidth))
                {
                    Canvas.SetLeft(this, canvasWidth - ActualWidth);
                }
                else
                {
                    Canvas.SetLeft(this, x);
                }
            }
        }

        private void ucIndexBlock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Takes focus on every left release, whether or not a drag happened.
            Focus();

            if (_isDrag)
            {
                _isDrag = false;
                var can = Parent as Canvas;
                Panel.SetZIndex(this, 0);
                Opacity = 1;
                ReleaseMouseCapture();

                // Only the pointer's X is compared, so a plain click or a purely vertical movement
                // raises no event, even though the block was lifted and faded.
                if (MousePositionChanged(e.GetPosition(can)))
                {
                    if (BlockMoveEnded != null)
                    {
                        BlockMoveEnded.Invoke(this);
                    }
                }
            }
        }

        private void ucIndexBlock_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            Focus();
        }

        private void resizingAdorner_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Raised on every left release over the adorner, whether or not the size actually
            // changed.
            if (BlockResizeEnded != null)
            {
                BlockResizeEnded.Invoke(this);
            }
        }

        private bool MousePositionChanged(Point pt)
        {
            return (_mouseDownPosition.X != pt.X) ? true : false;
        }

        #endregion

        private void ucIndexBlock_GotFocus(object sender, RoutedEventArgs e)
        {
            // A border 4 wide while focused and 1 otherwise marks the current block.
            rect.StrokeThickness = 4;
        }

        private void ucIndexBlock_LostFocus(object sender, RoutedEventArgs e)
        {
            rect.StrokeThickness = 1;
        }
    }
}
