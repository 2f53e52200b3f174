using System;
using System.Linq;
using System.Windows.Controls;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.ProjectManager;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.DEPOAuthor.Model;
using TalviTec.DorvaVik.DEPOAuthor.Model.ViewHandler;
using TalviTec.DorvaVik.DEPOAuthor.ViewModel;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
    /// <summary>
    /// MaterialTab.xaml の相互作用ロジック
    /// 資料タブ：表示テキスト・ナレーション・タイムインデックス・スクリプト（同期コマンド）の一覧。選ぶとその位置へ再生位置を移す。
    /// 選んだ同期コマンドは選択アイテムにする（メインウィンドウの削除の対象）
    /// </summary>
    public partial class MaterialTab : UserControl, IAuthorWindow
    {
        private readonly IVideoProject _project;
        private readonly IPlayControl _playControl;
        private readonly IAuthorViewHandler _viewHandler;

        public MaterialTab(IAuthorViewHandler viewHandler, IToolMgr toolMgr, IUiCommandProcessor commandProcessor, IPlayControl playControl)
        {
            InitializeComponent();

            _project = (IVideoProject)toolMgr.Project;
            _playControl = playControl;
            _viewHandler = viewHandler;

            _project.CaptionStateUpdated += Project_CaptionStateUpdated;
            _project.TimeIndexStateUpdated += Project_TimeIndexStateUpdated;
            _project.NarrationDatas.NarrationStateUpdated += NarrationDatas_NarrationStateUpdated;
            _project.SyncCommandStateUpdated += Project_SyncCommandStateUpdated;
            _project.SyncData.SyncCommandRemoved += SyncData_SyncCommandRemoved;
            _project.SyncData.SyncCommandCleared += SyncData_Changed;
            _project.SyncData.SyncCommandOffset += SyncData_Changed;
            _project.SyncData.SyncCommandScriptImported += SyncData_SyncCommandScriptImported;
            _project.SyncData.SlideDeleted += SyncData_Changed;
            _project.SourceLayerStateUpdated += NarrationDatas_NarrationStateUpdated;

            ShowCaptions();
            ShowNarrations();
            ShowTimeIndexes();
            ShowSyncCommands();
        }

        private void ShowCaptions()
        {
            lvCaption.ItemsSource = new CaptionViewModel(_project.CaptionDataTable.GetCaptionDataList()).CaptionContentList;
        }

        private void ShowNarrations()
        {
            lvNarration.ItemsSource = new NarrationContentViewModel(_project.NarrationDatas.GetNarrationDataList()).NarrationContentList;
        }

        private void ShowTimeIndexes()
        {
            lvTimeIndex.ItemsSource = _project.TimeIndexTable.GetTimeIndexes()
                .Select(item => new TimeIndexContent(item.Position, item.Title)).ToList();
        }

        private void ShowSyncCommands()
        {
            lvScript.ItemsSource = SyncCommandContent.CreateList(_project.SyncData);
        }

        private void Project_CaptionStateUpdated(object sender, CaptionDatasUpdatedEventArgs e)
        {
            ShowCaptions();
        }

        private void Project_TimeIndexStateUpdated(object sender, TimeIndexesUpdatedEventArgs e)
        {
            ShowTimeIndexes();
        }

        private void NarrationDatas_NarrationStateUpdated(object sender, EventArgs e)
        {
            ShowNarrations();
        }

        private void Project_SyncCommandStateUpdated(object sender, SyncCommandsUpdatedEventArgs e)
        {
            ShowSyncCommands();
        }

        private void SyncData_SyncCommandRemoved(object sender, SyncCommandUpdatedEventArgs e)
        {
            ShowSyncCommands();
        }

        private void SyncData_SyncCommandScriptImported(object sender, ScriptImportedEventArgs e)
        {
            ShowSyncCommands();
        }

        private void SyncData_Changed(object sender, EventArgs e)
        {
            ShowSyncCommands();
        }

        private void ListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            object item = ((ListView)sender).SelectedItem;
            if (item is CaptionContent)
            {
                _playControl.SetVideoPlayerTime(((CaptionContent)item).StartPosition);
            }
            else if (item is NarrationContent)
            {
                _playControl.SetVideoPlayerTime(((NarrationContent)item).Position);
            }
            else if (item is TimeIndexContent)
            {
                _playControl.SetVideoPlayerTime(((TimeIndexContent)item).Position);
            }
            else if (item is SyncCommandContent)
            {
                _playControl.SetVideoPlayerTime(((SyncCommandContent)item).Position);
                _viewHandler.SetSelectedItem(((SyncCommandContent)item).SyncCommand);
            }
            else if (sender == lvScript)
            {
                // 一覧を作り直して選択が外れたとき、削除済みのコマンドを選択アイテムに残さない
                _viewHandler.SetSelectedItem(null);
            }
        }

        #region IAuthorWindow

        public void SetSelectedItem(Object selectedItem)
        {
        }

        public void SetApplicationMode(ApplicationMode mode)
        {
        }

        public void SetStatus(string status)
        {
        }

        public void Dispose()
        {
            _project.CaptionStateUpdated -= Project_CaptionStateUpdated;
            _project.TimeIndexStateUpdated -= Project_TimeIndexStateUpdated;
            _project.NarrationDatas.NarrationStateUpdated -= NarrationDatas_NarrationStateUpdated;
            _project.SyncCommandStateUpdated -= Project_SyncCommandStateUpdated;
            _project.SyncData.SyncCommandRemoved -= SyncData_SyncCommandRemoved;
            _project.SyncData.SyncCommandCleared -= SyncData_Changed;
            _project.SyncData.SyncCommandOffset -= SyncData_Changed;
            _project.SyncData.SyncCommandScriptImported -= SyncData_SyncCommandScriptImported;
            _project.SyncData.SlideDeleted -= SyncData_Changed;
            _project.SourceLayerStateUpdated -= NarrationDatas_NarrationStateUpdated;
        }

        #endregion
    }
}
