/*
 * Imports a sync command script file into the project's sync data as a command without undo,
 * reading from the path given at construction.
 */
using TalviTec.DorvaVik.Framework;
using TalviTec.DorvaVik.Author.ProjectManager;
using TalviTec.DorvaVik.Author.ProjectDataManager;

namespace TalviTec.DorvaVik.Author.UiHelper
{
    /// <summary>
    /// シンクコマンドファイル読込コマンドクラス
    /// </summary>
    [UiCommand(UiCommandType.NoUndo)]
    public class LoadSyncCommandScriptFileUiCommand : IUiCommand
    {
        private IVideoProject _videoProject;
        private string _srcFilePath;

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name="project">編集結果</param>
        /// <param name="srcFilePath">シンクコマンドファイルパス</param>
        public LoadSyncCommandScriptFileUiCommand(IVideoProject project, string srcFilePath)
        {
            _videoProject = project;
            _srcFilePath = srcFilePath;
        }

        /// <summary>
        /// シンクコマンドファイルを読み込みます。
        /// </summary>
        public void Do()
        {
            try
            {
                // Only MdApplicationException is caught here and rethrown with a formatted
                // resource message that includes the inner message. Any other exception from the
                // import passes through unchanged.
                _videoProject.SyncData.ImportSyncCommandScript(SrcFilePath);
            }
            catch (MdApplicationException ex)
            {
                throw new MdApplicationException(string.Format(
                    UiHelperRsc.EX_LOAD_SYNC_COMMAND_SCRIPT_FILE, ex.Message, ex));
            }
        }

        /// <summary>
        /// ソースファイルパス
        /// </summary>
        public string SrcFilePath
        {
            // Returns the path exactly as given to the constructor, which Do passes on without
            // checking it.
            get { return _srcFilePath; }
        }
    }
}
