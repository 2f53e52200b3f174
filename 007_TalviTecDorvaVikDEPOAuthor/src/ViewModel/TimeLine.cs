/*
 * Represents one timeline row made of a header part and a contents part, whose concrete classes
 * are chosen by TimeLineType when Create builds them. Select events from either part are filtered
 * and raised again as the timeline's own SelectTimeLineCompleted, so listeners subscribe to a
 * single object. Up, Down, Delete and the index-taking Create change nothing themselves: they only
 * raise events carrying an event type and a command type for a listener to act on. Header and
 * contents stay null until the first Create overload runs, and Select checks for that null.
 */
using System;
using System.Windows.Media;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.DEPOAuthor.Model.ViewHandler;
using TalviTec.DorvaVik.DEPOAuthor.View;
using TalviTec.DorvaVik.Author.ProjectManager;
using TalviTec.DorvaVik.Author.UiHelper;

namespace TalviTec.DorvaVik.DEPOAuthor.ViewModel
{
    /// <summary>
    /// Signature for the timeline-level events that TimeLine raises toward its listeners.
    /// </summary>
    public delegate void TimeLineUpdatedEventHandler(object sender, TimeLineUpdatedEventArgs e);

    /// <summary>
    /// Signature for events raised by the header and contents parts, which TimeLine consumes.
    /// </summary>
    public delegate void TimeLineUiUpdatedEventHandler(object sender, TimeLineUiUpdatedEventArgs e);

    public class TimeLine : ITimeLine
    {
        /// <summary>
        /// These collaborators are kept only to pass into the header and contents constructors
        /// chosen in CreateHeader and CreateContents.
        /// </summary>
        private readonly IAuthorViewHandler _authorViewHandler;
        private readonly IAuthorMgr _authorMgr;
        private readonly IUiCommandProcessor _commandProcessor;
        private readonly IPlayControl _playControl;
        private readonly TimeLineScale _scale;

        public int Id { get; private set; }
        public TimeLineType Type { get; private set; }
        public ITimeLineHeader TimeLineHeader { get; private set; }
        public ITimeLineContents TimeLineContents { get; private set; }

        public event TimeLineUpdatedEventHandler SelectTimeLineCompleted;
        public event TimeLineUpdatedEventHandler ReorderTimeLineCompleted;
        public event TimeLineUpdatedEventHandler CreateTimeLineCompleted;
        public event TimeLineUpdatedEventHandler DeleteTimeLineCompleted;

        public TimeLine(IAuthorViewHandler viewHandler, IAuthorMgr authorMgr,
            IUiCommandProcessor commandProcessor, IPlayControl playControl, TimeLineScale scale
            , TimeLineType timeLineType, int timeLineId)
        {
            _authorViewHandler = viewHandler;
            _authorMgr = authorMgr;
            _commandProcessor = commandProcessor;
            _playControl = playControl;
            _scale = scale;

            Type = timeLineType;
            Id = timeLineId;
        }

        /// <summary>
        /// Both parts share this handler. Events other than Select are ignored. The forwarded event
        /// always carries TimeLineCommandType.Other, with this timeline as sender.
        /// </summary>
        private void TimeLineUI_SelectTimeLineCompleted(object sender, TimeLineUiUpdatedEventArgs e)
        {
            if (e == null || e.Type != TimeLineEventType.Select) return;
            if (SelectTimeLineCompleted != null)
            {
                SelectTimeLineCompleted(this, new TimeLineUpdatedEventArgs(e.Type, TimeLineCommandType.Other));
            }
        }

        /// <summary>
        /// 選択されているときはAquaにする
        /// </summary>
        public void Select()
        {
            // Either part may still be null if Create has not run, so each part is highlighted
            // independently.
            if (TimeLineHeader != null)
            {
                TimeLineHeader.UpdateBackground(Brushes.Aqua);
            }
            if (TimeLineContents != null)
            {
                TimeLineContents.UpdateBackground(Brushes.Aqua);
            }
        }

        /// <summary>
        /// タイムラインのコマンドの作成
        /// </summary>
        /// <param name="sourceLayerData">ソースレイヤーのデータ。ソースレイヤー以外の場合はnull</param>
        public void Create(SourceLayerData sourceLayerData, bool isRaiseEvent)
        {
            // ヘッダ部の作成
            TimeLineHeader = CreateHeader(sourceLayerData);
            // Subscribing right after each part is built routes a select from either part through
            // TimeLineUI_SelectTimeLineCompleted.
            TimeLineHeader.SelectTimeLineCompleted += TimeLineUI_SelectTimeLineCompleted;

            // コンテンツ部の作成
            TimeLineContents = CreateContents(sourceLayerData);
            TimeLineContents.SelectTimeLineCompleted += TimeLineUI_SelectTimeLineCompleted;
            
            // 生成時のイベント発生
            if (CreateTimeLineCompleted != null && isRaiseEvent)
            {
                CreateTimeLineCompleted(this, new TimeLineUpdatedEventArgs(TimeLineEventType.Create, TimeLineCommandType.Do));
            }
        }

        /// <summary>
        /// 既存タイムラインの作成
        /// </summary>
        public void Create(int eventType, int commandType, int insertIndex)
        {
            // Builds nothing and only forwards the caller's ints, cast to the two enums, along
            // with the insert position. No range check is made, so an undefined int passes through
            // unchanged.
            if (CreateTimeLineCompleted != null)
            {
                // 作成通知
                CreateTimeLineCompleted(this, new TimeLineUpdatedEventArgs(
                    (TimeLineEventType)eventType, (TimeLineCommandType)commandType, insertIndex));
            }
        }

