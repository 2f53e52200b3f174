using System;

namespace TalviTec.DorvaVik.Author.ProjectDataManager
{
    /// <summary>
    /// 同期コマンドの共通部分
    /// </summary>
    public abstract class SyncCommand : ISyncCommand, ICloneable
    {
        protected SyncCommand(int commandId, int referencePageId, long position)
        {
            CommandId = commandId;
            ReferencePageId = referencePageId;
            Position = position;
            IsValid = true;
        }

        public int CommandId { get; internal set; }

        public abstract SyncCommandType Type { get; }

        public long Position { get; internal set; }

        public int ReferencePageId { get; private set; }

        public bool IsValid { get; internal set; }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }

    /// <summary>
    /// ページ表示コマンド
    /// </summary>
    public class PageCommand : SyncCommand, IPageCommand
    {
        public PageCommand(int commandId, int referencePageId, long position)
            : base(commandId, referencePageId, position)
        {
        }

        public override SyncCommandType Type
        {
            get { return SyncCommandType.Page; }
        }
    }

    /// <summary>
    /// ポインタ表示コマンド
    /// </summary>
    public class PointerCommand : SyncCommand, IPointerCommand
    {
        public PointerCommand(int commandId, int referencePageId, long position, float x, float y, PointerColor color, int referenceCommandId)
            : base(commandId, referencePageId, position)
        {
            X = x;
            Y = y;
            Color = color;
            ReferenceCommandId = referenceCommandId;
        }

        public override SyncCommandType Type
        {
            get { return SyncCommandType.Pointer; }
        }

        public float X { get; private set; }

        public float Y { get; private set; }

        public PointerColor Color { get; private set; }

        public int ReferenceCommandId { get; internal set; }
    }
}
