/*
 * Declares the members a timeline contents control exposes: a SelectTimeLineCompleted event and
 * UpdateBackground, which takes a SolidColorBrush.
 */
using System.Windows;
using System.Windows.Controls;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.DEPOAuthor.ViewModel;
using TalviTec.DorvaVik.Author.ProjectManager;
using System.Windows.Media;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
        public interface ITimeLineContents
    {
        event TimeLineUiUpdatedEventHandler SelectTimeLineCompleted;
        void UpdateBackground(SolidColorBrush color);
    }
}
