/*
 * Replaces one narration's data and, when asked, moves the later project content by the change in
 * its duration, with undo support. Do first snapshots the narration list, layers and time indexes,
 * plus the metadata the current mode uses, into the inherited Target fields. It then updates the
 * narration. If _changeSpace is set, it calls the source-shift and metadata-shift helpers in an
 * order chosen by the sign of the change. Undo restores every snapshot and the selected layer id,
 * and Redo reruns Do, which takes fresh snapshots.
 */
using System;
using System.Collections.Generic;
using TalviTec.DorvaVik.Author.ProjectDataManager;

namespace TalviTec.DorvaVik.Author.UiHelper
{
	/// <summary>
	/// Narration情報変更コマンド
	/// </summary>
	[UiCommand(UiCommandType.Normal)]
	public class UpdateNarrationUiCommand : AbstractUndoUiCommand, IUiCommand, IUndoableUiCommand
	{
		private delegate void narrationUpdateCaller();

		#region Variable Scope
		// コピー対象の動画プロジェクト
		private IVideoProject _videoProject;
		// 新Narration情報
		private NarrationData _narrationData;
		// UnDoの為に退避したNarration情報
		private List<NarrationData> _undoNarrationData;
		// Narrationの長さを変更するか否か。
		private bool _changeSpace;
		#endregion
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public UpdateNarrationUiCommand(IVideoProject project, NarrationData narrationData, bool changeSpace = false)
		{
			this._videoProject = project;
			this._narrationData = narrationData;
			// When false (the default), only the narration record changes and later content keeps
			// its timings.
			this._changeSpace = changeSpace;
		}

		#region IUiCommand メンバ

		/// <summary>
		/// A method of Do action
		/// </summary>
		public void Do()
		{
			// UndoのためにNarrationDataをバックアップ
			_undoNarrationData = _videoProject.NarrationDatas.GetNarrationDataList();

			// 余白はdurationの差分だけ調整する
			NarrationData oldNarration = _videoProject.NarrationDatas.GetNarrationData(this._narrationData.NarrationId);

			// Undo情報
			TargetLayers = this._videoProject.SourceLayers.GetSourceLayers();	// Layers
			TargetTimeIndexes = this._videoProject.TimeIndexTable.GetTimeIndexes();	// TimeIndexList

			// PresentationModeごとにMetaDataが異なる。
			if (this._videoProject.Mode == VideoProjectMode.VideoOnly)
			{
				// Which snapshots are taken depends on Mode, and Undo restores by the same three
				// branches, so both places must change together.
				TargetCaptionDatas = this._videoProject.CaptionDataTable.GetCaptionDataList();	// CaptionDataTable
			}
			else if (this._videoProject.Mode == VideoProjectMode.SlideVideo)
			{
				TargetCaptionDatas = this._videoProject.CaptionDataTable.GetCaptionDataList();	// CaptionDataTable
				TargetSyncCommands = this._videoProject.SyncData.GetSyncCommands();	// SyncDataCommand
			}
			else if (this._videoProject.Mode == VideoProjectMode.EasyCapture)
			{
				// EasyCapture also keeps the next command id, so Undo can restore it together with
				// the capture and voice-image lists.
				NextCommandId = this._videoProject.VoiceImageData.NextCommandId;	// NextCommandId
				TargetCaptureCommandList = this._videoProject.VoiceImageData.GetCaptureCommandList();	// CaptureCommandList
				TargetVoiceImageItemList = this._videoProject.VoiceImageData.GetVoiceImageItemList();	// VoiceImageItemList
			}

			// Undo Info ここまで

			// 設定したdurationと再生で実測したdurationで差が出るので、設定していたdurationを使う
			long oldDuration = oldNarration.Duration;
			// The old duration is read from the stored narration before UpdateNarrationData
			// overwrites it. Example: a stored 5000 and a new 8000 give spaceDiff 3000 (grow),
			// while a new 2000 gives -3000 (shrink).
			long spaceDiff = this._narrationData.Duration - oldDuration;

			// narration情報の更新
			_videoProject.NarrationDatas.UpdateNarrationData(this._narrationData);

			// メタデータ、同期情報は、_changeSpaceのtrueの場合のみ修正する。
			if (this._changeSpace)
			{
				// When growing, sources move before metadata; when shrinking, metadata goes first.
				// A zero diff takes the shrink branch.
				if (spaceDiff > 0)
				{
					// ソース情報の更新
					paddingNarrationUpdate_source(spaceDiff, oldDuration);
					// メタデータの更新
					paddingNarrationUpdate(spaceDiff, oldDuration);
				}
				else
				{
					// メタデータの更新
					paddingNarrationUpdate(spaceDiff, oldDuration);
					// ソース情報の更新
					paddingNarrationUpdate_source(spaceDiff, oldDuration);
				}

			}
		}

