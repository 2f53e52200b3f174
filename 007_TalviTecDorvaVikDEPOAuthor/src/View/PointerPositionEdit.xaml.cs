/*
 * Shows the slide of the current sync command scaled to fit a canvas and, for pointer commands,
 * places an arrow image over it that the user can drag to a new spot. The constructor subscribes
 * to project and play-control events, and every event path ends in SetSlideControl.
 * SetSlideControl reloads the page thumbnail only when the page changes, fits it with
 * ResizeImgSlideImage and sets the status bar text. A drop turns the mouse position into
 * percentages of the shown slide and submits an updated pointer command through the UI command
 * processor. Dispose(true) removes the same three handlers the constructor adds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using TalviTec.DorvaVik.DEPOAuthor.Model;
using TalviTec.DorvaVik.DEPOAuthor.Properties;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.AuthorCommon.Model;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
    /// <summary>
    /// PointerPositionEdit.xaml の相互作用ロジック
    /// </summary>
    public partial class PointerPositionEdit : UserControl, IAuthorWindow, IDisposable
    {
        /// <summary>
        /// Scale applied per unit of displayed slide height to the arrow's original pixel size; a
        /// 540-high slide gives 0.4725, so the 108x80 arrow is drawn at about 51x37.
        /// </summary>
        private const double FIXED_NUMBER_POINTER_REDUCITION = 0.000875;

        /// <summary>
        /// Arrow image size in pixels before scaling; GetPointerRectangle multiplies both values by
        /// the same height-based factor, so the arrow keeps its proportions.
        /// </summary>
        private const int ORIGIAL_ARROW_WIDTH = 108;
        private const int ORIGINAL_ARROW_HEIGHT = 80;
        private const int DENOMI_WIDTH = 720;
        private const int DENOMI_HEIGHT = 540;

        /// <summary>
        /// ロガー
        /// </summary>
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Supplies sync pages and two of the events that trigger a redraw; Dispose sets it to
        /// null.
        /// </summary>
        private IVideoProject _project;
        private IUiCommandProcessor _commandProcessor;
        /// <summary>
        /// Supplies the current sync command that every refresh, drag and drop reads.
        /// </summary>
        private IPlayControl _playControl;
        /// <summary>
        /// Filled once in the constructor with four entries keyed by color; ResizeImgSlideImage
        /// indexes it by the command's color, so a color outside these keys throws
        /// KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<PointerColor, BitmapImage> _pointerImages;
        /// <summary>
        /// Holds icons only for the Page and Pointer command types, the two keys GetCommandIcon
        /// adds.
        /// </summary>
        private readonly Dictionary<SyncCommandType, BitmapImage> _commandIconImages;

        #region <destructor>
        /// <summary>
        /// デストラクタ
        /// </summary>
        ~PointerPositionEdit()
        {
            Logger.Debug("~PointerPositionEdit()");

            // アンマネージ リソース解放処理
            this.Dispose(false);
        }
        /// <summary>
        /// リソース解放
        /// </summary>
        public void Dispose()
        {
            Logger.Debug("PointerPositionEdit.Dispose()");

            this.Dispose(true);

            // ファイナライザを抑止
            System.GC.SuppressFinalize(this);
        }
        /// <summary>
        /// リソース解放
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Only the managed path unsubscribes; the finalizer passes false because other managed
            // objects must not be touched from a finalizer.
            if (disposing)
            {
                // マネージリソース解放処理
                this._project.SyncCommandStateUpdated -= _project_SyncCommandStateUpdated;
                // These removals mirror the constructor's subscriptions; without them the project
                // and play control would keep this control reachable through their delegates.
                this._project.SyncData.SyncPageUpdated -= SyncData_SyncPageUpdated;
                this._playControl.CurrentSyncCommandChanged -= _playControl_CurrentSyncCommandChanged;

                this._project = null;
                this._commandProcessor = null;
                this._playControl = null;
            }
        }
        #endregion </destructor>

        /// <summary>
        /// Id of the page whose thumbnail imgSlide currently shows; -1 means none and makes the
        /// next SetSlideControlCommand reload the image even when the page id is unchanged.
        /// </summary>
        private int _loadingImagePageId = -1;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PointerPositionEdit(IVideoProject project, IUiCommandProcessor commandProcessor, IPlayControl playControl)
        {
            InitializeComponent();

            this._project = project;
            this._commandProcessor = commandProcessor;
            this._playControl = playControl;

            // Each subscription here has a matching removal in Dispose(true); an event added here
            // must also be removed there.
            this._project.SyncCommandStateUpdated += _project_SyncCommandStateUpdated;
            this._project.SyncData.SyncPageUpdated += SyncData_SyncPageUpdated;
            this._playControl.CurrentSyncCommandChanged += _playControl_CurrentSyncCommandChanged;

            // Both image tables are filled once here and are not changed afterwards.
            this._pointerImages = this.GetPointerImage();
            this._commandIconImages = this.GetCommandIcon();
        }

        /// <summary>
        /// シンクコマンドステート更新に伴う、処理
        /// </summary>
        private void _project_SyncCommandStateUpdated(object sender, SyncCommandsUpdatedEventArgs e)
        {
            // An update batch may hold many commands; only the one whose CommandId matches the
            // current command triggers a redraw, and that redraw uses the instance from the event.
            foreach (ISyncCommand command in e.SyncCommands)
            {
                if (this._playControl.CurrentSyncCommand != null && command.CommandId == this._playControl.CurrentSyncCommand.CommandId)
                {
                    this.SetSlideControl(command);
                }
            }
        }

        /// <summary>
        /// シンクページ更新に伴う、処理
        /// シンクページ更新時に、カレントシンクコマンドが参照しているシンクページのサムネイル画像が更新されていた場合に対応
        /// </summary>
        private void SyncData_SyncPageUpdated(object sender, SyncPageUpdatedEventArgs e)
        {
            // The page content may have changed, so the thumbnail is loaded again.
            this._loadingImagePageId = -1;
            // Redraws even when the current command is null; SetSlideControl then clears the view.
            ISyncCommand command = this._playControl.CurrentSyncCommand;
            this.SetSlideControl(command);
        }

        /// <summary>
        /// カレントシンクコマンド更新に伴う、処理
        /// </summary>
        private void _playControl_CurrentSyncCommandChanged(object sender, CurrentSyncCommandEventArgs e)
        {
            ISyncCommand command = e.CurrentSyncCommand;
            this.SetSlideControl(command);
        }

        /// <summary>
        /// 動作モード変更に伴う、処理
        /// </summary>
        /// <param name="mode">動作モード</param>
        public void SetApplicationMode(Model.ViewHandler.ApplicationMode mode)
        {
            // In Edit mode nothing is refreshed; any other mode redraws from the current command.
            if (mode == Model.ViewHandler.ApplicationMode.Edit)
            {
                return;
            }

            ISyncCommand command = this._playControl.CurrentSyncCommand;
            this.SetSlideControl(command);
        }

        /// <summary>
        /// 選択アイテム変更に伴う、処理
        /// </summary>
        /// <param name="selectedItem">シンクコマンド</param>
        public void SetSelectedItem(object selectedItem)
        {
        }

        /// <summary>
        /// ステータス変更に伴う、処理
        /// </summary>
        /// <param name="status">ステータス</param>
        public void SetStatus(string status)
        {
        }

        #region イベント処理
        /// <summary>
        /// First draw after the image element loads; if the canvas has no size yet,
        /// ResizeImgSlideImage returns early and the SizeChanged handler completes the fit.
        /// </summary>
        private void imgSlide_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            this.SetSlideControl(this._playControl.CurrentSyncCommand);
        }

        private void ucPointerPositionEdit_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // カレントシンクコマンドが無い場合は処理しない
            ISyncCommand syncCommand = this._playControl.CurrentSyncCommand;
            if (syncCommand == null)
            {
                return;
            }

            // Unlike SetSlideControlCommand, this always reloads the thumbnail, because
            // ResizeImgSlideImage scales from imgSlide's current Width and Height and needs the
            // image's own size as its starting point.
            ISyncPage page = this._project.SyncData.GetSyncPage(syncCommand.ReferencePageId);
            if (page == null)
            {
                // A command that refers to a page not found in the sync data raises
                // ArgumentException.
                throw new ArgumentException();
            }

            BitmapImage image = this.GetThumbnailImage(page);
            this.imgSlide.Source = image;
            this.imgSlide.Width = image.Width;
            this.imgSlide.Height = image.Height;

            this.ResizeImgSlideImage();
        }

        private void imgPointer_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ISyncCommand command = this._playControl.CurrentSyncCommand;
            if (command != null)
            {
                // The current command itself is the payload, under the format string that
                // imgSlide_DragOver and imgSlide_Drop look for; DoDragDrop returns only when the
                // drag ends.
                System.Windows.DataObject data = new System.Windows.DataObject(Properties.Resources.DRAGDROP_FORMAT_POINTER_COMMAND, command);
                System.Windows.DragDrop.DoDragDrop(this.imgPointer, data, System.Windows.DragDropEffects.Move);
            }
        }

        private void imgSlide_DragOver(object sender, DragEventArgs e)
        {
            ISyncCommand _command = this._playControl.CurrentSyncCommand;
            ISyncCommand draggingCommand = (ISyncCommand)e.Data.GetData(Properties.Resources.DRAGDROP_FORMAT_POINTER_COMMAND);

            // Move is allowed only when the dragged object equals the current command, so a drag
            // carrying any other command is refused.
            if (_command.Equals(draggingCommand))
            {

                if (e.Data.GetDataPresent(Properties.Resources.DRAGDROP_FORMAT_POINTER_COMMAND))
                {
                    e.Effects = System.Windows.DragDropEffects.Move;
                }
                else
                {
                    e.Effects = System.Windows.DragDropEffects.None;
                }
            }
            else
            {
                e.Effects = System.Windows.DragDropEffects.None;
            }
            // Marking the event handled stops other handlers on the route from replacing the
            // effect chosen here.
            e.Handled = true;
        }

        /// <summary>
        /// 座標の変更
        /// 変更した座標はPointerCommandに反映させる
        /// </summary>
        private void imgSlide_Drop(object sender, DragEventArgs e)
        {
            ISyncCommand command = this._playControl.CurrentSyncCommand;
            if (command.Type == SyncCommandType.Pointer)
            {
                IPointerCommand pointer = (IPointerCommand)command;
                // Pointer commands whose color is None are not moved.
                if (pointer.Color != PointerColor.None)
                {
                    // The position is stored as a percentage of the displayed slide, so it stays
                    // valid at any size; a drop at (200, 150) on a 533x400 slide gives X≈37.52 and
                    // Y=37.5.
                    System.Windows.Point mousePoint = e.GetPosition(this.imgSlide);
                    float mod_x = (float)(mousePoint.X / this.imgSlide.ActualWidth * 100);
                    float mod_y = (float)(mousePoint.Y / this.imgSlide.ActualHeight * 100);


                    // Only X and Y differ from the existing command; the id, page, position, color
                    // and reference command id are copied, so the update targets the same command.
                    IPointerCommand newCommand = new PointerCommand(
                        pointer.CommandId, pointer.ReferencePageId, pointer.Position,
                        mod_x, mod_y, pointer.Color, pointer.ReferenceCommandId);

                    // The change is submitted through the command processor instead of being
                    // written to the command object directly.
                    IUiCommand uiCommand = new UpdateSyncCommandUiCommand(this._project, newCommand);
                    this._commandProcessor.Do(uiCommand);
                }
            }
        }

        #endregion

        /// <summary>
        /// シンクコマンドに応じたコントロールの設定
        /// </summary>
        /// <param name="command">シンクコマンド</param>
        private void SetSlideControl(ISyncCommand command)
        {
            // Every redraw path goes through here; null clears the view, and any other value draws
            // that command.
            if (command != null)
            {
                this.SetSlideControlCommand(command);
            }
            else
            {
                this.SetSlideControlNoCommand();
            }
        }

        /// <summary>
        /// シンクコマンドに応じたコントロールの設定
        /// </summary>
        /// <param name="command">シンクコマンド</param>
        private void SetSlideControlCommand(ISyncCommand command)
        {
            // ページ関連の設定
            ISyncPage page = this._project.SyncData.GetSyncPage(command.ReferencePageId);
            if (page == null)
            {
                throw new ArgumentException();
            }

            // The thumbnail is reloaded only when the page differs or the cached id was reset, so
            // repeated events for the same page only refit the existing image.
            if (this._loadingImagePageId != command.ReferencePageId)
            {
                BitmapImage image = this.GetThumbnailImage(page);
                this.imgSlide.Source = image;
                this.imgSlide.Width = image.Width;
                this.imgSlide.Height = image.Height;
                this._loadingImagePageId = command.ReferencePageId;
            }
            // Fitting runs on every call because ResizeImgSlideImage also sets the pointer
            // position and the command icon.
            this.ResizeImgSlideImage();

            // ステータスバーの設定
            this.sbCommandInfo.Content = this.GetCommandInfoString(command, page);
        }

        /// <summary>
        /// シンクコマンドが無い時のコントロールの設定
        /// </summary>
        private void SetSlideControlNoCommand()
        {
            this.imgSlide.Source = null;
            this.imgPointer.Source = null;
            this.imgIcon.Source = null;
            // Resetting the id makes the next command reload its thumbnail even when it refers to
            // the same page as before.
            this._loadingImagePageId = -1;

            // ステータスバー
            this.sbCommandInfo.Content = null;

            // With Source now null this call returns at once.
            this.ResizeImgSlideImage();
        }

        /// <summary>
        /// スライド画像、ポインタ画像をGroupBoxのサイズにピッタリ収まるように設定
        /// </summary>
        private void ResizeImgSlideImage()
        {
            // Width and Height are read as the current displayed size, so they must already come
            // from the image or from an earlier fit.
            if (this.imgSlide.Source == null)
            {
                return;
            }

            // コントロールサイズが定まってもここでは #NaN が取得できる
            if (this.canvasSlide.ActualWidth == 0 || this.canvasSlide.ActualHeight == 0)
            {
                // Layout has not yet given the canvas a size; the SizeChanged handler performs the
                // fit later.
                return;
            }

            // 画像のサイズ調整
            double canvasRatio = (this.canvasSlide.ActualHeight / this.canvasSlide.ActualWidth);
            double imageRatio = (this.imgSlide.Height / this.imgSlide.Width);

            // A canvas that is relatively taller than the image means the width limits the fit;
            // for example, a canvas of 800x400 (ratio 0.5) with an image of 720x540 (ratio 0.75)
            // takes the else branch, giving width (int)(720*400/540)=533 and height 400.
            if (canvasRatio > imageRatio)
            {
                this.imgSlide.Height = (int)(this.imgSlide.Height * this.canvasSlide.ActualWidth / this.imgSlide.Width);
                this.imgSlide.Width = this.canvasSlide.ActualWidth;
            }
            else
            {
                this.imgSlide.Width = (int)(this.imgSlide.Width * this.canvasSlide.ActualHeight / this.imgSlide.Height);
                this.imgSlide.Height = this.canvasSlide.ActualHeight;
            }

            // ポインタ位置の調整
            ISyncCommand command = this._playControl.CurrentSyncCommand;
            if (command != null)
            {
                if (command.Type == SyncCommandType.Pointer)
                {
                    IPointerCommand pointerCommand = (IPointerCommand)command;
                    // The pointer is placed after the slide is fitted, because its size and
                    // position derive from the new imgSlide dimensions.
                    Rectangle pointerRectangle = this.GetPointerRectangle(pointerCommand);
                    System.Windows.Controls.Canvas.SetLeft(this.imgPointer, pointerRectangle.Left);
                    System.Windows.Controls.Canvas.SetTop(this.imgPointer, pointerRectangle.Top);
                    this.imgPointer.Width = pointerRectangle.Width;
                    this.imgPointer.Height = pointerRectangle.Height;
                    this.imgPointer.Source = this._pointerImages[pointerCommand.Color];

                    this.imgIcon.Source = this._commandIconImages[command.Type];
                    this.imgPointer.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    // ページのアイコンを更新する（変化することはないが、初回登録のため）
                    this.imgIcon.Source = this._commandIconImages[command.Type];
                    // Non-pointer commands keep the last pointer image source but hide it.
                    this.imgPointer.Visibility = System.Windows.Visibility.Hidden;
                }
            }
        }
       
        /// <summary>
        /// シンクページ画像読み込み
        /// </summary>
        /// <param name="page">シンクページ</param>
        private BitmapImage GetThumbnailImage(ISyncPage page)
        {
            // シンクページがテキストページだった場合
            if (page.PageType == SlidePageType.Url)
            {
                // Pages of type Url have no thumbnail of their own and all show the same bundled
                // image.
                return AuthorCommonUtility.GetBitmapImage(new Uri(Properties.Resources.FOLDER_NAME_COMMON_CONTENTS + Properties.Resources.FILE_NAME_URL_IMAGE, UriKind.Relative));
            }

            // Every page that is not of type Url is cast to IImgPage, so a page that does not
            // implement that interface throws InvalidCastException.
            return AuthorCommonUtility.GetBitmapImage((((IImgPage)page).LargeThumbnailPath));
        }

        /// <summary>
        /// ポインタの座標
        /// カレントシンクページの座標指定を指し示したいので、
        /// サムネイル画像を上下の中央・座標から左に画像の大きさを下げた画像が指定ポインタ座標の中心
        /// </summary>
        /// <param name="command">ポインタコマンド</param>
        private Rectangle GetPointerRectangle(IPointerCommand command)
        {
            // The arrow scales with the displayed slide height; for example, on a 720x540 slide
            // with X=Y=50 the factor is 0.4725, the arrow is 51.03x37.8 and the target point is
            // (360, 270).
            double img_magnification = this.imgSlide.Height * FIXED_NUMBER_POINTER_REDUCITION;
            double img_width = img_magnification * ORIGIAL_ARROW_WIDTH;
            double img_height = img_magnification * ORIGINAL_ARROW_HEIGHT;

            double imageWidth = this.imgSlide.Width * (command.X / 100D);
            double imageHeight = this.imgSlide.Height * (command.Y / 100D);
            
            // Shifting left by the full arrow width puts the arrow's right edge on the target
            // point; in the example, left = 360 - 51.03 = 308.97, truncated to 308.
            imageWidth = imageWidth - img_width;

            // Shifting up by half the arrow height centres it vertically on the point: top = 270 -
            // 18.9 = 251.1, truncated to 251, and the size truncates to 51x37.
            imageHeight = imageHeight - img_height / 2;
            return new Rectangle((int)imageWidth, (int)imageHeight, (int)img_width, (int)img_height);
        }

        /// <summary>
        /// ポインタ画像の取得
        /// </summary>
        /// <returns></returns>
        private Dictionary<PointerColor, BitmapImage> GetPointerImage()
        {
            Dictionary<PointerColor, BitmapImage> pointerImages = new Dictionary<PointerColor, BitmapImage>();

            // Three pointer files come from the common contents folder and the None file from
            // another folder; only the file name decides each key.
            foreach (String filePath in new String[]
            {
                Properties.Resources.FOLDER_NAME_COMMON_CONTENTS + Properties.Resources.FILE_NAME_POINTER_BLUE,
                Properties.Resources.FOLDER_NAME_COMMON_CONTENTS + Properties.Resources.FILE_NAME_POINTER_GREEN,
                Properties.Resources.FOLDER_NAME_COMMON_CONTENTS + Properties.Resources.FILE_NAME_POINTER_RED,
                Properties.Resources.FOLDER_NAME_CONTENTS + Properties.Resources.FILE_NAME_POINTER_NONE
            })
            {
                PointerColor colorKey = this.GetPointerColor(filePath);
                BitmapImage image = AuthorCommonUtility.GetBitmapImage(new Uri(filePath, UriKind.Relative));
                // Add throws if two paths map to the same color.
                pointerImages.Add(colorKey, image);
            }

            return pointerImages;
        }

        /// <summary>
        /// コマンド画像の取得
        /// </summary>
        /// <returns></returns>
        private Dictionary<SyncCommandType, BitmapImage> GetCommandIcon()
        {
            Dictionary<SyncCommandType, BitmapImage> pointerImages = new Dictionary<SyncCommandType, BitmapImage>();

            foreach (String filePath in new String[]
            {
                Properties.Resources.FOLDER_NAME_CONTENTS + Properties.Resources.FILE_NAME_SLIDE,
                Properties.Resources.FOLDER_NAME_CONTENTS + Properties.Resources.FILE_NAME_POINTER,
            })
            {
                // The key depends only on the file name, and Add throws if both names resolve to
                // the same type.
                SyncCommandType colorKey = this.GetCommandType(filePath);
                BitmapImage image = AuthorCommonUtility.GetBitmapImage(new Uri(filePath, UriKind.Relative));
                pointerImages.Add(colorKey, image);
            }

            return pointerImages;
        }

        /// <summary>
        /// ポインターのソースパスを渡すとPointerColor型の対応する値を返します。
        /// </summary>
        /// <param name="pointerFilePath">ポインター画像のパス</param>
        /// <returns>PointerColor型　対象ポインター画像の色</returns>
        private PointerColor GetPointerColor(String pointerFilePath)
        {
            String onlyPointerReferenceFileName = Path.GetFileName(pointerFilePath);
            // Blue is the fallback, so the blue file matches no branch, and any unrecognised name
            // also becomes Blue.
            PointerColor color = PointerColor.Blue;

            if (onlyPointerReferenceFileName == Properties.Resources.FILE_NAME_POINTER_RED)
            {
                color = PointerColor.Red;
            }
            else if (onlyPointerReferenceFileName == Properties.Resources.FILE_NAME_POINTER_GREEN)
            {
                color = PointerColor.Green;
            }
            else if (onlyPointerReferenceFileName == Properties.Resources.FILE_NAME_POINTER_NONE)
            {
                color = PointerColor.None;
            }

            return color;
        }

        /// <summary>
        /// 指定したアイコンのソースパスを渡すとSyncCommandType型の対応する値を返します。
        /// </summary>
        /// <param name="iconImagePath">アイコン画像のパス</param>
        /// <returns>SyncCommandType型　対象アイコンのコマンド種別</returns>
        private SyncCommandType GetCommandType(String iconImagePath)
        {
            String onlyPointerReferenceFileName = Path.GetFileName(iconImagePath);
            // Page is the fallback for a name that matches neither icon file.
            SyncCommandType type = SyncCommandType.Page;

            if (onlyPointerReferenceFileName == Properties.Resources.FILE_NAME_SLIDE)
            {
                type = SyncCommandType.Page;
            }
            else if (onlyPointerReferenceFileName == Properties.Resources.FILE_NAME_POINTER)
            {
                type = SyncCommandType.Pointer;
            }

            return type;
        }

        /// <summary>
        /// ステータスバーに表示する文字列取得
        /// </summary>
        /// <param name="command">シンクコマンド</param>
        /// <param name="page">シンクページ</param>
        private String GetCommandInfoString(ISyncCommand command, ISyncPage page)
        {
            String result = String.Empty;
            String commandTypeString = this.GetCommandNameString(command.Type);
            String secondElement = String.Empty;

            if (command.Type == SyncCommandType.Pointer)
            {
                IPointerCommand pointerCommand = (IPointerCommand)command;
                secondElement = this.GetColorString(pointerCommand.Color);
            }
            else
            {
                // Page commands show the page id and title; pointer commands show only the color
                // name.
                secondElement = String.Format(Properties.Resources.LABEL_PAGE_NAME_FORMAT, page.PageId, page.Title);
            }

            result = String.Format(Properties.Resources.LABEL_VIDEO_WINDOW_STATUS_FORMAT, commandTypeString, secondElement);
            // Only the text before the first CRLF or vertical tab is kept, so a multi-line title
            // still fits on one status bar line; a lone LF is not treated as a separator.
            return result.Split(new String[] { "\r\n", "\u000B" }, StringSplitOptions.None)[0];
        }

        /// <summary>
        /// ポインタカラー情報からポインタ色名取得
        /// </summary>
        /// <param name="color">ポインタカラー</param>
        private String GetColorString(PointerColor color)
        {
            String colorString = String.Empty;

            switch (color)
            {
                case PointerColor.Red: colorString = Properties.Resources.LABEL_POINTER_COLOR_RED; break;
                case PointerColor.Green: colorString = Properties.Resources.LABEL_POINTER_COLOR_GREEN; break;
                case PointerColor.Blue: colorString = Properties.Resources.LABEL_POINTER_COLOR_BLUE; break;
                case PointerColor.None: colorString = Properties.Resources.LABEL_POINTER_COLOR_NONE; break;
                // Any value outside the four known colors raises ArgumentException.
                default: throw new ArgumentException();
            }

            return colorString;
        }

        /// <summary>
        /// コマンド種別からコマンド名取得
        /// </summary>
        /// <param name="type">コマンド種別</param>
        private String GetCommandNameString(SyncCommandType type)
        {
            String typeString = String.Empty;

            switch (type)
            {
                case SyncCommandType.Page: typeString = Properties.Resources.LABEL_COMMAND_TYPE_PAGE; break;
                case SyncCommandType.Pointer: typeString = Properties.Resources.LABEL_COMMAND_TYPE_POINTER; break;
                // Any command type other than Page and Pointer raises ArgumentException, which
                // also aborts SetSlideControlCommand before the status bar is set.
                default: throw new ArgumentException();
            }

            return typeString;
        }
    }
}
