using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using TalviTec.DorvaVik.Framework;

namespace TalviTec.DorvaVik.Author.ProjectDataManager
{
    /// <summary>
    /// かんたんキャプチャーのデータ（音声に合わせて表示するキャプチャ画像、タグ、マウスカーソル）
    /// <list type="bullet">
    /// <item>キャプチャコマンドは開始位置順に並び、次のキャプチャコマンドの開始まで（最後は再生リストの長さまで）表示する</item>
    /// <item>タグコマンドは参照するキャプチャコマンドの区間の中に置き、他のタグと重ならない</item>
    /// </list>
    /// </summary>
    public class VoiceImageData
    {
        /// <summary>
        /// コマンド数の上限
        /// </summary>
        private const int MAX_CAPTURE_COMMAND_COUNT = 500;

        /// <summary>
        /// 新しいタグの長さ（ミリ秒）
        /// </summary>
        private const long DEFAULT_TAG_DURATION = 5000;

        private const int SMALL_THUMBNAIL_WIDTH = 160;
        private const int SMALL_THUMBNAIL_HEIGHT = 120;

        private readonly List<CaptureInfo> _captureInfos = new List<CaptureInfo>();
        private List<ICaptureCommand> _commands = new List<ICaptureCommand>();
        private List<VoiceImageItem> _items = new List<VoiceImageItem>();
        private readonly Action<IEnumerable<ICaptureCommand>> _commandsUpdated;
        private int _maxCaptureId;
        private long _playListDuration;
        private string _workFolder;

        public event CaptureImageImportProgressChangedEventHandler CaptureImageImportProgressChanged;
        public event AsyncCompletedEventHandler CaptureImageImportCompleted;
        public event CaptureImageRemovedEventHandler CaptureImageRemoved;
        public event CaptureUpdatedEventHandler CaptureUpdated;
        public event CaptureCommandUpdatedEventHandler CaptureCommandUpdated;
        public event CaptureCommandsUpdatedEventHandler CaptureCommandsUpdated;
        public event EventHandler CaptureCommandRemoved;
        public event EventHandler CaptureCommandCleared;

        /// <summary>
        /// CaptureImageImportCompleted と同じイベント
        /// </summary>
        public event AsyncCompletedEventHandler CaptureImageImported
        {
            add { CaptureImageImportCompleted += value; }
            remove { CaptureImageImportCompleted -= value; }
        }

        /// <param name="commandsUpdated">コマンドを追加・更新したときに呼ぶ（プロジェクトの CaptureCommandStateUpdated）</param>
        public VoiceImageData(Action<IEnumerable<ICaptureCommand>> commandsUpdated)
        {
            _commandsUpdated = commandsUpdated;
            NextCommandId = 1;
        }

        #region キャプチャ画像

        public int CaptureInfoCount
        {
            get { return _captureInfos.Count; }
        }

        public List<CaptureInfo> CaptureInfoList
        {
            get { return GetCaptureInfoList(); }
        }

        /// <summary>
        /// キャプチャ画像（複製）を取り込み順に取得する
        /// </summary>
        public List<CaptureInfo> GetCaptureInfoList()
        {
            return _captureInfos.Select(info => info.Clone()).ToList();
        }

        /// <summary>
        /// キャプチャ画像（複製）を取得する（ないときは null）
        /// </summary>
        public CaptureInfo GetCaptureInfo(int captureId)
        {
            int index = IndexOfCapture(captureId);
            return index < 0 ? null : _captureInfos[index].Clone();
        }

        public CaptureInfo GetNextCaptureInfo(int captureId)
        {
            int index = IndexOfCapture(captureId) + 1;
            return index < _captureInfos.Count ? _captureInfos[index].Clone() : null;
        }

        public CaptureInfo GetPrevCaptureInfo(int captureId)
        {
            int index = IndexOfCapture(captureId) - 1;
            return index >= 0 ? _captureInfos[index].Clone() : null;
        }