		/// <summary>
		/// WindowのDuration変更に伴い、余白以降に存在するSource情報を、余白変更分ずらす
		/// </summary>
		/// <param name="diff">余白の長さの変更量</param>
		/// <param name="oldDuration">古い余白の長さ</param>
		private void paddingNarrationUpdate_source(long diff, long oldDuration)
		{
			// The loop below calls SetSelectedId for each layer it moves, so the user's selection
			// is saved here and put back at the end.
			int selectLayerId = _videoProject.SourceLayers.SelectedId;

			// 以降の余白の位置
			long oldNextStart = this._narrationData.StartTime + oldDuration;
			// Example: a narration starting at 10000 with old duration 5000 gives oldNextStart
			// 15000. A diff of 3000 gives nextStart 18000, and a diff of -3000 gives 12000.
			long nextStart = oldNextStart + diff;

			// ValidateTimeInfoの調整に使用する係数を用意する
			int multuliNum = 1;
			long startPoint = 0;
			// startPoint is the earliest start of content that has to move: the old end when
			// growing, the new end when shrinking. When shrinking, a layer that begins inside the
			// cut range 12000–15000 is moved as well, and multuliNum turns its offset negative.
			if (diff > 0)
			{
				startPoint = oldNextStart;
			}
			else
			{
				startPoint = nextStart;
				multuliNum = -1;
			}

			// 余白以降にある素材の開始時間をdiffずらす
			foreach (SourceLayerData eachLayer in _videoProject.SourceLayers.GetSourceLayers())
			{
				// 開始時間でソート
				eachLayer.SourceInfo.ValidateTimeInfoList.Sort(delegate(ValidateTimeInfo a, ValidateTimeInfo b)
				{
					// sdkがサポートしているValidateTimeInfoのStartTimeは、秒以下の精度のみ。
					// 比較を行う場合は、秒にして行う。
					return (int)(a.StartTime / 1000) - (int)(b.StartTime / 1000);
				});
				// A layer is moved only if it is not the selected one, has at least one entry, and
				// its earliest entry (after the ascending sort by whole seconds) starts at or
				// after startPoint. All entries of a moved layer share one offset.
				if ((selectLayerId != eachLayer.LayerId) &&
					(eachLayer.SourceInfo.ValidateTimeInfoList.Count != 0) &&
					(eachLayer.SourceInfo.ValidateTimeInfoList[0].StartTime >= startPoint))
				{
					List<ValidateTimeInfo> layerValidateTimeInfoList = new List<ValidateTimeInfo>();

					// StartTimeをずらす量を計算
					ValidateTimeInfo firstEle = eachLayer.SourceInfo.ValidateTimeInfoList[0];
					// With the shrink numbers, a layer first starting at 13500 gets 1500, negated
					// to -1500, which lands it at 12000; one starting at 16000 just gets -3000.
					// When growing, startPoint equals oldNextStart, so the first branch always
					// applies.
					long diffStartTime = firstEle.StartTime - startPoint;

					// 増大方向の場合、調整が必要になるのは余白以降に開始して居るもののみ
					if (firstEle.StartTime >= oldNextStart)
					{
						diffStartTime = diff;
					}
					else
					{
						// ズレを求める。
						diffStartTime *= multuliNum;
					}

					// 増大方向の場合、ValidateTimeInfoが重なると場合、SyncCommandが誤って動作する
					// ずれ方向と反対側から調整することで、重なりに依存しないようにする。
					if (diff > 0)
					{
						// When growing, the entries are moved latest first.
						eachLayer.SourceInfo.ValidateTimeInfoList.Sort(delegate(ValidateTimeInfo a, ValidateTimeInfo b)
						{
							// sdkがサポートしているValidateTimeInfoのStartTimeは、秒以下の精度のみ。
							// 比較を行う場合は、秒にして行う。
							return (int)(b.StartTime / 1000) - (int)(a.StartTime / 1000);
						});
					}

					// This is the layer's own list, not a new one, so the start and end edits
					// below change its entries in place before they are passed on.
					layerValidateTimeInfoList = eachLayer.SourceInfo.ValidateTimeInfoList;

					for (int i = 0; i < layerValidateTimeInfoList.Count; i++)
					{
						ValidateTimeInfo eachValidateInfo = layerValidateTimeInfoList[i];

						eachValidateInfo.StartTime = eachValidateInfo.StartTime + diffStartTime;
						eachValidateInfo.EndTime = eachValidateInfo.EndTime + diffStartTime;

						// The layer being edited is selected before each UpdateValidateTimeInfo
						// call; the original selection is restored after all layers are done.
						_videoProject.SourceLayers.SetSelectedId(eachLayer.LayerId);
						_videoProject.SourceLayers.UpdateValidateTimeInfo(eachValidateInfo);

						// PPTor白紙ならば、NarrationDataの開始位置も設定する。
						if (eachLayer.SourceType == SourceType.Narration)
						{
							// For narration-type sources, the linked narration's start is set to
							// the shifted start and saved through UpdateNarrationData.
							eachLayer.SourceInfo.NarrationData.StartTime = eachValidateInfo.StartTime;
							_videoProject.NarrationDatas.UpdateNarrationData(
								eachLayer.SourceInfo.NarrationData);
						}
					}
				}

			}

			_videoProject.SourceLayers.SetSelectedId(selectLayerId);
		}

