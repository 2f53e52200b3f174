using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.DEPOAuthor.Model.ViewHandler;
using TalviTec.DorvaVik.DEPOAuthor.ViewModel;
using TalviTec.DorvaVik.Framework;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
    /// <summary>
    /// TimeLinePageHeader.xaml の相互作用ロジック
    /// タイムラインページヘッダ：ページ一覧で選んだページを再生位置のページコマンドにする
    /// </summary>
    public partial class TimeLinePageHeader : UserControl, ITimeLineHeader
    {
        private readonly IUiCommandProcessor _commandProcessor;
        private readonly IPlayControl _playControl;
        private readonly IVideoProject _project;
        private readonly IAuthorViewHandler _viewHandler;

        public TimeLinePageHeader(IAuthorViewHandler viewHandler, IVideoProject project,
                                  IUiCommandProcessor commandProcessor, IPlayControl playControl)
        {
            InitializeComponent();

            _viewHandler = viewHandler;
            _project = project;
            _commandProcessor = commandProcessor;
            _playControl = playControl;
        }

        public event TimeLineUiUpdatedEventHandler SelectTimeLineCompleted;

        private void btnPageAdd_Click(object sender, RoutedEventArgs e)
        {
            var ts = new TimeSpan(0, 0, 0, 0, (int)_project.SourceLayers.GetAllDuration());

            //ソースが登録されているか
            if (!_project.SourceLayers.HasSource)
            {
                MessageBox.Show(Properties.Resources.MSG_EX_TARGET_OUT_OF_RANGE, Properties.Resources.TITLE_MSG
                    , MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            //プレイヤーの時間が総再生時間を超えていないか
            if (_playControl.PlayerTime > ts.TotalMilliseconds)
            {
                MessageBox.Show(string.Format(Properties.Resources.MSG_TIMEINDEX_SET_ERROR, ts.ToString(@"h\:mm\:ss")), Properties.Resources.TITLE_MSG
                                , MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            //ページが選択されているか
            if (_viewHandler.CurrentPage == null)
            {
                MessageBox.Show(Properties.Resources.MSG_TIMELINE_WINDOW_NO_PAGE_SELECTION, Properties.Resources.TITLE_MSG
                    , MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            // コマンドIDは追加時に同期データが振る
            var command = new PageCommand(0, _viewHandler.CurrentPage.PageId, _playControl.PlayerTime);
            try
            {
                _commandProcessor.Do(new AddSyncCommandUiCommand(_project, command), true);
            }
            catch (MdApplicationException ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.TITLE_MSG
                    , MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        public void UpdateBackground(SolidColorBrush color)
        {
            gridHeader.Background = color;
        }

        private void gridHeader_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (SelectTimeLineCompleted != null)
            {
                SelectTimeLineCompleted(this, new TimeLineUiUpdatedEventArgs(TimeLineEventType.Select));
            }
        }
    }
}
