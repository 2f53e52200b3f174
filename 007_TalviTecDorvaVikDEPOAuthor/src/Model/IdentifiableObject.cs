/*
 * Declares two small interfaces for controls that can hand back a project command: one returns the
 * command taken from a capture icon, the other returns a sync command.
 */
namespace TalviTec.DorvaVik.DEPOAuthor.Model
{
    /// <summary>
    /// キャプチャーコマンドを取得する機能を持つコントロールのインターフェース
    /// </summary>
    public interface ICaptureCommandIconControl
    {
        /// <summary>
        /// キャプチャーアイコンから取得したコマンド
        /// </summary>
        /// <returns>制作ツールのキャプチャーコマンド</returns>
        TalviTec.DorvaVik.Author.ProjectDataManager.ICaptureCommand GetCaptureCommand();
    }

    /// <summary>
    /// 同期コマンドを取得する機能を持つコントロールのインターフェース
    /// </summary>
    public interface ICommandIconControl
    {
        TalviTec.DorvaVik.Author.ProjectDataManager.ISyncCommand GetSyncCommand();
    }
} 
