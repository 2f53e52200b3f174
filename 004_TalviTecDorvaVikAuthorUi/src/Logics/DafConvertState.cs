/*
 * Reports progress for a DaF export by estimating its duration up front, then counting elapsed
 * time with a timer and turning the ratio into a percentage. The constructor computes the estimate
 * from the source video's media type and file size, or a fixed figure, reads the tick interval,
 * subscribes to the manager's completion event and starts the timer. Each tick adds one interval
 * to the elapsed total and raises StateCanged; the completion handler stops the timer, maps the
 * outcome to a final ProgressState and raises StateCanged once more. Abort hands cancellation to
 * the manager.
 */
using System;
using System.Threading;
using System.ComponentModel;
using System.Configuration;

using TalviTec.DorvaVik.Framework;
using TalviTec.DorvaVik.Author.ProjectManager;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.DafConvert;
using TalviTec.DorvaVik.Author.ProjectConvert;

namespace TalviTec.DorvaVik.Author.Ui.Logics
{
	/// <summary>
	/// 案件のDaF書出し（変換）処理の進行状況を提供するクラスです。
	/// </summary>
	public class DafConvertState : IProcessState
	{
		/// <summary>
		/// 案件のDaF書出し（変換）処理状況が変化したときに発生するイベントです。
		/// </summary>
		public event ProgressStateChangedEventHandler StateCanged;

		/// <summary>
		/// 案件のDaF書出し（変換）処理が中止されたときに発生するイベントです。
		/// </summary>
		public event AbortEventHandler ProcessAbort;

		/// <summary>
		/// Tick interval default in milliseconds; the per-type weights below multiply the file size
		/// and OTHER_CONSTANT is a fixed estimate, both later multiplied by 1000; each of these can
		/// be replaced by an appSettings entry of the same name.
		/// </summary>
		private const long PROGRESS_INTERVAL = 3000;
		private const double MEDIA_CONSTANT_MPEG1 = 0.003;      // デフォルト値
		private const double MEDIA_CONSTANT_MPEG2 = 0.003;      // デフォルト値
		private const double MEDIA_CONSTANT_AVI   = 0.003;      // デフォルト値
		private const double MEDIA_CONSTANT_DV    = 0.003;      // デフォルト値
		private const double MEDIA_CONSTANT_WMF   = 0.003;      // デフォルト値
		private const double MEDIA_CONSTANT_OTHER = 0.003;      // デフォルト値
		private const long OTHER_CONSTANT = 60;                // デフォルト値
        /// <summary>
        /// Running progress is capped here so the bar stops short of full; only the completion
        /// handler produces 100.
        /// </summary>
        private const int PROGRESS_LIMIT = 90;		// プログレスバーの最大値


		private readonly long _completeTime;					// DaF出力にかかる時間を予測（ミリ秒単位）
		private readonly long _progressInterval;				// 案件のDaF書出し（変換）処理状況更新時間（DaF出力開始後、一定時間毎に処理状況を通知するための時間をミリ秒単位で指定）
		private readonly Timer _timer;							// タイマー
		private readonly IToolMgr _toolMgr;						// ToolMgr
		/// <summary>
		/// Sum of tick intervals rather than measured wall time; both the running percentage and
		/// the final elapsed-seconds text come from it.
		/// </summary>
		private long _currentTime;								// 累積経過時間

		private ProgressState _progressState;					// DaF書出し（変換）処理状況

