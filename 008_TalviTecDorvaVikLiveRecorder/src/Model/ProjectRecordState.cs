/*
 * Tracks what the project still needs when it is saved after a recording. The constructor reads
 * the project's source video and copies it to a randomly named .wmv in the work folder. The
 * properties then answer whether a project file must still be chosen and whether the recorded
 * video must be attached. Dispose deletes that temporary file.
 */
using System;
using System.IO;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.ProjectManager;

namespace TalviTec.DorvaVik.LiveRecorder.Model
{
    /// <summary>
    /// Read-side contract for save decisions, plus disposal of the temporary video.
    /// </summary>
    public interface IProjectRecordState : IDisposable
    {
        bool NeedsSetProject { get; }
        bool NeedsSetVideo { get; }
        string TempRecordedVideo { get; }
        VideoInfo SourceVideo { get; set; }
        bool HasRecordedVideo { get; }
    }

    /// <summary>
    /// プロジェクト情報から、プロジェクト保存時の情報
    /// 　　1. プロジェクト設定をプロジェクトファイルに記録するか否か
    /// 　　2. 録画結果のビデオファイルをプロジェクトファイルに記録するかどうか
    /// を判定する
    /// また、プロジェクトファイルから取得した元ビデオファイル情報を保持し、
    /// 元ビデオファイルのコピーを作成し、
    /// プロジェクトファイルではなく実際に録画したファイルを保持する
    /// 
    /// 主な目的は、プロジェクトが無かったときのファイル選択と結果のファイル情報を保持し、プロジェクトファイルから録画情報を入手できるようにすること。
    /// プロジェクトにビデオ情報が無いとビデオ情報が無いためコンテンツエンコードが不可能なため。
    /// it means 1) script file(new) 2) script file(tag write) 　3)video file
    /// </summary>
    public class ProjectRecordState : IProjectRecordState
    {
        private readonly ILiveMgr _liveMgr;
        private readonly string _tempRecordedVideo;
        private VideoInfo _sourceVideo;

        public bool NeedsSetProject
        {
            get { return IsNeedsSetProjectMethod(); }
        }

        public bool NeedsSetVideo
        {
            get { return IsNeedsSetVideoMethod(); }
        }

        public string TempRecordedVideo
        {
            get { return _tempRecordedVideo; }
        }

        public VideoInfo SourceVideo
        {
            get { return _sourceVideo; }
            set { _sourceVideo = value; }
        }

        public bool HasRecordedVideo
        {
            get { return HasRecordedVideoMethod(); }
        }

        public ProjectRecordState(ILiveMgr liveMgr, string workFolder)
        {
            _liveMgr = liveMgr;
            // The project must implement IVideoProject; a null SourceVideo means there is no
            // source to copy.
            _sourceVideo = ((IVideoProject)_liveMgr.Project).SourceVideo;

            // The random name's own extension is dropped and replaced with .wmv.
            string temp = Path.GetFileNameWithoutExtension(Path.GetRandomFileName()) + ".wmv";
            _tempRecordedVideo = Path.Combine(workFolder, temp);

            // Any copy failure is swallowed, and HasRecordedVideo then stays false because the
            // temporary file does not exist.
            try
            {
                if (_sourceVideo != null)
                {
                    File.Copy(_sourceVideo.Path, _tempRecordedVideo, true);
                }
            }
            catch (Exception)
            {
            }
        }

        public void Dispose()
        {
            // Only an existing temporary file is deleted; delete errors are ignored so Dispose
            // never throws from here.
            if (HasRecordedVideoMethod())
            {
                try
                {
                    if (File.Exists(_tempRecordedVideo))
                        File.Delete(_tempRecordedVideo);
                }
                catch (Exception)
                {
                }
            }
        }

        private bool IsNeedsSetProjectMethod()
        {
            // No current project file means the project settings still need to be written to a new
            // file.
            if (_liveMgr.CurrentProjectFile == null)
            {
                return true;
            }
            return false;
        }

        private bool IsNeedsSetVideoMethod()
        {
            // A video must be set when a temporary recording exists but SourceVideo is null;
            // SourceVideo can be assigned after construction and changes the answer.
            bool hasRecordedVideo = HasRecordedVideo;
            bool hasSourceVideo = (SourceVideo != null);

            return hasRecordedVideo && !hasSourceVideo;
        }

        private bool HasRecordedVideoMethod()
        {
            // Existence is checked on every call, so the answer follows the file system rather
            // than a cached flag.
            return File.Exists(_tempRecordedVideo);
        }

    }
}
