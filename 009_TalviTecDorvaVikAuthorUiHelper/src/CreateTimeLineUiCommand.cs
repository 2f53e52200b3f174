/*
 * Creates a timeline as an undoable step. All the state lives in the ITimeLine passed in, and none
 * of the base class's snapshot slots is used. Do calls Create with a new SourceLayerData whose
 * LayerId is one past the project's MaxLayerId. Undo calls Delete. Redo calls a different Create
 * overload with the arguments 1, 4 and the current layer count.
 */
using ProjectDataManager = TalviTec.DorvaVik.Author.ProjectDataManager;

//******************************
//
// タイムライン作成のUIコマンド
//
//******************************
namespace TalviTec.DorvaVik.Author.UiHelper
{
    /// <summary>
    /// can be Undo，タイムライン作成のUIコマンドです。
    /// </summary>
    [UiCommand(UiCommandType.Normal)]
    public class CreateTimeLineUiCommand : AbstractUndoUiCommand, IUiCommand, IUndoableUiCommand
    {
        //プロジェクト構造オブジェクト
        private readonly ProjectDataManager.IVideoProject _videoProject;
        /// <summary>
        /// This is the same timeline object for Do, Undo and Redo. Each call acts on it directly
        /// and keeps no copy.
        /// </summary>
        private readonly ProjectDataManager.ITimeLine _timeLine;

        /// <summary>
        /// タイムラインを作成用コンストラクタです。
        /// </summary>
        /// <param name="timeLine">タイムライン</param>
        /// <param name="project">プロジェクト構造オブジェクト</param>
        public CreateTimeLineUiCommand(ProjectDataManager.ITimeLine timeLine, ProjectDataManager.IVideoProject project)
        {
            // Nothing is read from the project here. MaxLayerId and Count are read only when Do or
            // Redo runs.
            _videoProject = project;
            _timeLine = timeLine;
        }

        /// <summary>
        /// コマンドを実行します。
        /// </summary>
        public void Do()
        {
            //作成されたTimelineの高さを１つ大きなサイズで作成する
            _timeLine.Create(new ProjectDataManager.SourceLayerData() { LayerId = _videoProject.SourceLayers.MaxLayerId + 1 }, true);
        }

        /// <summary>
        /// コマンドの実行を取消します。
        /// </summary>
        public void Undo()
        {
            // Undo does not restore any saved state. It relies entirely on Delete undoing what
            // Create did.
            _timeLine.Delete();
        }

        /// <summary>
        /// コマンド実行を再度実行します。
        /// </summary>
        public void Redo()
        {
            // Redo does not reuse the layer that Do built. With three source layers, for example,
            // this call is Create(1, 4, 3).
            _timeLine.Create(1, 4, _videoProject.SourceLayers.Count);
        }
    }
}
