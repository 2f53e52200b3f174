/*
 * Reads the whole file named by VERSION_TEXT_VIEWER_FILE from the application startup folder using
 * Encoding.Unicode and returns its text; the using block closes the reader once the text is read.
 */
using System.IO;
using System.Windows.Forms;
using System.Text;
using TalviTec.DorvaVik.Author.Ui;

namespace TalviTec.DorvaVik.Author.Ui
{
	/// <summary>
	/// VERSIONやLICENCEファイルを読み込んで表示するクラスです。
	/// </summary>
	public class VersionTextViewer
	{
		/// <summary>
		/// LICENCEファイルの中身を返すメソッド
		/// </summary>
		/// <returns>(string)LICENCEファイルの中身</returns>
		public static string GetLicenceText()
		{
			// Unicode(UTF-16LE)を指定
			using (StreamReader streamReader = new StreamReader(Path.Combine(Application.StartupPath, CommonUiResource.VERSION_TEXT_VIEWER_FILE), Encoding.Unicode))
			{
				return streamReader.ReadToEnd();
			}
		}
	}
}
