using System;
using System.Linq;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.UiHelper;
using Xunit;

namespace TalviTec.DorvaVik.Tests.UiHelper
{
	/// <summary>
	/// Runs commands through UiCommandProcessor as 007 does, and reads the project's state for comparison.
	/// </summary>
	internal static class CommandRun
	{
		/// <summary>
		/// Does the command (checked by <paramref name="check"/>), undoes it back to the state before and redoes it.
		/// </summary>
		public static void DoUndoRedo(UiCommandProcessor processor, IVideoProject project, IUiCommand command, Action check)
		{
			string before = State(project);
			processor.Do(command, true);
			string after = State(project);
			check();
			Assert.NotEqual(before, after);
			Assert.Same(command, processor.Undo());
			Assert.Equal(before, State(project));
			Assert.Same(command, processor.Redo());
			Assert.Equal(after, State(project));
		}

		/// <summary>
		/// Does a NoUndo command forced, as 007 does (checked by <paramref name="check"/>); it leaves nothing to undo or redo.
		/// </summary>
		public static void DoWithoutUndo(UiCommandProcessor processor, IVideoProject project, IUiCommand command, Action check)
		{
			processor.Do(command, true);
			string after = State(project);
			check();
			Assert.Null(processor.Undo());
			Assert.Null(processor.Redo());
			Assert.Equal(after, State(project));
		}

		/// <summary>
		/// Layers with their sources and ranges, narrations, captions, time indexes, sync and capture commands.
		/// </summary>
		public static string State(IVideoProject project)
		{
			return string.Join("\n",
				string.Join(";", project.SourceLayers.GetSourceLayers().Select(layer => string.Format("{0}:{1}:{2}{3}:{4}", layer.LayerId, layer.SourceType,
					layer.IsOutputAudio, layer.IsOutputVideo, string.Join(",", layer.SourceInfo.ValidateTimeInfoList.Select(info => info.InfoId + "/" + info.StartTime + "-" + info.EndTime + "/" + info.SourceStartTime))))),
				string.Join(";", project.NarrationDatas.GetNarrationDataList().Select(n => n.NarrationId + ":" + n.StartTime + "+" + n.Duration + ":" + n.NarrationText)),
				string.Join(";", project.CaptionDataTable.GetCaptionDataList().Select(c => c.CaptionId + ":" + c.StartTime + "-" + c.EndTime + ":" + c.Caption)),
				string.Join(";", project.TimeIndexTable.GetTimeIndexes().Select(t => t.IndexId + ":" + t.Position + ":" + t.Title)),
				string.Join(";", project.SyncData.Commands.Select(c => c.CommandId + ":" + c.Type + ":" + c.Position + ":" + c.ReferencePageId)),
				string.Join(";", project.VoiceImageData.GetCaptureCommandList().Select(c => c.CommandId + ":" + c.Type + ":" + c.StartPosition + "-" + c.EndPosition)));
		}
	}
}
