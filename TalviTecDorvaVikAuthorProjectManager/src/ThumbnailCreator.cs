using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using DepoDshow;

namespace TalviTec.DorvaVik.Author.ProjectManager
{
	/// <summary>
	/// 動画のサムネイル（指定位置のフレーム）を作る。DepoDshow のスナップショットを使う
	/// </summary>
	public class ThumbnailCreator : IDisposable
	{
		/// <summary>大きさの指定が無いときのサムネイルの大きさ</summary>
		private const int THUMBNAIL_WIDTH = 160;
		private const int THUMBNAIL_HEIGHT = 120;

		private static ThumbnailCreator _instance;

		private ISnapshot _snapshot = new SnapshotClass();

		public static ThumbnailCreator GetInstance()
		{
			if (_instance == null)
			{
				_instance = new ThumbnailCreator();
			}
			return _instance;
		}

		/// <summary>動画の position（ミリ秒）のフレームのサムネイル（160x120）</summary>
		public Bitmap GetThumbnail(string filePath, int position)
		{
			return GetThumbnail(filePath, position, null);
		}

		/// <summary>動画の position（ミリ秒）のフレームのサムネイル（size が null なら 160x120）</summary>
		public Bitmap GetThumbnail(string filePath, int position, Size? size)
		{
			Size thumbnailSize = size ?? new Size(THUMBNAIL_WIDTH, THUMBNAIL_HEIGHT);
			string jpegFile = Path.Combine(Path.GetTempPath(), Path.ChangeExtension(Path.GetRandomFileName(), ".jpg"));
			try
			{
				lock (this)
				{
					_snapshot.MovieFilename = filePath;
					_snapshot.SetJpegSize(thumbnailSize.Width, thumbnailSize.Height);
					_snapshot.Shot(position, jpegFile);
				}
				using (Bitmap image = new Bitmap(jpegFile))
				{
					return new Bitmap(image);
				}
			}
			finally
			{
				File.Delete(jpegFile);
			}
		}

		public void Dispose()
		{
			if (Marshal.IsComObject(_snapshot))
			{
				Marshal.ReleaseComObject(_snapshot);
			}
			_instance = null;
		}
	}
}
