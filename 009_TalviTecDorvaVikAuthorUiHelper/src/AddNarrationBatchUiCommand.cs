/*
 * Adds a batch of narrations in one step that cannot be undone. For each input narration, Do
 * creates a new source layer, wraps it in a new NarrationData and copies the input's fields onto
 * it. It then hands the whole list to the narration table, binds the list to the source layers and
 * registers the given sync commands. The input NarrationData objects serve only as sources of
 * field values.
 */
using System;
using System.Collections.Generic;
using TalviTec.DorvaVik.Author.ProjectDataManager;

//******************************
//
// ナレーション同時追加UIコマンド
//
//******************************
namespace TalviTec.DorvaVik.Author.UiHelper
{
    /// <summary>
    /// ナレーション同時追加UIコマンドです
    /// </summary>
    [UiCommand(UiCommandType.NoUndo)]
    public class AddNarrationBatchUiCommand : IUiCommand
    {
        private List<NarrationData> _narrationDataList;
        private List<ISyncCommand> _syncCommand;
        private IVideoProject _videoProject;

        /// <summary>
        /// コンストラクタです
        /// </summary>
        /// <param name="project">プロジェクトオブジェクト</param>
        /// <param name="narrationDataList">ナレーションデータ</param>
        /// <param name="syncCommand">シンクコマンド</param>
        public AddNarrationBatchUiCommand(IVideoProject project, List<NarrationData> narrationDataList, List<ISyncCommand> syncCommand)
        {
            _videoProject = project;
            _narrationDataList = narrationDataList;
            _syncCommand = syncCommand;
        }

        /// <summary>
        /// ナレーション追加を実行します
        /// </summary>
        public void Do()
        {
            // This list holds the new narrations in input order. The same list goes to both
            // AddNarrationDataBatch and SetSources.
            List<NarrationData> insertNarrationDataList = new List<NarrationData>();
            foreach (NarrationData data in _narrationDataList)
            {
                // AddSourceLayer(false) runs once per input, so n inputs create n layers. An empty
                // input list creates no layers, but the three calls after the loop still run with
                // an empty list.
                NarrationData tmpNarrationData = new NarrationData(_videoProject.SourceLayers.AddSourceLayer(false));
                tmpNarrationData.Duration = data.Duration;
                tmpNarrationData.NarrationText = data.NarrationText;
                tmpNarrationData.Kana = data.Kana;
                tmpNarrationData.Path = data.Path;
                tmpNarrationData.TalkerName = data.TalkerName;
                tmpNarrationData.StartTime = data.StartTime;
                tmpNarrationData.Speed = data.Speed;
                tmpNarrationData.Volume = data.Volume;
                tmpNarrationData.Pitch = data.Pitch;
                tmpNarrationData.Range = data.Range;
                insertNarrationDataList.Add(tmpNarrationData);
            }

            // The order is: narrations are registered first, then bound to their layers by
            // SetSources, and the sync commands passed in are added last.
            _videoProject.NarrationDatas.AddNarrationDataBatch(insertNarrationDataList);
            _videoProject.SourceLayers.SetSources(insertNarrationDataList);
            _videoProject.SyncData.AddSyncCommandForNarration(_syncCommand);
        }
    }
}
