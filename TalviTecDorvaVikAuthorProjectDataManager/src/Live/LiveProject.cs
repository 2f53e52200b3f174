using System;

namespace TalviTec.DorvaVik.Author.ProjectDataManager
{
    /// <summary>
    /// ライブ録画のプロジェクト：録画した動画（SourceVideo）と、録画中に表示したスライドのページ・ポインタの同期コマンド（録画時間の位置）
    /// </summary>
    public interface ILiveProject : IVideoProject
    {
        /// <summary>
        /// 録画日時（録画していなければ null）
        /// </summary>
        RecordingDateTime RecordingDateTime { get; set; }
    }

    /// <summary>
    /// ライブ録画のプロジェクト（スライド動画のビデオプロジェクト）
    /// </summary>
    public class LiveProject : VideoProject, ILiveProject
    {
        public LiveProject()
        {
            Mode = VideoProjectMode.SlideVideo;
        }
    }

    /// <summary>
    /// 録画日時
    /// </summary>
    public class RecordingDateTime
    {
        public RecordingDateTime(DateTime start, DateTime end)
        {
            Start = start;
            End = end;
        }

        /// <summary>
        /// 録画開始日時
        /// </summary>
        public DateTime Start { get; private set; }

        /// <summary>
        /// 録画終了日時
        /// </summary>
        public DateTime End { get; private set; }

        /// <summary>
        /// 録画時間（ミリ秒。一時停止した時間を含まない）
        /// </summary>
        public long Duration { get; set; }
    }
}
