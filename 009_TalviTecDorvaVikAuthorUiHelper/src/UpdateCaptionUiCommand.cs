/*
 * Updates one caption entry in a project's caption table, and makes it undoable by swapping whole
 * caption lists. Do saves the full list in TargetCaptionDatas before the update, and Undo
 * exchanges that saved list with the live one, so Redo can reuse Undo.
 */
using System.Collections.Generic;

using TalviTec.DorvaVik.Author.ProjectDataManager;

namespace TalviTec.DorvaVik.Author.UiHelper
{
    /// <summary>
    /// キャプションデータを更新するユーザーインターフェースコマンド
    /// </summary>
    [UiCommand(UiCommandType.Normal)]
    public class UpdateCaptionUiCommand : AbstractUndoUiCommand, IUiCommand, IUndoableUiCommand
    {
        #region Private fields
        /// <summary>
        /// ビデオプロジェクト
        /// </summary>
        private IVideoProject _videoProject;

        /// <summary>
        /// キャプションデータ
        /// </summary>
        private CaptionData _captionData;
        #endregion

        #region "Constructors"
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="project">ビデオプロジェクト</param>
        /// <param name="captionData">キャプションデータ</param>
        public UpdateCaptionUiCommand(IVideoProject project, CaptionData captionData)
        {
            _videoProject = project;
            _captionData = captionData;
        }
        #endregion "Constructors"

        #region "IUiCommand members"
        /// <summary>
        /// コマンドを実行する
        /// </summary>
        public void Do()
        {
            this.TargetCaptionDatas = _videoProject.CaptionDataTable.GetCaptionDataList();
            // The snapshot is taken first, so it holds the list as it was before this caption
            // changed.
            _videoProject.CaptionDataTable.UpdateCaptionData(true, _captionData);
        }

        /// <summary>
        /// コマンドを元に戻す
        /// </summary>
        public void Undo()
        {
            List<CaptionData> tmpCaptionDatas = _videoProject.CaptionDataTable.GetCaptionDataList();

            _videoProject.CaptionDataTable.UndoCaptionDataList(this.TargetCaptionDatas);

            // Keeping the list that was live lets the next Undo or Redo restore it. With A before
            // Do and B after, Undo shows A and keeps B; Redo shows B and keeps A.
            this.TargetCaptionDatas = tmpCaptionDatas;
        }

        /// <summary>
        /// コマンドをやり直す
        /// </summary>
        public void Redo()
        {
            Undo();
        }
        #endregion "IUiCommand members"
    }
}
