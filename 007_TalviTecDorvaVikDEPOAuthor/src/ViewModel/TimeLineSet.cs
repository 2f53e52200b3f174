using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Media;
using System.Xml;
using System.Xml.Serialization;
using TalviTec.DorvaVik.Author;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.ProjectManager;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.DEPOAuthor.Model.ViewHandler;
using TalviTec.DorvaVik.DEPOAuthor.View;
using TalviTec.DorvaVik.Framework;

namespace TalviTec.DorvaVik.DEPOAuthor.ViewModel
{
  /// <summary>
  /// Owns the ordered lane list: source lanes first, then overlay lanes, so the source count
  /// doubles as the index of the first overlay lane.
  /// </summary>
  public class TimeLineSet
  {
    private readonly IAuthorViewHandler _viewHandler;
    private readonly IAuthorMgr _authorMgr;
    private readonly IUiCommandProcessor _commandProcessor;
    private readonly IPlayControl _playControl;
    private readonly TimeLineScale _scale;
    private TimeLineRoot _timeLineRoot;
    private readonly ObservableCollection<TimeLine> _listTimeLine = new ObservableCollection<TimeLine>();
    private const string TIME_LINE_CONFIGURATION_XML_PATH = @"DEPOAuthor\TimeLineConfiguration.xml";

    public event TimeLineSetUpdatedEventHandler SelectTimeLineCompleted;
    public event TimeLineSetUpdatedEventHandler ReorderTimeLineCompleted;
    public event TimeLineSetUpdatedEventHandler CreateTimeLineCompleted;
    public event TimeLineSetUpdatedEventHandler DeleteTimeLineCompleted;

    public ObservableCollection<TimeLine> ListTimeLine
    {
      get { return _listTimeLine; }
    }

    public int CurrentSelectedIndex { get; private set; }

    public TimeLine CurrentSelectedTimeLine { get; private set; }

    public bool IsAddTimeLine
    {
      // Only source lanes can be added next to; overlay lanes come from the saved layout.
      get { return (CurrentSelectedTimeLine.Type == TimeLineType.Source); }
    }

    public bool IsRemoveTimeLine
    {
      get
      {
        var project = _authorMgr.Project;
        // The last source layer cannot be removed, so the project always keeps at least one.
        return CurrentSelectedTimeLine.Type == TimeLineType.Source && (project.SourceLayers.Count > 1);
      }
    }

    public bool IsHighestTimeLine
    {
      get
      {
        IVideoProject videoProject = _authorMgr.Project;
        // For an overlay lane, index equal to the source count means it is the first overlay lane
        // and cannot move above the sources.
        return CurrentSelectedTimeLine.Type == TimeLineType.Source
                 ? !videoProject.SourceLayers.IsHighestLayer
                 : CurrentSelectedIndex != videoProject.SourceLayers.Count;
      }
    }

    public bool IsLowestTimeLine
    {
      get
      {
        IVideoProject videoProject = _authorMgr.Project;
        return CurrentSelectedTimeLine.Type == TimeLineType.Source
                 ? !videoProject.SourceLayers.IsLowestLayer
                 : CurrentSelectedIndex != _listTimeLine.Count - 1;
      }
    }

    public TimeLineSet(IAuthorViewHandler viewHandler, IAuthorMgr authorMgr, IUiCommandProcessor commandProcessor,
            IPlayControl playControl, TimeLineScale scale)
    {
      _viewHandler = viewHandler;
      _authorMgr = authorMgr;
      _commandProcessor = commandProcessor;
      _playControl = playControl;
      _scale = scale;

      InitializeTimeLine();
    }

    /// <summary>
    /// Pushes the current order of source lanes back into the project; overlay lanes never reach
    /// the project layers.
    /// </summary>
    private void UpdateTimeLine(TimeLine timeLine)
    {
      if (timeLine.Type != TimeLineType.Source)
      {
        return;
      }

      var list = new List<SourceLayerData>();
      foreach (var line in _listTimeLine)
      {
        if (line.Type == TimeLineType.Source)
        {
          TimeLineSourceHeader sourceHeader = (TimeLineSourceHeader)line.TimeLineHeader;
          list.Add(sourceHeader.GetSourceLayerData());
        }
      }
      _authorMgr.Project.SourceLayers.UpdateSourceLayers(list.ToArray());
    }

