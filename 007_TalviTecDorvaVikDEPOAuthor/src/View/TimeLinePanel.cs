using System.Windows;
using System.Windows.Controls;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.DEPOAuthor.Model.ViewHandler;
using TalviTec.DorvaVik.DEPOAuthor.ViewModel;
using TalviTec.DorvaVik.Author.ProjectManager;
using TalviTec.DorvaVik.DEPOAuthor.Model;
using AuthorUtil = TalviTec.DorvaVik.Author.Util.Util;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
    public partial class TimeLinePanel
    {

    }
}
