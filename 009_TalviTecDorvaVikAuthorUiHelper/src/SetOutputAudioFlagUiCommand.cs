/*
 * Toggles whether one source layer's audio goes to output, and makes the change undoable. Do
 * snapshots the project state the flag change can affect into properties inherited from
 * AbstractUndoUiCommand: always the source layers and time index table, plus a mode-dependent set.
 * It then changes the flag. Undo writes the snapshot back, and Redo simply runs Do again, taking a
 * fresh snapshot of the restored state first. The processor calls Do once, then alternates Undo
 * and Redo as the user steps through the stacks.
 */
using TalviTec.DorvaVik.Author.ProjectDataManager;

namespace TalviTec.DorvaVik.Author.UiHelper
{
    /// <summary>
    /// 音声出力フラグを設定するユーザーインターフェースコマンド
    /// </summary>
    [UiCommand(UiCommandType.Normal)]
    public class SetOutputAudioFlagUiCommand : AbstractUndoUiCommand, IUiCommand, IUndoableUiCommand
    {
        #region Private fields
        /// <summary>
        /// ビデオプロジェクト
        /// </summary>
        private IVideoProject _videoProject;

        /// <summary>
        /// 音声ソースを設定する対象レイヤのID
        /// </summary>
        private int _layerId;

        /// <summary>
        /// 音声を出力する場合はtrue
        /// </summary>
        private bool _isOutputAudio;
        #endregion

        #region "Constructors"
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="project">ビデオプロジェクト情報</param>
        /// <param name="layerId">音声ソースを設定する対象レイヤのID</param>
        /// <param name="isOutputAudio">音声を出力する場合はtrue</param>
        public SetOutputAudioFlagUiCommand(IVideoProject project, int layerId, bool isOutputAudio)
        {
            _videoProject = project;
            _layerId = layerId;
            _isOutputAudio = isOutputAudio;
        }
        #endregion "Constructors"

        #region "IUiCommand members"
        /// <summary>
        /// コマンドを実行する
        /// </summary>
        public void Do()
        {
            // The snapshot must be taken before the flag is set on the last line of Do, or Undo
            // would restore the already changed state.
            this.TargetLayers = _videoProject.SourceLayers.GetSourceLayers();
            this.TargetTimeIndexes = _videoProject.TimeIndexTable.GetTimeIndexes();
            // VideoOnly and SlideVideo both capture the caption list; SlideVideo also captures the sync
            // commands. Undo must restore exactly the same set for the same mode.
            if (_videoProject.Mode == VideoProjectMode.VideoOnly)
            {
                this.TargetCaptionDatas = _videoProject.CaptionDataTable.GetCaptionDataList();
            }
            if (_videoProject.Mode == VideoProjectMode.SlideVideo)
            {
                this.TargetCaptionDatas = _videoProject.CaptionDataTable.GetCaptionDataList();
                this.TargetSyncCommands = _videoProject.SyncData.Commands;
            }
            // EasyCapture keeps its own data instead of captions: the next command id, capture
            // commands and voice image items are saved so Undo can reset all three together.
            if (_videoProject.Mode == VideoProjectMode.EasyCapture)
            {
                this.NextCommandId = _videoProject.VoiceImageData.NextCommandId;
                this.TargetCaptureCommandList = _videoProject.VoiceImageData.GetCaptureCommandList();
                this.TargetVoiceImageItemList = _videoProject.VoiceImageData.GetVoiceImageItemList();
            }

            _videoProject.SourceLayers.SetOutputAudioFlag(_layerId, _isOutputAudio);
        }

        /// <summary>
        /// コマンドを元に戻す
        /// </summary>
        public void Undo()
        {
            // Undo chooses its branches by the project's mode at the time it runs, so it relies on
            // the mode being unchanged since Do; otherwise the captured set and the restored set
            // differ.
            _videoProject.SourceLayers.UpdateSourceLayers(this.TargetLayers);
            _videoProject.TimeIndexTable.UpdateTimeIndexes(true, this.TargetTimeIndexes);
            if (_videoProject.Mode == VideoProjectMode.VideoOnly)
            {
                _videoProject.CaptionDataTable.UndoCaptionDataList(this.TargetCaptionDatas);
            }
            if (_videoProject.Mode == VideoProjectMode.SlideVideo)
            {
                _videoProject.CaptionDataTable.UndoCaptionDataList(this.TargetCaptionDatas);
                _videoProject.SyncData.UpdateSyncCommands(true, this.TargetSyncCommands);
            }
            if (_videoProject.Mode == VideoProjectMode.EasyCapture)
            {
                _videoProject.VoiceImageData.UndoCaptureCommand(
                    this.TargetCaptureCommandList, this.TargetVoiceImageItemList, this.NextCommandId);
            }
        }

        /// <summary>
        /// コマンドをやり直す
        /// </summary>
        public void Redo()
        {
            // Because Do reads the live state again, the undo snapshot after a Redo is the state
            // Undo just restored, so repeated Undo and Redo stay consistent.
            this.Do();
        }
        #endregion "IUiCommand members"
    }
}