        public bool IsFirstData(int captureId)
        {
            return IndexOfCapture(captureId) == 0;
        }

        public bool IsLastData(int captureId)
        {
            return IndexOfCapture(captureId) == _captureInfos.Count - 1;
        }

        /// <summary>
        /// キャプチャ画像のタイトルを更新する
        /// </summary>
        public void UpdateCaptureInfo(CaptureInfo captureInfo)
        {
            int index = IndexOfCapture(captureInfo.CaptureId);
            if (index < 0)
            {
                throw new MdDataNotConsistentException(string.Format("キャプチャ画像(ID:{0})がありません。", captureInfo.CaptureId));
            }
            _captureInfos[index].Title = captureInfo.Title;
            CaptureUpdated?.Invoke(this, new CaptureUpdatedEventArgs(_captureInfos[index].Clone()));
        }

        /// <summary>
        /// キャプチャ画像と、それを表示するコマンド（とそのタグ）を削除する
        /// </summary>
        public void RemoveCaptureImage(int captureId)
        {
            int index = IndexOfCapture(captureId);
            if (index < 0)
            {
                return;
            }
            CaptureInfo removed = _captureInfos[index];
            _captureInfos.RemoveAt(index);
            foreach (ICaptureCommand command in _commands.Where(c => c.Type == CaptureCommandType.Capture && c.ReferenceCaptureId == captureId).ToList())
            {
                RemoveCommand(command.CommandId, false);
            }
            ResetDurations();
            CaptureImageRemoved?.Invoke(this, new CaptureImageRemovedEventArgs(removed));
        }

        /// <summary>
        /// キャプチャ画像を非同期に取り込む。画像ごとに CaptureImageImportProgressChanged、最後に CaptureImageImportCompleted が発生する
        /// </summary>
        public void CaptureImageImportAsync(CaptureInfo[] captureInfos)
        {
            SynchronizationContext context = SynchronizationContext.Current;
            ThreadPool.QueueUserWorkItem(state =>
            {
                foreach (CaptureInfo captureInfo in captureInfos)
                {
                    CaptureInfo imported = null;
                    Exception exception = null;
                    try
                    {
                        imported = CreateCaptureInfo(captureInfo);
                    }
                    catch (Exception ex)
                    {
                        exception = ex;
                    }
                    Invoke(context, () =>
                    {
                        if (imported != null)
                        {
                            imported.CaptureId = ++_maxCaptureId;
                            _captureInfos.Add(imported);
                        }
                        CaptureImageImportProgressChanged?.Invoke(this, new CaptureImageImportProgressChangedEventArgs(captureInfo, exception));
                    });
                }
                Invoke(context, () => CaptureImageImportCompleted?.Invoke(this, new AsyncCompletedEventArgs(null, false, null)));
            });
        }

        /// <summary>
        /// 保存したキャプチャ画像を読み込む（ID はそのまま）
        /// </summary>
        internal void LoadCaptureInfo(CaptureInfo captureInfo)
        {
            _maxCaptureId = Math.Max(_maxCaptureId, captureInfo.CaptureId);
            _captureInfos.Add(captureInfo);
        }

        /// <summary>
        /// 画像を作業フォルダに置き、サムネイルを作る（ID は取り込むときに付ける）
        /// </summary>
        private CaptureInfo CreateCaptureInfo(CaptureInfo source)
        {
            if (_workFolder == null)
            {
                _workFolder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            }
            string name = Path.GetRandomFileName();
            CaptureInfo info = source.Clone();
            info.FullSizeFilePath = Path.Combine(_workFolder, name + Path.GetExtension(source.Url));
            info.SmallSizeFilePath = Path.Combine(_workFolder, "s_" + name + ".jpg");
            using (Image image = Image.FromFile(source.Url))
            {
                double scale = Math.Min(1.0, Math.Min((double)SMALL_THUMBNAIL_WIDTH / image.Width, (double)SMALL_THUMBNAIL_HEIGHT / image.Height));
                using (Bitmap thumbnail = new Bitmap(Math.Max(1, (int)(image.Width * scale)), Math.Max(1, (int)(image.Height * scale))))
                using (Graphics graphics = Graphics.FromImage(thumbnail))
                {
                    graphics.DrawImage(image, 0, 0, thumbnail.Width, thumbnail.Height);
                    thumbnail.Save(info.SmallSizeFilePath, ImageFormat.Jpeg);
                }
            }
            File.Copy(source.Url, info.FullSizeFilePath);
            return info;
        }

