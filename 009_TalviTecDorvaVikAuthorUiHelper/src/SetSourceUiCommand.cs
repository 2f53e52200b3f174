/*
 * Places source data at a position on one layer of a video project, and makes that undoable by
 * swapping states. Do saves the source layers, time indexes and a mode-dependent set (captions,
 * sync commands or EasyCapture data) into the Target properties from AbstractUndoUiCommand, then
 * calls SetSource. Undo exchanges the saved set with the live one, so the command always holds the
 * state it is not showing. Redo calls Undo, since swapping back is the same exchange.
 */
using System.Collections.Generic;

using TalviTec.DorvaVik.Author.ProjectDataManager;

namespace TalviTec.DorvaVik.Author.UiHelper
{
    /// <summary>
    /// ソースを設定するユーザーインターフェースコマンド
    /// </summary>
    /// 通常のコマンドでは対象データ、引数のオブジェクトについてのundo,redoを行いますが、
    /// このコマンドはCaptionProjectのIUndoableUiCommand.Undo()等で実行されるため
    /// 対象オブジェクト以下のコンポーネントについてはundoを行いません。
    /// sourceLayerデータ、TimeIndexTableについてSourceData入替に伴う変換後の
    /// データでの上書きがスキップされ、不整合が発生することを防ぎます。
    /// 各コマンドはprojectが保持すると共にUndo時にのみ参照するため、
    /// オブジェクトのundo,redoについては問題がありません。
    [UiCommand(UiCommandType.Normal)]
    public class SetSourceUiCommand : AbstractUndoUiCommand, IUiCommand, IUndoableUiCommand
    {
        #region "Private fields"
        /// <summary>
        /// ビデオプロジェクト
        /// </summary>
        private IVideoProject _videoProject;

        /// <summary>
        /// ソースを設定する対象レイヤのID
        /// </summary>
        private int _layerId;

        /// <summary>
        /// ソースを設定する位置を取得する
        /// </summary>
        private long _position;

        /// <summary>
        /// ソースデータ
        /// </summary>
        private SourceData _sourceData;
        #endregion

        #region "Constructors"
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="project">ビデオプロジェクト情報</param>
        /// <param name="layerId">ソースを設定する対象レイヤのID</param>
        /// <param name="position">ソースを設定する位置</param>
        /// <param name="sourceData">ソースデータ</param>
        public SetSourceUiCommand(IVideoProject project, int layerId, long position, SourceData sourceData)
        {
            _videoProject = project;
            _layerId = layerId;
            _position = position;
            _sourceData = sourceData;
        }
        #endregion "Constructors"

        #region "IUiCommand members"
        /// <summary>
        /// コマンドを実行する
        /// </summary>
        public void Do()
        {
            // The snapshot must come before SetSource at the end of Do, so that it holds the state
            // Undo returns to.
            TargetLayers = _videoProject.SourceLayers.GetSourceLayers();
            TargetTimeIndexes = _videoProject.TimeIndexTable.GetTimeIndexes();
            if (_videoProject.Mode == VideoProjectMode.VideoOnly)
            {
                this.TargetCaptionDatas = _videoProject.CaptionDataTable.GetCaptionDataList();
            }
            if (_videoProject.Mode == VideoProjectMode.SlideVideo)
            {
                this.TargetCaptionDatas = _videoProject.CaptionDataTable.GetCaptionDataList();
                this.TargetSyncCommands = _videoProject.SyncData.Commands;
            }
            if (_videoProject.Mode == VideoProjectMode.EasyCapture)
            {
                this.NextCommandId = _videoProject.VoiceImageData.NextCommandId;
                this.TargetCaptureCommandList = _videoProject.VoiceImageData.GetCaptureCommandList();
                this.TargetVoiceImageItemList = _videoProject.VoiceImageData.GetVoiceImageItemList();
            }

            // Layer id, position and source data are used as given; the processor calls Do only
            // once per submission, and later steps go through Undo and Redo.
            _videoProject.SourceLayers.SetSource(_layerId, _position, _sourceData);
        }

        /// <summary>
        /// コマンドを元に戻す
        /// </summary>
        public void Undo()
        {
            // Reads the live layers and time indexes before overwriting them, so they can be
            // stored as the state to swap back to.
            SourceLayerData[] tmpLayers = _videoProject.SourceLayers.GetSourceLayers();
            TimeIndexItem[] tmpTimeIndexes = _videoProject.TimeIndexTable.GetTimeIndexes();
            
            _videoProject.SourceLayers.UpdateSourceLayers(TargetLayers);
            _videoProject.TimeIndexTable.UpdateTimeIndexes(true, TargetTimeIndexes);

            // Storing the pre-undo state here lets the next call, Undo or Redo, return to it.
            // Example: with state A before Do and B after, Undo shows A and keeps B; Redo then
            // shows B and keeps A.
            this.TargetLayers = tmpLayers;
            this.TargetTimeIndexes = tmpTimeIndexes;

            if (_videoProject.Mode == VideoProjectMode.VideoOnly)
            {
                List<CaptionData> tmpCaptionDatas = _videoProject.CaptionDataTable.GetCaptionDataList();

                _videoProject.CaptionDataTable.UndoCaptionDataList(this.TargetCaptionDatas);

                this.TargetCaptionDatas = tmpCaptionDatas;

            }
            // SlideVideo swaps captions and sync commands together, each read before its restore,
            // so both sides come from the same moment.
            if (_videoProject.Mode == VideoProjectMode.SlideVideo)
            {
                List<CaptionData> tmpCaptionDatas = _videoProject.CaptionDataTable.GetCaptionDataList();
                ISyncCommand[] tmpSyncCommands = _videoProject.SyncData.Commands;

                _videoProject.CaptionDataTable.UndoCaptionDataList(this.TargetCaptionDatas);
                _videoProject.SyncData.UpdateSyncCommands(true, this.TargetSyncCommands);

                this.TargetCaptionDatas = tmpCaptionDatas;
                this.TargetSyncCommands = tmpSyncCommands;
            }
            // EasyCapture swaps the capture command list, voice image items and next command id as
            // one group through UndoCaptureCommand.
            if (_videoProject.Mode == VideoProjectMode.EasyCapture)
            {
                List<ICaptureCommand> tmpCaptureCommandList = _videoProject.VoiceImageData.GetCaptureCommandList();
                List<VoiceImageItem> tmpVoiceImageItemList = _videoProject.VoiceImageData.GetVoiceImageItemList();
                int tmpNextCommandId = _videoProject.VoiceImageData.NextCommandId;

                _videoProject.VoiceImageData.UndoCaptureCommand(
                    this.TargetCaptureCommandList, this.TargetVoiceImageItemList, this.NextCommandId);

                this.TargetCaptureCommandList = tmpCaptureCommandList;
                this.TargetVoiceImageItemList = tmpVoiceImageItemList;
                this.NextCommandId = tmpNextCommandId;
            }
        }

        /// <summary>
        /// コマンドをやり直す
        /// </summary>
        public void Redo()
        {
            // This is the same exchange as Undo. It depends on the processor alternating the two,
            // which it does by moving the command between the undo and redo lists.
            Undo();
        }
        #endregion "IUiCommand members"
    }
}
