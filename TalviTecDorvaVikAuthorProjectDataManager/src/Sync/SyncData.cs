using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using TalviTec.DorvaVik.Framework;

namespace TalviTec.DorvaVik.Author.ProjectDataManager
{
    /// <summary>
    /// 同期データ
    /// <para>スライドの取り込みは SyncData.Import.cs、スクリプトは SyncData.Script.cs</para>
    /// </summary>
    public partial class SyncData : ISyncData
    {
        private readonly List<SyncSlide> _slides = new List<SyncSlide>();
        private readonly List<SyncPage> _pages = new List<SyncPage>();
        private List<SyncCommand> _commands = new List<SyncCommand>();
        private readonly Action<IEnumerable<ISyncCommand>> _commandsUpdated;
        private int _maxSlideId;
        private int _maxPageId;
        private int _maxCommandId;

        public event ImportSlideProgressChangedEventHandler ImportSlideProgressChanged;
        public event AsyncCompletedEventHandler ImportSlideCompleted;
        public event EventHandler SlideDeleted;
        public event SyncSlideUpdatedEventHandler SyncSlideUpdated;
        public event SyncPageUpdatedEventHandler SyncPageUpdated;
        public event SyncPagesUpdatedEventHandler PageOrderUpdated;
        public event SyncCommandUpdatedEventHandler SyncCommandRemoved;
        public event EventHandler SyncCommandCleared;
        public event EventHandler SyncCommandOffset;
        public event ScriptImportedEventHandler SyncCommandScriptImported;

        /// <param name="commandsUpdated">同期コマンドを追加・更新したときに呼ぶ（プロジェクトの SyncCommandStateUpdated）</param>
        public SyncData(Action<IEnumerable<ISyncCommand>> commandsUpdated)
        {
            _commandsUpdated = commandsUpdated;
        }

        #region スライド・ページ

        public ISyncSlide[] Slides
        {
            get { return _slides.ToArray(); }
        }

        public ISyncPage[] Pages
        {
            get { return _pages.ToArray(); }
        }

        public ISyncSlide GetSyncSlide(int slideId)
        {
            return _slides.FirstOrDefault(slide => slide.SlideId == slideId);
        }

        public ISyncPage GetSyncPage(int pageId)
        {
            return _pages.FirstOrDefault(page => page.PageId == pageId);
        }

        public ISyncPage[] GetPagesSortedByOrder()
        {
            return _pages.OrderBy(page => page.PageOrder).ToArray();
        }

        public void DeleteSlide(int slideId)
        {
            _slides.RemoveAll(slide => slide.SlideId == slideId);
            _pages.RemoveAll(page => page.ParentSlideId == slideId);
            RenumberPageOrder(GetPagesSortedByOrder());
            foreach (SyncCommand command in _commands)
            {
                command.IsValid = GetSyncPage(command.ReferencePageId) != null;
            }
            SlideDeleted?.Invoke(this, EventArgs.Empty);
        }

        public void SetSlideCanDownload(int slideId, bool canDownload)
        {
            SyncSlide slide = _slides.FirstOrDefault(s => s.SlideId == slideId);
            if (slide == null)
            {
                throw new MdDataNotConsistentException(string.Format("スライド(ID:{0})がありません。", slideId));
            }
            slide.CanDownload = canDownload;
            SyncSlideUpdated?.Invoke(this, new SyncSlideUpdatedEventArgs(slide));
        }

        public void SetAllSlideCanDownload(bool canDownload)
        {
            foreach (SyncSlide slide in _slides)
            {
                SetSlideCanDownload(slide.SlideId, canDownload);
            }
        }

        public void UpdatePageOrder(int srcPageOrder, int destPageOrder)
        {
            List<ISyncPage> pages = GetPagesSortedByOrder().ToList();
            ISyncPage page = pages[srcPageOrder - 1];
            pages.RemoveAt(srcPageOrder - 1);
            pages.Insert(destPageOrder - 1, page);
            RenumberPageOrder(pages);
            PageOrderUpdated?.Invoke(this, new SyncPagesUpdatedEventArgs());
        }

        public void UpdateSyncPage(ISyncPage page)
        {
            SyncPage target = _pages.FirstOrDefault(p => p.PageId == page.PageId);
            if (target == null)
            {
                throw new MdDataNotConsistentException(string.Format("ページ(ID:{0})がありません。", page.PageId));
            }
            target.Title = page.Title;
            target.Text = page.Text;
            target.Note = page.Note;
            if (target.PageType == SlidePageType.Url)
            {
                target.Url = page.Url;
            }
            SyncPageUpdated?.Invoke(this, new SyncPageUpdatedEventArgs(target));
        }

        /// <summary>
        /// 取り込んだスライドとそのページに ID と表示順を付けて加える
        /// </summary>
        internal void AddSlide(SyncSlide slide)
        {
            slide.SlideId = ++_maxSlideId;
            foreach (SyncPage page in slide.Pages)
            {
                page.PageId = ++_maxPageId;
                page.ParentSlideId = slide.SlideId;
                page.PageOrder = _pages.Count + 1;
                _pages.Add(page);
            }
            _slides.Add(slide);
        }

