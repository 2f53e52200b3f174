/*
 * Moves a time line one step up or down as an undoable UI command. The constructor stores the
 * target time line and the direction. Do moves it that way, Undo moves it the opposite way, and
 * Redo repeats Do, so Undo expects Do to have run first.
 */
using TalviTec.DorvaVik.Author.ProjectDataManager;

namespace TalviTec.DorvaVik.Author.UiHelper
{
    /// <summary>Order change ui command for time lines</summary>
    [UiCommand(UiCommandType.Normal)]
    public class ReorderTimeLineUiCommand: AbstractUndoUiCommand, IUiCommand, IUndoableUiCommand
    {
        private readonly ITimeLine _timeLine;
        private readonly ReorderTimeLineDirection _reorderTimeLineDirection;

        /// <summary>Constructor of ReorderTimeLineUiCommand</summary>
        /// <param name="timeLine">TimeLine object for arranging</param>
        /// <param name="reorderTimeLineDirection">Arrangement direction of TimeLine</param>
        public ReorderTimeLineUiCommand(ITimeLine timeLine, ReorderTimeLineDirection reorderTimeLineDirection)
        {
            this._timeLine = timeLine;
            this._reorderTimeLineDirection = reorderTimeLineDirection;
        }
        
        /// <summary>Processing for execution</summary>
        public void Do()
        {
            // Any direction other than Up is handled as Down.
            if (_reorderTimeLineDirection == ReorderTimeLineDirection.Up)
            {
                _timeLine.Up();
            }
            else
            {
                _timeLine.Down();
            }
        }
        
        /// <summary>Processing for Undo</summary>
        public void Undo()
        {
            // No earlier position is stored, so undoing is just the opposite single step.
            if (_reorderTimeLineDirection == ReorderTimeLineDirection.Up)
            {
                _timeLine.Down();
            }
            else
            {
                _timeLine.Up();
            }
        }
        
        /// <summary>Processing for Redo</summary>
        public void Redo()
        {
            // Redo reapplies the same direction that Do used.
            Do();
        }
    }
}
