/*
 * Holds the before-edit snapshots that the undoable UI commands save: source layers, narrations,
 * captions, time indexes, sync commands, capture commands, voice image items and the next capture
 * command id. Each subclass fills only the slots that its own edit touches, and the other slots
 * keep their default null or 0. In the subclasses shown, Undo trades a slot with the project's
 * current data. The same slot therefore holds the after-edit state once Undo has run, and holds
 * the before-edit state again once Redo has run.
 */
using System.Collections.Generic;
using TalviTec.DorvaVik.Author.ProjectDataManager;

namespace TalviTec.DorvaVik.Author.UiHelper
{
    /// <summary>
    /// This class has no behaviour of its own and declares no Do or Undo. Subclasses get those
    /// members through IUiCommand and IUndoableUiCommand, then use these properties as their saved
    /// state.
    /// </summary>
    public class AbstractUndoUiCommand
    {
        /// <summary>
        /// Every slot is set through its property by a subclass's Do or Undo. No slot is ever read
        /// from inside this class.
        /// </summary>
        private SourceLayerData[] _targetLayers;
        private List<NarrationData> _targetNarrationDataList;
        private List<CaptionData> _targetCaptionDatas;
        private TimeIndexItem[] _targetTimeIndexes;
        private ISyncCommand[] _targetSyncCommands;
        private List<ICaptureCommand> _targetCaptureCommandList;
        private List<VoiceImageItem> _targetVoiceImageItemList;
        /// <summary>
        /// This stays 0 until a capture-command subclass copies VoiceImageData.NextCommandId into
        /// it during Do.
        /// </summary>
        private int _nextCommandId;

        /// <summary>
        /// 編集対象のレイヤーデータ
        /// </summary>
        public SourceLayerData[] TargetLayers
        {
            get { return _targetLayers; }
            set { _targetLayers = value; }
        }
        /// <summary>
        /// 編集対象のナレーションデータ
        /// </summary>
        public List<NarrationData> TargetNarrationDataList
        {
            get { return _targetNarrationDataList; }
            set { _targetNarrationDataList = value; }
        }
        /// <summary>
        /// 編集対象のキャプションデータ
        /// </summary>
        public List<CaptionData> TargetCaptionDatas
        {
            get { return _targetCaptionDatas; }
            set { _targetCaptionDatas = value; }
        }
        /// <summary>
        /// 編集対象のタイムインデックスリスト
        /// </summary>
        public TimeIndexItem[] TargetTimeIndexes
        {
            get { return _targetTimeIndexes; }
            set { _targetTimeIndexes = value; }
        }
        /// <summary>
        /// 編集対象のシンクコマンド
        /// </summary>
        public ISyncCommand[] TargetSyncCommands
        {
            get { return _targetSyncCommands; }
            set { _targetSyncCommands = value; }
        }
        /// <summary>
        /// 編集対象のキャプチャーコマンドリスト
        /// </summary>
        public List<ICaptureCommand> TargetCaptureCommandList
        {
            get { return _targetCaptureCommandList; }
            set { _targetCaptureCommandList = value; }
        }
        /// <summary>
        /// 編集対象のボイスイメージ
        /// </summary>
        public List<VoiceImageItem> TargetVoiceImageItemList
        {
            get { return _targetVoiceImageItemList; }
            set { _targetVoiceImageItemList = value; }
        }
        /// <summary>
        /// 編集対象のに次に作られるコマンドID
        /// </summary>
        public int NextCommandId
        {
            get { return _nextCommandId; }
            set { _nextCommandId = value; }
        }

    }
}
