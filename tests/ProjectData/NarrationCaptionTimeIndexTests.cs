using TalviTec.DorvaVik.Author.ProjectDataManager;
using Xunit;

namespace TalviTec.DorvaVik.Tests.ProjectData
{
	public class NarrationCaptionTimeIndexTests
	{
		/// <summary>
		/// What CaptionSettingDialog and the caption and time-index lane headers ask the tables before they run a command.
		/// </summary>
		[Fact]
		public void NewCaptionFitsBetweenTheOthersAndBothTablesAreFullAtOneHundred()
		{
			var project = new VideoProject();
			CaptionDataTable captions = project.CaptionDataTable;
			CaptionData first = captions.GetNewCaptionData();
			first.StartTime = 5000;
			first.EndTime = 6000;
			captions.AddCaptionData(first);

			// The dialog proposes a new caption only outside the others, ending where the next begins.
			Assert.True(captions.IsAddCaptionData(1000));
			Assert.False(captions.IsAddCaptionData(5500));
			Assert.Equal(5000, captions.GetAddCaptionEndTime(1000));
			Assert.Equal(long.MaxValue, captions.GetAddCaptionEndTime(6000));

			for (int i = 1; i < 100; i++)
			{
				Assert.False(captions.IsMaxCaptionCount());
				CaptionData caption = captions.GetNewCaptionData();
				caption.StartTime = i * 10000;
				caption.EndTime = i * 10000 + 1000;
				captions.AddCaptionData(caption);
				Assert.False(project.TimeIndexTable.IsMaxTimeIndexCount());
				project.TimeIndexTable.AddTimeIndex(new TimeIndexItem { Position = i });
			}
			project.TimeIndexTable.AddTimeIndex(new TimeIndexItem { Position = 100 });
			Assert.True(captions.IsMaxCaptionCount());
			Assert.False(captions.IsAddCaptionData(2000));
			Assert.True(project.TimeIndexTable.IsMaxTimeIndexCount());
		}
	}
}
