/*
 * Changes one validate-time entry on the project's source layers as an undoable step. Do snapshots
 * the layers, the time indexes and the metadata the current mode uses into the inherited Target
 * fields, then applies the update. Undo swaps the live state with those snapshots and keeps what
 * it replaced. Calling Undo again, which is all Redo does, brings back the state after Do.
 */
using System.Collections.Generic;
using TalviTec.DorvaVik.Author.ProjectDataManager;

namespace TalviTec.DorvaVik.Author.UiHelper
{
	/// <summary>
	/// 有効開始/終了時間の編集情報を変更するCommandハンドラ
	/// </summary>
	[UiCommand(UiCommandType.Normal)]
	public class UpdateValidateTimeInfoUiCommand : AbstractUndoUiCommand, IUiCommand, IUndoableUiCommand
	{

		#region Variable Scope

		/// <summary>
		/// 動画プロジェクトデータのリファレンス
		/// </summary>
		private IVideoProject _videoProject;


		/// <summary>
		/// 変更データ
		/// </summary>
		private ValidateTimeInfo _updateInfo;


		#endregion
        #region IUiCommand メンバ

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="project">更新対象の動画プロジェクトデータ</param>
		/// <param name="updateInfo">変更データ</param>
		public UpdateValidateTimeInfoUiCommand(IVideoProject project, ValidateTimeInfo updateInfo)
		{
			this._videoProject = project;
			this._updateInfo = updateInfo;
		}

		/// <summary>
		/// A method of Do action
		/// </summary>
		public void Do()
		{
			this.TargetLayers = this._videoProject.SourceLayers.GetSourceLayers();
			this.TargetTimeIndexes = this._videoProject.TimeIndexTable.GetTimeIndexes();

			// PresentationModeごとにMetaDataが異なる。
			if (this._videoProject.Mode == VideoProjectMode.VideoOnly)
			{
				this.TargetCaptionDatas = this._videoProject.CaptionDataTable.GetCaptionDataList();
			}
			else if (this._videoProject.Mode == VideoProjectMode.SlideVideo)
			{
				// 同期情報
				this.TargetCaptionDatas = this._videoProject.CaptionDataTable.GetCaptionDataList();
				// The sync commands come from the Commands property rather than a Get method; Undo
				// reads the same property when it swaps them.
				this.TargetSyncCommands = this._videoProject.SyncData.Commands;
			}
			else if (this._videoProject.Mode == VideoProjectMode.EasyCapture)
			{
				// キャプチャコマンド
				this.NextCommandId = this._videoProject.VoiceImageData.NextCommandId;
				this.TargetCaptureCommandList = this._videoProject.VoiceImageData.GetCaptureCommandList();
				this.TargetVoiceImageItemList = this._videoProject.VoiceImageData.GetVoiceImageItemList();
			}

			// Only this call changes data. The other stores are snapshotted above so that Undo can
			// put them back as well.
			this._videoProject.SourceLayers.UpdateValidateTimeInfo(this._updateInfo);
		}

		/// <summary>
		/// A method of Undo action
		/// </summary>
		public void Undo()
		{
			//まずEventを退避しながら戻し、現在のEventは戻す作業を同時にしていく。

			SourceLayerData[] validateTimeInfoList_before = this._videoProject.SourceLayers.GetSourceLayers();
			// The live state is read before each restore, since afterwards only the snapshot would
			// be left.
			TimeIndexItem[] timeIndexItemArray_before = this._videoProject.TimeIndexTable.GetTimeIndexes();

			this._videoProject.SourceLayers.UpdateSourceLayers(TargetLayers);
			this._videoProject.TimeIndexTable.UpdateTimeIndexes(true, TargetTimeIndexes);

			// 前のMetaDataをundo前と置き換え
			TargetLayers = validateTimeInfoList_before;
			// After this swap, the Target fields hold the state from before this Undo, which the
			// next Undo or Redo returns to.
			TargetTimeIndexes = timeIndexItemArray_before;

			if (this._videoProject.Mode == VideoProjectMode.VideoOnly)
			{
				List<CaptionData> tmpCaptionData = this._videoProject.CaptionDataTable.GetCaptionDataList();
				this._videoProject.CaptionDataTable.UndoCaptionDataList(TargetCaptionDatas);
				this.TargetCaptionDatas = tmpCaptionData;
			}
			else if (this._videoProject.Mode == VideoProjectMode.SlideVideo)
			{
				List<CaptionData> tmpCaptionData = this._videoProject.CaptionDataTable.GetCaptionDataList();
				ISyncCommand[] tmpSyncCommands = this._videoProject.SyncData.Commands;

				this._videoProject.CaptionDataTable.UndoCaptionDataList(TargetCaptionDatas);
				this._videoProject.SyncData.UpdateSyncCommands(true, TargetSyncCommands);

				this.TargetCaptionDatas = tmpCaptionData;
				this.TargetSyncCommands = tmpSyncCommands;
			}
			else if (this._videoProject.Mode == VideoProjectMode.EasyCapture)
			{
				List<ICaptureCommand> tmpCaptureCommandList = this._videoProject.VoiceImageData.GetCaptureCommandList();
				List<VoiceImageItem> tmpVoiceImageItemList = this._videoProject.VoiceImageData.GetVoiceImageItemList();
				// NextCommandId is swapped together with the two lists, so the capture id counter
				// matches them in both directions.
				int tmpNextCommandId = this._videoProject.VoiceImageData.NextCommandId;

				this._videoProject.VoiceImageData.UndoCaptureCommand(
					TargetCaptureCommandList,
					TargetVoiceImageItemList,
					NextCommandId);

				TargetCaptureCommandList = tmpCaptureCommandList;
				TargetVoiceImageItemList = tmpVoiceImageItemList;
				NextCommandId = tmpNextCommandId;
			}
		}

		/// <summary>
		/// A method of Redo action
		/// </summary>
		public void Redo()
		{
			// Redo repeats the swap, reapplying the state that Undo replaced rather than running
			// Do again.
			Undo();
		}

		#endregion
	}
}
