using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Threading;

namespace TalviTec.DorvaVik.Tests.ProjectData
{
	/// <summary>
	/// Slide files made by the tests, and a wait for the model's asynchronous imports.
	/// </summary>
	internal static class SlideFiles
	{
		public static string MakeJpeg(string folder, string name)
		{
			Directory.CreateDirectory(folder);
			string path = Path.Combine(folder, name);
			using (var bitmap = new Bitmap(64, 48))
			{
				bitmap.Save(path, ImageFormat.Jpeg);
			}
			return path;
		}

		/// <summary>
		/// Writes a one-page PDF (an empty 200x100 pt page) with its cross-reference table.
		/// </summary>
		public static string MakePdf(string folder, string name)
		{
			string[] objects =
			{
				"<< /Type /Catalog /Pages 2 0 R >>",
				"<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
				"<< /Type /Page /Parent 2 0 R /MediaBox [0 0 200 100] >>"
			};
			var pdf = new StringBuilder("%PDF-1.4\n");
			var offsets = new List<int>();
			for (int i = 0; i < objects.Length; i++)
			{
				offsets.Add(pdf.Length);
				pdf.AppendFormat("{0} 0 obj\n{1}\nendobj\n", i + 1, objects[i]);
			}
			int xref = pdf.Length;
			pdf.AppendFormat("xref\n0 {0}\n0000000000 65535 f \n", objects.Length + 1);
			foreach (int offset in offsets)
			{
				pdf.AppendFormat("{0:D10} 00000 n \n", offset);
			}
			pdf.AppendFormat("trailer\n<< /Size {0} /Root 1 0 R >>\nstartxref\n{1}\n%%EOF\n", objects.Length + 1, xref);
			string path = Path.Combine(folder, name);
			File.WriteAllText(path, pdf.ToString(), Encoding.ASCII);
			return path;
		}

		/// <summary>
		/// Starts an asynchronous import and waits for its completed event.
		/// </summary>
		public static void Wait(Action<AsyncCompletedEventHandler> subscribe, Action start)
		{
			using (var done = new ManualResetEventSlim())
			{
				subscribe((sender, e) => done.Set());
				start();
				if (!done.Wait(TimeSpan.FromSeconds(30)))
				{
					throw new TimeoutException();
				}
			}
		}
	}
}