        private int IndexOfCapture(int captureId)
        {
            return _captureInfos.FindIndex(info => info.CaptureId == captureId);
        }

        private static void Invoke(SynchronizationContext context, Action action)
        {
            if (context == null)
            {
                action();
            }
            else
            {
                context.Send(state => action(), null);
            }
        }

        #endregion

        #region コマンド

        /// <summary>
        /// 次に追加するコマンドのID
        /// </summary>
        public int NextCommandId { get; private set; }

        /// <summary>
        /// コマンド（キャプチャとタグ）の数
        /// </summary>
        public int CaptureCommandCount
        {
            get { return _commands.Count; }
        }

        /// <summary>
        /// キャプチャコマンドの数
        /// </summary>
        public int CaptureChangeCommandCount
        {
            get { return _commands.Count(command => command.Type == CaptureCommandType.Capture); }
        }

        /// <summary>
        /// タグコマンドの数
        /// </summary>
        public int TagCommandCount
        {
            get { return _commands.Count(command => command.Type == CaptureCommandType.Tag); }
        }

        /// <summary>
        /// 再生リスト（音声）の長さ（ミリ秒）
        /// </summary>
        public long PlayListDuration
        {
            get { return _playListDuration; }
        }

        public bool IsMaxCaptureCommandCount()
        {
            return _commands.Count >= MAX_CAPTURE_COMMAND_COUNT;
        }

        /// <summary>
        /// コマンド（複製）を開始位置順に取得する
        /// </summary>
        public List<ICaptureCommand> GetCaptureCommandList()
        {
            return _commands.Select(command => (ICaptureCommand)((CaptureCommand)command).Clone()).ToList();
        }

        /// <summary>
        /// 指定した種類のコマンド（複製）を取得する
        /// </summary>
        public List<ICaptureCommand> GetCaptureCommandList(CaptureCommandType type)
        {
            return GetCaptureCommandList().Where(command => command.Type == type).ToList();
        }

        public ICaptureCommand GetCaptureCommand(int commandId)
        {
            return _commands.FirstOrDefault(command => command.CommandId == commandId);
        }

        public List<VoiceImageItem> GetVoiceImageItemList()
        {
            return _items.ToList();
        }

        /// <summary>
        /// マウスカーソルの位置を時間順に取得する
        /// </summary>
        public List<VoiceImagePointer> GetVoiceImagePointerList()
        {
            return _items.SelectMany(item => item.Pointers).OrderBy(pointer => pointer.Time).ToList();
        }

        /// <summary>
        /// コマンドを追加する。タグはキャプチャコマンドの区間の中で他のタグと重ならないこと
        /// </summary>
        /// <exception cref="MdOperationForbiddenException">上限を超える、またはタグの位置が正しくない</exception>
        public void AddCaptureCommand(ICaptureCommand command)
        {
            if (IsMaxCaptureCommandCount())
            {
                throw new MdOperationForbiddenException(string.Format("コマンドは {0} 個までです。", MAX_CAPTURE_COMMAND_COUNT));
            }
            CheckTag(command);
            Insert(command);
            NextCommandId = Math.Max(NextCommandId, command.CommandId + 1);
            ResetDurations();
            CaptureCommandUpdated?.Invoke(this, new CaptureCommandUpdatedEventArgs(command));
            _commandsUpdated(new ICaptureCommand[] { command });
        }

