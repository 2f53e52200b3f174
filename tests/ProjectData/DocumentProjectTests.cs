using System;
using System.IO;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using Xunit;

namespace TalviTec.DorvaVik.Tests.ProjectData
{
	public class DocumentProjectTests : IDisposable
	{
		private readonly string _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

		public void Dispose()
		{
			Directory.Delete(_folder, true);
		}

		[Fact]
		public void DocumentImportedWithItsFolderIsSavedAndLoaded()
		{
			string main = SlideFiles.MakePdf(Directory.CreateDirectory(Path.Combine(_folder, "src", "sub")).Parent.FullName, "main.pdf");
			SlideFiles.MakeJpeg(Path.Combine(_folder, "src", "sub"), "figure.jpg");
			var project = new DocumentProject();
			ISourceFile sourceFile = new SourceFile { Id = -1, Url = main, Title = "main.pdf", Description = "main.pdf" };

			SlideFiles.Wait(handler => project.DocumentData.ImportSourceFileCompleted += handler,
				() => project.DocumentData.ImportSourceFileAsync(sourceFile, true));
			string saved = Path.Combine(_folder, "saved");
			project.Save(saved);
			DocumentProject loaded = DocumentProject.Load(saved);

			Assert.True(loaded.IsDafCreatable);
			Assert.Equal(2, loaded.DocumentData.SourceFileCount);
			Assert.Equal("main.pdf", loaded.DocumentData.GetMainSourceFile().Title);
			Assert.True(File.Exists(Path.Combine(saved, "doc", "sub", "figure.jpg")));
		}
	}
}
