/*
 * Exports a live recording project as an author project through the live manager, as a command
 * without undo. The shorter constructor builds a source video description from the project's
 * recording duration. The longer one takes a prepared video description and an original video file
 * to copy. Do copies that file to the new source video path when both are given, rethrowing any
 * copy failure as an application exception. It then passes the video description and the output
 * project path to ExportAuthorProjectAsync.
 */
using System;
using TalviTec.DorvaVik.Framework;
using TalviTec.DorvaVik.Author.ProjectManager;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using System.IO;

namespace TalviTec.DorvaVik.Author.UiHelper
{
    /// <summary>
    /// Live 収録データをエクスポートするコマンドです
    /// </summary>
    [UiCommand(UiCommandType.NoUndo)]
    public class ExportAuthorProjectUiCommand : IUiCommand
    {
        private ILiveMgr _liveMgr;
        // 同期対象動画の時間を収録時間に合せる場合
        private VideoInfo _newSourceVideo;
        // 原本の動画を _newSourceVideo.Path にコピーすることを意図。
        private string _originalVideoFilePath;
        private string _projectFilePath;
        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name="liveMgr">ToolMgr</param>
        /// <param name="projectFilePath">出力先プロジェクトファイルパス</param>
        public ExportAuthorProjectUiCommand(ILiveMgr liveMgr, string projectFilePath)
            : this(liveMgr, projectFilePath, null, null)
        {
            // The chained constructor has already set these fields from the arguments and nulls.
            // They are set again here, this time with a video description derived from the
            // project.
            _liveMgr = liveMgr;
            _projectFilePath = projectFilePath;
            // The casts require liveMgr to also be an IToolMgr whose Project is an ILiveProject.
            // Otherwise an InvalidCastException is thrown.
            RecordingDateTime recordingDateTime = ((ILiveProject)((IToolMgr)liveMgr).Project).RecordingDateTime;
            if (recordingDateTime != null)
            {
                // The description gets an empty path and the recording duration. With no recording
                // time it stays null, and null is then what the export receives.
                _newSourceVideo = new VideoInfo("", recordingDateTime.Duration);
            }
            else
            {
                _newSourceVideo = null;
            }
            // A null original path makes Do skip the file copy for this constructor.
            _originalVideoFilePath = null;
        }

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name="liveMgr">ToolMgr</param>
        /// <param name="projectFilePath">出力先プロジェクトファイルパス</param>
        /// <param name="newSourceVideo">newSourceVideo</param>
        /// <param name="originalVideoFilePath">コピー元の動画ファイルパス</param>
        public ExportAuthorProjectUiCommand(ILiveMgr liveMgr
                                            , string projectFilePath
                                            , VideoInfo newSourceVideo
                                            , string originalVideoFilePath)
        {
            _liveMgr = liveMgr;
            _projectFilePath = projectFilePath;
            _newSourceVideo = newSourceVideo;
            _originalVideoFilePath = originalVideoFilePath;
        }
        /// <summary>
        /// LiveProject をエクスポートします
        /// </summary>
        public void Do()
        {
            // 収録時間に合せる場合
            if (OriginalVideoFilePath != null && NewSourceVideo != null)
            {
                try
                {
                    // The third argument lets the copy overwrite an existing destination file. Any
                    // exception from the copy is rethrown as MdApplicationException with only the
                    // original message kept.
                    File.Copy(OriginalVideoFilePath, NewSourceVideo.Path, true);
                }
                catch (Exception ex)
                {
                    throw new MdApplicationException(string.Format(
                        UiHelperRsc.EX_SAVE_VIDEO_FILE,
                        ex.Message
                        ));
                }
            }
            // The export runs whether or not a copy took place, using the stored description as it
            // stands.
            _liveMgr.ExportAuthorProjectAsync(NewSourceVideo, ProjectFilePath);
        }

        /// <summary>
        /// プロジェクトファイルパス
        /// </summary>
        public string ProjectFilePath
        {
            get { return _projectFilePath; }
        }

        /// <summary>
        /// 新しいソース動画情報
        /// </summary>
        public VideoInfo NewSourceVideo
        {
            get { return _newSourceVideo; }
        }

        /// <summary>
        /// コピー元の動画ファイルパス
        /// </summary>
        public string OriginalVideoFilePath
        {
            get { return _originalVideoFilePath; }
        }
     }
   }
