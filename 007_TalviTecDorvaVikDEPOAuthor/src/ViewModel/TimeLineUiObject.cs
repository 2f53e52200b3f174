using System;
using System.Windows.Controls;
using TalviTec.DorvaVik.DEPOAuthor.View;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.ProjectManager;
using TalviTec.DorvaVik.DEPOAuthor.Model;
using System.Windows;
using TalviTec.DorvaVik.Author.UiHelper;

namespace TalviTec.DorvaVik.DEPOAuthor.ViewModel
{
        /// <summary>
        /// Signature used by the SelectTimeLineCompleted event of the timeline header and contents.
        /// </summary>
        public delegate void TimeLineUiUpdatedEventHandler(Object sender, TimeLineUiUpdatedEventArgs e);

        public delegate void TimeLineUpdatedEventHandler(Object sender, TimeLineUpdatedEventArgs e);

        public delegate void TimeLineSetUpdatedEventHandler(Object sender, TimeLineSetUpdatedEventArgs e);

}
