/*
 * Shows captured page images during playback, with a tag label and a mouse-pointer image drawn
 * over them, driven by events from the play control. Capture commands go through Execute, which
 * switches on the command type. A page command loads and shows the page image; a tag command is
 * placed only if its page is already shown, and otherwise that page is shown first. Pointer events
 * place the pointer image over the shown page. In Preview mode a guide grid stays visible until
 * the first command runs, in Edit mode command and pointer changes are ignored, and the last tag
 * and pointer are kept so a resize can place them again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using TalviTec.DorvaVik.AuthorCommon.Model;

using TalviTec.DorvaVik.Author.Ui;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.UiHelper;

using TalviTec.DorvaVik.DEPOAuthor.Properties;
using TalviTec.DorvaVik.DEPOAuthor.Model.ViewHandler;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
    /// <summary>
    /// CaptureControl.xaml の相互作用ロジック
    /// </summary>
    public partial class CaptureControl : UserControl
    {
        /// <summary>未定義のコマンドＩＤ</summary>
        protected const int UNDEFINED_COMMAND_ID   = 0;

        /// <summary>未定義のコマンド開始時刻</summary>
        protected const int UNDEFINED_COMMAND_TIME = 0;

        /// <summary>タグ座標の100パーセント相当表示幅</summary>
        private const int DENOMI_WIDTH  = 720;

        /// <summary> ///タグ座標の100パーセント相当表示高さ</summary>
        private const int DENOMI_HEIGHT = 540;

        /// <summary> ///未設定CaptureId</summary>
        private const int UNSET_PAGE_ID = -1;

        /// <summary>ページ初期情報開始ページインデックス（先頭を示す）</summary>
        private const int DEFAULT_PAGE_INDEX = 0;

        /// <summary>再生制御 IPlayControl</summary>
        private readonly IPlayControl _playControl;

        /// <summary>映像解析ビデオプロジェクト IVideoProject</summary>
        private readonly IVideoProject _project;

        /// <summary>「マウスポインタ動作コマンド」情報</summary>
        private VoiceImagePointer _activePointer;

        /// <summary>タグ位置効果表示」情報</summary>
        private TagCommand _activeTabCommand;

        /// <summary>現在表示しているキャプチャ情報</summary>
        private CaptureInfo _currentInfo;

        /// <summary>動作モード（編集モード、プレビューモード）</summary>
        private ApplicationMode _mode;

        /// <summary>
        /// True while the guide grid is shown; the first executed command hides the grid and clears
        /// this flag.
        /// </summary>
        private bool _showGuide;

        public CaptureControl(IVideoProject project, IPlayControl playControl)
        {
            this.InitializeComponent();


            // The guide starts shown; SetApplicationMode with Preview sets it again.
            this._showGuide = true;

            // プロジェクト固有のビデオ映像解析結果情報管理テーブル
            this._project = project;

            // 再生制御オブジェクトの設定
            this._playControl = playControl;

            // 再生制御オブジェクトのイベントに対しイベントハンドルを設定
            this._playControl.CurrentCaptureCommandChanged += this._playControl_CurrentCaptureCommandChanged;

            // 再生制御オブジェクトのイベントに対しイベントハンドルを設定
            this._playControl.PlayerStatusChanged += this._playControl_PlayerStatusChanged;

            // 再生制御オブジェクトのイベントに対しイベントハンドルを設定
            this._playControl.CurrentVoiceImagePointerChanged += this._playControl_CurrentVoiceImagePointerChanged;
        }

        /// <summary>
        /// 動作モードを表示
        /// </summary>
        /// <param name="mode">動作モード</param>
        public void SetApplicationMode(ApplicationMode mode)
        {
            // Edit mode makes the command and pointer handlers return early; only Preview re-shows
            // the guide, and other modes leave it as it is.
            this._mode = mode;

            if (mode == ApplicationMode.Preview)
            {
                this.guideGrid.Visibility = Visibility.Visible;

                this._showGuide = true;
            }
        }

        /// <summary>
        /// 再生・停止切り替えイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _playControl_PlayerStatusChanged(object sender, PlayerStatusEventArgs e)
        {
            // 再生が押された時だけ見る
            if (this._showGuide == true)
            {
                // Acts only on the first Play while the guide is shown and a current command
                // exists; unlike the other two handlers it does not check for Edit mode.
                if (e.PlayerStatus == VideoPlayerStatus.Play)
                {
                    if (this._playControl.CurrentCaptureCommand != null)
                    {
                        // キャプチャコマンドを取り出し
                        ICaptureCommand command = this._playControl.CurrentCaptureCommand;

                        // キャプチャ情報を取り出し
                        CaptureInfo info = this._project.VoiceImageData.GetCaptureInfo(command.ReferenceCaptureId);

                        // コマンドの実行
                        this.Execute(command, info);

                        // The grid is hidden only after Execute returns, so a command that throws
                        // leaves the guide on screen.
                        this.guideGrid.Visibility = Visibility.Hidden;

                        this._showGuide = false;
                    }
                }
            }
        }

        /// <summary>
        /// 再生カーソルがあるコマンドが変わったときに変更する
        /// </summary>
        /// <param name="sender">Event sender,  ///  IPlayControlに設定されていた処理</param>
        /// <param name="e">Event aruguments,  ///  IPlayControlに設定されていた処理情報</param>
        private void _playControl_CurrentCaptureCommandChanged(object sender, CurrentCaptureCommandEventArgs e)
        {

            // In Edit mode, page and tag changes are not displayed.
            if (this._mode == ApplicationMode.Edit)
            {
                return;
            }

            // キャプチャコマンドを取り出し
            ICaptureCommand command = e.CurrentCaptureCommand;

            // A null command means nothing changes on screen.
            if (command == null) // 処理なし
            {
                return;
            }

            // キャプチャ情報を取り出し
            CaptureInfo info = this._project.VoiceImageData.GetCaptureInfo(command.ReferenceCaptureId);

            // コマンドの実行
            this.Execute(command, info);

            // The first command executed after the guide was shown also removes the guide.
            if (this._showGuide == true)
            {
                this.guideGrid.Visibility = Visibility.Hidden;

                this._showGuide = false;
            }
        }

        /// <summary>
        /// 再生カーソル位置同一の「マウスポインタ動作コマンド」があったとき
        /// </summary>
        /// <param name="sender">Event sender,  ///  IPlayControlに設定されていた処理</param>
        /// <param name="e">Event aruguments,  ///  IPlayControlに設定されていた処理情報</param>
        private void _playControl_CurrentVoiceImagePointerChanged(object sender, CurrentVoiceImagePointerEventArgs e)
        {

            // Pointer commands are likewise ignored in Edit mode and when null.
            if (this._mode == ApplicationMode.Edit)
            {
                return;
            }

            VoiceImagePointer command = e.VoiceImagePointer;

            if (command == null) // 処理なし
            {
                return;
            }

            // Placing a pointer does not hide the guide, unlike capture commands.
            this.ExecuteCommand(command);

            return;
        }

        private void Execute(ICaptureCommand command, CaptureInfo info)
        {
            // Tag commands are cast so that the TagCommand overload is chosen at compile time;
            // without the cast they would reach the ICaptureCommand overload and be shown as a
            // page change. Any other type throws ArgumentException.
            switch (command.Type)
            {
                case CaptureCommandType.Capture:
                    this.ExecuteCommand(command, info);
                    break;
                case CaptureCommandType.Tag:
                    this.ExecuteCommand((TagCommand)command, info);
                    break;
                default:
                    throw new ArgumentException();
            }
        }

        /// <summary>
        ///「画面切り替えコマンド」のとき
        /// </summary>
        /// <param name="command"></param>
        /// <param name="info"></param>
        private void ExecuteCommand(ICaptureCommand command, CaptureInfo info)
        {
            // _currentInfo is updated before the image is loaded, so it names the new page even if
            // the URI check then throws.
            this._currentInfo = info;
            this.SetImageCtl(command, info);
        }

        /// <summary>
        ///「ページ位置タグ配置コマンド」のとき
        /// </summary>
        /// <param name="command"></param> ///  TagCommand
        /// <param name="info"></param>
        private void ExecuteCommand(TagCommand command, CaptureInfo info)
        {
            // A tag on a different page shows that page from its first index instead; the tag
            // itself is not placed, and _activeTabCommand keeps its old value.
            if (this.IsSamePage(info))
            {
                this._activeTabCommand = command;
                this.SetTag(command);
            }
            else
            {
                this.ExecuteCommand(info);
            }
        }

        /// <summary>
        /// 「マウスポインタ動作コマンド」のとき
        /// </summary>
        /// <param name="command"></param> ///  VoiceImagePointer
        private void ExecuteCommand(VoiceImagePointer command)
        {
            // The pointer is kept even when no image is shown, so a later resize can place it.
            this._activePointer = command;
            this.SetMousePointer(command);
        }

        /// <summary>
        /// 最初のキャプチャを指定する。
        /// （指定されたCaptureInfo情報を使ってCaptureCommandをindex=0から再生する）
        /// </summary>
        /// <param name="info">Capture情報</param>
        private void ExecuteCommand(CaptureInfo info)
        {
            // 先頭ページのキャプチャコマンドを作る
            CaptureCommand command = new CaptureCommand(DEFAULT_PAGE_INDEX, info.CaptureId);
            // Builds a page command at DEFAULT_PAGE_INDEX with start time 0 and runs it through
            // Execute, so it is dispatched like any received command of its type.
            command.StartPosition = UNDEFINED_COMMAND_TIME;
            this.Execute(command, info);
        }

        /// <summary>
        /// 現在表示中のページか
        /// </summary>
        /// <param name="newInfo">Capture情報</param>
        /// <returns>現在表示中のページならtrue／現在のページ表示中のページでないならfalse</returns>
        private bool IsSamePage(CaptureInfo newInfo)
        {
            // A null info is rejected with ArgumentException; when no page has been shown yet the
            // result is false.
            if (newInfo == null) // 処理エラー
            {
                throw new ArgumentException();
            }

            return (this._currentInfo != null)
                && (this._currentInfo.CaptureId == newInfo.CaptureId);
        }

        /// <summary>
        /// コントロールの表示を全て非表示にする。
        /// </summary>
        private void SetAllHidden()
        {
            // Hides the image grid, the tag and the pointer together.
            this.imageCtlGrid.Visibility    = Visibility.Hidden;
            this.txtTagValue.Visibility     = Visibility.Hidden;
            this.mouseImgCtl.Visibility     = Visibility.Hidden;
        }

        ///************************************************************************
        /// (説明)
        ///   指定された文字列をURIオブジェクトに変換しようと試みる。
        ///
        /// (例外)
        ///   SyncCommandExecutionException
        ///
        /// (パラメタ)
        ///   strUri 変換を試みる文字列
        ///
        /// (戻り値)
        ///   なし
        ///************************************************************************
        private void CheckUri(string strUri)
        {
            try
            {
                // The Uri is built only to validate the string; Uri(string) throws on relative or
                // malformed strings.
                Uri uriTest = new Uri(strUri);
            }
            catch (Exception e)
            {
                // Any failure is rethrown as SyncCommandExecutionException, using a resource
                // message formatted with the path and the original message, with the original
                // exception kept as the inner exception.
                string errMsg = string.Format(Properties.Resources.EX_PAGE_BROWSER_CONTROL_INVALID_URL, strUri, e.Message);
                throw new SyncCommandExecutionException(errMsg, e);
            }
        }

        /// <summary>
        /// 画面切り替えコマンドの実行
        /// </summary>
        /// <param name="command">ICaptureCommand</param>
        /// <param name="info">CaptureInfo</param>
        private void SetImageCtl(ICaptureCommand command, CaptureInfo info)
        {
            // Tagは非表示
            this.txtTagValue.Visibility = Visibility.Hidden;

            // 要求画像 URI（フルイメージファイルパス）の確認
            this.CheckUri(info.FullSizeFilePath);

            // コントロールを一旦すべて非表示にする
            this.SetAllHidden();

            // バイナリデータを読み込
            BitmapImage imagedata = AuthorCommonUtility.GetBitmapImage(info.FullSizeFilePath);

            // The image is set after everything has been hidden, so a new page starts without a
            // tag or pointer; the kept _activeTabCommand and _activePointer can still bring them
            // back on the next resize.
            this.imageCtl.Source = imagedata;

            // 画像コントロールを表示する
            this.imageCtlGrid.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// tab文字を変更
        /// </summary>
        /// <param name="command">TagCommand</param>
        private void SetTag(TagCommand command)
        {
            // 画像が非表示なら処理を行わない
            if (this.imageCtlGrid.Visibility == Visibility.Hidden)
            {
                // Tags are drawn only over a visible page image.
                return;
            }

            // 背景色作成
            SolidColorBrush backColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString(command.Color));

            /*command.X:0～100の座標
             * 左上から何%の場所をさしているかの値
             */
            float xPosition = (command.X * (float)this.imageCtl.ActualWidth) / 100;
            // Y uses the same percentage scaling as X: Y = 50 on an image 600 high gives 300, and
            // X = 25 on an image 800 wide gives 200.
            float yPosition = (command.Y * (float)this.imageCtl.ActualHeight) / 100;

            // Tag位置を取得
            Point point = GetTagPoint(xPosition, yPosition);

            // 背景色の設定
            this.txtTagValue.Background = backColor;

            // 文字列の設定
            this.txtTagValue.Text = command.Text;

            // フォントサイズの設定
            this.txtTagValue.FontSize = command.FontSize;

            // 表示位置の設定
            Canvas.SetLeft(this.txtTagValue, point.X);
            Canvas.SetTop(this.txtTagValue, point.Y);

            // The maximum size is what remains of the image to the right of and below the tag's
            // anchor, so with the numbers above the text is limited to 600 by 300.
            float width = (float)this.imageCtl.ActualWidth - xPosition;
            float height = (float)this.imageCtl.ActualHeight - yPosition;

            this.txtTagValue.MaxWidth = width;
            this.txtTagValue.MaxHeight = height;

            // 非表示にしているコントロールを表示する
            this.txtTagValue.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Treats (x, y) as a screen point, converts it to this control's coordinates, then
        /// converts that result, taken as a point relative to the image, back to screen
        /// coordinates; the result is used as a Canvas offset.
        /// </summary>
        private Point GetTagPoint(float x, float y)
        {
            //Image位置を起点に（点を）設定する
            return this.imageCtl.PointToScreen(this.PointFromScreen(new Point(x, y)));
        }

        /// <summary>
        /// マウスカーソル配置コマンド（マウスカーソルの置き方を変更する）
        /// </summary>
        /// <param name="command">VoiceImagePointer</param>
        private void SetMousePointer(VoiceImagePointer command)
        {
            // 画像が非表示なら処理を行わない
            if (this.imageCtlGrid.Visibility == Visibility.Hidden)
            {
                // The pointer is drawn only over a visible page image.
                return;
            }

            // マウスポインタの画像を取得
            this.mouseImgCtl.Source = AuthorCommonUtility.GetBitmapImage(this.GetMousePointer(command.Color));

            // 表示位置
            Point point = this.GetPointerPoint(command);

            // ポインタの表示位置を設定
            Canvas.SetLeft(this.mouseImgCtl, point.X);
            Canvas.SetTop(this.mouseImgCtl, point.Y);

            // マウスポインタコントロールを表示する
            this.mouseImgCtl.Visibility = Visibility.Visible;
        }

        ///************************************************************************
        /// (説明)  マウスポインタ画像のURIを返す
        ///
        /// (例外)  なし
        /// (パラメタ)  color ポインタの色
        /// (戻り値)    ポインタ画像のURI
        ///************************************************************************
        private Uri GetMousePointer(string color)
        {
            // 色によってURIを変える

            string uriPass = "";


            // Matches exactly "blue", "black" or "white" to a packaged arrow image; any other
            // value, including another letter case, leaves uriPass unchanged.
            switch (color)
            {
                case "blue":
                    uriPass = "/DEPOAuthor;component/Contents/Arrow_Blue.png";
                    break;
                case "black":
                    uriPass = "/DEPOAuthor;component/Contents/Arrow_Black.png";
                    break;
                case "white":
                    uriPass = "/DEPOAuthor;component/Contents/Arrow_White.png";
                    break;
            } // EndSwitch

            return new Uri(uriPass, UriKind.Relative);
        }

        private Point GetPointerPoint(VoiceImagePointer command)
        {
            // Same percentage-to-pixel scaling as SetTag, followed by the same screen-coordinate
            // round trip as GetTagPoint.
            float xPosition = (command.X * (float)this.imageCtl.ActualWidth) / 100;
            float yPosition = (command.Y * (float)this.imageCtl.ActualHeight) / 100;

            // 位置座標取得
            return this.imageCtl.PointToScreen(this.PointFromScreen(new Point(xPosition, yPosition)));
        }

        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Nothing is placed again until the control has loaded.
            if (this.IsLoaded == false)
            {
                return;
            }

            // Places the last tag and pointer again so that their percentage positions follow the
            // new image size; each still returns early when the page image is hidden.
            if (this._activeTabCommand != null)
            {
                this.SetTag(this._activeTabCommand);
            }
            if (this._activePointer != null)
            {
                this.SetMousePointer(this._activePointer);
            }
        }



    }
}
