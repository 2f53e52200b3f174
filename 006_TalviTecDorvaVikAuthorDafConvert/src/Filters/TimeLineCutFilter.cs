/*
 * Shifts the positions of a project's sync commands and time-index entries so they still line up
 * after the timeline's deleted sections are removed. Execute reads the cut sections from the
 * project's timeline XML, then loads sync/sync.xml and timeindex/timeindex.xml as UTF-16 text and
 * sorts their entries by position. It remaps every position through the same cut list and stores
 * the updated objects on context.MdData. Nothing happens when there is no source video or no
 * timeline file. A missing sync or time-index file leaves the matching MdData value as it was.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
using TalviTec.DorvaVik.Author.DafConvert.Properties;
using TalviTec.DorvaVik.Server;

namespace TalviTec.DorvaVik.Author.DafConvert.Filters
{
   /// <summary>
   /// タイムラインのカット区間を同期情報とタイムインデックスに反映するフィルタ
   /// </summary>
   public class TimeLineCutFilter : AbstractConvertFilter
   {
      /// <summary>
      /// One deleted range read from a section element. Start is inclusive and End is exclusive, as
      /// the containment test in GetCutSection shows.
      /// </summary>
      private struct CutSection : IComparable<CutSection>
      {
         /// <summary>
         /// ID
         /// </summary>
         public int Id;

         /// <summary>
         /// 開始位置
         /// </summary>
         public int Start;

         /// <summary>
         /// 終了位置
         /// </summary>
         public int End;

         #region IComparable<CutSection> Member

         /// <summary>
         /// Orders by Start descending: for Starts 1000 and 5000, Array.Sort puts 5000 first. The
         /// shift total does not depend on order, so only which containing cut GetCutSection finds
         /// first does.
         /// </summary>
         public int CompareTo(CutSection other)
         {
            return other.Start - this.Start;
         }

         #endregion
      }

      /// <summary>
      /// Sorts sync commands ascending by Position, so the CommandId renumbering later follows time
      /// order.
      /// </summary>
      private class CommandComparer : IComparer<SyncCommandOption>
      {
         #region IComparer<SyncCommandOption> Member

         public int Compare(SyncCommandOption x, SyncCommandOption y)
         {
            return (int)(x.Position - y.Position) ;
         }

         #endregion
      }
      /// <summary>
      /// Sorts time-index entries ascending by Position, the same order used for sync commands.
      /// </summary>
      private class TimeIndexComparer : IComparer<TimeIndexOption>
      {
         #region IComparer<TimeIndexOption> Member

         public int Compare(TimeIndexOption x, TimeIndexOption y)
         {
            return (int)(x.Position - y.Position);
         }

         #endregion
      }
      /// <summary>
      /// 実行Event
      /// </summary>
      public event EventHandler<System.EventArgs> FilterCompletedEvent;

      /// <summary>
      /// 実行Event
      /// </summary>
      public event EventHandler<System.EventArgs> FilterProgressEvent;

      /// <summary>
      /// カット区間を反映するフィルタ処理を実行する
      /// </summary>
      /// <param name="context">変換情報</param>
      public void Execute(ConvertContext context)
      {
         // Projects without a source video are not remapped. With no timeline file there is
         // nothing to cut. In both cases neither event fires.
         if (context.SourceVideoFile == null)
         {
            return;
         }

         if (!ExistsTimeSection(context.ProjectFolder))
         {
            return;
         }

         if (FilterProgressEvent != null)
         {
            FilterProgressArgs args = new FilterProgressArgs()
            {
               Message = "TimeLineCutFilter Start", 
               Progress = 0,
            };
            FilterProgressEvent(this, args);
         }

         // Both remaps use one cut list, so sync and time-index positions move by exactly the same
         // amounts.
         CutSection[] cutSections = GetCutSections(context.ProjectFolder);
         SyncOption syncOption = UpdateSyncData(context.ProjectFolder, cutSections);
         // Null means the sync file or its command list was missing, so the existing MdData value
         // is kept.
         if (syncOption != null)
         {
            context.MdData.SyncOption = syncOption;
         }

         TimeIndexTableOption timeIndexTableOption = UpdateTimeIndexData(context.ProjectFolder, cutSections);
         if (timeIndexTableOption != null)
         {
            context.MdData.TimeIndexTableOption = timeIndexTableOption;
         }

         if (FilterCompletedEvent != null)
         {
            EventArgs completedArgs = new EventArgs();
            FilterCompletedEvent(this, completedArgs);
         }
      }

      /// <summary>
      /// Returns null when timeindex.xml is absent or has no Indexes; otherwise returns the same
      /// parsed object with each Position remapped in place.
      /// </summary>
      private TimeIndexTableOption UpdateTimeIndexData(string projectFolder, CutSection[] cutSections)
      {
         TimeIndexTableOption timeIndexTableOption = GetTimeIndexTableOption(projectFolder);
         if (timeIndexTableOption == null)
         {
            return null;
         }

         if (timeIndexTableOption.Indexes == null)
         {
            return null;
         }

         long[] positions = GetPositions(timeIndexTableOption.Indexes);
         long[] updatedPositions = UpdatePosition(positions, cutSections);
         timeIndexTableOption.Indexes = UpdateTimeIndexOptionList(timeIndexTableOption.Indexes, updatedPositions);

         return timeIndexTableOption;
      }

      private long[] GetPositions(TimeIndexOption[] options)
      {
         long[] positions = new long[options.Length];
         for (int i = 0; i < positions.Length; i++)
         {
            positions[i] = options[i].Position;
         }
         return positions;
      }

      /// <summary>
      /// Writes positions back by index, which relies on newPositions having been built from this
      /// same array in the same order.
      /// </summary>
      private TimeIndexOption[] UpdateTimeIndexOptionList(
         TimeIndexOption[] options, long[] newPositions)
      {
         for (int i = 0; i < options.Length; i++)
         {
            options[i].Position = newPositions[i];
         }
         return options;
      }

      private TimeIndexTableOption GetTimeIndexTableOption(string projectFolder)
      {
         string xml = GetXml(projectFolder, "timeindex", "timeindex.xml");
         if (xml == null)
         {
            return null;
         }

         TimeIndexTableOption timeIndexTableOption = new TimeIndexTableOption();
         timeIndexTableOption.Parse(xml);

         TimeIndexComparer timeIndexComparer = new TimeIndexComparer();

         if (timeIndexTableOption.Indexes != null)
         {
            Array.Sort(timeIndexTableOption.Indexes, timeIndexComparer);
         }

         return timeIndexTableOption;
      }

      /// <summary>
      /// Returns null when sync.xml is absent or has no Commands; otherwise returns the parsed
      /// object with remapped and renumbered commands.
      /// </summary>
      private SyncOption UpdateSyncData(string projectFolder, CutSection[] cutSections)
      {
         SyncOption syncOption = GetSyncOption(projectFolder);
         if (syncOption == null)
         {
            return null;
         }

         if (syncOption.Commands == null)
         {
            return null;
         }

         long[] positions = GetPositions(syncOption.Commands);
         long[] updatedPositions = UpdatePosition(positions, cutSections);
         syncOption.Commands = UpdateSyncCommandOptionList(syncOption.Commands, updatedPositions);

         return syncOption;
      }

      private long[] GetPositions(SyncCommandOption[] options)
      {
         long[] positions = new long[options.Length];
         for (int i = 0; i < positions.Length; i++)
         {
            positions[i] = options[i].Position;
         }
         return positions;
      }

      /// <summary>
      /// Also renumbers CommandId from 1 in sorted position order, so three commands get ids 1, 2
      /// and 3 whatever ids sync.xml gave them.
      /// </summary>
      private SyncCommandOption[] UpdateSyncCommandOptionList(
         SyncCommandOption[] options, long[] newPositions)
      {
         for (int i = 0; i < options.Length; i++)
         {
            options[i].CommandId = i + 1;
            options[i].Position = newPositions[i];
         }
         return options;
      }

      private SyncOption GetSyncOption(string projectFolder)
      {
         string xml = GetXml(projectFolder, "sync", "sync.xml");
         if (xml == null)
         {
            return null;
         }

         SyncOption syncOption = new SyncOption();
         syncOption.Parse(xml);

            if (syncOption.Commands != null)
            {
                var commandComparer = new CommandComparer();
                Array.Sort(syncOption.Commands, commandComparer);
            }

      return syncOption;
      }

      /// <summary>
      /// A position inside a cut is first moved to that cut's End, so after the shift it lands
      /// where the cut began in the edited timeline. With cut [1000,3000), 2000 becomes 3000 and
      /// then 3000 - 2000 = 1000. For non-overlapping cuts the mapping never reverses order, so
      /// sorted input stays sorted, though several positions can collapse to one value.
      /// </summary>
      private long[] UpdatePosition(long[] positions, CutSection[] cutSections)
      {
         long[] updatedPositions = new long[positions.Length];
         for (int i = 0; i < updatedPositions.Length; i++)
         {
            long position = positions[i];
            CutSection? cutSection = GetCutSection(positions[i], cutSections);
            if (cutSection != null)
            {
               position = ((CutSection)cutSection).End;
            }

            updatedPositions[i] = UpdatePosition(position, cutSections);
         }
         return updatedPositions;
      }

      /// <summary>
      /// 設定時間内にあるカットを取得する
      /// </summary>
      /// <param name="time">時間</param>
      /// <param name="cutSections">カット情報</param>
      /// <returns>カットがない場合はnullを返す</returns>
      private CutSection? GetCutSection(long time, CutSection[] cutSections)
      {
         for (int i = 0; i < cutSections.Length; i++)
         {
            if (time >= cutSections[i].Start && time < cutSections[i].End)
            {
               return cutSections[i];
            }
         }
         return null;
      }

      /// <summary>
      /// Subtracts the length of every cut that ends at or before position. With cuts [1000,3000)
      /// and [5000,6000), 7000 becomes 7000 - 2000 - 1000 = 4000, while 500 stays 500.
      /// </summary>
      private long UpdatePosition(long position, CutSection[] cutSections)
      {
         int shift = 0;
         for (int i = 0; i < cutSections.Length; i++)
         {
            if (position >= cutSections[i].End)
            {
               shift += (cutSections[i].End - cutSections[i].Start);
            }
         }
         return position - shift;
      }

      /// <summary>
      /// Builds projectFolder/typeName/fileName. Returning null for a missing file lets callers
      /// skip that kind of data instead of failing.
      /// </summary>
      private string GetXml(string projectFolder, string typeName, string fileName)
      {
         string filePath = Path.Combine(Path.Combine(projectFolder, typeName), fileName);
         if (!File.Exists(filePath))
         {
            return null;
         }
         return GetXml(filePath);
      }

      private string GetXml(string file)
      {
         string xml = null;
         // Reads the whole file as UTF-16 little-endian text (Encoding.Unicode) before handing it
         // to the option's Parse.
         using (StreamReader sr = new StreamReader(file, Encoding.Unicode))
         {
            xml = sr.ReadToEnd();
         }
         return xml;
      }

      /// <summary>
      /// Every /timeline/delete/section element becomes one cut. With no such elements the array is
      /// empty and every position passes through unchanged. Execute has already checked that the
      /// file exists.
      /// </summary>
      private CutSection[] GetCutSections(string projectFolder)
      {
         string timeSectionFile = GetTimeSectionFile(projectFolder);

         XmlDocument xmlDocument = new XmlDocument();
         xmlDocument.Load(timeSectionFile);

         XmlNodeList nodeList = xmlDocument.SelectNodes("/timeline/delete/section");

         CutSection[] cutSections = new CutSection[nodeList.Count];
         for (int i = 0; i < cutSections.Length; i++)
         {
            cutSections[i] = GetCutSection(nodeList[i]);
         }

         Array.Sort(cutSections);

         return cutSections;
      }

      private CutSection GetCutSection(XmlNode node)
      {
         CutSection cutSection = new CutSection();

         cutSection.Id = GetValue(node, "id");
         cutSection.Start = GetValue(node, "start");
         cutSection.End = GetValue(node, "end");

         return cutSection;
      }

      /// <summary>
      /// A missing attribute, or text that is not an int, throws and ends the whole filter.
      /// </summary>
      private int GetValue(XmlNode node, string attributeName)
      {
         return int.Parse(node.Attributes[attributeName].InnerText);
      }

      /// <summary>
      /// 時間情報ファイルが存在するか
      /// </summary>
      /// <param name="projectFolder">プロジェクトフォルダ</param>
      /// <returns>trueの場合は存在する</returns>
      private bool ExistsTimeSection(string projectFolder)
      {
         return File.Exists(GetTimeSectionFile(projectFolder));
      }

      private string GetTimeSectionFile(string projectFolder)
      {
         // The timeline file lives in a project subfolder whose name, like the file name, comes
         // from DafConvertResource.
         return Path.Combine(Path.Combine(projectFolder, DafConvertResource.PROJECT_FOLDER_NAME), DafConvertResource.TIMELINE_FILE_NAME);
      }
   }
}
