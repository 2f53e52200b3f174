namespace TalviTec.DorvaVik.AuthorCommon.View
{
    /// <summary>
    /// ExecutingEventArgs
    /// </summary>
    public delegate void SyncCommandExecutingEventHandler(object sender, Author.Ui.SyncCommandExecutingEventArgs e);
}
