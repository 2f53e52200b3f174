/*
 * Deletes a whole timeline along with its source layer and narration data, and restores it on
 * Undo. Do first snapshots the layers and time indexes. Depending on the project mode, it also
 * snapshots caption data, sync commands, or capture commands with voice image items and the next
 * command id. It then removes the narration, the source layer and the timeline. Undo writes the
 * same mode-dependent snapshots back, recreates the timeline at its old position and then restores
 * the layers. Redo runs Do again.
 */
using TalviTec.DorvaVik.Author.ProjectDataManager;
using System.Diagnostics.CodeAnalysis;

namespace TalviTec.DorvaVik.Author.UiHelper
{
    /// <summary>
    /// タイムライン削除コマンド。
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int")]
    [UiCommand(UiCommandType.Normal)]
    public class DeleteTimeLineUiCommand : AbstractUndoUiCommand, IUiCommand, IUndoableUiCommand
    {
		/// <summary>
		/// コンストラクタ
        /// </summary>
		/// <param name="timeLine">タイムライン</param>
        /// <param name="layerId">レイヤID</param>
        /// <param name="index">タイムラインのインデックス</param>
        /// <param name="project">VideoProject</param>
		public DeleteTimeLineUiCommand(ITimeLine timeLine, int layerId, int index, IVideoProject project)
		{
            _videoProject = project;
			_timeLine = timeLine;
			_layerId = layerId;
			_index = index;
		}
        /// <summary>
        /// _layerId selects both the narration data and the source layer that are removed, and
        /// _index is the position where Undo recreates the timeline.
        /// </summary>
        private IVideoProject _videoProject;
		private readonly ITimeLine _timeLine;
        private readonly int _layerId;
        private readonly int _index;


        /// <summary>
        /// Undo 機能実装用 Do.
        /// タイムライン上からタイムラインを削除します。
        /// </summary>
        public void Do()
        {
            // Layers are snapshotted here, and Undo gives them back after rebuilding the timeline
            // through Create.
            TargetLayers = _videoProject.SourceLayers.GetSourceLayers();
            // Time indexes are saved in every mode, while the branches below save only what each
            // mode uses. A mode outside these three saves nothing extra.
            TargetTimeIndexes = _videoProject.TimeIndexTable.GetTimeIndexes();
            if (_videoProject.Mode == VideoProjectMode.VideoOnly)
            {
                TargetCaptionDatas = _videoProject.CaptionDataTable.GetCaptionDataList();
            }
            else if (_videoProject.Mode == VideoProjectMode.SlideVideo)
            {
                TargetCaptionDatas = _videoProject.CaptionDataTable.GetCaptionDataList();
                TargetSyncCommands = _videoProject.SyncData.Commands;
            }
            else if (_videoProject.Mode == VideoProjectMode.EasyCapture)
            {
                NextCommandId = _videoProject.VoiceImageData.NextCommandId;
                TargetCaptureCommandList = _videoProject.VoiceImageData.GetCaptureCommandList();
                TargetVoiceImageItemList = _videoProject.VoiceImageData.GetVoiceImageItemList();
            }
            // Both removals go by layer id and happen before the timeline object held by this
            // command is deleted.
            _videoProject.NarrationDatas.RemoveNarrationData(_layerId);
            _videoProject.SourceLayers.RemoveSourceLayer(_layerId);
         	_timeLine.Delete();
        }

        /// <summary>
        /// Undo 機能実装用UnDo.
        /// タイムライン上からタイムラインを削除前に戻します。
        /// </summary>
        public void Undo()
        {
            // Undo restores along the same mode branches that Do saved, so it relies on the
            // project mode being unchanged between the two calls.
            _videoProject.TimeIndexTable.UpdateTimeIndexes(true, TargetTimeIndexes);
            if (_videoProject.Mode == VideoProjectMode.VideoOnly)
            {
                _videoProject.CaptionDataTable.UndoCaptionDataList(TargetCaptionDatas);
            }
            else if (_videoProject.Mode == VideoProjectMode.SlideVideo)
            {
                _videoProject.CaptionDataTable.UndoCaptionDataList(TargetCaptionDatas);
                _videoProject.SyncData.UpdateSyncCommands(true, TargetSyncCommands);
            }
            else if (_videoProject.Mode == VideoProjectMode.EasyCapture)
            {
                _videoProject.VoiceImageData.UndoCaptureCommand(TargetCaptureCommandList,
                                                                TargetVoiceImageItemList,
                                                                NextCommandId);
            }
            _timeLine.Create(2, 2, _index);
            _videoProject.SourceLayers.UpdateSourceLayers(TargetLayers);

        }

        /// <summary>
        /// Redo 時に実行されます。
        /// </summary>
        public void Redo()
        {
            // Redo reruns Do instead of swapping, so fresh snapshots replace the ones Undo just
            // used.
            Do();
        }
 
    }
}