        /// <summary>
        /// 同じコマンドIDのコマンドを置き換える
        /// </summary>
        public void UpdateCaptureCommand(ICaptureCommand command)
        {
            ICaptureCommand old = GetCaptureCommand(command.CommandId);
            if (old == null)
            {
                throw new MdDataNotConsistentException(string.Format("コマンド(ID:{0})がありません。", command.CommandId));
            }
            _commands.Remove(old);
            try
            {
                CheckTag(command);
            }
            catch (MdOperationForbiddenException)
            {
                Insert(old);
                throw;
            }
            Insert(command);
            ResetDurations();
            CaptureCommandUpdated?.Invoke(this, new CaptureCommandUpdatedEventArgs(command));
            _commandsUpdated(new ICaptureCommand[] { command });
        }

        /// <summary>
        /// すべてのコマンドを置き換える
        /// </summary>
        public void UpdateCaptureCommands(List<ICaptureCommand> commands)
        {
            _commands = commands.OrderBy(command => command.StartPosition).ToList();
            ResetDurations();
            CaptureCommandsUpdated?.Invoke(this, new CaptureCommandsUpdatedEventArgs(commands));
            _commandsUpdated(commands);
        }

        /// <summary>
        /// コマンド・マウスカーソル・次のコマンドIDを元に戻す
        /// </summary>
        public void UndoCaptureCommand(List<ICaptureCommand> commands, List<VoiceImageItem> items, int nextCommandId)
        {
            _commands = commands.OrderBy(command => command.StartPosition).ToList();
            _items = items.ToList();
            NextCommandId = nextCommandId;
            CaptureCommandsUpdated?.Invoke(this, new CaptureCommandsUpdatedEventArgs(commands));
            _commandsUpdated(commands);
        }

        /// <summary>
        /// コマンドを削除する
        /// </summary>
        /// <param name="commandId">コマンドID</param>
        /// <param name="keepsTagCommands">false ならキャプチャコマンドに置いたタグも削除する</param>
        public void RemoveCaptureCommand(int commandId, bool keepsTagCommands)
        {
            RemoveCommand(commandId, keepsTagCommands);
            ResetDurations();
            CaptureCommandRemoved?.Invoke(this, EventArgs.Empty);
        }