    /// <summary>
    /// Every lane gets all four handlers so its command results come back through this set.
    /// </summary>
    private TimeLine InitTimeLine(TimeLineType timeLineType, SourceLayerData sourceLayerData, int timeLineId)
    {
      var timeLineUi = new TimeLine(_viewHandler, _authorMgr, _commandProcessor, _playControl, _scale,
                                    timeLineType, timeLineId);
      timeLineUi.CreateTimeLineCompleted += TimeLine_CreateTimeLineCompleted;
      timeLineUi.DeleteTimeLineCompleted += TimeLine_DeleteTimeLineCompleted;
      timeLineUi.SelectTimeLineCompleted += TimeLine_SelectTimeLineCompleted;
      timeLineUi.ReorderTimeLineCompleted += TimeLine_ReorderTimeLineCompleted;
      timeLineUi.Create(sourceLayerData, false);
      return timeLineUi;
    }

    public T GetTimeLineContents<T>(TimeLineType timeLineType, int timeLineId) where T : class
    {
      // SingleOrDefault throws if two lanes share the same type and id, so that pair must stay
      // unique.
      var result = _listTimeLine.SingleOrDefault((entity) => {
        return entity.Type == timeLineType && entity.Id == timeLineId;
      });
      // The cast through object compiles for any T but throws at run time if T does not match the
      // lane's contents type.
      return (result != null ? (T)(object)result.TimeLineContents : null);
    }

    private void TimeLine_SelectTimeLineCompleted(object sender, TimeLineUpdatedEventArgs e)
    {
      var timeLine = sender as TimeLine;

      // Re-selecting the current lane is ignored, which also stops the select event from firing
      // twice.
      if (Equals(timeLine, this.CurrentSelectedTimeLine) || e.Type != TimeLineEventType.Select)
      {
        return;
      }

      timeLine.Select();

      this.SelectTimeLine(timeLine);

      if (SelectTimeLineCompleted != null)
      {
        SelectTimeLineCompleted(timeLine, new TimeLineSetUpdatedEventArgs(TimeLineEventType.Select));
      }
    }
    
    private void TimeLine_ReorderTimeLineCompleted(object sender, TimeLineUpdatedEventArgs e)
    {
        var timeLine = sender as TimeLine;

      if (e.Type == TimeLineEventType.ReorderUp)
      {
        this.Reorder(timeLine, ReorderTimeLineDirection.Up);
      }
      else if (e.Type == TimeLineEventType.ReorderDown)
      {
        this.Reorder(timeLine, ReorderTimeLineDirection.Down);
      }

      // The project is resynced after every reorder event, even when the lane was already at the
      // edge and did not move.
      UpdateTimeLine(timeLine);
      _authorMgr.Project.SourceLayers.ReplaceSourceLayer();

      if (this.ReorderTimeLineCompleted != null)
      {
        this.ReorderTimeLineCompleted(sender, new TimeLineSetUpdatedEventArgs(TimeLineEventType.Reorder));
      }
    }

    private void TimeLine_CreateTimeLineCompleted(object sender, TimeLineUpdatedEventArgs e)
    {
      var timeLine = sender as TimeLine;
      var project = _authorMgr.Project;
      if (e.Type == TimeLineEventType.Create &&
          e.CommandType == TimeLineCommandType.Do)
      {
        // A new lane goes right after the existing source lanes; with 2 sources it lands at index
        // 2, ahead of every overlay lane.
        _listTimeLine.Insert(project.SourceLayers.Count, timeLine);
        UpdateTimeLine(timeLine);
        if (timeLine.Type == TimeLineType.Source)
        {
          // Records the new id so the next created source lane gets MaxLayerId + 1.
          project.SourceLayers.MaxLayerId = timeLine.Id;
        }
      }
      else if (e.Type == TimeLineEventType.Delete &&
               e.CommandType == TimeLineCommandType.Redo)
      {
        // Undoing a delete puts the lane back at the index it had when deleted, which keeps that
        // index valid.
        _listTimeLine.Insert(e.TimeLineIndex, timeLine);
        timeLine.Select();
        UpdateTimeLine(timeLine);
        SelectTimeLine(timeLine);
      }
      else if (e.Type == TimeLineEventType.Create &&
               e.CommandType == TimeLineCommandType.Undo)
      {
        _listTimeLine.Insert(e.TimeLineIndex, timeLine);
        UpdateTimeLine(timeLine);
        // Reapplies the current selection because the insert shifted indexes and
        // CurrentSelectedIndex must be recomputed.
        SelectTimeLine(this.CurrentSelectedTimeLine);
      }

      if (CreateTimeLineCompleted != null)
      {
        CreateTimeLineCompleted(sender, new TimeLineSetUpdatedEventArgs(TimeLineEventType.Create));
      }
    }

