using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.DEPOAuthor.ViewModel;
using TalviTec.DorvaVik.Framework;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
    /// <summary>
    /// TimeLinePageContents.xaml の相互作用ロジック
    /// タイムラインページコンテンツ：ページ一覧からドロップしたページをその時刻のページコマンドにする
    /// </summary>
    public partial class TimeLinePageContents : UserControl, ITimeLineContents
    {
        private IUiCommandProcessor _commandProcessor;
        private IPlayControl _playControl;
        private IVideoProject _project;
        private TimeLineScale _scale;

        public TimeLinePageContents(IVideoProject project, IUiCommandProcessor commandProcessor,
                                IPlayControl playControl, TimeLineScale scale)
        {
            InitializeComponent();

            _project = project;
            _commandProcessor = commandProcessor;
            _playControl = playControl;
            _scale = scale;
        }

        public event TimeLineUiUpdatedEventHandler SelectTimeLineCompleted;

        private void UserControl_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(Properties.Resources.DRAGDROP_FORMAT_PAGE))
            {
                _playControl.SetVideoPlayerStatus(VideoPlayerStatus.Pause);
                e.Effects = DragDropEffects.Move;
            }
            else
            {
                e.Effects = DragDropEffects.None;
            }
        }

        private void UserControl_DragOver(object sender, DragEventArgs e)
        {
            _scale.Position = GetPlayerTime(e);
        }

        private void UserControl_Drop(object sender, DragEventArgs e)
        {
            if (!_project.SourceLayers.HasSource)
            {
                MessageBox.Show(Properties.Resources.MSG_EX_TARGET_OUT_OF_RANGE, Properties.Resources.TITLE_MSG
                    , MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            var time = GetPlayerTime(e);
            var max = _project.SourceLayers.GetAllDuration();
            if (time >= max)
            {
                var s = new DateTime(2000, 1, 1).AddMilliseconds(max).ToString(Properties.Resources.TIME_CODE_FORMAT_DECI_SEC);
                MessageBox.Show(string.Format(Properties.Resources.MSG_COMMAND_SET_ERROR, s), Properties.Resources.TITLE_MSG
                                , MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            var page = e.Data.GetData(Properties.Resources.DRAGDROP_FORMAT_PAGE) as ISyncPage;
            if (page != null)
            {
                // コマンドIDは追加時に同期データが振る
                DoCommand(new AddSyncCommandUiCommand(_project, new PageCommand(0, page.PageId, time)));
            }
        }

        private long GetPlayerTime(DragEventArgs e)
        {
            return _scale.CalculateTime(e.GetPosition(this).X);
        }

        private void DoCommand(IUiCommand command)
        {
            try
            {
                _commandProcessor.Do(command, true);
            }
            catch (MdApplicationException e)
            {
                MessageBox.Show(e.Message, Properties.Resources.TITLE_MSG
                    , MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        public void UpdateBackground(SolidColorBrush color)
        {
            gridContents.Background = color;
        }

        private void gridContents_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (SelectTimeLineCompleted != null)
            {
                SelectTimeLineCompleted(this, new TimeLineUiUpdatedEventArgs(TimeLineEventType.Select));
            }
        }
    }
}
