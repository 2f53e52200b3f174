/*
 * Runs a WPF dialog that creates a new tag or edits an existing one on a video project's timeline,
 * where the tag has to sit inside the time span of one non-tag command. Each constructor pauses
 * the player, builds a TagSettingViewModel as the DataContext, and hooks a CheckEditControl whose
 * change event re-evaluates whether OK is enabled. When the window loads, the time and text boxes
 * are filled from the view model and registered with that watcher. Each TextChanged handler then
 * writes its box into the view model and shows or hides that field's error icon. On OK the times
 * are checked against the project length, the containing command and overlapping commands; then an
 * add or update UI command runs through the command processor, the player moves to the start time
 * and the dialog closes. Whether _tagCommand is null decides new versus edit mode throughout.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.AuthorCommon.ViewModel;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.DEPOAuthor.ViewModel;
using TalviTec.DorvaVik.Framework;
using TalviTec.DorvaVik.DEPOAuthor.Properties;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
    /// <summary>
    /// Interaction logic for TagSettingDialog.xaml
    /// </summary>
    public partial class TagSettingDialog : Window, IDisposable
    {
        /// <summary>
        /// Class-wide log4net logger named after the declaring type; only the finalizer and Dispose
        /// write to it, to trace teardown.
        /// </summary>
        private static readonly log4net.ILog Logger =
            log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// 編集対象データ
        /// </summary>
        private ICaptureCommand _tagCommand;
        /// <summary>
        /// チェック系のviewmodel
        /// </summary>
        private CheckEditControl _checkEditControl;
        /// <summary>
        /// Runs the add or update UI command built when OK is pressed; an MdApplicationException it
        /// throws is shown to the user and keeps the dialog open.
        /// </summary>
        private IUiCommandProcessor _commandProcessor;
        /// <summary>
        /// Source of the total layer duration, the capture command list and capture info, so every
        /// time check on OK reads through it.
        /// </summary>
        private IVideoProject _project;
        /// <summary>
        /// Paused by each constructor, read for the current position when a new tag is prefilled,
        /// and moved to the tag's start only after a successful OK.
        /// </summary>
        private IPlayControl _playControl;
        /// <summary>
        /// Holds the edited values and all validation and is also the DataContext; SetTextControl
        /// may replace it, and the DataContext with it, by one prefilled from the player position.
        /// </summary>
        private TagSettingViewModel _tagSettingViewModel;

        #region リソースを解放

        /// <summary>
        /// Runs only if Dispose was never called; Dispose(false) releases nothing, because all
        /// cleanup sits under the disposing branch.
        /// </summary>
        ~TagSettingDialog()
        {
            Logger.Debug("~TagSettingDialog()");
            Dispose(false);
        }

        /// <summary>
        /// Public teardown: releases the watcher and drops the references, then suppresses the
        /// finalizer since nothing is left for it to do.
        /// </summary>
        public void Dispose()
        {
            Logger.Debug("TagSettingDialog().Dispose");
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_tagCommand != null)
                {
                    _tagCommand = null;
                }

                if (_checkEditControl != null)
                {
                    // Unhook before disposing, because the subscription keeps a reference from the
                    // watcher to this dialog and would let it call EnableCheck after teardown.
                    _checkEditControl.WatchControlChanged -= _checkEditControl_WatchControlChanged;
                    _checkEditControl.Dispose();
                }

                if (_commandProcessor != null)
                {
                    _commandProcessor = null;
                }

                if (_playControl != null)
                {
                    _playControl = null;
                }

                if (_project != null)
                {
                    _project = null;
                }
                if (_tagSettingViewModel != null)
                {
                    _tagSettingViewModel = null;

                }
            }
        }
        #endregion

        /// <summary>
        /// コンストラクタ(New用)
        /// </summary>
        /// <param name="project"></param>
        public TagSettingDialog(IVideoProject project, IUiCommandProcessor commandProcessor, IPlayControl playControl)
        {
            // New-tag mode: _tagCommand stays null, which SetTextControl and the OK handler read
            // as a request to register a new tag.
            InitializeComponent();

            // プレイヤーを操作不可にする。
            playControl.SetVideoPlayerStatus(VideoPlayerStatus.Pause);

            _project = project;
            _commandProcessor = commandProcessor;
            _playControl = playControl;

            // Starts from a default view model; SetTextControl may swap it for one prefilled from
            // the player position once the window has loaded.
            _tagSettingViewModel = new TagSettingViewModel();
            DataContext = _tagSettingViewModel;

            // The watcher raises WatchControlChanged for the controls registered in Window_Loaded,
            // and each time OK is re-enabled or disabled from AllValidation.
            _checkEditControl = new CheckEditControl();
            _checkEditControl.WatchControlChanged += _checkEditControl_WatchControlChanged;

            // A new tag has no reference capture yet, so its read-only field and label are hidden.
            txtReferenceCapture.Visibility = Visibility.Hidden;
            lblCapture.Visibility = Visibility.Hidden;

            // チェックを通ってなかったらOKボタンを不活性に
            EnableCheck();

            // ショートカットキー設定
            SetAccessKey();
        }

        /// <summary>
        /// コンストラクタ(ダイアログ起動時に使用)
        /// </summary>
        /// <param name="tagCommand"></param>
        public TagSettingDialog(IVideoProject project, IUiCommandProcessor commandProcessor, IPlayControl playControl,
            TagCommand tagCommand)
        {
            // Edit mode: the given tag is stored as _tagCommand and the view model is built from
            // it, so the fields start with that tag's values.
            InitializeComponent();

            // プレイヤーを操作不可にする。
            playControl.SetVideoPlayerStatus(VideoPlayerStatus.Pause);

            _project = project;
            _commandProcessor = commandProcessor;
            _playControl = playControl;
            _tagCommand = tagCommand;

            _tagSettingViewModel = new TagSettingViewModel(tagCommand);
            DataContext = _tagSettingViewModel;

            _checkEditControl = new CheckEditControl();
            _checkEditControl.WatchControlChanged += _checkEditControl_WatchControlChanged;

            // Looks up the capture the tag refers to so its id and title can be shown in a
            // disabled box; the update built on OK keeps that same ReferenceCaptureId.
            CaptureInfo _captureInfo = _project.VoiceImageData.GetCaptureInfo(_tagCommand.ReferenceCaptureId);
            txtReferenceCapture.Text = string.Format(Properties.Resources.CAPTURE_DATA_ID_TITLE, _tagCommand.ReferenceCaptureId, _captureInfo.Title);
            txtReferenceCapture.IsEnabled = false;

            // チェックを通ってなかったらOKボタンを不活性に
            EnableCheck();
            // Called once per constructor, because SetAccessKey appends to the label text and a
            // second call would append the suffixes again.
            SetAccessKey();
        }

        /// <summary>
        /// ショートカットキー設定
        /// </summary>
        private void SetAccessKey()
        {
            // Appends each hotkey suffix from the resources to the label's current text.
            lblText.Content = lblText.Content.ToString() + Properties.Resources.LABEL_HOTKEY_T;
            lblCharacterSize.Content = lblCharacterSize.Content.ToString() + Properties.Resources.LABEL_HOTKEY_S;
            lblBackground.Content = lblBackground.Content.ToString() + Properties.Resources.LABEL_HOTKEY_B;
            lblStartTime.Content = lblStartTime.Content.ToString() + Properties.Resources.LABEL_HOTKEY_G;
            lblEndTime.Content = lblEndTime.Content.ToString() + Properties.Resources.LABEL_HOTKEY_E;
        }

        /// <summary>
        /// テキストコントロールの設定
        /// </summary>
        public void SetTextControl()
        {
            // 新規登録の場合
            if (_tagCommand == null)
            {
                // 投影画像の全長
                long totalTime = _project.SourceLayers.GetAllDuration();

                // 投影画像の総長より現在位置が小さい　かつ　現在位置の同一キャプチャが存在しない
                if ((_playControl.PlayerTime < totalTime) &&
                    (_project.VoiceImageData.IsExistTagCommand(_playControl.PlayerTime) == false))
                {
                    // 開始位置を設定
                    long startTagTime = _playControl.PlayerTime;
                    // 終了位置を設定
                    long endTagTime = _project.VoiceImageData.GetAddTagCommandEndTime(_playControl.PlayerTime);
                    // Reached only in new mode when the player is before the end of all layers and
                    // the project reports no tag command at that time; start is the player time
                    // and end is what the project returns for a tag added there. Otherwise the
                    // default view model stays.
                    _tagSettingViewModel = new TagSettingViewModel(startTagTime, endTagTime);
                    // The DataContext has to follow the replacement, or the bindings would keep
                    // showing the default view model.
                    this.DataContext = _tagSettingViewModel;
                }
            }

            // 開始時刻
            txtStartHour.Text = _tagSettingViewModel.StartHour;
            // Each box receives its part of the time as a string; in edit mode these are the
            // edited tag's times, in new mode the prefilled or default ones.
            txtStartMinute.Text = _tagSettingViewModel.StartMinute;
            txtStartSecond.Text = _tagSettingViewModel.StartSecond;
            txtStartDeciSecond.Text = _tagSettingViewModel.StartDeciSecond;

            // 終了時刻
            txtEndHour.Text = _tagSettingViewModel.EndHour;
            txtEndMinute.Text = _tagSettingViewModel.EndMinute;
            txtEndSecond.Text = _tagSettingViewModel.EndSecond;
            txtEndDeciSecond.Text = _tagSettingViewModel.EndDeciSecond;

            // テキスト
            txtTextbox.Text = _tagSettingViewModel.TagText;
        }

        /// <summary>
        /// 監視しているエディットボックスに変更があったら呼ばれるイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _checkEditControl_WatchControlChanged(object sender, EventArgs e)
        {
            // Raised for any registered box or combo box, so OK follows AllValidation while the
            // user types.
            EnableCheck();
        }

        /// <summary>
        /// OKボタンを押せるかどうかを判断する
        /// </summary>
        private void EnableCheck()
        {
            // OK is enabled only while the view model's full validation passes; the length, order
            // and overlap checks done on click come on top of this.
            btnOk.IsEnabled = _tagSettingViewModel.AllValidation();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Closes without building or running any command.
            Close();
        }

        /// <summary>
        /// OKボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // 開始位置と終了位置の取得
            long startTime = _tagSettingViewModel.GetStartTime();
            // Both times come from the view model as single numbers; the code treats them as
            // milliseconds, the unit it passes to TimeSpan when formatting.
            long endTime = _tagSettingViewModel.GetEndTime();

            // Total length of all source layers is the upper limit for start and end; a time
            // exactly equal to it is accepted.
            long totalTime = _project.SourceLayers.GetAllDuration();

            // 投影画像の総長より開始位置・終了位置が大きい場合、エラー
            if ((startTime > totalTime) ||
                (endTime > totalTime))
            {
                // Formats the limit for the message by adding the duration as milliseconds to a
                // fixed date and applying the resource time-code format; for example 125500
                // becomes 2 minutes 5.5 seconds.
                DateTime dtMinimum = new DateTime(2000, 1, 1);
                TimeSpan maxTime = new TimeSpan(0, 0, 0, 0, (int)totalTime);
                string valMax = dtMinimum.Add(maxTime).ToString(Properties.Resources.TIME_CODE_FORMAT_DECI_SEC);

                System.Windows.MessageBox.Show(string.Format(Properties.Resources.MSG_COMMAND_SET_ERROR, valMax),
                                               Properties.Resources.TITLE_MSG, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            // 開始　＞　終了　を禁止する
            if (startTime > endTime)
            {
                // Start equal to end passes; only a start after the end is refused.
                System.Windows.MessageBox.Show(Properties.Resources.MSG_EX_STARTIME_AND_ENDTIME,
                    Properties.Resources.TITLE_MSG, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            // キャプチャ情報の取得
            List<ICaptureCommand> _captureCommandList = _project.VoiceImageData.GetCaptureCommandList();

            // キャプチャとしての編集の時のみ実行
            int editCommandId = 0;
            // In new mode editCommandId stays 0; in edit mode it lets the overlap tests below skip
            // the tag being edited.
            if (_tagCommand != null)
            {
                editCommandId = _tagCommand.CommandId;
            }

            #region キャプチャコマンドとの整合性判定
            // Becomes the first non-tag command whose half-open span [StartPosition, EndPosition)
            // holds startTime; a new tag is attached to it.
            ICaptureCommand targetCaptureCommand = null;
            // Set true only when start lies in that span but end does not, and then it triggers
            // the error message below.
            bool isCorrectCommand = false;
            foreach (ICaptureCommand _captureCommand in _captureCommandList)
            {
                // Tags are skipped, since a tag has to sit inside the span of some other kind of
                // command.
                if (_captureCommand.Type != CaptureCommandType.Tag)
                {
                    if ((_captureCommand.StartPosition <= startTime) &&
                        (startTime < _captureCommand.EndPosition))
                    {
                        targetCaptureCommand = _captureCommand;

                        // End must also be strictly before EndPosition: with a span of 10000 to
                        // 20000 and a start of 12000, an end of 19999 passes but an end of 20000
                        // sets the error flag.
                        if ((_captureCommand.StartPosition <= endTime) &&
                            (endTime < _captureCommand.EndPosition))
                        {
                            // 終了位置がスライド画像(CaptureCommand)の区間内の場合は問題ない。
                            break;
                        }

                        // End lies outside the command that holds start; the search stops here as
                        // it does on success, so later commands are never looked at.
                        isCorrectCommand = true;
                        break;
                    }
                }
            }

            // タグの終了位置がスライド画像(CaptureCommand)の区間外の場合処理を行わない
            if (isCorrectCommand)
            {
                // The message shows the containing command's span as H:mm:ss.ff so the user sees
                // the limits the tag must fit within.
                System.Windows.MessageBox.Show(string.Format(Properties.Resources.MSG_COMMAND_PROPERTY_SET_ERROR,
                    ConvertTimeFormatSeconds(targetCaptureCommand.StartPosition),
                    ConvertTimeFormatSeconds(targetCaptureCommand.EndPosition)),
                    Properties.Resources.TITLE_MSG, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            #endregion

            // データを更新する
            IUiCommand _command = null;

            // 新規登録の場合は、キャプチャが重複しているか
            if (_tagCommand == null)
            {
                #region キャプチャが重なってしまう場合
                // タグを挿入しようとしている位置に、  
                // (1)新規登録時かつ
                // (2)同一キャプチャデータを持つコマンドが存在する場合 
                foreach (ICaptureCommand tmpCaptureCommand in _captureCommandList)
                {
                    // Commands of type Capture are skipped. Every other type, tags
                    // included, takes part in the overlap test.
                    if (tmpCaptureCommand.Type != CaptureCommandType.Capture)
                    {
                        // Three overlap cases against the existing span [StartPosition,
                        // StartPosition + Duration): start inside it, end inside (S, S+D], or the
                        // new range covering it. With S 5000 and Duration 3000, a tag from 7000 to
                        // 9000 clashes by the first case, while 8000 to 9000 only touches the end
                        // and passes.
                        if ((tmpCaptureCommand.CommandId != editCommandId) &&
                            (((tmpCaptureCommand.StartPosition <= startTime) && (startTime < (tmpCaptureCommand.StartPosition + tmpCaptureCommand.Duration))) ||
                            ((tmpCaptureCommand.StartPosition < endTime) && (endTime <= (tmpCaptureCommand.StartPosition + tmpCaptureCommand.Duration))) ||
                            ((tmpCaptureCommand.StartPosition >= startTime) && (endTime >= (tmpCaptureCommand.StartPosition + tmpCaptureCommand.Duration)))
                            ))
                        {
                            // The first clash aborts OK with a message before anything in the
                            // project has changed.
                            System.Windows.MessageBox.Show(Properties.Resources.MSG_EX_ALREADY_CAPTURE_COMMAND,
                                Properties.Resources.TITLE_MSG, MessageBoxButton.OK, MessageBoxImage.Error);
                            return;
                        }
                    }
                }
                #endregion

                // No command holds startTime, so a new tag has nothing to attach to; OK then
                // returns with no message and the dialog stays open.
                if (targetCaptureCommand == null)
                {
                    return;
                }
                // Builds the add command against the containing command found by the first loop.
                _command = GetAddCaptureCommand(targetCaptureCommand);
            }
            else
            {
                #region キャプチャが重なってしまう場合

                // Edit mode uses the same three overlap cases, but only against commands that
                // share the edited tag's ReferenceCaptureId, skips the tag itself by CommandId,
                // and again leaves out commands of type Capture.
                foreach (ICaptureCommand tmpCaptureCommand in _captureCommandList)
                {
                    if (tmpCaptureCommand.Type != CaptureCommandType.Capture)
                    {
                        // タグを挿入しようとしている位置に、  
                        // (1)編集対象のかつ
                        // (2)関連先との整合性のあるコマンドで かつ　
                        // (3)同一キャプチャデータを持つコマンドとても同一の時間領域を持つものが存在する場合
                        if ((tmpCaptureCommand.CommandId != editCommandId) &&
                            (tmpCaptureCommand.ReferenceCaptureId == _tagCommand.ReferenceCaptureId) &&
                            (((tmpCaptureCommand.StartPosition <= startTime) && (startTime < (tmpCaptureCommand.StartPosition + tmpCaptureCommand.Duration))) ||
                            ((tmpCaptureCommand.StartPosition < endTime) && (endTime <= (tmpCaptureCommand.StartPosition + tmpCaptureCommand.Duration))) ||
                            ((tmpCaptureCommand.StartPosition >= startTime) && (endTime >= (tmpCaptureCommand.StartPosition + tmpCaptureCommand.Duration)))
                            ))
                        {
                            System.Windows.MessageBox.Show(Properties.Resources.MSG_EX_ALREADY_CAPTURE_COMMAND,
                                Properties.Resources.TITLE_MSG, MessageBoxButton.OK, MessageBoxImage.Error);
                            return;
                        }
                    }
                }
                #endregion
                
                // Edit mode builds the update even when the first loop found no containing
                // command; targetCaptureCommand is not used on this path.
                _command = GetUpdateCaptureCommand();
            }

            try
            {
                // Only MdApplicationException is caught: its message is shown and the dialog stays
                // open for correction, while any other exception leaves this handler.
                _commandProcessor.Do(_command, true);
            }
            catch (Framework.MdApplicationException mse)
            {
                System.Windows.MessageBox.Show(mse.Message,
                     Properties.Resources.TITLE_MSG, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            // 編集が終わったら。プレイヤーコマンドの座標を切り替える
            _playControl.SetVideoPlayerTime(startTime);

            // Closing follows only a command that ran without error; every failure path above
            // returns with the dialog still open.
            Close();
        }

        /// <summary>
        /// ウィンドウロード時イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // 各エラーアイコンは隠しておく
            imgErrorTagText.Visibility = System.Windows.Visibility.Hidden;
            // Every icon starts hidden whatever the initial values are; an icon appears only after
            // a TextChanged handler finds a problem in its field.
            imgErrorStartHour.Visibility = System.Windows.Visibility.Hidden;
            imgErrorStartMinute.Visibility = System.Windows.Visibility.Hidden;
            imgErrorStartSecond.Visibility = System.Windows.Visibility.Hidden;
            imgErrorStartDeciSecond.Visibility = System.Windows.Visibility.Hidden;
            imgErrorEndHour.Visibility = System.Windows.Visibility.Hidden;
            imgErrorEndMinute.Visibility = System.Windows.Visibility.Hidden;
            imgErrorEndSecond.Visibility = System.Windows.Visibility.Hidden;
            imgErrorEndDeciSecond.Visibility = System.Windows.Visibility.Hidden;

            // テキストコントロールの設定
            SetTextControl();

            // 監視するコントロールを登録
            _checkEditControl.SetControl(txtTextbox, lblText);
            // Each input is paired with a label; the four start boxes share lblStartTime and the
            // four end boxes share lblEndTime. Registration comes after SetTextControl, when the
            // boxes already hold their starting values.
            _checkEditControl.SetControl(cmbCharacterSize, lblCharacterSize);
            _checkEditControl.SetControl(cmbBackground, lblBackground);

            _checkEditControl.SetControl(txtStartHour, lblStartTime);
            _checkEditControl.SetControl(txtStartMinute, lblStartTime);
            _checkEditControl.SetControl(txtStartSecond, lblStartTime);
            _checkEditControl.SetControl(txtStartDeciSecond, lblStartTime);

            _checkEditControl.SetControl(txtEndHour, lblEndTime);
            _checkEditControl.SetControl(txtEndMinute, lblEndTime);
            _checkEditControl.SetControl(txtEndSecond, lblEndTime);
            _checkEditControl.SetControl(txtEndDeciSecond, lblEndTime);
        }

        /// <summary>
        /// タグ更新ユニットを返す。
        /// </summary>
        /// <returns></returns>
        private UpdateCaptureCommandUiCommand GetUpdateCaptureCommand()
        {
            // 更新を行う
            TagCommand captureCommand = new TagCommand(_tagCommand.CommandId, _tagCommand.ReferenceCaptureId, ((TagCommand)_tagCommand).ReferenceCommandId);

            // A fresh TagCommand carrying the edited tag's CommandId, ReferenceCaptureId and
            // ReferenceCommandId receives the new values; the casts rely on _tagCommand being the
            // TagCommand stored by the edit constructor, the only one that sets it.
            captureCommand.StartPosition = _tagSettingViewModel.GetStartTime();
            captureCommand.EndPosition = _tagSettingViewModel.GetEndTime();

            // 表示位置情報
            captureCommand.X = ((TagCommand)_tagCommand).X;
            // This dialog does not edit the position, so X and Y are copied from the original tag.
            captureCommand.Y = ((TagCommand)_tagCommand).Y;

            // SelectedColorType is cast to TagColorType, while the font size and text are taken as
            // the view model holds them.
            captureCommand.ColorType = (TagColorType)_tagSettingViewModel.SelectedColorType;
            captureCommand.FontSize = _tagSettingViewModel.SelectedFontSizeType;
            captureCommand.Text = _tagSettingViewModel.TagText;

            // Returned without being run; btnOk_Click passes it to the command processor.
            return new UpdateCaptureCommandUiCommand(_project, captureCommand);
        }

        /// <summary>
        /// タグ追加ユニットを返す。
        /// </summary>
        /// <param name="captureCommand"></param>
        /// <returns></returns>
        private AddCaptureCommandUiCommand GetAddCaptureCommand(ICaptureCommand captureCommand)
        {
            // 登録を行う
            var _tagCommand = new TagCommand(0, captureCommand.ReferenceCaptureId, captureCommand.CommandId);

            // The local _tagCommand hides the field of the same name. Id 0 is given to the new
            // tag, the reference capture id is copied from the containing command, and that
            // command's CommandId becomes the tag's reference command id.
            _tagCommand.StartPosition = _tagSettingViewModel.GetStartTime();
            _tagCommand.EndPosition = _tagSettingViewModel.GetEndTime();

            // X and Y are not set here, unlike the update path, which copies them from the edited
            // tag.
            _tagCommand.ColorType = (TagColorType)_tagSettingViewModel.SelectedColorType;
            _tagCommand.FontSize = _tagSettingViewModel.SelectedFontSizeType;
            _tagCommand.Text = _tagSettingViewModel.TagText;

            // Returned without being run; btnOk_Click passes it to the command processor.
            return new AddCaptureCommandUiCommand(_project, _tagCommand);
        }

        /// <summary>
        /// 内部stringをss.dd表示に変換
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        private string ConvertTimeFormatSeconds(long time)
        {
            // Treats time as milliseconds added to midnight of a fixed date and prints only the
            // time of day to hundredths: 65430 becomes 0:01:05.43, and hours wrap after 24.
            var dtMinimum = new DateTime(2000, 1, 1);
            var maxTime = new TimeSpan(0, 0, 0, 0, (int)time);
            return dtMinimum.Add(maxTime).ToString("H:mm:ss.ff");
        }

        /// <summary>
        /// テキストのチェック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtTextbox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Unlike the time handlers this has no IsLoaded guard, so text put in by
            // SetTextControl also flows into TagText.
            _tagSettingViewModel.TagText = txtTextbox.Text;

            // The icon shows while IsNotTagTextEmpty reports false and hides otherwise; this box
            // gets no tooltip.
            if (_tagSettingViewModel.IsNotTagTextEmpty() == false)
            {
                imgErrorTagText.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                imgErrorTagText.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        /// <summary>
        /// 開始時刻HHのチェック
        /// 0～23
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtStartHour_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Changes made before the window has loaded are ignored, so only text set after that
            // reaches StartHour.
            if (this.IsLoaded == false)
            {
                return;
            }

            // Write first, then validate: the view model always gets the raw text even when a
            // check below fails, so AllValidation judges the same value the box shows.
            _tagSettingViewModel.StartHour = txtStartHour.Text;

            #region 文字列チェック

            // 未入力は御法度
            if (_tagSettingViewModel.IsNotStartHourEmpty() == false)
            {
                imgErrorStartHour.Visibility = System.Windows.Visibility.Visible;
                imgErrorStartHour.ToolTip = Properties.Resources.MSG_TIME_DIGIT_0;

                return;
            }

            // 文字列判定。数字が入力されているか
            if (_tagSettingViewModel.IsStartHourNumeric() == false)
            {
                // Checks run in the order empty, numeric, range; the first failure shows the icon
                // with its tooltip and returns. For hours the numeric and range failures share
                // MSG_TIME_DIGIT_1.
                imgErrorStartHour.Visibility = System.Windows.Visibility.Visible;
                imgErrorStartHour.ToolTip = Properties.Resources.MSG_TIME_DIGIT_1;
                return;
            }

            // 数値判定。0～23以外はエラー

            if (_tagSettingViewModel.CheckStartHourNumeric() == false)
            {
                imgErrorStartHour.Visibility = System.Windows.Visibility.Visible;
                imgErrorStartHour.ToolTip = Properties.Resources.MSG_TIME_DIGIT_1;
                return;
            }

            // Reached only when all three checks pass; the tooltip keeps its last text but is
            // hidden together with the icon.
            imgErrorStartHour.Visibility = System.Windows.Visibility.Hidden;

            #endregion
        }

        /// <summary>
        /// 開始時刻mmのチェック
        /// 0～59
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtStartMinute_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (this.IsLoaded == false)
            {
                return;
            }

            // Same order of checks as the start hour, but non-numeric and out-of-range text both
            // use MSG_TIME_DIGIT_2.
            _tagSettingViewModel.StartMinute = txtStartMinute.Text;

            #region 文字列チェック

            // 未入力は御法度
            if (_tagSettingViewModel.IsNotStartMinuteEmpty() == false)
            {
                imgErrorStartMinute.Visibility = System.Windows.Visibility.Visible;
                imgErrorStartMinute.ToolTip = Properties.Resources.MSG_TIME_DIGIT_0;

                return;
            }

            // 文字列判定。数字が入力されているか
            if (_tagSettingViewModel.IsStartMinuteNumeric() == false)
            {
                imgErrorStartMinute.Visibility = System.Windows.Visibility.Visible;
                imgErrorStartMinute.ToolTip = Properties.Resources.MSG_TIME_DIGIT_2;
                return;
            }

            // 数値判定。0～59以外はエラー

            if (_tagSettingViewModel.CheckStartMinuteNumeric() == false)
            {
                imgErrorStartMinute.Visibility = System.Windows.Visibility.Visible;
                imgErrorStartMinute.ToolTip = Properties.Resources.MSG_TIME_DIGIT_2;
                return;
            }

            imgErrorStartMinute.Visibility = System.Windows.Visibility.Hidden;

            #endregion
        }

        /// <summary>
        /// 開始時刻ssのチェック
        /// 0～59
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtStartSecond_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (this.IsLoaded == false)
            {
                return;
            }

            // Mirrors the minute handler: empty text gets MSG_TIME_DIGIT_0, and non-numeric or
            // out-of-range text gets MSG_TIME_DIGIT_2.
            _tagSettingViewModel.StartSecond = txtStartSecond.Text;

            #region 文字列チェック

            // 未入力は御法度
            if (_tagSettingViewModel.IsNotStartSecondEmpty() == false)
            {
                imgErrorStartSecond.Visibility = System.Windows.Visibility.Visible;
                imgErrorStartSecond.ToolTip = Properties.Resources.MSG_TIME_DIGIT_0;

                return;
            }

            // 文字列判定。数字が入力されているか
            if (_tagSettingViewModel.IsStartSecondNumeric() == false)
            {
                imgErrorStartSecond.Visibility = System.Windows.Visibility.Visible;
                imgErrorStartSecond.ToolTip = Properties.Resources.MSG_TIME_DIGIT_2;
                return;
            }

            // 数値判定。0～59以外はエラー

            if (_tagSettingViewModel.CheckStartSecondNumeric() == false)
            {
                imgErrorStartSecond.Visibility = System.Windows.Visibility.Visible;
                imgErrorStartSecond.ToolTip = Properties.Resources.MSG_TIME_DIGIT_2;
                return;
            }

            imgErrorStartSecond.Visibility = System.Windows.Visibility.Hidden;

            #endregion
        }

        /// <summary>
        /// 開始時刻no3のチェック
        /// 0～59
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtStartDeciSecond_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (this.IsLoaded == false)
            {
                return;
            }

            // Numeric and range failures use MSG_TIME_DIGIT_1 as the hour fields do, while the
            // empty case shares MSG_TIME_DIGIT_0 with every time field.
            _tagSettingViewModel.StartDeciSecond = txtStartDeciSecond.Text;

            #region 文字列チェック

            // 未入力は御法度
            if (_tagSettingViewModel.IsNotStartDeciSecondEmpty() == false)
            {
                imgErrorStartDeciSecond.Visibility = System.Windows.Visibility.Visible;
                imgErrorStartDeciSecond.ToolTip = Properties.Resources.MSG_TIME_DIGIT_0;

                return;
            }

            // 文字列判定。数字が入力されているか
            if (_tagSettingViewModel.IsStartDeciSecondNumeric() == false)
            {
                imgErrorStartDeciSecond.Visibility = System.Windows.Visibility.Visible;
                imgErrorStartDeciSecond.ToolTip = Properties.Resources.MSG_TIME_DIGIT_1;
                return;
            }

            // 数値判定。0～59以外はエラー

            if (_tagSettingViewModel.CheckStartDeciSecondNumeric() == false)
            {
                imgErrorStartDeciSecond.Visibility = System.Windows.Visibility.Visible;
                imgErrorStartDeciSecond.ToolTip = Properties.Resources.MSG_TIME_DIGIT_1;
                return;
            }

            imgErrorStartDeciSecond.Visibility = System.Windows.Visibility.Hidden;

            #endregion
        }

        /// <summary>
        /// 終了時刻HHのチェック
        /// 0～23
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtEndHour_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (this.IsLoaded == false)
            {
                return;
            }

            // End fields repeat the start-field checks on the End properties, whose strings
            // GetEndTime reads when OK is pressed.
            _tagSettingViewModel.EndHour = txtEndHour.Text;

            #region 文字列チェック

            // 未入力は御法度
            if (_tagSettingViewModel.IsNotEndHourEmpty() == false)
            {
                imgErrorEndHour.Visibility = System.Windows.Visibility.Visible;
                imgErrorEndHour.ToolTip = Properties.Resources.MSG_TIME_DIGIT_0;

                return;
            }

            // 文字列判定。数字が入力されているか
            if (_tagSettingViewModel.IsEndHourNumeric() == false)
            {
                imgErrorEndHour.Visibility = System.Windows.Visibility.Visible;
                imgErrorEndHour.ToolTip = Properties.Resources.MSG_TIME_DIGIT_1;
                return;
            }

            // 数値判定。0～23以外はエラー

            if (_tagSettingViewModel.CheckEndHourNumeric() == false)
            {
                imgErrorEndHour.Visibility = System.Windows.Visibility.Visible;
                imgErrorEndHour.ToolTip = Properties.Resources.MSG_TIME_DIGIT_1;
                return;
            }

            imgErrorEndHour.Visibility = System.Windows.Visibility.Hidden;

            #endregion
        }

        /// <summary>
        /// 終了時刻mmのチェック
        /// 0～59
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtEndMinute_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (this.IsLoaded == false)
            {
                return;
            }

            // Same checks as the start minute, with MSG_TIME_DIGIT_2 for non-numeric and
            // out-of-range text.
            _tagSettingViewModel.EndMinute = txtEndMinute.Text;

            #region 文字列チェック

            // 未入力は御法度
            if (_tagSettingViewModel.IsNotEndMinuteEmpty() == false)
            {
                imgErrorEndMinute.Visibility = System.Windows.Visibility.Visible;
                imgErrorEndMinute.ToolTip = Properties.Resources.MSG_TIME_DIGIT_0;

                return;
            }

            // 文字列判定。数字が入力されているか
            if (_tagSettingViewModel.IsEndMinuteNumeric() == false)
            {
                imgErrorEndMinute.Visibility = System.Windows.Visibility.Visible;
                imgErrorEndMinute.ToolTip = Properties.Resources.MSG_TIME_DIGIT_2;
                return;
            }

            // 数値判定。0～59以外はエラー

            if (_tagSettingViewModel.CheckEndMinuteNumeric() == false)
            {
                imgErrorEndMinute.Visibility = System.Windows.Visibility.Visible;
                imgErrorEndMinute.ToolTip = Properties.Resources.MSG_TIME_DIGIT_2;
                return;
            }

            imgErrorEndMinute.Visibility = System.Windows.Visibility.Hidden;

            #endregion
        }

        /// <summary>
        /// 終了時刻ssのチェック
        /// 0～59
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtEndSecond_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (this.IsLoaded == false)
            {
                return;
            }

            // Same checks as the start second, with MSG_TIME_DIGIT_2 for non-numeric and
            // out-of-range text.
            _tagSettingViewModel.EndSecond = txtEndSecond.Text;

            #region 文字列チェック

            // 未入力は御法度
            if (_tagSettingViewModel.IsNotEndSecondEmpty() == false)
            {
                imgErrorEndSecond.Visibility = System.Windows.Visibility.Visible;
                imgErrorEndSecond.ToolTip = Properties.Resources.MSG_TIME_DIGIT_0;

                return;
            }

            // 文字列判定。数字が入力されているか
            if (_tagSettingViewModel.IsEndSecondNumeric() == false)
            {
                imgErrorEndSecond.Visibility = System.Windows.Visibility.Visible;
                imgErrorEndSecond.ToolTip = Properties.Resources.MSG_TIME_DIGIT_2;
                return;
            }

            // 数値判定。0～59以外はエラー

            if (_tagSettingViewModel.CheckEndSecondNumeric() == false)
            {
                imgErrorEndSecond.Visibility = System.Windows.Visibility.Visible;
                imgErrorEndSecond.ToolTip = Properties.Resources.MSG_TIME_DIGIT_2;
                return;
            }

            imgErrorEndSecond.Visibility = System.Windows.Visibility.Hidden;

            #endregion
        }

        /// <summary>
        /// 終了時刻no3のチェック
        /// 0～59
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtEndDeciSecond_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (this.IsLoaded == false)
            {
                return;
            }

            // Same checks as the start deci-second, with MSG_TIME_DIGIT_1 for non-numeric and
            // out-of-range text.
            _tagSettingViewModel.EndDeciSecond = txtEndDeciSecond.Text;

            #region 文字列チェック

            // 未入力は御法度
            if (_tagSettingViewModel.IsNotEndDeciSecondEmpty() == false)
            {
                imgErrorEndDeciSecond.Visibility = System.Windows.Visibility.Visible;
                imgErrorEndDeciSecond.ToolTip = Properties.Resources.MSG_TIME_DIGIT_0;

                return;
            }

            // 文字列判定。数字が入力されているか
            if (_tagSettingViewModel.IsEndDeciSecondNumeric() == false)
            {
                imgErrorEndDeciSecond.Visibility = System.Windows.Visibility.Visible;
                imgErrorEndDeciSecond.ToolTip = Properties.Resources.MSG_TIME_DIGIT_1;
                return;
            }

            // 数値判定。0～59以外はエラー

            if (_tagSettingViewModel.CheckEndDeciSecondNumeric() == false)
            {
                imgErrorEndDeciSecond.Visibility = System.Windows.Visibility.Visible;
                imgErrorEndDeciSecond.ToolTip = Properties.Resources.MSG_TIME_DIGIT_1;
                return;
            }

            imgErrorEndDeciSecond.Visibility = System.Windows.Visibility.Hidden;

            #endregion
        }
    }
}
