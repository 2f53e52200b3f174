using System.Collections.Generic;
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

		[Fact]
		public void OtherSectionsReadBackWhatTheyWrite()
		{
			var metaData = new MetaDataItem { Title = "講義", Author = "a", Copyright = "c", Description = "d", Keywords = "k", User1 = 12, User3 = "u3", User10 = "u10" };
			var readMeta = new MetaDataItem();
			readMeta.Parse(metaData.ToXml());
			Assert.Equal("講義", readMeta.Title);
			Assert.Equal(12, readMeta.User1);
			Assert.Null(readMeta.User2);
			Assert.Null(readMeta.User4);

			var source = new MdSource { TypeId = (int)SourceType.Stream, Title = "既定", Description = "既定", MimeType = "video/mp4", URL = "stream.mp4" };
			source.SetData("VideoWidth", 640);
			var sections = new List<IXmlString>
			{
				metaData,
				new MdMaterial { MaterialType = (int)MaterialType.File, DataSize = 60000, Mp4Status = (int)Mp4Status.Finish, OptionFlag = 27, Sources = new[] { source } },
				new MbaseOption
				{
					Slider = new SliderOption { Width = 100, Thumbnails = "0,6000", Keyframe = 12000, SecondsPerPixel = 0.75f, GrayScale = "0a0b" },
					Manga = new MangaOption { Width = 320, Height = 240, FrameNumber = 5, MainThumbnails = "1,2", MainSizes = "s", MainLayout = "l",
						MainStartPositions = "0", MainEndPositions = "9", PopupThumbnails = "3", PopupStartPositions = "1", PopupEndPositions = "2" },
				},
				new VoiceIndexOption { Data = new byte[] { 0, 1, 254, 255 }, LanguageFlag = 3 },
				new TimeIndexTableOption { Indexes = new[] { new TimeIndexOption { IndexId = 2, Position = 1500, Title = "はじめに", Description = "概要" } } },
			};

			// Every field is written, so a section read back writes the same XML again.
			foreach (IXmlString section in sections)
			{
				string xml = section.ToXml();
				var read = (IXmlString)System.Activator.CreateInstance(section.GetType());
				read.Parse(xml);
				Assert.Equal(xml, read.ToXml());
			}
		}
	}
}