		/// <summary>
		/// DaF書出し（変換）処理状況処理クラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="toolMgr">本製品のツール操作管理機能を操作する <see cref="IToolMgr"/> です。</param>
		public DafConvertState(IToolMgr toolMgr)
		{
			// 累積経過時間の初期化
			_currentTime = 0;

			_toolMgr = toolMgr;

			// If the estimate throws a COMException, _completeTime keeps its default 0, which
			// makes Update show PROGRESS_LIMIT from the first tick.
			try
			{
				_completeTime = GetCompleteTime();
			}
			catch (System.Runtime.InteropServices.COMException)
			{
				// 例外を無視して回避する。
			}
			// A missing or unparsable setting leaves the 3000 ms default.
			_progressInterval = GetProgressInterval();

			// DaF書出し（変換）処理状況プロパティの初期化
			_progressState = new ProgressState(
				CommonUiResource.MSG_DAF_CONVERT_STATE,							// outlineMessageStringFormat
				string.Format(CommonUiResource.MSG_DAF_CONVERT_STATE_DETAIL, '0'),	// detailMessageStringFormat
				CommonUiResource.MSG_DAF_CONVERT_STATE_IS_ABORT,					// abortConfirmationMessageStringFormat
				0);															// progress

			// 案件のDaF書出し（変換）完了のイベントを受け取る
			_toolMgr.CreateDafCompleted += new AsyncCompletedEventHandler(ToolMgr_CreateDafCompleted);

			// DaF書出し（変換）処理状況処理中のイベントを発生させるためのタイマーを作成
			TimerCallback timerCallback = new TimerCallback(Update);
			// A due time of 0 runs the first Update immediately on a thread-pool thread, so the
			// first report already counts one interval (3 seconds by default) and tick events are
			// raised off the caller's thread.
			_timer = new Timer(timerCallback, null, 0, _progressInterval);
		}