        /// <summary>
        /// Every branch except Mouse casts _authorMgr.Project to IVideoProject; that cast throws
        /// InvalidCastException when the project is a non-null object of another type. Any
        /// TimeLineType not listed falls through to the default source header, which is the only
        /// header given sourceLayerData.
        /// </summary>
        private ITimeLineHeader CreateHeader(SourceLayerData sourceLayerData)
        {
            // ヘッダ部の作成
            switch (Type)
            {
                case TimeLineType.Caption:
                    return new TimeLineCaptionHeader((IVideoProject)_authorMgr.Project, _commandProcessor, _playControl);
                case TimeLineType.Capture:
                    return new TimeLineCaptureHeader(_authorViewHandler, (IVideoProject)_authorMgr.Project, _commandProcessor, _playControl);
                case TimeLineType.Mouse:
                    return new TimeLineMouseCursorHeader();                    
                case TimeLineType.Page:
                    return new TimeLinePageHeader(_authorViewHandler, (IVideoProject)_authorMgr.Project, _commandProcessor, _playControl);
                case TimeLineType.Point:
                    return new TimeLinePointerHeader((IVideoProject)_authorMgr.Project, _commandProcessor, _playControl);
                case TimeLineType.Tag:
                    return new TimeLineTagHeader((IVideoProject)_authorMgr.Project, _commandProcessor, _playControl);
                case TimeLineType.Time:
                    return new TimeLineTimeIndexHeader((IVideoProject)_authorMgr.Project, _commandProcessor, _playControl);
                default:
                    // ソースレイヤー
                    return new TimeLineSourceHeader(sourceLayerData, (IVideoProject)_authorMgr.Project, _commandProcessor, _playControl);
            }
        }

        /// <summary>
        /// Caption, Mouse, Point, Tag and Time contents are built without arguments. Only Capture,
        /// Page and the default source contents receive the timeline scale, and the source contents
        /// get _authorMgr itself rather than the cast project.
        /// </summary>
        private ITimeLineContents CreateContents(SourceLayerData sourceLayerData)
        {
            // コンテンツ部の作成
            switch (Type)
            {
                case TimeLineType.Caption:
                    return new TimeLineCaptionContents();
                case TimeLineType.Capture:
                    return new TimeLineCaptureContents((IVideoProject)_authorMgr.Project, _commandProcessor, _playControl, _scale);
                case TimeLineType.Mouse:
                    return new TimeLineMouseCursorContents();
                case TimeLineType.Page:
                    return new TimeLinePageContents((IVideoProject)_authorMgr.Project, _commandProcessor, _playControl, _scale);
                case TimeLineType.Point:
                    return new TimeLinePointerContents();
                case TimeLineType.Tag:
                    return new TimeLineTagContents();
                case TimeLineType.Time:
                    return new TimeLineTimeIndexContents();
                default:
                    // ソースレイヤー
                    return new TimeLineSourceContents(sourceLayerData, _authorViewHandler, _authorMgr, _commandProcessor, _playControl, _scale);
            }
        }

        /// <summary>
        /// Reordering is left to the ReorderTimeLineCompleted listener. Up and Down differ only in
        /// the event type they send.
        /// </summary>
        public void Up()
        {
            if (ReorderTimeLineCompleted != null)
            {
                ReorderTimeLineCompleted(this, new TimeLineUpdatedEventArgs(TimeLineEventType.ReorderUp, TimeLineCommandType.Other));
            }
        }

        public void Down()
        {
            if (ReorderTimeLineCompleted != null)
            {
                ReorderTimeLineCompleted(this, new TimeLineUpdatedEventArgs(TimeLineEventType.ReorderDown, TimeLineCommandType.Other));
            }
        }

        /// <summary>
        /// Raises the delete request only; this object keeps its parts and its subscriptions.
        /// </summary>
        public void Delete()
        {
            if (DeleteTimeLineCompleted != null)
            {
                DeleteTimeLineCompleted(this, new TimeLineUpdatedEventArgs(TimeLineEventType.Delete, TimeLineCommandType.Other));
            }
        }
    }

    /// <summary>
    /// Carries the event kind, the command kind and, from the three-argument constructor, a
    /// timeline index. With the two-argument constructor, TimeLineIndex stays 0.
    /// </summary>
    public class TimeLineUpdatedEventArgs : EventArgs
    {
        public TimeLineEventType Type { get; private set; }

        public TimeLineCommandType CommandType { get; private set; }

        public int TimeLineIndex { get; private set; }

        public TimeLineUpdatedEventArgs(TimeLineEventType timeLineEventType, TimeLineCommandType timeLineCommandType)
        {
            Type = timeLineEventType;
            CommandType = timeLineCommandType;
        }

        public TimeLineUpdatedEventArgs(TimeLineEventType timeLineEventType, TimeLineCommandType timeLineCommandType, 
            int timeLineIndex)
        {
            Type = timeLineEventType;
            CommandType = timeLineCommandType;
            TimeLineIndex = timeLineIndex;
        }
    }

    /// <summary>
    /// Carries only the event type, which TimeLine checks before forwarding.
    /// </summary>
    public class TimeLineUiUpdatedEventArgs : EventArgs
    {
        public TimeLineEventType Type { get; private set; }

        public TimeLineUiUpdatedEventArgs(TimeLineEventType timeLineEventType)
        {
            Type = timeLineEventType;
        }
    }
}
