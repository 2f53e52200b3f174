/*
 * Declares the delegate type for timeline set events, which carry TimeLineSetUpdatedEventArgs;
 * TimeLinePanel handles four such events.
 */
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
        public delegate void TimeLineSetUpdatedEventHandler(Object sender, TimeLineSetUpdatedEventArgs e);

}
