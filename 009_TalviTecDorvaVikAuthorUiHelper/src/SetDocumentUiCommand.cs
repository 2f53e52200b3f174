/*
 * Imports a source file or folder into a document project's data, and is tagged NoUndo so the
 * command processor never stacks it. Unforced, it is only announced through
 * NoUndoCommandRequested; forced, it runs and both undo and redo stacks are cleared. The
 * constructor just stores the project, source and recursion flag, and Do hands the last two to the
 * project's import call.
 */
using TalviTec.DorvaVik.Author.ProjectDataManager;

namespace TalviTec.DorvaVik.Author.UiHelper
{
    /// <summary>
    /// ドキュメントプロジェクトのコンテンツを設定するユーザーインターフェースコマンド
    /// </summary>
    [UiCommand(UiCommandType.NoUndo)]
    public class SetDocumentUiCommand : IUiCommand
    {
        #region Private fields
        /// <summary>
        /// ドキュメントプロジェクト
        /// </summary>
        private IDocumentProject _documentProject;

        /// <summary>
        /// 再帰検索フラグ
        /// </summary>
        private bool _recursive;

        /// <summary>
        /// ソースファイル
        /// </summary>
        private ISourceFile _sourceFile;
        #endregion

        #region "Constructors"
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="project">ドキュメントプロジェクト情報</param>
        /// <param name="sourceFile">映像ファイルフォルダ、またはファイル情報</param>
        /// <param name="recursive">映像フォルダ以下のフォルダを再帰的に検索する場合はtrue</param>
        public SetDocumentUiCommand(IDocumentProject project, ISourceFile sourceFile, bool recursive)
        {
            _documentProject = project;
            _sourceFile = sourceFile;
            _recursive = recursive;
        }
        #endregion "Constructors"

        #region "IUiCommand members"
        /// <summary>
        /// コマンドを実行する
        /// </summary>
        public void Do()
        {
            // Reads the values through the public properties; nothing the import call returns is
            // kept, and no state is saved for undo because the class has no Undo.
            _documentProject.DocumentData.ImportSourceFileAsync(this.SourceFile, this.Recursive);
        }
        #endregion "IUiCommand members"

        #region "Public Properties"
        /// <summary>
        /// 映像ファイルフォルダ、またはファイル情報を取得する
        /// </summary>
        public ISourceFile SourceFile
        {
            get { return _sourceFile; }
        }

        /// <summary>
        /// 再帰検索フラグを取得する
        /// </summary>
        public bool Recursive
        {
            get { return _recursive; }
        }
        #endregion "Public Properties"
    }
}
