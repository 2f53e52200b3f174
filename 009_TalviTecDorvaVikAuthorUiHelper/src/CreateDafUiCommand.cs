/*
 * Starts creating a Daf file at a given path through IToolMgr.CreateDafAsync. The command holds no
 * project data and is marked NoChange, so nothing is saved for undo.
 */
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.Author.ProjectManager;

//******************************
//
// Daf作成UIコマンド
//
//******************************
namespace TalviTec.DorvaVik.Author.UiHelper
{
    /// <summary>
    /// Daf作成UIコマンドです
    /// </summary>
    [UiCommand(UiCommandType.NoChange)]
    public class CreateDafUiCommand : IUiCommand
    {
        IToolMgr _toolMgr;
        string _dafFilePath;
        int _outputType;

        /// <summary>
        /// コンストラクタです
        /// </summary>
        /// <param name="toolMgr">ToolMgr</param>
        /// <param name="dafFilePath">出力パス</param>
        /// <param name="outputType">出力タイプ</param>
        public CreateDafUiCommand(IToolMgr toolMgr, string dafFilePath, int outputType)
        {
            _toolMgr = toolMgr;
            _dafFilePath = dafFilePath;
            // The output type is passed unchanged to CreateDafAsync. This class does not check its
            // value.
            _outputType = outputType;
        }
        /// <summary>
        /// コンストラクタです
        /// </summary>
        /// <param name="toolMgr">ToolMgr</param>
        /// <param name="dafFilePath">出力パス</param>
        public CreateDafUiCommand(IToolMgr toolMgr, string dafFilePath)
        {
            _toolMgr = toolMgr;
            _dafFilePath = dafFilePath;
            // Using this constructor is the same as calling the three-argument one with an output
            // type of 0.
            _outputType = 0;
        }

        /// <summary>
        /// Daf作成を実行します
        /// </summary>
        public void Do()
        {
            // Any value this call returns is discarded, so Do neither waits for Daf creation nor
            // checks its result.
            _toolMgr.CreateDafAsync(_dafFilePath, _outputType);                
        }
    }
}