    private void TimeLine_DeleteTimeLineCompleted(object sender, TimeLineUpdatedEventArgs e)
    {
      var timeLine = sender as TimeLine;
      if (e.Type != TimeLineEventType.Delete)
      {
        return;
      }
      // The list is never empty here: IsRemoveTimeLine keeps one source lane and overlay lanes are
      // not deleted, so First() below has a lane to return.
      _listTimeLine.Remove(timeLine);

      // Deleting the selected lane moves the selection to the first lane.
      if (this.CurrentSelectedTimeLine == timeLine)
      {
        this.CurrentSelectedTimeLine = this._listTimeLine.First();
        this.CurrentSelectedIndex = 0;
        this.CurrentSelectedTimeLine.Select();
      }

      UpdateTimeLine(timeLine);
      SelectTimeLine(CurrentSelectedTimeLine);

      if (DeleteTimeLineCompleted != null)
      {
        DeleteTimeLineCompleted(sender, new TimeLineSetUpdatedEventArgs(e.Type));
      }
    }

    public void CreateTimeLine(TimeLineType timeLineType)
    {
      if (timeLineType != TimeLineType.Source)
      {
        return;
      }
      IVideoProject videoProject = _authorMgr.Project;
      // The new id is MaxLayerId + 1; with MaxLayerId 3 the lane gets id 4.
      var timeLineUi = new TimeLine(_viewHandler, _authorMgr, _commandProcessor, _playControl, _scale,
                                    TimeLineType.Source, videoProject.SourceLayers.MaxLayerId + 1);
      timeLineUi.CreateTimeLineCompleted += TimeLine_CreateTimeLineCompleted;
      timeLineUi.DeleteTimeLineCompleted += TimeLine_DeleteTimeLineCompleted;
      timeLineUi.SelectTimeLineCompleted += TimeLine_SelectTimeLineCompleted;
      timeLineUi.ReorderTimeLineCompleted += TimeLine_ReorderTimeLineCompleted;

      CreateTimeLineUiCommand createTimeLineUiCommand =
        new CreateTimeLineUiCommand(((ITimeLine) timeLineUi), _authorMgr.Project);
      // The lane joins the list only when the command reports back through
      // TimeLine_CreateTimeLineCompleted.
      _commandProcessor.Do(createTimeLineUiCommand, true);
    }

    public void DeleteTimeLine(TimeLineType timeLineType)
    {
      if (timeLineType != TimeLineType.Source)
      {
        return;
      }
      IVideoProject videoProject = _authorMgr.Project;
      DeleteTimeLineUiCommand deleteTimeLineUiCommand =
        new DeleteTimeLineUiCommand(CurrentSelectedTimeLine, CurrentSelectedTimeLine.Id,
                                    CurrentSelectedIndex, videoProject);
      _commandProcessor.Do(deleteTimeLineUiCommand, true);
    }

    private void SelectTimeLine(TimeLine timeLine)
    {
      CurrentSelectedTimeLine = timeLine;

      if (timeLine.Type == TimeLineType.Source)
      {
        _authorMgr.Project.SourceLayers.SetSelectedId(timeLine.Id);
      }

      foreach (var line in ListTimeLine)
      {
        // Every lane but the selected one is reset to white; the selected lane's own look is left
        // to its Select call.
        if (!line.Equals(timeLine))
        {
          line.TimeLineHeader.UpdateBackground(Brushes.White);
          line.TimeLineContents.UpdateBackground(Brushes.White);
          continue;
        }

        CurrentSelectedIndex = ListTimeLine.IndexOf(timeLine);
      }
    }

