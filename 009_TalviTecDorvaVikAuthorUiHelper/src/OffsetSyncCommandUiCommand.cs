/*
 * Shifts sync command times in the project's sync data by a fixed number of milliseconds, as a
 * command without undo. Do passes the offset and the start position stored at construction to
 * OffsetSyncCommand unchanged.
 */
using TalviTec.DorvaVik.Author.ProjectManager;
using TalviTec.DorvaVik.Author.ProjectDataManager;

namespace TalviTec.DorvaVik.Author.UiHelper
{
    /// <summary>
    /// シンクコマンドの時間を調整するコマンドクラス
    /// </summary>
    [UiCommand(UiCommandType.NoUndo)]
    public class OffsetSyncCommandUiCommand : IUiCommand
    {
        private IVideoProject _videoProject;
        private long _millisecond;
        /// <summary>
        /// The start position defaults to 0 when omitted in the constructor. Do reads both values
        /// through the properties rather than the fields.
        /// </summary>
        private long _startMillisecond;

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name="project">編集結果</param>
        /// <param name="millisecond">調整するミリ秒</param>
        /// <param name="startMillisecond">調整開始位置</param>
        public OffsetSyncCommandUiCommand(IVideoProject project, long millisecond, long startMillisecond=0)
        {
            _videoProject = project;
            _millisecond = millisecond;
            _startMillisecond = startMillisecond;
        }

        /// <summary>
        /// シンクコマンドの時間を調整する
        /// </summary>
        public void Do()
        {
            // シンクコマンドを調整する
            _videoProject.SyncData.OffsetSyncCommand(MilliSecond, StartMilliSecond);
        }

        /// <summary>
        /// 格納したミリ秒を返す
        /// </summary>
        public long MilliSecond
        {
            // Returns the offset exactly as passed in, since no range or sign check is made in
            // this command.
            get { return _millisecond; }
        }

        /// <summary>
        /// 調整開始位置
        /// </summary>
        public long StartMilliSecond
        {
            get { return _startMillisecond; }
        }
   }
}
