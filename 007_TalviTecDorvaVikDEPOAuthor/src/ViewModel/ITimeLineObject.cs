using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.ProjectManager;
using System.Windows;

namespace TalviTec.DorvaVik.DEPOAuthor.ViewModel
{
}
