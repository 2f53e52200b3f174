/*
 * Declares the same two members for a timeline header control: a SelectTimeLineCompleted event and
 * UpdateBackground with a SolidColorBrush.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using TalviTec.DorvaVik.Author.ProjectManager;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.DEPOAuthor.ViewModel;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
    public interface ITimeLineHeader
    {
        event TimeLineUiUpdatedEventHandler SelectTimeLineCompleted;
        void UpdateBackground(SolidColorBrush color);
    }
}
