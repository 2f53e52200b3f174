/*
 * Removes the validate time info entry identified by a layer id and an info id, and can optionally
 * close the gap that entry leaves across the project's time-based data. Do snapshots the layers,
 * the time indexes and the mode-specific caption, sync or capture data before the removal. When
 * closing the gap is requested and the removal returns a span, the sync commands, time indexes,
 * captions, voice image data and layers are all adjusted with that span. Undo restores the
 * snapshots while keeping the current layer selection, and Redo reruns Do.
 */
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.ProjectManager;


namespace TalviTec.DorvaVik.Author.UiHelper
{
    /// <summary>
    /// 再生対象外区間削除コマンドクラス。
    /// </summary>
    [UiCommand(UiCommandType.Normal)]
    public class DeleteValidateTimeInfoUiCommand : AbstractUndoUiCommand, IUiCommand, IUndoableUiCommand
    {
        private IVideoProject _videoProject;
        private int _targetLayerId;
        private int _targetInfoId;
        /// <summary>
        /// _cutSpace defaults to false in the constructor, and in that case no padding step runs
        /// after the removal.
        /// </summary>
        private bool _cutSpace;

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name="project"></param>
        /// <param name="targetLayerId"></param>
        /// <param name="targetInfoId"></param>
        /// <param name="cutSpace"></param>
        public DeleteValidateTimeInfoUiCommand(IVideoProject project, int targetLayerId, int targetInfoId, bool cutSpace = false)
        {
            _videoProject = project;
            _targetLayerId = targetLayerId;
            _targetInfoId = targetInfoId;
            _cutSpace = cutSpace;
        }

        /// <summary>
        /// 再生対象外区間削除処理。
        /// </summary>
        public void Do()
        {
            TargetLayers = _videoProject.SourceLayers.GetSourceLayers();
            TargetTimeIndexes = _videoProject.TimeIndexTable.GetTimeIndexes();
            if (_videoProject.Mode == VideoProjectMode.VideoOnly)
            {
                TargetCaptionDatas = _videoProject.CaptionDataTable.GetCaptionDataList();
            }
            else if (_videoProject.Mode == VideoProjectMode.SlideVideo)
            {
                TargetCaptionDatas = _videoProject.CaptionDataTable.GetCaptionDataList();
                TargetSyncCommands = _videoProject.SyncData.GetSyncCommands();
            }
            else if (_videoProject.Mode == VideoProjectMode.EasyCapture)
            {
                NextCommandId = _videoProject.VoiceImageData.NextCommandId;
                TargetCaptureCommandList = _videoProject.VoiceImageData.GetCaptureCommandList();
                TargetVoiceImageItemList = _videoProject.VoiceImageData.GetVoiceImageItemList();
            }
            // The result is read as a two-element array holding the start and end of the removed
            // span. A null result skips the padding even when _cutSpace is set.
            long[] result = _videoProject.SourceLayers.RemoveValidateTimeInfo(_targetLayerId, _targetInfoId);
            // 空き領域を詰める場合
            if (_cutSpace && result != null)
            {
                long fromTime = result[0];
                long toTime = result[1];
                // Every table receives the same from and to times so they stay aligned with each
                // other. Unlike the snapshots, this padding runs on each table regardless of
                // project mode. The layers are padded last and also receive the project itself.
                _videoProject.SyncData.CutCommandPositionAdjust(fromTime, toTime);
                _videoProject.TimeIndexTable.CutSpacePadding(fromTime, toTime);
                _videoProject.CaptionDataTable.CutSpacePadding(fromTime, toTime);
                _videoProject.VoiceImageData.CutSpacePadding(fromTime, toTime);
                _videoProject.SourceLayers.CutSpacePadding(_videoProject, fromTime, toTime);
            }

        }

        /// <summary>
        /// 再生対象外区間削除のUndo用処理。
        /// </summary>
        public void Undo()
        {
            // The selected layer id is read before UpdateSourceLayers and set again afterward, so
            // the selection in force before Undo is the one left after it.
            int oldSelectedId = _videoProject.SourceLayers.SelectedId;
            _videoProject.SourceLayers.UpdateSourceLayers(TargetLayers);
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
            _videoProject.SourceLayers.SetSelectedId(oldSelectedId);

        }

        /// <summary>
        /// 再生対象外区間削除のRedo用処理。
        /// </summary>
        public void Redo()
        {
            // Redo reruns Do, which takes new snapshots and then repeats the removal and any
            // padding.
            Do();
        }

    }
}