        public void ClearCaptureCommand()
        {
            _commands.Clear();
            _items.Clear();
            CaptureCommandCleared?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// 再生リストの長さを設定し、キャプチャコマンドの表示区間を付け直す
        /// </summary>
        public void ResetCaptureCommandDuration(long allDuration)
        {
            _playListDuration = allDuration;
            ResetDurations();
        }

        /// <summary>
        /// position にタグがあるか
        /// </summary>
        public bool IsExistTagCommand(long position)
        {
            return _commands.Any(command => command.Type == CaptureCommandType.Tag && command.StartPosition <= position && position < command.EndPosition);
        }

        /// <summary>
        /// position に置くタグの終了位置：既定の長さ、キャプチャコマンドの終了の手前、次のタグの開始のうち最も早い位置
        /// </summary>
        public long GetAddTagCommandEndTime(long position)
        {
            long endTime = position + DEFAULT_TAG_DURATION;
            ICaptureCommand capture = GetCaptureAt(position);
            if (capture != null)
            {
                endTime = Math.Min(endTime, capture.EndPosition - 1);
            }
            foreach (ICaptureCommand tag in _commands.Where(c => c.Type == CaptureCommandType.Tag && c.StartPosition > position))
            {
                endTime = Math.Min(endTime, tag.StartPosition);
            }
            return endTime;
        }

        /// <summary>
        /// oldNextStart 以降のコマンドを diff ずらす（終了は allDuration まで）
        /// </summary>
        public void AddSpacePadding(long diff, long oldNextStart, long allDuration)
        {
            foreach (CaptureCommand command in _commands.Where(c => c.StartPosition >= oldNextStart))
            {
                command.StartPosition += diff;
                command.EndPosition = Math.Min(command.EndPosition + diff, allDuration);
            }
            _commands.RemoveAll(command => command.Type == CaptureCommandType.Tag && command.StartPosition >= command.EndPosition);
            ResetCaptureCommandDuration(allDuration);
            _commandsUpdated(_commands.ToList());
        }

        /// <summary>
        /// 区間 [fromTime, toTime] を詰めた後の位置にコマンドとマウスカーソルを移す。長さがなくなったタグは削除する
        /// </summary>
        public void CutSpacePadding(long fromTime, long toTime)
        {
            foreach (CaptureCommand command in _commands)
            {
                command.StartPosition = CaptionDataTable.CutTime(command.StartPosition, fromTime, toTime);
                command.EndPosition = CaptionDataTable.CutTime(command.EndPosition, fromTime, toTime);
            }
            foreach (VoiceImagePointer pointer in _items.SelectMany(item => item.Pointers))
            {
                pointer.Time = CaptionDataTable.CutTime(pointer.Time, fromTime, toTime);
            }
            _commands.RemoveAll(command => command.Type == CaptureCommandType.Tag && command.StartPosition >= command.EndPosition);
            _playListDuration = CaptionDataTable.CutTime(_playListDuration, fromTime, toTime);
            ResetDurations();
            _commandsUpdated(_commands.ToList());
        }

        /// <summary>
        /// 保存したマウスカーソルを読み込む
        /// </summary>
        internal void LoadItems(List<VoiceImageItem> items)
        {
            _items = items;
        }

        /// <summary>
        /// タグは、開始位置を含むキャプチャコマンドの区間の中に置き、他のタグと重ならないこと
        /// </summary>
        private void CheckTag(ICaptureCommand command)
        {
            if (command.Type != CaptureCommandType.Tag)
            {
                return;
            }
            ICaptureCommand capture = GetCaptureAt(command.StartPosition);
            if (capture == null || command.EndPosition >= capture.EndPosition || command.EndPosition <= command.StartPosition)
            {
                throw new MdOperationForbiddenException("タグは、キャプチャ画像を表示している区間の中に置いてください。");
            }
            if (_commands.Any(c => c.Type == CaptureCommandType.Tag && c.CommandId != command.CommandId
                                   && c.StartPosition < command.EndPosition && command.StartPosition < c.EndPosition))
            {
                throw new MdOperationForbiddenException("タグが重なっています。");
            }
        }

        private ICaptureCommand GetCaptureAt(long position)
        {
            return _commands.FirstOrDefault(c => c.Type == CaptureCommandType.Capture && c.StartPosition <= position && position < c.EndPosition);
        }

        private void Insert(ICaptureCommand command)
        {
            int index = _commands.FindLastIndex(c => c.StartPosition <= command.StartPosition) + 1;
            _commands.Insert(index, command);
        }

        private void RemoveCommand(int commandId, bool keepsTagCommands)
        {
            _commands.RemoveAll(command => command.CommandId == commandId
                || (!keepsTagCommands && command is TagCommand && ((TagCommand)command).ReferenceCommandId == commandId));
        }

        /// <summary>
        /// キャプチャコマンドは次のキャプチャコマンドの開始まで、最後は再生リストの終わりまで表示する
        /// </summary>
        private void ResetDurations()
        {
            List<CaptureCommand> captures = _commands.Where(c => c.Type == CaptureCommandType.Capture).Cast<CaptureCommand>().ToList();
            for (int i = 0; i < captures.Count; i++)
            {
                captures[i].EndPosition = i + 1 < captures.Count
                    ? captures[i + 1].StartPosition
                    : Math.Max(captures[i].StartPosition, _playListDuration > 0 ? _playListDuration : captures[i].EndPosition);
            }
        }

        #endregion
    }
}