		/// <summary>
		/// WindowのDuration変更に伴い、余白以降に存在するメタデータを、余白変更分ずらす
		/// </summary>
		/// <param name="diff">余白の長さの変更量</param>
		/// <param name="oldDuration">古い余白の長さ</param>
		private void paddingNarrationUpdate(long diff, long oldDuration)
		{
			int selectLayerId = _videoProject.SourceLayers.SelectedId;

			// 以降の余白の位置
			long oldNextStart = this._narrationData.StartTime + oldDuration;
			long nextStart = oldNextStart + diff;

			// Growing offsets sync commands, indexes, captions and voice-image data by diff from
			// oldNextStart. Because Do shifts sources first in this case, allDuration is read from
			// the already moved layers. Shrinking instead passes the removed range nextStart to
			// oldNextStart to the Cut methods. All four stores are touched whatever the mode.
			if (diff > 0)
			{
				// メタデータ情報の更新
				long allDuration = _videoProject.SourceLayers.GetAllDuration();

				// 同期情報の時間をずらす
				_videoProject.SyncData.OffsetSyncCommand(diff, oldNextStart);
				// Indexの時間をずらす
				_videoProject.TimeIndexTable.AddSpacePadding(diff, oldNextStart);
				// Captionの時間をずらす
				_videoProject.CaptionDataTable.AddSpacePadding(diff, oldNextStart, allDuration);
				// VoiceImageの時間をずらす
				_videoProject.VoiceImageData.AddSpacePadding(diff, oldNextStart, allDuration);
			}
			else
			{
				// 余白を削る場合、余白終了点からその以降のEventを詰める方向なので、余白終了点に合わせてEventの位置を調整する。
				// 同期情報の時間を再配置する
				_videoProject.SyncData.CutCommandPositionAdjust(nextStart, oldNextStart);
				// Indexの時間を再配置する
				_videoProject.TimeIndexTable.CutSpacePadding(nextStart, oldNextStart);
				// Captionの時間をずらす
				_videoProject.CaptionDataTable.CutSpacePadding(nextStart, oldNextStart);
				// VoiceImageの時間をずらす
				_videoProject.VoiceImageData.CutSpacePadding(nextStart, oldNextStart);
			}

			_videoProject.SourceLayers.SetSelectedId(selectLayerId);
		}
		/// <summary>
		/// A method of Undo action
		/// </summary>
		public void Undo()
		{
			// Everything is restored from the snapshots Do took, and the Target fields are left
			// unchanged, so Redo's rerun of Do takes new ones.
			int selectLayerId = _videoProject.SourceLayers.SelectedId;

			// UnDo前の状態を保持
			_videoProject.NarrationDatas.UndoNarrationDataList(_undoNarrationData);
			_videoProject.SourceLayers.UpdateSourceLayers(TargetLayers);
			_videoProject.TimeIndexTable.UpdateTimeIndexes(true, TargetTimeIndexes);	// index

			// PresentationModeごとにMetaDataが異なる。
			if (this._videoProject.Mode == VideoProjectMode.VideoOnly)
			{
				_videoProject.CaptionDataTable.UndoCaptionDataList(TargetCaptionDatas);
			}
			else if (this._videoProject.Mode == VideoProjectMode.SlideVideo)
			{
				// 同期情報
				_videoProject.CaptionDataTable.UndoCaptionDataList(TargetCaptionDatas);
				_videoProject.SyncData.UpdateSyncCommands(true, TargetSyncCommands);
			}
			else if (this._videoProject.Mode == VideoProjectMode.EasyCapture)
			{
				_videoProject.VoiceImageData.UndoCaptureCommand(
					TargetCaptureCommandList,
					TargetVoiceImageItemList,
					NextCommandId);
			}

			// 選択状態に戻す
			_videoProject.SourceLayers.SetSelectedId(selectLayerId);
		}

		/// <summary>
		/// A method of Redo action
		/// </summary>
		public void Redo()
		{
			// Rerunning Do on the restored state takes the snapshots again and recomputes the same
			// shift from the narration's stored duration.
			Do();
		}

		#endregion
	}
}
