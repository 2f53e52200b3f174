/*
 * A WPF dialog that lets the user choose one audio or video file by browsing, typing a path or
 * dropping a file, shows the file's media properties and a thumbnail, and on OK sets it as the
 * source of one source layer through the command processor. Any change to the file name text goes
 * to fileSelectControl_FileChanged, then SetMediaInfo, then GetMediaInfo, which reads the file and
 * rebuilds _sourceData; btnOk_Click later sends that same _sourceData in its command. Thumbnails
 * are built on a BackgroundWorker, and _pendingThumbFile queues at most one later file while a job
 * runs. Errors while reading are shown in red in the info text and disable OK.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Reflection;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Threading;
using Bitmap = System.Drawing.Bitmap;

using TalviTec.DorvaVik.DEPOAuthor.Properties;
using TalviTec.DorvaVik.Framework;
using TalviTec.DorvaVik.Author;
using TalviTec.DorvaVik.Author.ProjectDataManager;

using TalviTec.DorvaVik.Author.ProjectManager;
using TalviTec.DorvaVik.Author.Ui;
using Microsoft.WindowsAPICodePack.Dialogs;
using Microsoft.Win32;
using TalviTec.DorvaVik.Author.Ui.Logics;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.AuthorCommon.Model;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
	/// <summary>
	/// SourceImportDialog.xaml の相互作用ロジック
	/// </summary>
	public partial class SourceImportDialog : Window, IDisposable
	{

        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
 
        #region InnerClass
        /// <summary>
        /// Delegate signature used by GetMediaInfoCallback, which reads the delegate instance back
        /// from IAsyncResult.AsyncState to call EndInvoke.
        /// </summary>
        private delegate void GetMediaInfoCaller(string file);
        #endregion

        #region Field
        private IAuthorMgr _authMgr = null;

        private IUiCommandProcessor _commandProcessor = null;
        private TalviTec.DorvaVik.Author.Ui.Logics.IMediaFileInfo _mediaFileInfo = null;
        private IPlayControl _playControl = null;
        private IVideoProject _project = null;
        /// <summary>
        /// Id of the source layer the chosen file is applied to; btnOk_Click uses it both to check
        /// for an existing source and to build the command.
        /// </summary>
        private int _layerId = 0;
        /// <summary>
        /// Rebuilt by each successful GetMediaInfo call, so it always describes the last file read,
        /// and that is the file OK applies.
        /// </summary>
        private SourceData _sourceData = null;

        // Addin drag and drop
        private bool isRendered = false;

        
        /// <summary>
        /// Read and reset through Interlocked in GetMediaInfoCallback; 0 means no asynchronous
        /// media read is in progress.
        /// </summary>
        protected int _usingAsync;
        private Bitmap _thumbnail = null;
        private BackgroundWorker _thumbBgWorker = null;
        /// <summary>
        /// Holds only the latest file chosen while a thumbnail job is busy; choosing several files
        /// in a row overwrites it, so only the last one gets a thumbnail.
        /// </summary>
        private string _pendingThumbFile = null;

        // Addin drag and drop
        private static string[] extVideoList = { ".mp4", ".wmv", ".3gp", ".mov"};
        /// <summary>
        /// Compared exactly against lower-cased extensions that keep the leading dot; ".mp4"
        /// appears in both lists, so it is accepted either way.
        /// </summary>
        private static string[] extSoundList = { ".mp4", ".m4a", ".wav", ".wma" };
        #endregion
        #region Destructor

        ~SourceImportDialog()
        {
            Logger.Debug("~SourceImportDialog()");
            // The finalizer passes false, and Dispose(bool) does nothing in that case, so
            // finalization releases nothing here.
            Dispose(false);
        }

        #endregion

        #region DisposerPattern

        public void Dispose()
        {
            Logger.Debug("SourceImportDialog().Dispose");
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Disposing = true の時はFinalize以外から呼ばれている。
                // 従ってここの処理の中でFinalize資源を触ってはならない。

                // マネージリソース破棄
                if (_authMgr != null)
                {
                    _authMgr = null;
                }
                if (_commandProcessor != null)
                {
                    _commandProcessor = null;
                }
                if (_mediaFileInfo != null)
                {
                    _mediaFileInfo = null;
                }
                if (_playControl != null)
                {
                    _playControl = null;
                }
                if (_project != null)
                {
                    _project = null;
                }
                if (_sourceData != null)
                {
                    _sourceData = null;
                }
                if (_thumbnail != null)
                {
                    // The Drawing bitmap holds GDI resources, so it is disposed instead of only
                    // being dropped.
                    _thumbnail.Dispose();
                    _thumbnail = null;
                }
                if (_thumbBgWorker != null)
                {
                    // Cancellation is only requested; handlers are then detached so a job that is
                    // still running does not call back into this dialog.
                    _thumbBgWorker.CancelAsync();
                    _thumbBgWorker.DoWork -= new DoWorkEventHandler(_thumbBgWorker_DoWork);
                    _thumbBgWorker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(_thumbBgWorker_RunWorkerCompleted);
                    _thumbBgWorker.Dispose();
                }
            }
        }

        #endregion

        public SourceImportDialog(IAuthorMgr authMgr, IUiCommandProcessor commandProcessor, IPlayControl playControl, int layerId, bool isSkip = false)
        {
            // The player is paused before anything else, and the constructor is the
            // only place that does this.
            playControl.SetVideoPlayerStatus(VideoPlayerStatus.Pause);

            _authMgr = authMgr;
            // authMgr must also implement IToolMgr, and its Project must be an IVideoProject;
            // otherwise these casts throw before the window is built.
            IToolMgr toolMgr = (IToolMgr)authMgr;
            _project = (IVideoProject)toolMgr.Project;
            _commandProcessor = commandProcessor;
            _playControl = playControl;
            _layerId = layerId;
            _mediaFileInfo = new MediaFileInfo();
            
            _usingAsync = 0;
            _thumbnail = null;
            
            // DialogウィンドウをXAMLで定義している場合、必ず最後にこれをコールする
            InitializeComponent();

            // Skip is offered only when the caller asks for it and the project is not a
            // video-only project.
            if(_project.Mode != VideoProjectMode.VideoOnly && isSkip)
                btnSkip.Visibility = Visibility.Visible;
            else
                btnSkip.Visibility = Visibility.Collapsed;
        }

        public event AsyncCompletedEventHandler GetMediaInfoCompleted;

        #region Behavior
        private void GetMediaInfoCallback(IAsyncResult ar)
        {
            // AsyncState carries the delegate that started the call, and EndInvoke must be called
            // on that same instance.
            GetMediaInfoCaller caller = (GetMediaInfoCaller)ar.AsyncState;

            Exception error = null;
            try
            {
                // EndInvoke rethrows any exception from the asynchronous call; it is captured here
                // and passed to subscribers instead of escaping the callback.
                caller.EndInvoke(ar);
            }
            catch (Exception ex)
            {
                error = ex;
            }
            finally
            {
                // The flag is reset in finally so it goes back to 0 whether or not the call
                // failed.
                Interlocked.Exchange(ref _usingAsync, 0);
            }

            if (GetMediaInfoCompleted != null)
            {
                // Raised on the thread that runs the callback, not necessarily the UI thread; the
                // error is null on success.
                GetMediaInfoCompleted(this, new AsyncCompletedEventArgs(error, false, null));
            }
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                bool ret = false;
                // Replacing an existing source needs a Yes in the confirmation, and the default
                // button is No; an empty layer is set with no prompt.
                if (_project.SourceLayers.GetSourceLayer(_layerId).HasSource){
                    if (MessageBox.Show(Properties.Resources.MSG_SOURCE_VIDEO_IMPORT_CONFIRMATION,
                                      Properties.Resources.TITLE_MSG,
                                      MessageBoxButton.YesNo,
                                      MessageBoxImage.Asterisk,
                                      MessageBoxResult.No
                                      ) == MessageBoxResult.Yes)
                    {
                        ret = true;
                    }
                }else{
                    ret = true;
                }

                if (ret)
                {
                    // Undo, Redoは削除ボタン即時反映用
                    SetSourceUiCommand command = new SetSourceUiCommand(_project, _layerId, _playControl.PlayerTime, _sourceData);
                    _commandProcessor.Do(command, true);

                    Close();
                }
            }
            catch (MdApplicationException err)
            {
                // A failure from the command is shown to the user instead of propagating out of
                // the click handler.
                MessageBox.Show(err.Message, Properties.Resources.TITLE_MSG, MessageBoxButton.OK, MessageBoxImage.Error);
                this.DialogResult = true;
            }
        }

        private void fileSelectControl_FileChanged(object sender, System.EventArgs e)
        {
            // Text can change while the XAML is loading; those changes are ignored until the
            // window has loaded.
            if (!this.IsLoaded)
            {
                return;
            }

            // The drag-and-drop hint text counts as no file, just like empty text, and OK is
            // disabled in both cases.
            if (!string.IsNullOrEmpty(txtFileName.Text) && (txtFileName.Text != Properties.Resources.LABEL_FILE_DRAG_AND_DROP))
            {
                string file = txtFileName.Text;

                // ビデオ情報を取得 
                try
                {
                    SetMediaInfo(file);
                }
                catch (MdApplicationException exception)
                {
                    // The error message replaces the media info and disables OK, so a file that
                    // failed to read cannot be applied.
                    SetTextInfo(exception);
                }
            }
            else
            {
                btnOk.IsEnabled = false;
            }
        }
        #endregion

        #region Helper
        private void SetMediaInfo(string file)
        {
            if (!this.IsLoaded)
            {
                return;
            }

            try
            {
                txtVideoInfo.Foreground = System.Windows.Media.Brushes.Gray;
                // This must run first: it refreshes _mediaFileInfo, so the HasVideo check below
                // refers to the new file, not the previous one.
                txtVideoInfo.Text = GetMediaInfo(file);

                btnOk.IsEnabled = true;

                if (_mediaFileInfo.HasVideo)
                {
                    gridThumbnail.Background = System.Windows.Media.Brushes.Black;
                    // The old thumbnail is cleared at once so it is never shown beside the new
                    // file's information.
                    imgThumbnail.Source = null;

                    // 画像読み込み（非同期に変更）＆スレッド生成
                    try
                    {
                        if (_thumbBgWorker == null)
                        {
                            _thumbBgWorker = new BackgroundWorker();
                            _thumbBgWorker.WorkerSupportsCancellation = true;
                            _thumbBgWorker.WorkerReportsProgress = false;
                            _thumbBgWorker.DoWork += new DoWorkEventHandler(_thumbBgWorker_DoWork);
                            _thumbBgWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_thumbBgWorker_RunWorkerCompleted);
                        }
                        // When a thumbnail job is already running, the newly chosen file is kept
                        // and its job starts when the running job completes. The image area stays
                        // cleared until then.
                        if (_thumbBgWorker.IsBusy == false)
                        {
                            _pendingThumbFile = null;
                            _thumbBgWorker.RunWorkerAsync(file);
                        }
                        else
                        {
                            _pendingThumbFile = file;
                        }
                    }
                    catch (Exception exception)
                    {
                        throw new MdApplicationException(Properties.Resources.EX_SOURCE_VIDEO_IMPORT_DIALOG_SNAPSHOT, exception);
                    }
                }
                else
                {
                    gridThumbnail.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(0xFF, 154, 154, 154));
                    // Files without video get a fixed audio image on a gray background instead of
                    // a generated thumbnail.
                    string imageUri = Properties.Resources.FOLDER_NAME_CONTENTS + "Thumbnail_Audio.png";
                    imgThumbnail.Source = AuthorCommonUtility.GetBitmapImage(new Uri(imageUri, UriKind.Relative));
                }
            }
            catch (MdApplicationException exception)
            {
                // Every reading or thumbnail error arrives wrapped in the dialog's formatted
                // message; the caller shows it through SetTextInfo.
                throw new MdApplicationException(string.Format(Properties.Resources.EX_SOURCE_VIDEO_IMPORT_DIALOG,
                                                 exception.Message),
                                                 exception);
            }
        }

        private string GetMediaInfo(string file)
        {
            _mediaFileInfo.GetMediaInfo(file);

            _sourceData = new SourceData();
            _sourceData.Path = file;
            _sourceData.Duration = _mediaFileInfo.Duration;
            _sourceData.FileName = System.IO.Path.GetFileName(file);
            _sourceData.HasVideo = _mediaFileInfo.HasVideo;
            _sourceData.HasAudio = _mediaFileInfo.HasAudio;

            // Duration and sample rate are shown in whole seconds and kHz, each truncated; for
            // example 90500 ms and 44100 Hz show as 90 and 44.
            return string.Format(Properties.Resources.MSG_SOURCE_VIDEO_IMPORT_DIALOG_MEDIA_INFO,
                                _mediaFileInfo.MediaType,
                                _mediaFileInfo.FileSize,
                                ConvertSec(_mediaFileInfo.Duration),
                                _mediaFileInfo.ImageSize.Width,
                                _mediaFileInfo.ImageSize.Height,
                                ChannelType(_mediaFileInfo.Channels),
                                ConvertKhz(_mediaFileInfo.SamplesPerSec),
                                _mediaFileInfo.BitsPerSample
                                );
        }

        private void _thumbBgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread because the worker was created there, so the Image control can
            // be set directly.
            Bitmap image = (Bitmap)e.Result;
            if (_pendingThumbFile != null)
            {
                string nextFile = _pendingThumbFile;
                _pendingThumbFile = null;
                if (image != null)
                {
                    image.Dispose();
                }
                // A newer file was chosen while this job ran, so this result is thrown away and
                // the job restarts with the newest file.
                _thumbBgWorker.RunWorkerAsync(nextFile);
                return;
            }
            if (image != null)
            {
                _thumbnail = image;
                if (_thumbnail != null)
                {
                    MemoryStream ms = new MemoryStream();

                    // The GDI+ bitmap is passed to WPF by encoding it as BMP into memory and
                    // decoding it again as a BitmapImage.
                    _thumbnail.Save(ms, System.Drawing.Imaging.ImageFormat.Bmp);
                    ms.Position = 0;
                    BitmapImage bitmap = new BitmapImage();
                    bitmap.BeginInit();
                    // OnLoad decodes the whole stream during EndInit, so the image does not depend
                    // on the stream after that; the decode is scaled to 128 pixels wide, and the
                    // height keeps the aspect ratio.
                    bitmap.CacheOption = BitmapCacheOption.OnLoad;
                    bitmap.StreamSource = ms;
                    bitmap.DecodePixelWidth = 128;
                    bitmap.EndInit();
                    if (bitmap.CanFreeze)
                    {
                        // A frozen image is read-only and can be used across threads.
                        bitmap.Freeze();
                    }

                    imgThumbnail.Source = bitmap;
                }
                else
                {
                    imgThumbnail.Source = null;
                }
            }
        }
        private void _thumbBgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            Bitmap image = null;
            try
            {
                // The creator is asked once. A null return or an exception leaves the result
                // null.
                image = ThumbnailCreator.GetInstance().GetThumbnail((string)e.Argument, 0, null);
            }
            catch (Exception exception)
            {
                // The failure is only logged; the image stays null, so no thumbnail is shown and
                // the dialog remains usable.
                Logger.Debug("サムネイル作成に失敗", exception);
            }
            e.Result = image;
        }

        private string ChannelType(int channelNum)
        {
            // Only exactly one channel reads as mono; every other count, including 0 or 6, is
            // shown with the stereo label.
            if (channelNum == 1)
            {
                return Properties.Resources.MSG_SOURCE_VIDEO_IMPORT_DIALOG_MEDIA_INFO_MONO;
            }
            else
            {
                return Properties.Resources.MSG_SOURCE_VIDEO_IMPORT_DIALOG_MEDIA_INFO_STEREO;
            }
        }

        private int ConvertKhz(int hz)
        {
            return hz / 1000;
        }

        private long ConvertSec(long msec)
        {
            return (msec / 1000);
        }

        private void SetTextInfo(MdApplicationException exception)
        {
            if (txtVideoInfo != null)
            {
                txtVideoInfo.Foreground = System.Windows.Media.Brushes.Red;
                txtVideoInfo.Text = exception.Message;
                imgThumbnail.Source = null;

                btnOk.IsEnabled = false;
            }
        }

        #endregion

        private void btnFileOpen_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Title = Properties.Resources.TITLE_SOURCE_VIDEO_IMPORT;
            dialog.RestoreDirectory = true;
            dialog.FileName = "";
            dialog.Filter = Properties.Resources.FILTER_SOURCE_FILE;
            if (dialog.ShowDialog() == true)
            {
                // Setting the text fires the file-changed handling, which reads the chosen file;
                // cancelling the dialog leaves the current text unchanged.
                txtFileName.Text = dialog.FileName;
            }
        }

        //Event of Drag and drop on ver.5.2
        private void txtFileName_Drop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] stringArr = (string[])e.Data.GetData(DataFormats.FileDrop);

                // Each dropped path overwrites the text, so the last one is kept; the drag-over
                // check normally allows only single-file drops.
                foreach (string stringPath in stringArr)
                {
                    txtFileName.Text = stringPath;
                }
            }
        }

        private void txtFileName_PreviewDragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] stringArr = (string[])e.Data.GetData(DataFormats.FileDrop);

                // The extension is lower-cased before the lookup, so ".MP4" is accepted the same
                // as ".mp4".
                if (stringArr.Length == 1 && isPermissionExt(System.IO.Path.GetExtension(stringArr[0]).ToLower()))
                {
                    // Marking the event handled keeps the text box's own drag handling from
                    // processing this drop, so the file drop goes through; other drops are left
                    // unhandled.
                    e.Handled = e.Data.GetDataPresent(DataFormats.FileDrop);
                }
            }
        }

        private void btnSkip_Click(object sender, RoutedEventArgs e)
        {
            // Clicks made before the first ContentRendered are ignored.
            if (isRendered)
            {
                Close();
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Like Skip, closing works only after the window has rendered once.
            if (isRendered)
            {
                Close();
            }
        }

        private bool isPermissionExt(string fileExt)
        {
            // An extension is accepted if it appears in either list.
            if (isVideoExt(fileExt) || isSoundExt(fileExt))
            {
                return true;
            }
            return false;
        }

        private bool isSoundExt(string fileExt)
        {
            foreach (string ext in extSoundList)
            {
                if (fileExt == ext)
                {
                    return true;
                }
            }
            return false;
        }

        private bool isVideoExt(string fileExt)
        {
            foreach (string ext in extVideoList)
            {
                if (fileExt == ext)
                {
                    return true;
                }
            }
            return false;
        }

        private void Window_ContentRendered(object sender, EventArgs e)
        {
            // Set once and never reset; the Skip and Cancel buttons check it before closing.
            isRendered = true;
        }

    }//end of class
}//end of namespace
