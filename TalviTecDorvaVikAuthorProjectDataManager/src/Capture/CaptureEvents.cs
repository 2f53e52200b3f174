using System;
using System.Collections.Generic;

namespace TalviTec.DorvaVik.Author.ProjectDataManager
{
    /// <summary>
    /// キャプチャ画像取り込みの進捗イベント（画像1つごと）
    /// </summary>
    public delegate void CaptureImageImportProgressChangedEventHandler(object sender, CaptureImageImportProgressChangedEventArgs e);

    /// <summary>
    /// キャプチャ画像取り込みの進捗イベント引数
    /// </summary>
    public class CaptureImageImportProgressChangedEventArgs : EventArgs
    {
        public CaptureImageImportProgressChangedEventArgs(CaptureInfo captInfo, Exception exception)
        {
            CaptInfo = captInfo;
            Exception = exception;
        }

        /// <summary>
        /// 取り込んだキャプチャ画像（指定されたもの）
        /// </summary>
        public CaptureInfo CaptInfo { get; private set; }

        /// <summary>
        /// 取り込みに失敗したときの例外（成功は null）
        /// </summary>
        public Exception Exception { get; private set; }
    }

    /// <summary>
    /// キャプチャ画像削除イベント
    /// </summary>
    public delegate void CaptureImageRemovedEventHandler(object sender, CaptureImageRemovedEventArgs e);

    /// <summary>
    /// キャプチャ画像削除イベント引数
    /// </summary>
    public class CaptureImageRemovedEventArgs : EventArgs
    {
        public CaptureImageRemovedEventArgs(CaptureInfo captureInfo)
        {
            CaptureInfo = captureInfo;
        }

        /// <summary>
        /// 削除したキャプチャ画像
        /// </summary>
        public CaptureInfo CaptureInfo { get; private set; }
    }

    /// <summary>
    /// キャプチャ画像更新イベント
    /// </summary>
    public delegate void CaptureUpdatedEventHandler(object sender, CaptureUpdatedEventArgs e);

    /// <summary>
    /// キャプチャ画像更新イベント引数
    /// </summary>
    public class CaptureUpdatedEventArgs : EventArgs
    {
        public CaptureUpdatedEventArgs(CaptureInfo captureInfo)
        {
            CaptureInfo = captureInfo;
        }

        /// <summary>
        /// 更新したキャプチャ画像
        /// </summary>
        public CaptureInfo CaptureInfo { get; private set; }
    }

    /// <summary>
    /// キャプチャコマンド1つの更新イベント
    /// </summary>
    public delegate void CaptureCommandUpdatedEventHandler(object sender, CaptureCommandUpdatedEventArgs e);

    /// <summary>
    /// キャプチャコマンド1つの更新イベント引数
    /// </summary>
    public class CaptureCommandUpdatedEventArgs : EventArgs
    {
        public CaptureCommandUpdatedEventArgs(ICaptureCommand captureCommand)
        {
            CaptureCommand = captureCommand;
        }

        /// <summary>
        /// 追加・更新したコマンド
        /// </summary>
        public ICaptureCommand CaptureCommand { get; private set; }
    }

    /// <summary>
    /// キャプチャコマンドの状態更新イベント
    /// </summary>
    public delegate void CaptureCommandsUpdatedEventHandler(object sender, CaptureCommandsUpdatedEventArgs e);

    /// <summary>
    /// キャプチャコマンドの状態更新イベント引数
    /// </summary>
    public class CaptureCommandsUpdatedEventArgs : EventArgs
    {
        public CaptureCommandsUpdatedEventArgs(IEnumerable<ICaptureCommand> captureCommands)
        {
            CaptureCommands = captureCommands;
        }

        /// <summary>
        /// 追加・更新したコマンド
        /// </summary>
        public IEnumerable<ICaptureCommand> CaptureCommands { get; private set; }
    }
}
