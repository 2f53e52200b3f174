using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using TalviTec.DorvaVik.Author.SlideHosts;
using TalviTec.DorvaVik.Framework;

namespace TalviTec.DorvaVik.Author.ProjectDataManager
{
    /// <summary>
    /// スライドの取り込み：ファイルをスライドごとのフォルダに置き、ページとサムネイルを作る
    /// <list type="bullet">
    /// <item>画像・動画・Webページはそのまま1ページ</item>
    /// <item>PDF は pdftoppm でページごとの画像にする</item>
    /// <item>PowerPoint・DocuWorks はそれぞれのアプリケーション（SlideHosts）でページ画像にする</item>
    /// </list>
    /// </summary>
    public partial class SyncData
    {
        private const int SMALL_THUMBNAIL_WIDTH = 160;
        private const int SMALL_THUMBNAIL_HEIGHT = 120;
        private const string SMALL_THUMBNAIL_PREFIX = "s_";
        private string _workFolder;

        /// <summary>
        /// 取り込んだスライドのファイルを置くフォルダ（未保存のプロジェクトの作業フォルダ）
        /// </summary>
        internal string WorkFolder
        {
            get
            {
                if (_workFolder == null)
                {
                    _workFolder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
                }
                return _workFolder;
            }
        }

        public void ImportSlideAsync(ISyncSlide[] slides)
        {
            ImportSlideAsync(slides, null);
        }

        public void ImportSlideAsync(ISyncSlide[] slides, string pageTitle)
        {
            // イベントは呼び出し元のスレッド（UI）で順に発生させる。同期コンテキストがなければ作業スレッドで発生させる
            SynchronizationContext context = SynchronizationContext.Current;
            ThreadPool.QueueUserWorkItem(state =>
            {
                foreach (ISyncSlide slide in slides)
                {
                    SyncSlide imported = null;
                    Exception exception = null;
                    try
                    {
                        imported = CreateSlide(slide, pageTitle);
                    }
                    catch (Exception ex)
                    {
                        exception = ex;
                    }
                    Invoke(context, () =>
                    {
                        if (imported != null)
                        {
                            AddSlide(imported);
                        }
                        ImportSlideProgressChanged?.Invoke(this, new ImportSlideProgressChangedEventArgs(slide, exception));
                    });
                }
                Invoke(context, () => ImportSlideCompleted?.Invoke(this, new AsyncCompletedEventArgs(null, false, null)));
            });
        }

        private static void Invoke(SynchronizationContext context, Action action)
        {
            if (context == null)
            {
                action();
            }
            else
            {
                context.Send(state => action(), null);
            }
        }

        /// <summary>
        /// スライドのファイルからページを作る（ID は AddSlide で付ける）
        /// </summary>
        private SyncSlide CreateSlide(ISyncSlide source, string pageTitle)
        {
            SyncSlide slide = new SyncSlide(source.SlideType, source.Title, source.Url);
            slide.FolderPath = Directory.CreateDirectory(Path.Combine(WorkFolder, Path.GetRandomFileName())).FullName;
            List<SyncPage> pages = new List<SyncPage>();
            if (source.SlideType == SlidePageType.Url)
            {
                pages.Add(new UrlPage(0, null, "", "", source.Url));
            }
            else
            {
                if (!File.Exists(source.Url))
                {
                    throw new MdApplicationException(string.Format("ファイル {0} がありません。", source.Url));
                }
                string file = Path.Combine(slide.FolderPath, Path.GetFileName(source.Url));
                File.Copy(source.Url, file);
                slide.Url = Path.GetFileName(file);
                switch (source.SlideType)
                {
                    case SlidePageType.JpegImage:
                        pages.Add(CreateImgPage(new ImgPage(0, null, "", ""), file));
                        break;
                    case SlidePageType.Document:
                        string[] images = Path.GetExtension(file).ToLower() == ".pdf"
                            ? ConvertPdf(file, slide.FolderPath)
                            : DocuWorksHost.ExportPages(file, slide.FolderPath);
                        pages.AddRange(images.Select(image => CreateImgPage(new XdwPage(0, null, "", ""), image)));
                        break;
                    case SlidePageType.PowerPoint:
                        foreach (SlidePageImage image in PowerPointHost.ExportPages(file, slide.FolderPath))
                        {
                            SyncPage page = CreateImgPage(new PptPage(0, image.Title, "", image.Note), image.ImagePath);
                            page.AnimationCount = image.AnimationCount;
                            pages.Add(page);
                        }
                        break;
                    default:
                        string frame = Path.Combine(slide.FolderPath, Path.GetFileNameWithoutExtension(file) + ".jpg");
                        Run("ffmpeg", string.Format("-v error -y -i \"{0}\" -frames:v 1 -vf scale=640:-2 \"{1}\"", file, frame), file);
                        pages.Add(CreateImgPage(new WmvPage(0, null, "", ""), frame));
                        break;
                }
            }
            for (int i = 0; i < pages.Count; i++)
            {
                if (string.IsNullOrEmpty(pages[i].Title))
                {
                    pages[i].Title = pageTitle ?? (pages.Count == 1 ? source.Title : string.Format("{0} - {1}", source.Title, i + 1));
                }
            }
            slide.Pages = pages.ToArray();
            return slide;
        }

        private static ImgPage CreateImgPage(ImgPage page, string imagePath)
        {
            page.LargeThumbnailPath = imagePath;
            page.SmallThumbnailPath = Path.Combine(Path.GetDirectoryName(imagePath), SMALL_THUMBNAIL_PREFIX + Path.GetFileNameWithoutExtension(imagePath) + ".jpg");
            using (Image image = Image.FromFile(imagePath))
            {
                double scale = Math.Min(1.0, Math.Min((double)SMALL_THUMBNAIL_WIDTH / image.Width, (double)SMALL_THUMBNAIL_HEIGHT / image.Height));
                using (Bitmap thumbnail = new Bitmap(Math.Max(1, (int)(image.Width * scale)), Math.Max(1, (int)(image.Height * scale))))
                using (Graphics graphics = Graphics.FromImage(thumbnail))
                {
                    graphics.DrawImage(image, 0, 0, thumbnail.Width, thumbnail.Height);
                    thumbnail.Save(page.SmallThumbnailPath, ImageFormat.Jpeg);
                }
            }
            return page;
        }

        /// <summary>
        /// PDF の各ページを JPEG にする（pdftoppm）
        /// </summary>
        private static string[] ConvertPdf(string pdfFile, string folder)
        {
            Run("pdftoppm", string.Format("-jpeg -scale-to 1024 \"{0}\" \"{1}\"", pdfFile, Path.Combine(folder, "page")), pdfFile);
            // page-1.jpg, page-2.jpg ...（ページ数により桁がそろう）
            return Directory.GetFiles(folder, "page-*.jpg").OrderBy(file => file.Length).ThenBy(file => file, StringComparer.Ordinal).ToArray();
        }

        /// <summary>
        /// 外部プログラムでページの画像を作る
        /// </summary>
        private static void Run(string program, string arguments, string file)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo(program, arguments)
            {
                UseShellExecute = false,
                RedirectStandardError = true,
                CreateNoWindow = true
            };
            using (Process process = Process.Start(startInfo))
            {
                string error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    throw new MdApplicationException(string.Format("ファイル {0} からページの画像を作れません。{1}", Path.GetFileName(file), error));
                }
            }
        }
    }
}