    public void ReorderTimeLine(ReorderTimeLineDirection reorderTimeLineDirection)
    {
      ReorderTimeLineUiCommand reorderTimeLineUiCommand = new ReorderTimeLineUiCommand(CurrentSelectedTimeLine, reorderTimeLineDirection);
      _commandProcessor.Do(reorderTimeLineUiCommand, true);
    }

    private void Reorder(TimeLine timeLine, ReorderTimeLineDirection reorderTimeLineDirection)
    {
      int index = this._listTimeLine.IndexOf(timeLine);
      if (reorderTimeLineDirection == ReorderTimeLineDirection.Up)
      {
        if (index <= 0)
        {
          return;
        }
        _listTimeLine.Move(index, index - 1);
        // The selection index moves with the lane only when the selected lane is the one being
        // moved.
        if (this.CurrentSelectedIndex == index)
        {
          this.CurrentSelectedIndex--;
        }
      }
      else
      {
        if (index >= this._listTimeLine.Count - 1)
        {
          return;
        }
        _listTimeLine.Move(index, index + 1);
        if (this.CurrentSelectedIndex == index)
        {
          this.CurrentSelectedIndex++;
        }
      }
    }
   
    private void InitializeTimeLine()
    {
      if (_authorMgr.Project.SourceLayers.Count > 0)
      {
        LoadTimeLineInVideoProject();
      }
      LoadTimeLineInApplicationConfiguration();
      // Assumes at least one lane exists; every project mode adds default overlay lanes when no
      // layout is saved.
      CurrentSelectedTimeLine = _listTimeLine[0];
      CurrentSelectedIndex = 0;
      CurrentSelectedTimeLine.Select();
    }

    /// <summary>
    /// Adds a source lane for each narration layer that has no lane yet, placed after the existing
    /// source lanes.
    /// </summary>
    public void LoadTimeLineNarration()
    {
      
      List<SourceLayerData> initTimeLineNarration = new List<SourceLayerData>();
      foreach (var layer in _authorMgr.Project.SourceLayers.SourceLayerList)
      {
        if (layer.SourceType == SourceType.Narration)
        {
          initTimeLineNarration.Add(layer);
        }
      }

      foreach (var layer in initTimeLineNarration)
      {
        var sourceLayerExist = 0;
        var lsttimeLine = 0;
        foreach (var line in _listTimeLine)
        {
          if (line.Type == TimeLineType.Source && line.Id == layer.LayerId)
          {
            sourceLayerExist++;
          }
          if (line.Type == TimeLineType.Source)
          {
            lsttimeLine++;
          }
        }
        if (sourceLayerExist == 0)
        {
          this._listTimeLine.Insert(lsttimeLine, InitTimeLine(TimeLineType.Source, layer, layer.LayerId));
        }
      }
    }
    private void LoadTimeLineInVideoProject()
    {
      foreach (var layer in _authorMgr.Project.SourceLayers.SourceLayerList)
      {
        AddTimeLines(TimeLineType.Source, layer, layer.LayerId);
      }
    }

