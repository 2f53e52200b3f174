using TalviTec.DorvaVik.Server;
using Xunit;

namespace TalviTec.DorvaVik.Tests.Base
{
	public class SectionXmlTests
	{
		[Fact]
		public void SyncSectionKeepsEveryFieldThroughToXmlAndParse()
		{
			var sync = new SyncOption
			{
				Slides = new[] { new SyncSlideOption { SlideId = 3, SlideTypeId = 4, PageCount = 2, CanDownload = true, Title = "第1章", URL = "clips/a.wmv" } },
				Pages = new[] { new SyncPageOption { PageId = 7, PageTypeId = 1, PageNumber = 2, RefernceSlideId = 3, Width = 640, Height = 480, CanDisplay = true,
					Title = "p", Text = "本文 & <b>", Note = "note", LargeThumbnailURL = "l.png", SmallThumbnailURL = "s.png", URL = "p.png" } },
				Commands = new[] { new SyncCommandOption { CommandId = 1, ReferencePageId = 7, Position = 5000000000L, Name = "page", Argument = "7" } },
			};

			var read = new SyncOption();
			read.Parse(sync.ToXml());

			SyncSlideOption slide = Assert.Single(read.Slides);
			Assert.Equal(new object[] { 3, 4, 2, true, "第1章", "clips/a.wmv" },
				new object[] { slide.SlideId, slide.SlideTypeId, slide.PageCount, slide.CanDownload, slide.Title, slide.URL });
			SyncPageOption page = Assert.Single(read.Pages);
			Assert.Equal(new object[] { 7, 1, 2, 3, 640, 480, true, "p", "本文 & <b>", "note", "l.png", "s.png", "p.png" },
				new object[] { page.PageId, page.PageTypeId, page.PageNumber, page.RefernceSlideId, page.Width, page.Height, page.CanDisplay,
					page.Title, page.Text, page.Note, page.LargeThumbnailURL, page.SmallThumbnailURL, page.URL });
			SyncCommandOption command = Assert.Single(read.Commands);
			Assert.Equal(new object[] { 1, 7, 5000000000L, "page", "7" },
				new object[] { command.CommandId, command.ReferencePageId, command.Position, command.Name, command.Argument });
		}
	}
}