		/// <summary>
		/// データにかかる時間を計算する（ミリ秒単位）
		/// </summary>
		/// <returns>(long)データ処理にかかる時間（ミリ秒単位）</returns>
		private long GetCompleteTime()
		{
			long completeTime = 0;
			// Only a video project with a source video gets a size-based estimate; anything else
			// uses OTHER_CONSTANT. Example: FileSize 20,000 with weight 0.003 gives 60, returned
			// as 60,000 ms.
			if (_toolMgr.Project is IVideoProject && ((IVideoProject)_toolMgr.Project).SourceVideo != null)
			{
				// 入力動画ファイルの種類に応じて重みづけ
				IMediaFileInfo mediaInfo = new MediaFileInfo();
				mediaInfo.GetMediaInfo(((IVideoProject)_toolMgr.Project).SourceVideo.Path);
				// Each case applies the built-in weight first, then the setting if one exists; a
				// setting that fails to parse throws before the assignment, so the built-in result
				// stays. Unrecognised media types use the OTHER weight.
				switch (mediaInfo.MediaType)
				{
						case "MPEG1":
							// メディア重みづけ定数の計算
							completeTime = (long)(((double)mediaInfo.FileSize) * MEDIA_CONSTANT_MPEG1);
							// デフォルト値を使用してないか確認
							try
							{
								if (ConfigurationManager.AppSettings["MEDIA_CONSTANT_MPEG1"] != null)
								{
									// メディア重みづけ定数の計算
									completeTime = (long)(((double)mediaInfo.FileSize) * double.Parse(ConfigurationManager.AppSettings["MEDIA_CONSTANT_MPEG1"]));
								}
							}
							catch (Exception)
							{
								// ここで例外をスローしない
							}
							break;
						case "MPEG2":
							// メディア重みづけ定数の計算
							completeTime = (long)(((double)mediaInfo.FileSize) * MEDIA_CONSTANT_MPEG2);
							// デフォルト値を使用してないか確認
							try
							{
								if (ConfigurationManager.AppSettings["MEDIA_CONSTANT_MPEG2"] != null)
								{
									// メディア重みづけ定数の計算
									completeTime = (long)(((double)mediaInfo.FileSize) * double.Parse(ConfigurationManager.AppSettings["MEDIA_CONSTANT_MPEG2"]));
								}
							}
							catch (Exception)
							{
								// ここで例外をスローしない
							}
							break;
						case "AVI":
							// メディア重みづけ定数の計算
							completeTime = (long)(((double)mediaInfo.FileSize) * MEDIA_CONSTANT_AVI);
							// デフォルト値を使用してないか確認
							try
							{
								if (ConfigurationManager.AppSettings["MEDIA_CONSTANT_AVI"] != null)
								{
									// メディア重みづけ定数の計算
									completeTime = (long)(((double)mediaInfo.FileSize) * double.Parse(ConfigurationManager.AppSettings["MEDIA_CONSTANT_AVI"]));
								}
							}
							catch (Exception)
							{
								// ここで例外をスローしない
							}
							break;
						case "DV":
							// メディア重みづけ定数の計算
							completeTime = (long)(((double)mediaInfo.FileSize) * MEDIA_CONSTANT_DV);
							// デフォルト値を使用してないか確認
							try
							{
								if (ConfigurationManager.AppSettings["MEDIA_CONSTANT_DV"] != null)
								{
								// メディア重みづけ定数の計算
								completeTime = (long)(((double)mediaInfo.FileSize) * double.Parse(ConfigurationManager.AppSettings["MEDIA_CONSTANT_DV"]));
								}
							}
							catch (Exception)
							{
								// ここで例外をスローしない
							}
							break;
						case "WMF":
							// メディア重みづけ定数の計算
							completeTime = (long)(((double)mediaInfo.FileSize) * MEDIA_CONSTANT_WMF);
							// デフォルト値を使用してないか確認
							try
							{
								if (ConfigurationManager.AppSettings["MEDIA_CONSTANT_WMF"] != null)
								{
								// メディア重みづけ定数の計算
								completeTime = (long)(((double)mediaInfo.FileSize) * double.Parse(ConfigurationManager.AppSettings["MEDIA_CONSTANT_WMF"]));
								}
							}
							catch (Exception)
							{
								// ここで例外をスローしない
							}
							break;
						// その他の形式
						default:
							// メディア重みづけ定数の計算
							completeTime = (long)(((double)mediaInfo.FileSize) * MEDIA_CONSTANT_OTHER);
							// デフォルト値を使用してないか確認
							try
							{
								if (ConfigurationManager.AppSettings["MEDIA_CONSTANT_OTHER"] != null)
								{
								// メディア重みづけ定数の計算
								completeTime = (long)(((double)mediaInfo.FileSize) * double.Parse(ConfigurationManager.AppSettings["MEDIA_CONSTANT_OTHER"]));
								}
							}
							catch (Exception)
							{
								// ここで例外をスローしない
							}
							break;
					}
			}
			else
			{
				completeTime = OTHER_CONSTANT;
				// デフォルト値を使用してないか確認
				try
				{
					if (ConfigurationManager.AppSettings["OTHER_CONSTANT"] != null)
					{
						completeTime = long.Parse(ConfigurationManager.AppSettings["OTHER_CONSTANT"]);
					}
				}
				catch (Exception)
				{
					// ここで例外をスローしない
				}
			}
			// Scales the estimate to milliseconds, e.g. OTHER_CONSTANT 60 becomes 60,000.
			return completeTime * 1000;
		}

		/// <summary>
		/// 案件のDaF書出し（変換）処理状況更新時間を取得する
		/// </summary>
		/// <returns>(long)更新時間</returns>
		private long GetProgressInterval()
		{
			long interval = PROGRESS_INTERVAL;
			// デフォルト値を使用してないか確認
			try
			{
				if (ConfigurationManager.AppSettings["PROGRESS_INTERVAL"] != null)
				{
					interval = long.Parse(ConfigurationManager.AppSettings["PROGRESS_INTERVAL"]);
				}
			}
			catch (Exception)
			{
				// ここで例外をスローしない
			}
			return interval;
		}

