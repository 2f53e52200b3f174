using System;
using TalviTec.DorvaVik.Author.ProjectDataManager;

namespace TalviTec.DorvaVik.Author.UiHelper
{

	#region Event Handler

	/// <summary>
	/// 再生コマンド状態変更イベントデリゲート
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	public delegate void PlayerStatusChangedEventHandler(object sender, PlayerStatusEventArgs e);


	/// <summary>
	/// 再生位置変更イベントデリゲート
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	public delegate void PlayerTimeChangedEventHandler(object sender, PlayerTimeEventArgs e);


	/// <summary>
	/// 現在の再生ポイントのキャプション変更イベントデリゲート
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	public delegate void CurrentCaptionChangedEventHandler(object sender, CurrentCaptionEventArgs e);


	/// <summary>
	/// 現在の再生ポイントのキャプチャコマンド変更イベントデリゲート
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	public delegate void CurrentCaptureCommandChangedEventHandler(object sender, CurrentCaptureCommandEventArgs e);


	/// <summary>
	/// 現在の再生ポイントの同期コマンド変更イベントデリゲート
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	public delegate void CurrentSyncCommandChangedEventHandler(object sender, CurrentSyncCommandEventArgs e);


	/// <summary>
	/// 現在の再生ポイントのVoiceImageポインタ変更イベントデリゲート
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	public delegate void CurrentVoiceImagePointerChangedEventHandler(object sender, CurrentVoiceImagePointerEventArgs e);
	#endregion


	/// <summary>
	/// ビデオプレーヤーを制御するインターフェース
	/// </summary>
	public interface IPlayControl : IDisposable
	{
		#region Properties

		/// <summary>
		/// 現在の再生ステータス
		/// </summary>
		VideoPlayerStatus PlayerStatus
		{
			get;
		}


		/// <summary>
		/// 現在の再生位置
		/// </summary>
		long PlayerTime
		{
			get;
		}


		/// <summary>
		/// 現状の再生ポイントに動作中の同期コマンド（PPTの再生状態も考慮した結果）
		/// </summary>
		ISyncCommand CurrentSyncCommand
		{
			// This takes the slide-show playback state into account, unlike
			// CurrentExecutableSyncCommand.
			get;
		}

		
		/// <summary>
		/// 現状の再生ポイントに動作中の同期コマンド（PPTの再生状態は考慮されていない）
		/// </summary>
		ISyncCommand CurrentExecutableSyncCommand
		{
			// This ignores slide-show playback state, so it can differ from CurrentSyncCommand.
			get;
		}

		/// <summary>
		/// 現状の再生ポイントのキャプション
		/// </summary>
		CaptionData CurrentCaption
		{
			get;
		}


		/// <summary>
		/// 現状の再生ポイントのキャプチャ
		/// </summary>
		ICaptureCommand CurrentCaptureCommand
		{
			get;
		}


		/// <summary>
		/// 現状の再生ポイントのVoiceImageポインタ
		/// </summary>
		VoiceImagePointer CurrentVoiceImagePointer
		{
			get;
		}
		#endregion

		#region Event

		/// <summary>
		/// 再生ステータス変更イベント
		/// </summary>
		event PlayerStatusChangedEventHandler PlayerStatusChanged;


		/// <summary>
		/// 再生位置変更イベント
		/// </summary>
		event PlayerTimeChangedEventHandler PlayerTimeChanged;

		#endregion


		#region Method

		/// <summary>
		/// 再生ステータスを変更する
		/// </summary>
		/// <param name="playerStatus">再生ステータス</param>
		void SetVideoPlayerStatus(VideoPlayerStatus playerStatus);


		/// <summary>
		/// 再生位置を変更する
		/// </summary>
		/// <param name="playerTime">変更する再生位置</param>
		void SetVideoPlayerTime(long playerTime);

		#endregion
	
	
		#region Event

		/// <summary>
		/// 現在の再生ポイントに動作中の同期コマンド変更イベント
		/// </summary>
		event CurrentSyncCommandChangedEventHandler CurrentSyncCommandChanged;


		/// <summary>
		/// 現在の再生ポイントに動作中の再生可能な同期コマンド変更イベント
		/// </summary>
		event CurrentSyncCommandChangedEventHandler CurrentExecutableSyncCommandChanged;


		/// <summary>
		/// 現在の再生ポイントのキャプション変更イベント
		/// </summary>
		event CurrentCaptionChangedEventHandler CurrentCaptionChanged;


		/// <summary>
		/// 現在の再生ポイントのキャプチャコマンド変更イベント
		/// </summary>
		event CurrentCaptureCommandChangedEventHandler CurrentCaptureCommandChanged;


		/// <summary>
		/// 現在の再生ポイントのVoiceImageポインタ変更イベント
		/// </summary>
		event CurrentVoiceImagePointerChangedEventHandler CurrentVoiceImagePointerChanged;
		#endregion
	}
}
