/*
 * Deletes one narration by id as an undoable step that also saves the data tied to it. Do always
 * saves source layers and time indexes. It then saves more according to the project mode: captions
 * for VideoOnly; captions and sync commands for SlideVideo; capture commands, voice image items
 * and NextCommandId for EasyCapture. Only after that does it call RemoveNarrationData. Undo swaps
 * each saved value with the live one, layers and time indexes first and the mode's own data after,
 * so Redo can call Undo to swap everything back. Any other mode saves and restores only layers and
 * time indexes.
 */
using System.Collections.Generic;
using TalviTec.DorvaVik.Author.ProjectDataManager;

//******************************
//
// ナレーション削除UIコマンド
//
//******************************
namespace TalviTec.DorvaVik.Author.UiHelper
{
    /// <summary>
    /// ナレーション削除UIコマンドです
    /// </summary>
    [UiCommand(UiCommandType.Normal)]
    public class DeleteNarrationUiCommand : AbstractUndoUiCommand, IUiCommand, IUndoableUiCommand
    {
        private IVideoProject _videoProject;
        private int _narrationId;

        /// <summary>
        /// ナレーション削除UIコマンドのコンストラクタです
        /// </summary>
        /// <param name="project">プロジェクトオブジェクト</param>
        /// <param name="narrationId">削除対象のナレーションID</param>
        public DeleteNarrationUiCommand(IVideoProject project, int narrationId)
        {
            _videoProject = project;
            // Only the id is kept. What is removed, and which linked data changes with it, is
            // decided inside RemoveNarrationData.
            _narrationId = narrationId;
        }

        /// <summary>
        /// ナレーション削除を実行します
        /// </summary>
        public void Do()
        {
            //編集前の状態を退避しておく
            TargetLayers = _videoProject.SourceLayers.GetSourceLayers();
            // Layers and time indexes are saved in every mode, so these two are always restored,
            // whatever the mode.
            TargetTimeIndexes = _videoProject.TimeIndexTable.GetTimeIndexes();
            // Mode is checked here and again in Undo. Both checks must see the same mode, because
            // Undo swaps only the slots that belong to the mode it reads.
            if (_videoProject.Mode == VideoProjectMode.VideoOnly)
            {
                TargetCaptionDatas = _videoProject.CaptionDataTable.GetCaptionDataList();
            }
            else if (_videoProject.Mode == VideoProjectMode.SlideVideo)
            {
                TargetCaptionDatas = _videoProject.CaptionDataTable.GetCaptionDataList();
                // In this mode, sync commands are read through the Commands property. Undo reads
                // the same property at its matching step, so both sides of the swap come from one
                // source.
                TargetSyncCommands = _videoProject.SyncData.Commands;
            }
            else if (_videoProject.Mode == VideoProjectMode.EasyCapture)
            {
                // EasyCapture saves the same three values as DeleteCaptureCommandUiCommand, so
                // Undo can pass them to UndoCaptureCommand in one call.
                NextCommandId = _videoProject.VoiceImageData.NextCommandId;
                TargetCaptureCommandList = _videoProject.VoiceImageData.GetCaptureCommandList();
                TargetVoiceImageItemList = _videoProject.VoiceImageData.GetVoiceImageItemList();
            }
            //コマンドを削除する
            _videoProject.NarrationDatas.RemoveNarrationData(_narrationId);
        }

        /// <summary>
        /// ナレーション削除を取り消します
        /// </summary>
        public void Undo()
        {
            //コマンドバックアップ前のコマンドリストを取得する
            SourceLayerData[] currentLayers = _videoProject.SourceLayers.GetSourceLayers();
            TimeIndexItem[] currentTimeIndexes = _videoProject.TimeIndexTable.GetTimeIndexes();
            //再Doのためにバックアップする
            _videoProject.SourceLayers.UpdateSourceLayers(TargetLayers);
            // Layers are restored before time indexes, and both are restored before the mode's own
            // data. Redo runs this same method, so it follows the same order.
            _videoProject.TimeIndexTable.UpdateTimeIndexes(true, TargetTimeIndexes);
            //バックアップ情報を退避した情報に書き換える
            TargetLayers = currentLayers;
            TargetTimeIndexes = currentTimeIndexes;

            //モード別の処理
            if (_videoProject.Mode == VideoProjectMode.VideoOnly)
            {
                //コマンドバックアップ前のコマンドリストを取得する
                List<CaptionData> currentTargetCaption = _videoProject.CaptionDataTable.GetCaptionDataList();
                //再Doのためにバックアップする
                _videoProject.CaptionDataTable.UndoCaptionDataList(TargetCaptionDatas);
                //バックアップ情報を退避した情報に書き換える
                TargetCaptionDatas = currentTargetCaption;
            }
            else if (_videoProject.Mode == VideoProjectMode.SlideVideo)
            {
                //コマンドバックアップ前のコマンドリストを取得する
                List<CaptionData> currentTargetCaption = _videoProject.CaptionDataTable.GetCaptionDataList();
                ISyncCommand[] currentSyncCommands = _videoProject.SyncData.Commands;
                //再Doのためにバックアップする
                _videoProject.CaptionDataTable.UndoCaptionDataList(TargetCaptionDatas);
                // Captions and sync commands are restored together here, so in SlideVideo a single
                // Undo brings both back to how they were before RemoveNarrationData.
                _videoProject.SyncData.UpdateSyncCommands(true, TargetSyncCommands);
                //バックアップ情報を退避した情報に書き換える
                TargetCaptionDatas = currentTargetCaption;
                TargetSyncCommands = currentSyncCommands;
            }
            else if (_videoProject.Mode == VideoProjectMode.EasyCapture)
            {
                //現在の情報を退避しておく
                List<ICaptureCommand> tempTargetCaptureCommandList = _videoProject.VoiceImageData.GetCaptureCommandList();
                List<VoiceImageItem> tempTargetVoiceImageItemList = _videoProject.VoiceImageData.GetVoiceImageItemList();
                // The live counter is read before UndoCaptureCommand replaces it, so that Redo can
                // put back the counter as it stood after the deletion.
                int tempNextCommandId = _videoProject.VoiceImageData.NextCommandId;

                //プロジェクトを退避情報で書き換える
                _videoProject.VoiceImageData.UndoCaptureCommand(TargetCaptureCommandList, TargetVoiceImageItemList, NextCommandId);

                //バックアップ情報を退避した情報に書き換える
                this.TargetCaptureCommandList = tempTargetCaptureCommandList;
                this.TargetVoiceImageItemList = tempTargetVoiceImageItemList;
                this.NextCommandId = tempNextCommandId;
            }
        }

        /// <summary>
        /// ナレーション削除を取り消します
        /// </summary>
        public void Redo()
        {
            // Example in SlideVideo: the state is L0, T0, C0, S0 before Do and L1, T1, C1, S1
            // after it. Undo restores the 0 set and keeps the 1 set. This call then restores the 1
            // set and keeps the 0 set.
            Undo();
        }
    }
}
