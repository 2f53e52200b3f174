// Stand-in for the capture devices (screen, camera, microphone) and their encoder: the recorded
// time is counted between Start and Pause/Stop, and FileMarge has ffmpeg write a video of that
// length from its test sources (the device names are ffmpeg lavfi sources, see CaptureDeviceViewer).
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using TalviTec.DorvaVik.Framework;

namespace TalviTec.DorvaVik.Author.Encode
{
	/// <summary>
	/// 録画時間を数え、その長さの映像を ffmpeg のテストソースから書き出すエンコーダ
	/// </summary>
	public abstract class TestSourceEncoder : ICaptureEncoder
	{
		private readonly Stopwatch _recordedTime = new Stopwatch();
		private readonly string _videoDevice;
		private readonly string _audioDevice;
		private readonly string _outputOptions;
		private readonly string _outputFile;
		private EncoderState _encoderState = EncoderState.Stopped;
		private long _mediaCount;

		/// <param name="videoDevice">映像ソース</param>
		/// <param name="audioDevice">音声ソース (null: 音声なし)</param>
		/// <param name="outputOptions">ffmpeg の出力オプション</param>
		/// <param name="outputFile">出力ファイル</param>
		protected TestSourceEncoder(string videoDevice, string audioDevice, string outputOptions, string outputFile)
		{
			_videoDevice = videoDevice;
			_audioDevice = audioDevice;
			_outputOptions = outputOptions;
			_outputFile = outputFile;
		}

		public event EventHandler EncoderStateChanged;

		public event ErrorEventHandler Error;

		public EncoderState EncoderState
		{
			get { return _encoderState; }
		}

		public long GetMediaCount
		{
			get { return _mediaCount; }
		}

		public virtual void Start()
		{
			if (_encoderState == EncoderState.Recording)
			{
				return;
			}
			// 一時停止からは続きを録画し、それ以外は録画し直す
			if (_encoderState != EncoderState.Paused)
			{
				_recordedTime.Reset();
				_mediaCount = 0;
			}
			_recordedTime.Start();
			SetState(EncoderState.Recording);
		}

		public void Pause()
		{
			if (_encoderState == EncoderState.Recording)
			{
				EndRecording();
				SetState(EncoderState.Paused);
			}
		}

		public virtual void Stop()
		{
			if (EndRecording())
			{
				SetState(EncoderState.Stopped);
			}
		}

		public void FileMarge()
		{
			string duration = (_recordedTime.ElapsedMilliseconds / 1000.0).ToString("0.###", CultureInfo.InvariantCulture);
			string arguments = string.Format("-y -v error -f lavfi -i {0}=duration={1}:size=320x240:rate=15", _videoDevice, duration);
			if (_audioDevice != null)
			{
				arguments += string.Format(" -f lavfi -i {0}=duration={1}", _audioDevice, duration);
			}
			arguments += string.Format(" {0} \"{1}\"", _outputOptions, _outputFile);

			var startInfo = new ProcessStartInfo("ffmpeg", arguments);
			startInfo.UseShellExecute = false;
			startInfo.RedirectStandardError = true;
			using (Process ffmpeg = Process.Start(startInfo))
			{
				string message = ffmpeg.StandardError.ReadToEnd();
				ffmpeg.WaitForExit();
				if (ffmpeg.ExitCode != 0)
				{
					throw new MdApplicationException(message.Trim());
				}
			}
			SetState(EncoderState.EncodeDone);
		}

		public void Dispose()
		{
		}

		/// <summary>
		/// 録画中なら録画区間を終える
		/// </summary>
		/// <returns>録画中または一時停止中だった</returns>
		protected bool EndRecording()
		{
			if (_encoderState == EncoderState.Recording)
			{
				_recordedTime.Stop();
				_mediaCount++;
			}
			return _encoderState == EncoderState.Recording || _encoderState == EncoderState.Paused;
		}

		protected void SetState(EncoderState state)
		{
			_encoderState = state;
			if (EncoderStateChanged != null)
			{
				EncoderStateChanged(this, EventArgs.Empty);
			}
		}

		protected void OnError(Exception exception)
		{
			if (Error != null)
			{
				Error(this, new ErrorEventArgs(exception));
			}
		}
	}
}
