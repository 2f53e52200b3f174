/*
 * Runs a modal WPF dialog that adds a new caption to the video project, or edits an existing one,
 * over a start time, an end time and a caption text. Each constructor pauses the player, keeps the
 * project and command processor, and builds a CaptionSettingViewModel that holds the field strings
 * and does the per-field validation. Window_Loaded fills the text boxes from that model and
 * registers them with CheckEditControl, whose WatchControlChanged event re-evaluates whether OK is
 * enabled. The TextChanged handlers copy each edit back into the model and toggle the error icon
 * next to the field. btnOk_Click checks the times against the project duration, against each other
 * and against the other captions, then sends an add or update command through the command
 * processor and closes.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using log4net;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.AuthorCommon.ViewModel;
using TalviTec.DorvaVik.DEPOAuthor.Properties;
using TalviTec.DorvaVik.DEPOAuthor.ViewModel;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
    /// <summary>
    /// CaptionSettingDialog.xaml の相互作用ロジック
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506")]
    [SuppressMessage("Microsoft.Maintainability", "CA1501")]
    public partial class CaptionSettingDialog : Window, IDisposable
    {
        /// <summary>
        /// ロガー
        /// </summary>
        private static readonly ILog Logger =
            LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// キャプション情報
        /// </summary>
        private CaptionData _captionData;

        /// <summary>
        /// 必須入力チェック
        /// </summary>
        private CheckEditControl _checkEditControl;

        /// <summary>
        /// コマンド処理用クラス
        /// </summary>
        private IUiCommandProcessor _commandProcessor;

        /// <summary>
        /// 初期表示用キャプション情報
        /// </summary>
        private CaptionSettingViewModel _csModel;

        /// <summary>
        /// 編集モード
        /// </summary>
        private readonly bool _isUpdate;

        /// <summary>
        /// プロジェクトデータ
        /// </summary>
        private readonly IVideoProject _project;

        /// <summary>
        /// Player time captured only by the add constructor and read only by SetTextControl in add
        /// mode. In edit mode it stays 0 and is never used.
        /// </summary>
        private long _position;

        #region フィナライザ

        /// <summary>
        /// フィナライザ
        /// </summary>
        ~CaptionSettingDialog()
        {
            Logger.Debug("~CaptionSettingDialog()");
            // Passes false, and Dispose(bool) does work only when disposing is true, so a
            // finalizer run releases nothing here.
            Dispose(false);
        }

        #endregion

        #region IDisposable メンバ

        /// <summary>
        /// リソースの解放処理
        /// </summary>
        public void Dispose()
        {
            Logger.Debug("CaptionSettingDialog.Dispose()");
            // マネージ、アンマネージ両リソースを解放する
            Dispose(true);
            // ファイナライザでは解放処理を行わないため
            // システムに対し、本インスタンスが開放されたことを通知し、ファナライザの実行を抑制する
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// リソースの解放処理の実装
        /// </summary>
        /// <param name="disposing">true:マネージ、アンマネージ両リソースを解放する、false:アンマネージリソースのみを解放する</param>
        protected virtual void Dispose(Boolean disposing)
        {
            // All cleanup sits under this branch, so only an explicit Dispose() detaches the
            // handler and releases the helper.
            if (disposing)
            {
                // マネージ、アンマネージ両リソースを解放
                if (_checkEditControl != null)
                {
                    // The handler is detached before the helper is disposed, so a late
                    // WatchControlChanged cannot call EnableCheck on a torn-down dialog.
                    _checkEditControl.WatchControlChanged -= CaptionSettingDialog_WatchControlChanged;
                    _checkEditControl.Dispose();
                }
                if (_commandProcessor != null)
                {
                    // Only drops this dialog's reference. The processor object itself is not
                    // released here.
                    _commandProcessor = null;
                }
                if (_csModel != null)
                {
                    _csModel = null;
                }
            }
        }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// キャプション追加
        /// </summary>
        /// <param name="project">プロジェクトファイル情報</param>
        /// <param name="commandProcessor">コマンド処理用クラス</param>
        /// <param name="playControl">プレーヤーコントロール</param>
        public CaptionSettingDialog(IVideoProject project,
                                    IUiCommandProcessor commandProcessor,
                                    IPlayControl playControl)
        {
            // Must run first: the named controls such as btnOk and the labels are created here,
            // and EnableCheck and SetAccessKey below read them.
            InitializeComponent();

            // プレイヤーの状態を変更
            playControl.SetVideoPlayerStatus(VideoPlayerStatus.Pause);

            _project = project;
            _commandProcessor = commandProcessor;
            // Kept so SetTextControl can suggest a caption starting at the current playback point
            // once the window loads.
            _position = playControl.PlayerTime;

            // 追加用キャプション情報を設定
            _captionData = _project.CaptionDataTable.GetNewCaptionData();

            // 初期表示用キャプション情報を生成
            _csModel = new CaptionSettingViewModel();

            // Created before EnableCheck but only given its controls in Window_Loaded, so no
            // WatchControlChanged arrives before the window loads.
            _checkEditControl = new CheckEditControl();
            _checkEditControl.WatchControlChanged += CaptionSettingDialog_WatchControlChanged;

            // Sets the initial OK state from the default model. It needs _csModel assigned above,
            // otherwise AllValidation would be called on null.
            EnableCheck();

            // アクセスキーを設定する
            SetAccessKey();
        }

        /// <summary>
        /// キャプション編集
        /// </summary>
        /// <param name="project">プロジェクトファイル情報</param>
        /// <param name="commandProcessor">コマンド処理用クラス</param>
        /// <param name="playControl">プレーヤーコントロール</param>
        /// <param name="captionData">キャプション情報</param>
        public CaptionSettingDialog(IVideoProject project,
                                    IUiCommandProcessor commandProcessor,
                                    IPlayControl playControl,
                                    CaptionData captionData)
        {
            InitializeComponent();

            // プレイヤーの状態を変更
            playControl.SetVideoPlayerStatus(VideoPlayerStatus.Pause);

            _project = project;
            _commandProcessor = commandProcessor;
            // Stores the caller's CaptionData reference. btnOk_Click later writes the new times
            // and text into this same object before sending the update command.
            _captionData = captionData;

            // キャプション情報を表示
            _csModel = new CaptionSettingViewModel(captionData);

            _checkEditControl = new CheckEditControl();
            _checkEditControl.WatchControlChanged += CaptionSettingDialog_WatchControlChanged;

            EnableCheck();

            // Set after EnableCheck and SetAccessKey, neither of which reads it. SetTextControl
            // and btnOk_Click branch on it later.
            _isUpdate = true;

            // アクセスキーを設定する
            SetAccessKey();
        }

        #endregion

        #region メニューハンドラ

        /// <summary>
        /// アクセスキーを設定する
        /// </summary>
        private void SetAccessKey()
        {
            // ラベルにアクセスキーを設定
            lblStartTime.Content = lblStartTime.Content.ToString() + Properties.Resources.LABEL_HOTKEY_S;
            // Each label gets a resource suffix appended to its current content. Each constructor
            // calls this once, so a second call would add the suffix again.
            lblEndTime.Content = lblEndTime.Content.ToString() + Properties.Resources.LABEL_HOTKEY_E;
            lblCaption.Content = lblCaption.Content.ToString() + Properties.Resources.LABEL_HOTKEY_T;
        }

        /// <summary>
        /// 各コントロールに入力するデータをセット
        /// </summary>
        public void SetTextControl()
        {
            // Only add mode can replace the model here. Edit mode keeps the model built from the
            // passed-in caption.
            if (!_isUpdate)
            {
                long projectDuration = _project.SourceLayers.GetAllDuration();

                // The model is rebuilt only when the captured position lies before the end of the
                // project and IsAddCaptionData accepts it. Otherwise the default model from the
                // parameterless constructor stays.
                if (_position < projectDuration && _project.CaptionDataTable.IsAddCaptionData(_position))
                {
                    // プレイヤーの終端ではない、すでに登録されているキャプション内にカーソルがある場合
                    long endTime = _project.CaptionDataTable.GetAddCaptionEndTime(_position);

                    // Clamps the suggested end to the project length. Example: position 5000, end
                    // time 65000, duration 60000 gives a model spanning 5000 to 60000.
                    if (endTime <= projectDuration)
                    {
                        _csModel = new CaptionSettingViewModel(_position, endTime);
                    }
                    else
                    {
                        _csModel = new CaptionSettingViewModel(_position, projectDuration);
                    }
                }
            }

            // Assigning Text raises the TextChanged handlers. Window_Loaded hides every error icon
            // right after this call, so the dialog opens without error marks.
            txtStartHour.Text = _csModel.StartHour;
            txtStartMinute.Text = _csModel.StartMinute;
            txtStartSecond.Text = _csModel.StartSecond;
            txtStartMillSecond.Text = _csModel.StartMillSecond;
            txtEndHour.Text = _csModel.EndHour;
            txtEndMinute.Text = _csModel.EndMinute;
            txtEndSecond.Text = _csModel.EndSecond;
            txtEndMillSecond.Text = _csModel.EndMillSecond;
            txtCaption.Text = _csModel.Caption;
        }

        #endregion

        #region 内部メソッド

        /// <summary>
        /// チェック処理（OKボタン用）
        /// </summary>
        private void CaptionSettingDialog_WatchControlChanged(object sender, EventArgs e)
        {
            // Raised by CheckEditControl for the controls registered in Window_Loaded. It
            // recomputes OK enablement from the whole model.
            EnableCheck();
        }

        /// <summary>
        /// チェック処理（OKボタン用）
        /// </summary>
        private void EnableCheck()
        {
            // OKボタンを状態によって変更
            btnOk.IsEnabled = _csModel.AllValidation();
        }

        /// <summary>
        /// OKボタン
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // Both times come from the model fields that the TextChanged handlers keep in sync
            // with the text boxes. They are compared in the same unit as the project duration.
            long startTime = _csModel.GetStartTime();
            long endTime = _csModel.GetEndTime();
            long projectDuration = _project.SourceLayers.GetAllDuration();

            // The first of three checks in order: end past the project length, then start not
            // before end, then overlap. The first one that fails shows an error and returns,
            // leaving the dialog open.
            if (endTime > projectDuration)
            {
                var dt = new DateTime(2000, 1, 1);
                // Treats the duration as milliseconds. Adding it to a fixed base DateTime lets the
                // time-of-day be formatted with the resource format string; for example, 90500
                // becomes 1 minute 30.5 seconds.
                TimeSpan timeSpan = new TimeSpan(0, 0, 0, 0, (int) projectDuration);
                string time = dt.Add(timeSpan).ToString(Properties.Resources.TIME_CODE_FORMAT_DECI_SEC);

                MessageBox.Show(
                    string.Format(
                        Properties.Resources.MSG_EX_ENDTIME_OUT_OF_RANGE,
                        time),
                    Properties.Resources.TITLE_MSG,
                    MessageBoxButton.OK,
                    MessageBoxImage.Error
                    );

                return;
            }

            // 入力された開始時間と終了時間の逆転チェック
            if (startTime >= endTime)
            {
                // Uses >= so a zero-length caption with start equal to end is rejected as well as
                // a reversed one.
                MessageBox.Show(
                    Properties.Resources.MSG_EX_STARTIME_AND_ENDTIME,
                    Properties.Resources.TITLE_MSG,
                    MessageBoxButton.OK,
                    MessageBoxImage.Error
                    );

                return;
            }

            // 入力された開始時間と終了時間が登録済みのキャプションに重なっていないかのチェック
            foreach (CaptionData itemCaptionData in _project.CaptionDataTable.GetCaptionDataList())
            {
                // 編集の時は、編集するキャプション自身を除く
                if (itemCaptionData.CaptionId != _captionData.CaptionId)
                {
                    // キャプション内に開始時間がある場合
                    // キャプション内に終了時間がある場合
                    // キャプション中の一部または全部を含んだ時間帯の場合
                    if ((itemCaptionData.StartTime <= startTime && startTime < itemCaptionData.EndTime) ||
                        (itemCaptionData.StartTime < endTime && endTime <= itemCaptionData.EndTime) ||
                        (itemCaptionData.StartTime >= startTime && endTime >= itemCaptionData.EndTime))
                    {
                        // Reached when the range overlaps another caption, excluding captions
                        // whose CaptionId equals the edited one. Against an existing 10000–20000:
                        // 15000–25000 matches the first test, 5000–12000 the second, and
                        // 5000–25000 the third. 20000–30000 passes, because ranges that only touch
                        // at a boundary are allowed.
                        MessageBox.Show(
                            Properties.Resources.MSG_EX_ALREADY_CAPTION,
                            Properties.Resources.TITLE_MSG,
                            MessageBoxButton.OK,
                            MessageBoxImage.Error
                            );
                        return;
                    }
                }
            }

            // Written only after every check passes. A rejected OK press therefore leaves
            // _captionData unchanged.
            _captionData.StartTime = startTime;
            _captionData.EndTime = endTime;
            _captionData.Caption = _csModel.Caption;

            IUiCommand command;

            // Edit mode sends an update for the existing caption. Add mode sends an add for the
            // data obtained from GetNewCaptionData.
            if (_isUpdate)
            {
                // 編集キャプション情報登録
                command = new UpdateCaptionUiCommand(_project, _captionData);
            }
            else
            {
                // 新規キャプション情報登録
                command = new AddCaptionUiCommand(_project, _captionData);
            }

            try
            {
                // Only MdApplicationException is caught and shown. In that case the dialog still
                // reaches Close below, and any other exception type propagates out of the handler.
                _commandProcessor.Do(command, true);
            }
            catch (Framework.MdApplicationException ex)
            {
                MessageBox.Show(
                    ex.Message,
                    Properties.Resources.TITLE_MSG,
                    MessageBoxButton.OK,
                    MessageBoxImage.Error,
                    MessageBoxResult.None
                    );
            }

            // 画面を閉じる
            Close();
        }

        /// <summary>
        /// 画面ロード時
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // 各コントロールに入力するデータをセットするメソッドを呼び出す
            SetTextControl();

            // Runs after SetTextControl so that icons toggled while filling the fields are
            // cleared, and the dialog starts with no error marks.
            imgErrorStartHour.Visibility = Visibility.Hidden;
            imgErrorStartMinute.Visibility = Visibility.Hidden;
            imgErrorStartSecond.Visibility = Visibility.Hidden;
            imgErrorStartMillSecond.Visibility = Visibility.Hidden;
            imgErrorEndHour.Visibility = Visibility.Hidden;
            imgErrorEndMinute.Visibility = Visibility.Hidden;
            imgErrorEndSecond.Visibility = Visibility.Hidden;
            imgErrorEndMillSecond.Visibility = Visibility.Hidden;
            imgErrorCaption.Visibility = Visibility.Hidden;

            // 必須入力項目の設定
            _checkEditControl.SetControl(txtStartHour, lblStartTime);
            // Each text box is paired with the label of its group. The four start boxes share
            // lblStartTime and the four end boxes share lblEndTime, and changes to any of them
            // feed WatchControlChanged.
            _checkEditControl.SetControl(txtStartMinute, lblStartTime);
            _checkEditControl.SetControl(txtStartSecond, lblStartTime);
            _checkEditControl.SetControl(txtStartMillSecond, lblStartTime);
            _checkEditControl.SetControl(txtEndHour, lblEndTime);
            _checkEditControl.SetControl(txtEndMinute, lblEndTime);
            _checkEditControl.SetControl(txtEndSecond, lblEndTime);
            _checkEditControl.SetControl(txtEndMillSecond, lblEndTime);
            _checkEditControl.SetControl(txtCaption, lblCaption);
        }

        /// <summary>
        /// 開始時間　入力値の変更
        /// </summary>
        private void txtStartHour_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // Skips the model update and icon change until the window has loaded. Each time-field
            // handler uses the same guard.
            if (IsLoaded)
            {
                _csModel.StartHour = txtStartHour.Text;

                // 時間　入力値の変更
                if (!_csModel.IsNotStartHourEmpty())
                {
                    imgErrorStartHour.Visibility = Visibility.Visible;
                    imgErrorStartHour.ToolTip = Properties.Resources.MSG_TIME_DIGIT_0;
                }
                else if (!_csModel.IsStartHourNumeric() || !_csModel.CheckStartHourNumeric())
                {
                    // Two kinds of error share one icon. An empty field shows MSG_TIME_DIGIT_0;
                    // otherwise a failed numeric or range check shows this field's message
                    // resource.
                    imgErrorStartHour.Visibility = Visibility.Visible;
                    imgErrorStartHour.ToolTip = Properties.Resources.MSG_TIME_DIGIT_1;
                }
                else
                {
                    imgErrorStartHour.Visibility = Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// 開始時間　分入力値の変更
        /// </summary>
        private void txtStartMinute_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            if (IsLoaded)
            {
                // The model is updated before validating, so the Is/Check methods test the text
                // just typed.
                _csModel.StartMinute = txtStartMinute.Text;

                // 時間　入力値の変更
                if (!_csModel.IsNotStartMinuteEmpty())
                {
                    imgErrorStartMinute.Visibility = Visibility.Visible;
                    imgErrorStartMinute.ToolTip = Properties.Resources.MSG_TIME_DIGIT_0;
                }
                else if (!_csModel.IsStartMinuteNumeric() || !_csModel.CheckStartMinuteNumeric())
                {
                    imgErrorStartMinute.Visibility = Visibility.Visible;
                    imgErrorStartMinute.ToolTip = Properties.Resources.MSG_TIME_DIGIT_2;
                }
                else
                {
                    imgErrorStartMinute.Visibility = Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// 開始時間　秒入力値の変更
        /// </summary>
        private void txtStartSecond_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            if (IsLoaded)
            {
                // Same pattern as the other time fields: write to the model, then test for empty,
                // then numeric and range, then hide the icon if both pass.
                _csModel.StartSecond = txtStartSecond.Text;

                // 時間　入力値の変更
                if (!_csModel.IsNotStartSecondEmpty())
                {
                    imgErrorStartSecond.Visibility = Visibility.Visible;
                    imgErrorStartSecond.ToolTip = Properties.Resources.MSG_TIME_DIGIT_0;
                }
                else if (!_csModel.IsStartSecondNumeric() || !_csModel.CheckStartSecondNumeric())
                {
                    imgErrorStartSecond.Visibility = Visibility.Visible;
                    imgErrorStartSecond.ToolTip = Properties.Resources.MSG_TIME_DIGIT_2;
                }
                else
                {
                    imgErrorStartSecond.Visibility = Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// 開始時間　ミリ秒入力値の変更
        /// </summary>
        private void txtStartMillSecond_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            if (IsLoaded)
            {
                // Start milliseconds use MSG_TIME_DIGIT_1 for their numeric error, while end
                // milliseconds use MSG_TIME_DIGIT_2.
                _csModel.StartMillSecond = txtStartMillSecond.Text;

                // 時間　入力値の変更
                if (!_csModel.IsNotStartMillSecondEmpty())
                {
                    imgErrorStartMillSecond.Visibility = Visibility.Visible;
                    imgErrorStartMillSecond.ToolTip = Properties.Resources.MSG_TIME_DIGIT_0;
                }
                else if (!_csModel.IsStartMillSecondNumeric() || !_csModel.CheckStartMillSecondNumeric())
                {
                    imgErrorStartMillSecond.Visibility = Visibility.Visible;
                    imgErrorStartMillSecond.ToolTip = Properties.Resources.MSG_TIME_DIGIT_1;
                }
                else
                {
                    imgErrorStartMillSecond.Visibility = Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// 終了時間　入力値の変更
        /// </summary>
        private void txtEndHour_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            if (IsLoaded)
            {
                // End fields write into the End properties, which GetEndTime reads when OK is
                // pressed.
                _csModel.EndHour = txtEndHour.Text;

                // 時間　入力値の変更
                if (!_csModel.IsNotEndHourEmpty())
                {
                    imgErrorEndHour.Visibility = Visibility.Visible;
                    imgErrorEndHour.ToolTip = Properties.Resources.MSG_TIME_DIGIT_0;
                }
                else if (!_csModel.IsEndHourNumeric() || !_csModel.CheckEndHourNumeric())
                {
                    imgErrorEndHour.Visibility = Visibility.Visible;
                    imgErrorEndHour.ToolTip = Properties.Resources.MSG_TIME_DIGIT_1;
                }
                else
                {
                    imgErrorEndHour.Visibility = Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// 終了時間　分入力値の変更
        /// </summary>
        private void txtEndMinute_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            if (IsLoaded)
            {
                _csModel.EndMinute = txtEndMinute.Text;

                // 時間　入力値の変更
                if (!_csModel.IsNotEndMinuteEmpty())
                {
                    imgErrorEndMinute.Visibility = Visibility.Visible;
                    imgErrorEndMinute.ToolTip = Properties.Resources.MSG_TIME_DIGIT_0;
                }
                else if (!_csModel.IsEndMinuteNumeric() || !_csModel.CheckEndMinuteNumeric())
                {
                    imgErrorEndMinute.Visibility = Visibility.Visible;
                    imgErrorEndMinute.ToolTip = Properties.Resources.MSG_TIME_DIGIT_2;
                }
                else
                {
                    imgErrorEndMinute.Visibility = Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// 終了時間　秒入力値の変更
        /// </summary>
        private void txtEndSecond_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            if (IsLoaded)
            {
                _csModel.EndSecond = txtEndSecond.Text;

                // 時間　入力値の変更
                if (!_csModel.IsNotEndSecondEmpty())
                {
                    imgErrorEndSecond.Visibility = Visibility.Visible;
                    imgErrorEndSecond.ToolTip = Properties.Resources.MSG_TIME_DIGIT_0;
                }
                else if (!_csModel.IsEndSecondNumeric() || !_csModel.CheckEndSecondNumeric())
                {
                    imgErrorEndSecond.Visibility = Visibility.Visible;
                    imgErrorEndSecond.ToolTip = Properties.Resources.MSG_TIME_DIGIT_2;
                }
                else
                {
                    imgErrorEndSecond.Visibility = Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// 終了時間　ミリ秒入力値の変更
        /// </summary>
        private void txtEndMillSecond_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            if (IsLoaded)
            {
                _csModel.EndMillSecond = txtEndMillSecond.Text;

                // 時間　入力値の変更
                if (!_csModel.IsNotEndMillSecondEmpty())
                {
                    imgErrorEndMillSecond.Visibility = Visibility.Visible;
                    imgErrorEndMillSecond.ToolTip = Properties.Resources.MSG_TIME_DIGIT_0;
                }
                else if (!_csModel.IsEndMillSecondNumeric() || !_csModel.CheckEndMillSecondNumeric())
                {
                    imgErrorEndMillSecond.Visibility = Visibility.Visible;
                    imgErrorEndMillSecond.ToolTip = Properties.Resources.MSG_TIME_DIGIT_2;
                }
                else
                {
                    imgErrorEndMillSecond.Visibility = Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// キャプション　入力値の変更
        /// </summary>
        private void txtCaption_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // Unlike the time handlers, this one has no IsLoaded guard. Text assigned before
            // loading also reaches the model, and this icon has no tooltip, only visibility.
            _csModel.Caption = txtCaption.Text;

            // キャプション　入力値の変更
            if (!_csModel.IsNotCaptionEmpty())
            {
                imgErrorCaption.Visibility = Visibility.Visible;
            }
            else
            {
                imgErrorCaption.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// キャンセルボタン
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // 画面を閉じる
            Close();
        }

        #endregion
    }
}
