/*
 * Lets the user add a time index to a video project or edit an existing one, entering the position
 * as hour, minute, second and tenths-of-a-second boxes plus a title. The add constructor fills the
 * boxes from the player's current time. The edit constructor fills them from the given item and
 * keeps its exact position in IndexTime. Each box's TextChanged handler shows or hides that box's
 * error icon, and the handler attached to _checkEditControl's WatchControlChanged event decides
 * whether OK is enabled. OK turns the boxes into milliseconds and rejects positions past the
 * project's total duration. It then runs an add or update command through _commandProcessor, and
 * UpdatesTime decides whether an edited item takes the box value or its original position.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using log4net;
using TalviTec.DorvaVik.AuthorCommon.ViewModel;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.DEPOAuthor.Properties;
using TalviTec.DorvaVik.Framework;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
	/// <summary>
	/// インデックス指定ダイアログ
	/// </summary>
	public partial class TimeIndexSettingDialog : Window, IDisposable
	{
		#region page private members

		private static readonly ILog Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// 文字列入力チェッククラス
		/// </summary>
		private CheckEditControl _checkEditControl;

		/// <summary>
		/// Undo/ Redo管理クラス
		/// </summary>
		private IUiCommandProcessor _commandProcessor;

		/// <summary>
		/// プロジェクトデータ
		/// </summary>
		private IVideoProject _project;

		/// <summary>
		/// 対象のインデックス
		/// </summary>
		private TimeIndexItem _timeIndex;

		#endregion

		#region page public methods

		#region destructor

		~TimeIndexSettingDialog()
		{
			Logger.Debug("~TimeIndexSettingDialog()");
			// Called from the finalizer with false, so Dispose(bool) releases nothing here; the
			// objects it would release may already have been finalized.
			Dispose(false);
		}

		#endregion

		#region Implementation of IDisposable

		/// <summary>
		/// インスタンスのリソースを開放する。
		/// </summary>
		public void Dispose()
		{
			Logger.Debug("TimeIndexSettingDialog().Dispose");
			Dispose(true);
			// Dispose(true) has already done the cleanup, so the finalizer is suppressed to keep
			// it from running again.
			GC.SuppressFinalize(this);
		}

		#endregion

		/// <summary>
		/// インデックス追加ダイアログコンストラクタ
		/// </summary>
		public TimeIndexSettingDialog(IVideoProject project, IUiCommandProcessor commandProcessor, IPlayControl playControl)
		{
			InitializeComponent();
			// Playback is paused first, and then PlayerTime fills the time boxes as the default
			// position for the new index.
			playControl.SetVideoPlayerStatus(VideoPlayerStatus.Pause);

			_project = project;
			_commandProcessor = commandProcessor;
			_timeIndex = null;

			_checkEditControl = new CheckEditControl();
			SetValueTextTime(playControl.PlayerTime);

			// In add mode the OK button's state is first computed by this handler, once
			// _checkEditControl raises the event.
			_checkEditControl.WatchControlChanged += AddTimeIndexSettingDialog_WatchControlChanged;

			// SetAccessKey appends to the label text each time it runs, so it must run only once
			// per dialog.
			SetAccessKey();
		}

		/// <summary>
		/// インデックス変更ダイアログコンストラクタ
		/// </summary>
		/// <param name="project">プロジェクトデータ</param>
		/// <param name="commandProcessor">Undo/ Redo管理クラス</param>
		/// <param name="playControl">プレイヤ操作クラス</param>
		/// <param name="timeIndex">変更対象インデックス</param>
		public TimeIndexSettingDialog(IVideoProject project, IUiCommandProcessor commandProcessor, IPlayControl playControl, TimeIndexItem timeIndex)
		{
			InitializeComponent();
			playControl.SetVideoPlayerStatus(VideoPlayerStatus.Pause);

			_project = project;
			_commandProcessor = commandProcessor;
			_timeIndex = timeIndex;

			_checkEditControl = new CheckEditControl();
			// Setting the text boxes raises their TextChanged handlers, which set UpdatesTime to
			// true. It is reset afterwards, so only a later edit makes the position come from the
			// boxes.
			SetValueTextTime(timeIndex.Position);
			SetValueTextTitle(timeIndex.Title);
			UpdatesTime = false;

			// IndexTime keeps full millisecond precision, which the boxes cannot show. For
			// example, a position of 12345 ms displays as 0:0:12.3 and would read back from the
			// boxes as 12300. Keeping it lets a title-only edit preserve 12345.
			IndexTime = timeIndex.Position;

			_checkEditControl.WatchControlChanged += NewTimeIndexSettingDialog_WatchControlChanged;

			// When the dialog opens in edit mode, the range check (CheckTimeAll) is not part of the
			// initial enabling of OK; the duration check in btnOK_Click still applies.
			bool isEnable = CheckAllTimeInput() &&
							CheckTimeNumeric(txtHour) &&
							CheckTimeNumeric(txtMinute) &&
							CheckTimeNumeric(txtSecond) &&
							CheckTimeNumeric(txtMillSecond) &&
							CheckTitle();
			btnOK.IsEnabled = isEnable;
			SetAccessKey();
		}

		/// <summary>
		///   Hot_key（アクセスキー）を表に表示される様に設定するメソッド
		/// </summary>
		private void SetAccessKey()
		{
			// The hotkey texts are appended to whatever text the labels already hold.
			lblTime.Content = lblTime.Content.ToString() + Properties.Resources.LABEL_HOTKEY_T;
			lblTitle.Content = lblTitle.Content.ToString() + Properties.Resources.LABEL_HOTKEY_W;
		}

		private void timeIndexDialog_Loaded(object sender, RoutedEventArgs e)
		{
			// Setting the boxes in the constructor may already have shown error icons through the
			// TextChanged handlers. All icons are hidden here so the dialog opens without any.
			imgErrorHour.Visibility = Visibility.Hidden;
			imgErrorMinute.Visibility = Visibility.Hidden;
			imgErrorSecond.Visibility = Visibility.Hidden;
			imgErrorMillSecond.Visibility = Visibility.Hidden;
			imgErrorTitle.Visibility = Visibility.Hidden;

			// All four time boxes share lblTime, and the title box uses lblTitle.
			_checkEditControl.SetControl(txtHour, lblTime);
			_checkEditControl.SetControl(txtMinute, lblTime);
			_checkEditControl.SetControl(txtSecond, lblTime);
			_checkEditControl.SetControl(txtMillSecond, lblTime);
			_checkEditControl.SetControl(txtTitle, lblTitle);
		}

		/// <summary>
		/// ダイアログの入力欄の文字が変更されるたびに発生
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void AddTimeIndexSettingDialog_WatchControlChanged(object sender, EventArgs e)
		{
			// The checks stop at the first failure. First, all four boxes must be non-blank after
			// trimming, and then each must parse as an int. Next come the ranges (hour 0–9, minute
			// and second 0–59, tenths 0–9), and last a non-blank title.
			bool isEnable = CheckAllTimeInput() &&
							CheckTimeNumeric(txtHour) &&
							CheckTimeNumeric(txtMinute) &&
							CheckTimeNumeric(txtSecond) &&
							CheckTimeNumeric(txtMillSecond) &&
							CheckTimeAll() &&
							CheckTitle();
			btnOK.IsEnabled = isEnable;
		}

		void NewTimeIndexSettingDialog_WatchControlChanged(object sender, EventArgs e)
		{
			// This is the same chain as the add-mode handler. Once it runs in edit mode, the range
			// check also counts, which the constructor's first check left out.
			bool isEnable = CheckAllTimeInput() &&
							CheckTimeNumeric(txtHour) &&
							CheckTimeNumeric(txtMinute) &&
							CheckTimeNumeric(txtSecond) &&
							CheckTimeNumeric(txtMillSecond) &&
							CheckTimeAll() &&
							CheckTitle();
			btnOK.IsEnabled = isEnable;
		}

		private void btnOK_Click(object sender, RoutedEventArgs e)
		{
			// GetTimeIndexPosition throws ArgumentException if any box does not parse. OK is
			// enabled only when all four parse, so it is not expected to throw here.
			var duration = _project.SourceLayers.GetAllDuration();
			IUiCommand command = null;
			TimeIndexItem newTiemIndex = new TimeIndexItem();

			if (GetTimeIndexPosition() > duration)
			{
				// The fixed base date only carries the duration so it can be formatted as a time
				// with the resource format string.
				var baseTime = new DateTime(2000, 1, 1);
				var duration_second = new TimeSpan(0, 0, 0, 0, (int)duration);
				string max = baseTime.Add(duration_second).ToString(Properties.Resources.TIME_CODE_FORMAT_DECI_SEC);
				MessageBox.Show(string.Format(Properties.Resources.MSG_TIMEINDEX_SET_ERROR,max), Properties.Resources.TITLE_MSG, MessageBoxButton.OK, MessageBoxImage.Error);
				// The dialog stays open so the user can correct the position.
				return;
			}
			//TimeIndex変更
			if (_timeIndex != null)
			{
				// The item passed to the constructor is changed directly, and the new
				// TimeIndexItem created above is not used in this branch.
				newTiemIndex = _timeIndex;
				// UpdatesTime is true only if a time box changed after construction. Otherwise the
				// original millisecond position is kept instead of the tenth-rounded box value.
				if(UpdatesTime)
				{
					newTiemIndex.Position = GetTimeIndexPosition();
				}
				else
				{
					newTiemIndex.Position = IndexTime;
				}
				newTiemIndex.Title = txtTitle.Text;
				command = new UpdateTimeIndexUiCommand(_project,newTiemIndex );


			}

			//TimeIndex追加
			else
			{
				newTiemIndex.Title = txtTitle.Text;
				newTiemIndex.Position = GetTimeIndexPosition();
				newTiemIndex.Description = string.Empty;
				// A new index gets an empty description and takes its position from the boxes,
				// regardless of UpdatesTime.
				command = new AddTimeIndexUiCommand(_project, newTiemIndex);
			}
			//コマンドを登録
			try
			{
				// Only MdApplicationException is caught: its message is shown and the dialog stays
				// open. Any other exception propagates, and Close is reached only when Do returns
				// normally.
				_commandProcessor.Do(command, true);
			}
			catch (MdApplicationException exception)
			{
				MessageBox.Show(exception.Message, Properties.Resources.TITLE_MSG, MessageBoxButton.OK, MessageBoxImage.Error,
				                MessageBoxResult.None);
				return;
			}
			Close();
		}

		private void btnCancel_Click(object sender, RoutedEventArgs e)
		{
			Close();
		}

		private string GetTextValue(TextBox textBox)
		{
			if (txtTitle.Text != null)
			{
				// The result is trimmed, so a box holding only spaces counts as empty for
				// CheckTitle and the CheckHour family.
				return textBox.Text.Trim();
			}
			return null;
		}
		/// <summary>
		/// タイトルがからかどうか
		/// </summary>
		/// <returns></returns>
		private bool CheckTitle()
		{
			return GetTextValue(txtTitle) != string.Empty;
		}
		/// <summary>
		/// 数値が入ってきているかどうか（刻み＝ミリ秒以外）
		/// </summary>
		/// <param name="textbox">入力した値</param>
		/// <returns></returns>
		private bool CheckTimeNumeric(TextBox textbox)
		{
			int durationSecond;
			// int.TryParse tolerates surrounding whitespace and a sign, so "-3" passes here; the
			// range checks reject it.
			return int.TryParse(textbox.Text,out durationSecond);
		}

		/// <summary>
		/// 数値が入ってきているかどうかおよび範囲を超えていないかどうか（時間）
		/// </summary>
		/// <returns></returns>
		private bool CheckHourNumeric()
		{
			int durationSecond;
			// A failed parse leaves 0 in the out value, so this method alone accepts non-numeric
			// text. CheckTimeNumeric catches that case wherever both are used.
			int.TryParse(txtHour.Text, out durationSecond);
			// Only one digit of hours is allowed.
			if (0 <= durationSecond && durationSecond <= 9)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// 数値が入ってきているかどうかおよび範囲を超えていないかどうか（分）
		/// </summary>
		/// <returns></returns>
		private bool CheckMinuteNumeric()
		{
			int durationSecond;
			int.TryParse(txtMinute.Text, out durationSecond);
			if (0 <= durationSecond && durationSecond <= 59)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// 数値が入ってきているかどうかおよび範囲を超えていないかどうか（秒）
		/// </summary>
		/// <returns></returns>
		private bool CheckSecondNumeric()
		{
			int durationSecond;
			int.TryParse(txtSecond.Text, out durationSecond);
			if (0 <= durationSecond && durationSecond <= 59)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// 数値が入ってきているかどうかおよび範囲を超えていないかどうか（刻み＝ミリ秒秒）
		/// </summary>
		/// <returns></returns>
		private bool CheckMillSecondNumeric()
		{
			int durationSecond;
			int.TryParse(txtMillSecond.Text, out durationSecond);
			// This box holds tenths of a second: 0–9, multiplied by 100 in GetTimeIndexPosition.
			if (0 <= durationSecond && durationSecond <= 9)
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// 時間が入ってきているかどうか
		/// </summary>
		/// <returns></returns>
		private bool CheckHour()
		{
			return GetTextValue(txtHour) != string.Empty;
		}
		/// <summary>
		/// 分が入ってきているかどうか
		/// </summary>
		/// <returns></returns>
		private bool CheckMinute()
		{
			return GetTextValue(txtMinute) != string.Empty;
		}
		/// <summary>
		/// 秒が入ってきているかどうか
		/// </summary>
		/// <returns></returns>
		private bool CheckSecond()
		{
			return GetTextValue(txtSecond) != string.Empty;
		}
		/// <summary>
		/// 刻みが入ってきているかどうか
		/// </summary>
		/// <returns></returns>
		private bool CheckMillSecond()
		{
			return GetTextValue(txtMillSecond) != string.Empty;
		}
		/// <summary>
		/// すべて入ってきているかどうか
		/// </summary>
		/// <returns></returns>
		private bool CheckAllTimeInput()
		{
			return CheckHour() && CheckMinute() && CheckSecond() && CheckMillSecond();
		}
		/// <summary>
		/// すべて入ってきているかどうかおよび範囲を超えていないかどうか
		/// </summary>
		/// <returns></returns>
		private bool CheckTimeAll()
		{
			return CheckHourNumeric() && CheckMinuteNumeric() && CheckSecondNumeric() && CheckMillSecondNumeric();
		}

		private void txtHour_TextChanged(object sender, TextChangedEventArgs e)
		{

			// Any change to this box, including the programmatic one in the constructors, marks
			// the position as coming from the boxes.
			UpdatesTime = true;
			// The order of checks decides the tooltip. "12" fails the range check and gets the
			// numeric message. "  " passes the range check as 0 and then fails CheckHour, so it
			// gets the empty message. "ab" passes both, then fails CheckTimeNumeric and gets the
			// numeric message.
			if (txtHour.Text.Length < 1)
			{
				imgErrorHour.Visibility = Visibility.Visible;
				imgErrorHour.ToolTip = Properties.Resources.MSG_TIMEINDEX_DIALOG_EMPTY;
				return;
			}
			if (!CheckHourNumeric())
			{
				imgErrorHour.Visibility = Visibility.Visible;
				imgErrorHour.ToolTip = Properties.Resources.MSG_TIMEINDEX_DIALOG_NUMERIC;
				return;
			}
			if (!CheckHour())
			{
				imgErrorHour.Visibility = Visibility.Visible;
				imgErrorHour.ToolTip = Properties.Resources.MSG_TIMEINDEX_DIALOG_EMPTY;
				return;
			}
			if (!CheckTimeNumeric(txtHour))
			{
				imgErrorHour.Visibility = Visibility.Visible;
				imgErrorHour.ToolTip = Properties.Resources.MSG_TIMEINDEX_DIALOG_NUMERIC;
				return;
			}

			imgErrorHour.Visibility = Visibility.Hidden;
			imgErrorHour.ToolTip = null;
		}

		private void txtMinute_TextChanged(object sender, TextChangedEventArgs e)
		{
			UpdatesTime = true;
			if (txtMinute.Text.Length < 1)
			{
				imgErrorMinute.Visibility = Visibility.Visible;
				imgErrorMinute.ToolTip = Properties.Resources.MSG_TIMEINDEX_DIALOG_EMPTY;
				return;
			}
			// Minutes and seconds use their own range message, unlike hours and tenths.
			if (!CheckMinuteNumeric())
			{
				imgErrorMinute.Visibility = Visibility.Visible;
				imgErrorMinute.ToolTip = Properties.Resources.MSG_TIMEINDEX_DIALOG_SECOND_MINUTENUMERIC;
				return;
			}
			if (!CheckMinute())
			{
				imgErrorMinute.Visibility = Visibility.Visible;
				imgErrorMinute.ToolTip = Properties.Resources.MSG_TIMEINDEX_DIALOG_EMPTY;
				return;
			}
			if (!CheckTimeNumeric(txtMinute))
			{
				imgErrorMinute.Visibility = Visibility.Visible;
				imgErrorMinute.ToolTip = Properties.Resources.MSG_TIMEINDEX_DIALOG_SECOND_MINUTENUMERIC;
				return;
			}

			imgErrorMinute.Visibility = Visibility.Hidden;
			imgErrorMinute.ToolTip = null;
		}

		private void txtSecond_TextChanged(object sender, TextChangedEventArgs e)
		{
			UpdatesTime = true;
			if (txtSecond.Text.Length < 1)
			{
				imgErrorSecond.Visibility = Visibility.Visible;
				imgErrorSecond.ToolTip = Properties.Resources.MSG_TIMEINDEX_DIALOG_EMPTY;
				return;
			}
			if (!CheckSecondNumeric())
			{
				imgErrorSecond.Visibility = Visibility.Visible;
				imgErrorSecond.ToolTip = Properties.Resources.MSG_TIMEINDEX_DIALOG_SECOND_MINUTENUMERIC;
				return;
			}
			if (!CheckSecond())
			{
				imgErrorSecond.Visibility = Visibility.Visible;
				imgErrorSecond.ToolTip = Properties.Resources.MSG_TIMEINDEX_DIALOG_EMPTY;
				return;
			}
			if (!CheckTimeNumeric(txtSecond))
			{
				imgErrorSecond.Visibility = Visibility.Visible;
				imgErrorSecond.ToolTip = Properties.Resources.MSG_TIMEINDEX_DIALOG_SECOND_MINUTENUMERIC;
				return;
			}

			imgErrorSecond.Visibility = Visibility.Hidden;
			imgErrorSecond.ToolTip = null;
		}

		private void txtMillSecond_TextChanged(object sender, TextChangedEventArgs e)
		{
			// The check order and its outcomes follow txtHour_TextChanged, with the same range of
			// 0–9.
			UpdatesTime = true;
			if (txtMillSecond.Text.Length < 1)
			{
				imgErrorMillSecond.Visibility = Visibility.Visible;
				imgErrorMillSecond.ToolTip = Properties.Resources.MSG_TIMEINDEX_DIALOG_EMPTY;
				return;
			}
			if (!CheckMillSecondNumeric())
			{
				imgErrorMillSecond.Visibility = Visibility.Visible;
				imgErrorMillSecond.ToolTip = Properties.Resources.MSG_TIMEINDEX_DIALOG_NUMERIC;
				return;
			}
			if (!CheckMillSecond())
			{
				imgErrorMillSecond.Visibility = Visibility.Visible;
				imgErrorMillSecond.ToolTip = Properties.Resources.MSG_TIMEINDEX_DIALOG_EMPTY;
				return;
			}
			if (!CheckTimeNumeric(txtMillSecond))
			{
				imgErrorMillSecond.Visibility = Visibility.Visible;
				imgErrorMillSecond.ToolTip = Properties.Resources.MSG_TIMEINDEX_DIALOG_NUMERIC;
				return;
			}

			imgErrorMillSecond.Visibility = Visibility.Hidden;
			imgErrorMillSecond.ToolTip = null;
		}

		private void txtTitle_TextChanged(object sender, TextChangedEventArgs e)
		{
			// Title edits do not set UpdatesTime, so changing only the title keeps the original
			// position.
			if (CheckTitle())
			{
				imgErrorTitle.Visibility = Visibility.Hidden;
				imgErrorTitle.ToolTip = null;
			}
			else
			{
				imgErrorTitle.Visibility = Visibility.Visible;
				imgErrorTitle.ToolTip = Properties.Resources.MSG_TIMEINDEX_DIALOG_TITLE;
			}
		}

		/// <summary>
		/// テキストボックスに初期値を表示するメソッド（パラメータはミリ秒）
		/// </summary>
		/// <param name="position"></param>
		private void SetValueTextTime(long position)
		{
			// Only the Hours component is shown, so whole days of a position of 24 hours or more
			// are dropped. Tenths are truncated, not rounded: 12345 ms becomes 0, 0, 12 and 3.
			var timeIndexPosition = new TimeSpan(0, 0, 0, 0, (int)position);
			txtHour.Text = timeIndexPosition.Hours.ToString();
			txtMinute.Text = timeIndexPosition.Minutes.ToString();
			txtSecond.Text = timeIndexPosition.Seconds.ToString();
			txtMillSecond.Text = (timeIndexPosition.Milliseconds / 100).ToString();
		}

		/// <summary>
		/// タイトルのテキストボックスに初期値を表示するメソッド
		/// </summary>
		/// <param name="title"></param>
		private void SetValueTextTitle(string title)
		{
			txtTitle.Text = title;
		}

		/// <summary>
		/// テキストボックスの入力値からインデックスに入力する値を生成し返す
		/// </summary>
		/// <returns></returns>
		private long GetTimeIndexPosition()
		{
			// The non-short-circuit & makes all four TryParse calls run. All four out variables
			// are then definitely assigned when the TimeSpan below uses them.
			var flag =
				int.TryParse(txtHour.Text, out var hour) &
				int.TryParse(txtMinute.Text, out var minute) &
				int.TryParse(txtSecond.Text, out var second) &
				int.TryParse(txtMillSecond.Text, out var milliSecond);

			if (!flag)
			{
				throw new ArgumentException();
			}

			// For example, boxes 1, 2, 3 and 4 give 3600000 + 120000 + 3000 + 400 = 3723400 ms.
			var timeIndexPosition = new TimeSpan(0, hour, minute, second, milliSecond * 100);

			return (long)timeIndexPosition.TotalMilliseconds;
		}

		private void SetControlForDirty()
		{
			_checkEditControl.SetControl(txtHour, lblTime);
			_checkEditControl.SetControl(txtMinute, lblTime);
			_checkEditControl.SetControl(txtSecond, lblTime);
			_checkEditControl.SetControl(txtMillSecond, lblTime);
		}

		private void timeIndexDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}

		#endregion

		#region page public members

		/// <summary>
		/// 対象のインデックスのプロパティ
		/// </summary>
		public long IndexTime
		{
			// Set only by the edit constructor, to the item's original position; btnOK_Click uses
			// it when UpdatesTime is false.
			get;
			set;
		}

		public bool UpdatesTime
		{
			// This is set to true by the four time-box TextChanged handlers, and the edit
			// constructor resets it to false after filling the boxes.
			get;
			set;
		}

		#endregion

		#region page protected methods

		protected virtual void Dispose(bool disposing)
		{
			// Only the explicit Dispose path unsubscribes from and disposes _checkEditControl and
			// drops the project and command processor references.
			if (disposing)
			{
				if (_checkEditControl != null)
				{
					_checkEditControl.WatchControlChanged -=
						AddTimeIndexSettingDialog_WatchControlChanged;
					_checkEditControl.Dispose();
				}

				if (_commandProcessor != null)
				{
					_commandProcessor = null;
				}
                if (_project != null)
                {
                    _project = null;
                }
			}
		}

		#endregion
	}
}
