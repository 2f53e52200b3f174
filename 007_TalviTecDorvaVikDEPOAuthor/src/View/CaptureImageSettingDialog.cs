/*
 * Lets the user edit the title of one capture image in the project's VoiceImageData, with its
 * thumbnail shown and previous/next buttons to move through the captures. The constructor pauses
 * playback and looks up the starting capture by id. On load and after each move,
 * InitShowCaptureControl fills the controls, enables the buttons by position and resets the change
 * tracker. A title edit is committed as an UpdateCaptureUiCommand through the shared command
 * processor when the user moves with unsaved changes or presses OK. Cancel closes without
 * committing anything further.
 */
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.AuthorCommon.ViewModel;
using TalviTec.DorvaVik.AuthorCommon.Model;
using TalviTec.DorvaVik.DEPOAuthor.Properties;
using log4net;
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
    /// <summary>
    /// CaptureImageSettingDialog.xaml の相互作用ロジック
    /// </summary>
    public partial class CaptureImageSettingDialog : Window, IDisposable
    {
        /// <summary>
        /// One logger is shared by all instances and named after the declaring type.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private CheckEditControl _checkEditControl = null;
        private IUiCommandProcessor _commandProcessor = null;
        private IVideoProject _project = null;
        /// <summary>
        /// The capture on screen. Prev/next replaces it, and DoUpdateCommand writes the typed title
        /// straight into this object before building the command.
        /// </summary>
        private CaptureInfo _selectedCaptureInfo = null;

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~CaptureImageSettingDialog()
        {
            Logger.Debug("~CaptureImageSettingDialog()");
            // The finalizer passes false, so no references are cleared and the check control is
            // not disposed on this path.
            Dispose(false);
        }

        /// <summary>
        /// Disposeメソッド
        /// インスタンスが破棄されるとき
        /// </summary>
        public void Dispose()
        {
            Logger.Debug("~CaptureImageSettingDialog().Dispose");
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposeメソッド
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Work happens only on an explicit Dispose. Of all the fields, only the check control
            // is disposed; the others are just released by setting them to null.
            if (disposing)
            {
                if (_commandProcessor != null)
                {
                    _commandProcessor = null;
                }
                if (_commandProcessor != null)
                {
                    _commandProcessor = null;
                }
                if (_project != null)
                {
                    _project = null;
                }
                if (_selectedCaptureInfo != null)
                {
                    _selectedCaptureInfo = null;
                }
                if (_checkEditControl != null)
                {
                    _checkEditControl.Dispose();
                }
                
            }
        }

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="project"></param>
        /// <param name="commandProcessor"></param>
        /// <param name="playControl"></param>
        /// <param name="captureId"></param>
        public CaptureImageSettingDialog(IVideoProject project, IUiCommandProcessor commandProcessor, IPlayControl playControl, int captureId)
        {
            InitializeComponent();
            // Playback is paused while the dialog is being built, before the capture lookup can
            // throw.
            playControl.SetVideoPlayerStatus(VideoPlayerStatus.Pause);

            _project = project;
            _commandProcessor = commandProcessor;
            // A null lookup result is rejected below with ArgumentException, so no dialog is
            // created for an id that VoiceImageData cannot resolve.
            _selectedCaptureInfo = project.VoiceImageData.GetCaptureInfo(captureId);

            if (null == _selectedCaptureInfo)
            {
                throw new ArgumentException();
            }

            // Created here but bound to the title box and label only in Window_Loaded, once those
            // controls are laid out.
            _checkEditControl = new CheckEditControl();

            SetAccessKey();
        }
        #endregion

        #region <アクセスキー設定>
        /// <summary>
        /// 各Labelにアクセスキーを設定する。
        /// </summary>
        private void SetAccessKey()
        {
            // Appends the hotkey suffix to the label text. It runs once from the constructor, and
            // a second call would append the suffix again.
            LblTitle.Content = LblTitle.Content.ToString() + Properties.Resources.LABEL_HOTKEY_T;
        }
        #endregion

        #region <イベント>

        /// <summary>
        /// 初期化処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            InitShowCaptureControl();
            // The change tracker is attached only after the first capture has been filled in by
            // InitShowCaptureControl.
            _checkEditControl.SetControl(this.TxtTitle, this.LblTitle);
        }

        /// <summary>
        /// コントロールの値を更新
        /// </summary>
        private void InitShowCaptureControl()
        {
            //コントロールの状態をリセット
            SetControlsValue();
            // Button states are recomputed on every display, because moving to another capture can
            // reach either end of the list.
            SetEnableBtn();

            // The reset comes after the controls are filled, so IsChanged starts clean for each
            // displayed capture.
            _checkEditControl.ClearChange();
        }

        /// <summary>
        /// コントロールに取得したキャプチャ画像情報を表示
        /// </summary>
		private void SetControlsValue()
		{
            TxtTitle.Text = _selectedCaptureInfo.Title;
            // Focus and select-all let typing replace the whole title at once.
            TxtTitle.Focus();
            TxtTitle.SelectAll();
            // The thumbnail is loaded from the full-size image path of the capture.
            PicThumbnail.Source = AuthorCommonUtility.GetBitmapImage(_selectedCaptureInfo.FullSizeFilePath);
		}

        /// <summary>
        /// 各ボタンのEnableについて関連するデータを取得し設定
        /// </summary>
		private void SetEnableBtn()
		{
            // For example, the first capture disables Prev only. If it is also the last (a single
            // capture), both buttons are disabled.
            int currentCaptureId = _selectedCaptureInfo.CaptureId;
            VoiceImageData voiceImageData = _project.VoiceImageData;

            if (voiceImageData.IsFirstData(currentCaptureId))
            {
                BtnCapturePrev.IsEnabled = false;
            }
            else
            {
                BtnCapturePrev.IsEnabled = true;
            }
            if (voiceImageData.IsLastData(currentCaptureId))
            {
                BtnCaptureNext.IsEnabled = false;
            }
            else
            {
                BtnCaptureNext.IsEnabled = true;
            }
		}
        #endregion

        #region チェンジコマンド実行
        /// <summary>
        /// コマンドによるタイトルの入力値を更新
        /// </summary>
        private void DoUpdateCommand()
        {
            //データを更新して
            _selectedCaptureInfo.Title = TxtTitle.Text;
            // The same CaptureInfo object, with its Title already changed, is what the command
            // carries to the processor.
            CaptureInfo titleInfo = _selectedCaptureInfo;

            UpdateCaptureUiCommand updateCaptureUiCommand = new UpdateCaptureUiCommand(_project, titleInfo);

            _commandProcessor.Do(updateCaptureUiCommand, true);
        }
        #endregion

        #region << ボタンイベント>>

        /// <summary>
        /// キャプチャイメージ情報を前に切り替える
        /// 編集している場合は、編集内容を更新する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnCapturePrev_Click(object sender, RoutedEventArgs e)
        {
            // Unsaved edits are committed before the capture is replaced; otherwise the typed
            // title would be overwritten by the next display.
            if (_checkEditControl.IsChanged)
            {
                //何かしらの変更がある場合
                DoUpdateCommand();
            }

            // SetEnableBtn disables this button on the first capture, so the UI does not call this
            // there.
            _selectedCaptureInfo = _project.VoiceImageData.GetPrevCaptureInfo(_selectedCaptureInfo.CaptureId);

            InitShowCaptureControl();
        }
        /// <summary>
        /// キャプチャイメージ情報を次に切り替える
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnCaptureNext_Click(object sender, RoutedEventArgs e)
        {
            // Same commit-then-move order as Prev, for the same reason.
            if (_checkEditControl.IsChanged)
            {
                //何かしらの変更がある場合
                DoUpdateCommand();
            }
            _selectedCaptureInfo = _project.VoiceImageData.GetNextCaptureInfo(_selectedCaptureInfo.CaptureId);
            InitShowCaptureControl();
        }
        /// <summary>
        /// OKボタン押下
        /// 編集を更新して閉じる
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void BtnOK_Click(object sender, RoutedEventArgs e)
		{
            // Unlike navigation, OK commits the title even when IsChanged is false.
            DoUpdateCommand();
            Close();
            
		}
        /// <summary>
        /// キャンセルボタン押下
        /// 編集しても更新しないで閉じる
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void BtnCancel_Click(object sender, RoutedEventArgs e)
		{
            // Only edits since the last move are dropped; titles already committed during
            // prev/next navigation remain.
            Close();
        }
        #endregion

        /// <summary>
        /// Key overload: selects all text only when Tab is pressed and the event source is a
        /// TextBox. Other keys and other sources are ignored.
        /// </summary>
        private void Tab_Change(object sender, KeyEventArgs e)
        {
            // テキスト編集対象となったときに、全選択する
            if (Key.Tab == e.Key)
            {
                TextBox atb = e.OriginalSource as TextBox;

                if (atb == null)
                {
                    return;
                }

                atb.SelectAll();
            }
            return;
        }

        /// <summary>
        /// Routed overload: selects all for any TextBox source, whatever the key or trigger. The
        /// two overloads are told apart by their event-args type.
        /// </summary>
        private void Tab_Change(object sender, RoutedEventArgs e)
        {
            // テキスト編集対象となったときに、全選択する
            TextBox atb = e.OriginalSource as TextBox;
            if (atb == null)
            {
                return;
            }

            atb.SelectAll();
            return;
        }
	}
}
