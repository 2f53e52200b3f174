/*
 * Maps talker keys to display names and decides whether any content lies after a given source
 * segment's start. GetTalkerName pairs up two comma-separated resource lists by index.
 * checkDeleteSourceEffect checks segments on all source layers, the time index table, captions,
 * sync pointer commands and still-image capture commands, and returns true as soon as one of them
 * reaches past the target's start. When the target segment ends exactly at the timeline end, it
 * first applies an extra rule that compares other segments ending there. It also sorts each
 * layer's segment list as a side effect.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using TalviTec.DorvaVik.Author;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Server;
using log4net;

namespace TalviTec.DorvaVik.DEPOAuthor.Model
{
    /// <summary>
    /// ユーティリティクラス
    /// </summary>
    public static class DEPOAuthorUtility
    {
        /// <summary>
        /// 話者名を変換
        /// </summary>
        /// <param name="talker">話者名(Engl)</param>
        /// <returns>話者名(Jpn)</returns>
        public static string GetTalkerName(string talker)
        {
            // The two resource strings are parallel lists: the index of the match in the key list
            // picks the entry in the second list. For example, with lists "a,b" and "X,Y", talker
            // "b" gives "Y", and an unknown talker gives the empty string.
            string[] talkerList = AuthorMiddleRsc.TTS_TALKER_LIST_KEY.Split(',');
            string[] talkerListJpn
                = AuthorMiddleRsc.TTS_TALKER_LIST_PREV.Split(',');
            string name = string.Empty;

            for (int idx = 0; idx < talkerList.Length; idx++)
            {
                if (talker == talkerList[idx])
                {
                    name = talkerListJpn[idx];
                    break;
                }
            }

            return name;
        }

        /// <summary>
        /// 付き同期(キャプション，静止画キャプチャ，ポインタ操作)が存在するか
        /// </summary>
        /// <param name="project">プロジェクトデータ</param>
        /// <param name="targetTime">エフェクト情報</param>
        /// <returns>true:存在する、false:存在しない</returns>
        public static bool checkDeleteSourceEffect(IVideoProject project, ValidateTimeInfo targetTime)
        {
            // The selected layer id together with the target's InfoId identifies the target's own
            // segment, which is kept out of minStartTime below.
            int LayerId = project.SourceLayers.SelectedId;
            SourceLayerData[] layers = project.SourceLayers.GetSourceLayers();
            int checkCount = 0;
            long minStartTime = long.MaxValue;
            long videoEndTime = project.SourceLayers.GetAllDuration();
            // This branch runs only when the target reaches the end of the whole timeline.
            // checkCount counts the segments on every layer that end there, and minStartTime keeps
            // the earliest start among them, not counting the target itself.
            if (targetTime.EndTime == videoEndTime)
            {
                foreach (SourceLayerData layer in layers)
                {
                    // Orders the layer's list by StartTime divided by 1000, so starts within the
                    // same thousand compare as equal. Later code reads element 0 as the layer's
                    // earliest segment.
                    layer.SourceInfo.ValidateTimeInfoList.Sort(
                        (a, b) => (int)(a.StartTime / 1000) - (int)(b.StartTime / 1000));

                    foreach (ValidateTimeInfo time in layer.SourceInfo.ValidateTimeInfoList)
                    {                        
                        if (videoEndTime == time.EndTime)
                        {
                            checkCount++;
                            if (time.StartTime < minStartTime)
                            {
                                //minStartTimeの値が更新された時に以下の if 文を評価して値が誤って更新されないように対策しました
                                if ( layer.LayerId != LayerId || time.InfoId != targetTime.InfoId ) {                                   
                                    minStartTime = time.StartTime;
                                }  
                            }
                        }
                    }
                }

                // Only one segment ends at the timeline end. The answer then depends only on
                // whether some layer's first segment starts after the target's start. Captions,
                // pointers, time indexes and captures are not checked on this path.
                if (checkCount == 1)
                {
                    foreach (SourceLayerData layer in layers)
                    {
                        if (layer.SourceInfo.ValidateTimeInfoList.Count != 0)
                        {
                            layer.SourceInfo.ValidateTimeInfoList.Sort(
                                (a, b) => (int)(a.StartTime / 1000) - (int)(b.StartTime / 1000));
                            ValidateTimeInfo firstTime = layer.SourceInfo.ValidateTimeInfoList[0];

                            if (targetTime.StartTime < firstTime.StartTime)
                            {
                                return true;
                            }
                        }
                    }
                    return false;
                }
                else
                {
                    // Example: total 60000, target 40000-60000, another layer has 50000-60000.
                    // checkCount is 2 and minStartTime 50000 > 40000, so the result is true.
                    // Otherwise control falls through to the general checks.
                    if (minStartTime > targetTime.StartTime)
                    {
                        return true;
                    }
                }
            }
            // General checks: a layer whose earliest segment begins after the target's start
            // counts as later content. For the time index table and sync commands, only the last
            // entry's Position is compared.
            foreach( SourceLayerData layer in layers ) {
                if( layer.SourceInfo.ValidateTimeInfoList.Count != 0 ) {
                    layer.SourceInfo.ValidateTimeInfoList.Sort(
                        ( a, b ) => (int)(a.StartTime / 1000) - (int)(b.StartTime / 1000) );
                    ValidateTimeInfo time = layer.SourceInfo.ValidateTimeInfoList[0];
                    if( targetTime.StartTime < time.StartTime ) {
                        return true;
                    }
                }
            }

            // TimeIndex 0以外
            if (project.TimeIndexTable.Count > 0 && project.TimeIndexTable.GetTimeIndexes()[(int)(project.TimeIndexTable.Count - 1)].Position > targetTime.StartTime)
            {
                return true;
            }

            // キャプション
            if (project.CaptionDataTable.Count > 0)
            {
                List<CaptionData> captionDataList = project.CaptionDataTable.GetCaptionDataList();

                foreach (CaptionData captionData in captionDataList)
                {
                    // A caption counts while it is still showing after the target's start, even if
                    // it began before it.
                    if (captionData.EndTime > targetTime.StartTime)
                    {
                        return true;
                    }
                }
            }

            // ポインタ
            if (project.SyncData.CommandCount > 0 && project.SyncData.Commands[(int)(project.SyncData.CommandCount - 1)].Position > targetTime.StartTime)
            {
                return true;
            }

            // 静止画キャプチャ
            if (project.VoiceImageData.CaptureCommandCount > 0)
            {
                List<ICaptureCommand> captionList = project.VoiceImageData.GetCaptureCommandList();

                foreach (ICaptureCommand caption in captionList)
                {
                    // トリミングの場合は表示のON/OFFのみで判定
                    if (caption.Type == CaptureCommandType.Mask)
                    {
                        // Mask captures are judged by their start alone. Other capture types are
                        // judged by their end, so a capture still running past the target's start
                        // counts.
                        if (caption.StartPosition > targetTime.StartTime)
                        {
                            return true;
                        }
                    }
                    else
                    {
                        if (caption.EndPosition > targetTime.StartTime)
                        {
                            return true;
                        }
                    }

                }
            }
            // Reached only when nothing checked above extends past the target's start.
            return false;
        }
    }
}