        /// <summary>
        /// 保存したスライド・ページを読み込む（ID と表示順はそのまま）
        /// </summary>
        internal void LoadSlide(SyncSlide slide)
        {
            _maxSlideId = Math.Max(_maxSlideId, slide.SlideId);
            foreach (SyncPage page in slide.Pages)
            {
                _maxPageId = Math.Max(_maxPageId, page.PageId);
                _pages.Add(page);
            }
            _slides.Add(slide);
        }

        private static void RenumberPageOrder(IList<ISyncPage> pages)
        {
            for (int i = 0; i < pages.Count; i++)
            {
                ((SyncPage)pages[i]).PageOrder = i + 1;
            }
        }

        #endregion

        #region 同期コマンド

        public ISyncCommand[] Commands
        {
            get { return _commands.ToArray(); }
        }

        public int CommandCount
        {
            get { return _commands.Count; }
        }

        public ISyncCommand[] GetSyncCommands()
        {
            return _commands.Select(command => (ISyncCommand)command.Clone()).ToArray();
        }

        public ISyncCommand GetSyncCommand(int commandId)
        {
            return _commands.FirstOrDefault(command => command.CommandId == commandId);
        }

        public void AddSyncCommand(ISyncCommand command)
        {
            SyncCommand added = Insert(command, ++_maxCommandId);
            _commandsUpdated(new ISyncCommand[] { added });
        }

        public void AddSyncCommandForNarration(List<ISyncCommand> commands)
        {
            List<ISyncCommand> added = new List<ISyncCommand>();
            foreach (ISyncCommand command in commands)
            {
                added.Add(Insert(command, ++_maxCommandId));
            }
            _commandsUpdated(added);
        }

        public void UpdateSyncCommand(ISyncCommand command)
        {
            SyncCommand old = _commands.FirstOrDefault(c => c.CommandId == command.CommandId);
            if (old == null)
            {
                throw new MdDataNotConsistentException(string.Format("同期コマンド(ID:{0})がありません。", command.CommandId));
            }
            _commands.Remove(old);
            try
            {
                SyncCommand updated = Insert(command, command.CommandId);
                _commandsUpdated(new ISyncCommand[] { updated });
            }
            catch (MdOperationForbiddenException)
            {
                Insert(old, old.CommandId);
                throw;
            }
        }

        public void UpdateSyncCommands(bool isRaiseEvent, ISyncCommand[] commands)
        {
            _commands = commands.Select(command => (SyncCommand)((SyncCommand)command).Clone()).OrderBy(command => command.Position).ToList();
            _maxCommandId = Math.Max(_maxCommandId, _commands.Select(command => command.CommandId).DefaultIfEmpty(0).Max());
            if (isRaiseEvent)
            {
                _commandsUpdated(Commands);
            }
        }

        public void RemoveSyncCommand(bool isRaiseEvent, int commandId)
        {
            SyncCommand command = _commands.FirstOrDefault(c => c.CommandId == commandId);
            if (command == null)
            {
                return;
            }
            _commands.Remove(command);
            _commands.RemoveAll(c => c is PointerCommand && ((PointerCommand)c).ReferenceCommandId == commandId);
            if (isRaiseEvent)
            {
                SyncCommandRemoved?.Invoke(this, new SyncCommandUpdatedEventArgs(command));
            }
        }

        public void ClearSyncCommand()
        {
            _commands.Clear();
            SyncCommandCleared?.Invoke(this, EventArgs.Empty);
        }

        public void OffsetSyncCommand(long milliSecond, long startMilliSecond)
        {
            foreach (SyncCommand command in _commands.Where(c => c.Position >= startMilliSecond))
            {
                command.Position = Math.Max(0, command.Position + milliSecond);
            }
            _commands = _commands.OrderBy(command => command.Position).ToList();
            SyncCommandOffset?.Invoke(this, EventArgs.Empty);
        }

        public void CutCommandPositionAdjust(long fromTime, long toTime)
        {
            foreach (SyncCommand command in _commands)
            {
                command.Position = CaptionDataTable.CutTime(command.Position, fromTime, toTime);
            }
            _commandsUpdated(Commands);
        }

        public bool CanSetNonePointerCommand(int commandId)
        {
            PointerCommand pointer = GetSyncCommand(commandId) as PointerCommand;
            return pointer != null && pointer.Color != PointerColor.None;
        }

        /// <summary>
        /// 同期コマンドの複製を位置順に入れる。ポインタはその位置で表示しているページのページ表示コマンドに付ける
        /// </summary>
        private SyncCommand Insert(ISyncCommand command, int commandId)
        {
            SyncCommand added = (SyncCommand)((SyncCommand)command).Clone();
            added.CommandId = commandId;
            added.IsValid = GetSyncPage(added.ReferencePageId) != null;
            PointerCommand pointer = added as PointerCommand;
            if (pointer != null)
            {
                SyncCommand page = _commands.LastOrDefault(c => c.Type == SyncCommandType.Page && c.Position <= pointer.Position);
                if (page == null || page.ReferencePageId != pointer.ReferencePageId)
                {
                    throw new MdOperationForbiddenException("ポインタは、そのページを表示している位置にだけ置けます。");
                }
                pointer.ReferenceCommandId = page.CommandId;
            }
            int index = _commands.FindLastIndex(c => c.Position <= added.Position) + 1;
            _commands.Insert(index, added);
            return added;
        }

        #endregion
    }
}