		/// <summary>
		/// 案件のDaF書出し（変換）が終了したときに発生する処理
		/// </summary>
		/// <param name="sender">イベント送信先</param>
		/// <param name="e">非同期操作イベントの情報を格納するデータ</param>
		private void ToolMgr_CreateDafCompleted(object sender, AsyncCompletedEventArgs e)
		{
			// Detaches from the manager and disposes the timer, since no further ticks are needed
			// once the export has reported its end.
			_toolMgr.CreateDafCompleted -= new AsyncCompletedEventHandler(ToolMgr_CreateDafCompleted);
			_timer.Dispose();

			// Tests run from the specific abort and exclusion types to the general ones and the
			// first match chooses the message; abort and exclusion use fixed messages with the
			// original as inner exception, other application exceptions have their message
			// inserted into EX_DAF_CONVERT_STATE.
			if (e.Error is DafConvertAbortException || e.Error is AbortException)
			{
				_progressState = new ProgressState(new MdApplicationException(CommonUiResource.EX_DAF_CONVERT_STATE_ABORT, e.Error));
			}
			else if (e.Error is DafConvertExcludeException)
			{
				_progressState = new ProgressState(new MdApplicationException(CommonUiResource.EX_DAF_CONVERT_STATE_EXCLUDE, e.Error));
			}
			else if (e.Error is MdApplicationException)
			{
				_progressState = new ProgressState(new MdApplicationException(string.Format(CommonUiResource.EX_DAF_CONVERT_STATE, e.Error.Message), e.Error));
			}
			else if (e.Error != null)
			{
				_progressState = new ProgressState(e.Error);
			}
			else
			{
				// The success detail shows whole seconds of counted ticks, e.g. 20 ticks of 3000
				// ms give 60; the bool constructor sets progress 100.
				long time = _currentTime / 1000;
				_progressState = new ProgressState(
					CommonUiResource.MSG_DAF_CONVERT_STATE,
					string.Format(CommonUiResource.MSG_DAF_CONVERT_STATE_DETAIL, time),
					true);
			}

			if (StateCanged != null)
			{
				StateCanged(this, new ProgressStateEventArgs(_progressState));
			}
		}

		/// <summary>
		/// 案件のDaF書出し（変換）状況プロパティを更新するメソッド
		/// </summary>
		/// <param name="state">状態を示すオブジェクト</param>
		private void Update(object state)
		{
			// Once an error state is stored, later ticks leave it untouched.
			if (_progressState == null || _progressState.Error != null) return;

			// 累積経過時間に1回分の経過時間を加算する
			_currentTime += _progressInterval;

            // Starting from the cap means a zero estimate shows PROGRESS_LIMIT instead of dividing
            // by zero. Example: an estimate of 60,000 ms with 30,000 ms counted gives 50; at
            // 57,000 ms the 95 is cut to 90.
            int progress = PROGRESS_LIMIT;
            if (_completeTime > 0)
            {
                progress = (int)(100 * _currentTime / _completeTime);
            }
            if (progress > PROGRESS_LIMIT)
            {
                progress = PROGRESS_LIMIT;
            }

			// This constructor carries the abort confirmation text along with the percentage,
			// which it also clamps to 0 through 99.
			_progressState = new ProgressState(
				CommonUiResource.MSG_DAF_CONVERT_STATE,
				string.Format(CommonUiResource.MSG_DAF_CONVERT_STATE_DETAIL, _currentTime / 1000),
				CommonUiResource.MSG_DAF_CONVERT_STATE_IS_ABORT,
				progress);

			if (StateCanged != null)
			{
				StateCanged(this, new ProgressStateEventArgs(_progressState));
			}
		}

		/// <summary>
		/// 現在のDaF書出し（変換）状況を返します。
		/// </summary>
		/// <returns>現在のDaF書出し（変換）状況を示す <see cref="ProgressState"/> を返します。</returns>
		public ProgressState GetState()
		{
			// Returns the last stored state, which a timer tick may replace at any time.
			return _progressState;
		}

		/// <summary>
		/// DaF書出し（変換）処理をキャンセルします。
		/// </summary>
		public void Abort()
		{
			// Cancellation is delegated to the manager; if the completion then carries
			// DafConvertAbortException or AbortException, the handler reports
			// EX_DAF_CONVERT_STATE_ABORT.
			_toolMgr.CreateDafAbort();
		}
	}
}
