using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.ProjectManager;
using TalviTec.DorvaVik.DEPOAuthor.ViewModel;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
        /// <summary>
    /// タイムラインパネル更新時のイベントハンドラ
    /// </summary>
    public delegate void TimeLinePanelUpdatedEventHandler(object sender, TimeLinePanelUpdatedEventArgs e);
}
