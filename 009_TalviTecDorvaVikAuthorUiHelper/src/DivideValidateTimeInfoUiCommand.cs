/*
 * Splits the source layers' validate time info at one position as an undoable command. Do
 * snapshots the layers, the time indexes and the mode's caption, sync or capture data, then calls
 * DivideValidateTimeInfo with the stored position. Undo swaps each piece of project data with its
 * stored snapshot, so the stored fields always hold the state to return to next. Redo calls Undo,
 * which flips back to the divided state.
 */
using System.Collections.Generic;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.ProjectManager;

namespace TalviTec.DorvaVik.Author.UiHelper
{
    /// <summary>
    /// 再生対象期間分割処理コマンドクラス。
    /// </summary>
    [UiCommand(UiCommandType.Normal)]
    public class DivideValidateTimeInfoUiCommand : AbstractUndoUiCommand, IUiCommand , IUndoableUiCommand
    {
        private IVideoProject _videoProject;
        /// <summary>
        /// The split position is passed unchanged to DivideValidateTimeInfo, and its unit follows
        /// that method.
        /// </summary>
        private long _position;

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name="project">VideoProject</param>
        /// <param name="position">分割位置</param>
        public DivideValidateTimeInfoUiCommand(IVideoProject project,long position)
        {
            _videoProject = project;
            _position = position;
        }

        /// <summary>
        /// 再生対象期間分割処理。
        /// </summary>
        public void Do()
        {
            TargetLayers = _videoProject.SourceLayers.GetSourceLayers();
            // Undo restores the time indexes together with the layers, so they are captured here
            // even though the divide call goes only through SourceLayers.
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
            _videoProject.SourceLayers.DivideValidateTimeInfo(_position);
        }
               
        /// <summary>
        /// 再生対象期間分割処理の Undoイベントです。
        /// </summary>
        public void Undo()
        {
            // The current layers and indexes are read before they are overwritten and become the
            // new snapshot afterward. For example, Do leaves state B with snapshot A. Undo
            // installs A and keeps B, then Redo installs B and keeps A.
            SourceLayerData[] redoLayers= _videoProject.SourceLayers.GetSourceLayers();
            TimeIndexItem[] redoIndexes = _videoProject.TimeIndexTable.GetTimeIndexes();
            _videoProject.SourceLayers.UpdateSourceLayers(TargetLayers);
            _videoProject.TimeIndexTable.UpdateTimeIndexes(true, TargetTimeIndexes);

            TargetLayers = redoLayers;
            TargetTimeIndexes = redoIndexes;

            // Each mode branch repeats the same order of reading, restoring, then storing for its
            // own data. The mode must therefore match the one Do saw, or the snapshots it relies
            // on were never filled.
            if (_videoProject.Mode == VideoProjectMode.VideoOnly)
            {
                var captionDataList = _videoProject.CaptionDataTable.GetCaptionDataList();
                _videoProject.CaptionDataTable.UndoCaptionDataList(TargetCaptionDatas);
                TargetCaptionDatas = captionDataList;
            }
            else if (_videoProject.Mode == VideoProjectMode.SlideVideo)
            {
                var captionDataList = _videoProject.CaptionDataTable.GetCaptionDataList();
                var syncCmds = _videoProject.SyncData.Commands;
                _videoProject.CaptionDataTable.UndoCaptionDataList(TargetCaptionDatas);
                _videoProject.SyncData.UpdateSyncCommands(true, TargetSyncCommands);
                TargetCaptionDatas = captionDataList;
                TargetSyncCommands = syncCmds;
            }
            else if (_videoProject.Mode == VideoProjectMode.EasyCapture)
            {
                List<ICaptureCommand> cmds = _videoProject.VoiceImageData.GetCaptureCommandList();
                List<VoiceImageItem> items = _videoProject.VoiceImageData.GetVoiceImageItemList();
                // The next command id is swapped along with the two lists, so the id counter
                // matches whichever capture command list is installed.
                int next = _videoProject.VoiceImageData.NextCommandId;
                _videoProject.VoiceImageData.UndoCaptureCommand(TargetCaptureCommandList,
                                                                TargetVoiceImageItemList,
                                                                NextCommandId);
                TargetCaptureCommandList = cmds;
                TargetVoiceImageItemList = items;
                NextCommandId = next;
            }
        }

        /// <summary>
        /// 再生対象期間分割処理の Redoイベントです。
        /// </summary>
        public void Redo()
        {
            // Redo reuses the swap in Undo instead of calling DivideValidateTimeInfo again.
            Undo();
        }
    }
}