    private void LoadTimeLineInApplicationConfiguration()
    {
      this._timeLineRoot = null;

      var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), TIME_LINE_CONFIGURATION_XML_PATH);
      // With no saved layout, _timeLineRoot stays null and the mode's defaults are used below.
      if (File.Exists(path) != true)
      {
        // I cannot find a configuration xml, so show default timeline.
      }
      else
      {
        try
        {
          byte[] encrypted;
          using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
          {
            encrypted = new byte[stream.Length];
            // A single Read is relied on to fill the whole buffer.
            stream.Read(encrypted, 0, encrypted.Length);
          }

          var decrypted = new TimeLineConfigurationDecryptor().Decrypt(encrypted);

          using (MemoryStream memoryStream = new MemoryStream())
          {
            memoryStream.Write(decrypted, 0, decrypted.Length);
            memoryStream.Position = 0;
            var deserializer = new XmlSerializer(typeof(TimeLineRoot));
            // DTD processing is off and no resolver is set, so the decrypted XML cannot pull in
            // outside entities.
            var readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            using (var reader = XmlReader.Create(memoryStream, readerSettings))
            {
              this._timeLineRoot = (TimeLineRoot)deserializer.Deserialize(reader);
            }
          }
        }
        catch
        {
          // I fail to deserializer, so show default timeline configuration.
          // I do not take any action.
        }
      }
      switch (_authorMgr.Project.Mode)
      {
        case VideoProjectMode.VideoOnly:
          // An empty saved list for this mode falls back to the defaults as well.
          if ((_timeLineRoot == null) || (0 == _timeLineRoot.VideoOnly.Count))
          {
            AddTimeLines(TimeLineType.Caption | TimeLineType.Time, null, 1);
          }
          else
          {
            foreach (var configuration in _timeLineRoot.VideoOnly)
            {
              AddTimeLines(configuration.Type, null, configuration.Id);
            }
          }
          break;

        case VideoProjectMode.SlideVideo:
          if ((_timeLineRoot == null) || (0 == _timeLineRoot.WithSlide.Count))
          {
            AddTimeLines(TimeLineType.Page | TimeLineType.Caption | TimeLineType.Time | TimeLineType.Point, null, 1);
          }
          else
          {
            foreach (var configuration in _timeLineRoot.WithSlide)
            {
              AddTimeLines(configuration.Type, null, configuration.Id);
            }
          }
          break;

        default:
          if ((_timeLineRoot == null) || (0 == _timeLineRoot.EasyCapture.Count))
          {
            AddTimeLines(TimeLineType.Time | TimeLineType.Capture | TimeLineType.Tag | TimeLineType.Mouse, null, 1);
          }
          else
          {
            foreach (var configuration in _timeLineRoot.EasyCapture)
            {
              AddTimeLines(configuration.Type, null, configuration.Id);
            }
          }
          break;
      }
    }
    /// <summary>
    /// Splits a flag mask into one lane per set bit from bit 0 upward, so lane order follows the
    /// bit order; only the low 8 bits are checked.
    /// </summary>
    private void AddTimeLines(TimeLineType typeMask, SourceLayerData data, int timeLineId)
    {
      for (var type = 0; type < 8; type++)
      {
        if (((int)typeMask & (1 << type)) > 0)
        {
          _listTimeLine.Add(InitTimeLine((TimeLineType)(1 << type), data, timeLineId));
        }
      }
    }

    /// <summary>
    /// Saves only the overlay lanes of the current mode and keeps the other modes' saved lists as
    /// loaded.
    /// </summary>
    public void SaveTimeLineInApplicationConfiguration()
    {
      if (_timeLineRoot == null)
      {
        _timeLineRoot = new TimeLineRoot();
      }

      var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), TIME_LINE_CONFIGURATION_XML_PATH);

      // DirectoryInfo is used only to reach the parent folder so it can be created before writing.
      var fileInfo = new DirectoryInfo(path);

      if (!fileInfo.Parent.Exists)
        fileInfo.Parent.Create();

      try
      {
        var configurations = new List<TimeLineElement>();
        foreach (var line in _listTimeLine)
        {
          if (line.Type != TimeLineType.Source)
          {
            configurations.Add(new TimeLineElement
            {
              Id = line.Id, Type = line.Type
            });
          }
        }

        switch (_authorMgr.Project.Mode)
        {
          case VideoProjectMode.VideoOnly:
            _timeLineRoot.VideoOnly.Clear();
            _timeLineRoot.VideoOnly = configurations;
            break;

          case VideoProjectMode.SlideVideo:
            _timeLineRoot.WithSlide.Clear();
            _timeLineRoot.WithSlide = configurations;
            break;

          default:
            _timeLineRoot.EasyCapture.Clear();
            _timeLineRoot.EasyCapture = configurations;
            break;
        }

        var encryptor = new TimeLineConfigurationEncryptor();
        byte[] serialized;
        using (MemoryStream memoryStream = new MemoryStream())
        {
          var serializer = new XmlSerializer(typeof(TimeLineRoot));
          serializer.Serialize(memoryStream, _timeLineRoot);
          serialized = new byte[memoryStream.Length];
          memoryStream.Position = 0;
          memoryStream.Read(serialized, 0, serialized.Length);
        }

        var encrypted = encryptor.Encrypt(serialized);

        using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
        {
          fs.Write(encrypted, 0, encrypted.Length);
        }
      }
      catch (Exception e)
      {
        // Every save failure is rethrown as MdSystemException with the original message added.
        throw new MdSystemException(AuthorMiddleRsc.MSG_EX_FILE_NOT_WRITTEN + e.Message, e);
      }
    }
  }
}
