/*
 * A layout page for the easy capture recording and preview screen that implements IAuthorWindow by
 * raising one event for each mode, selection or status call. When nothing is subscribed, each call
 * does nothing. The constructor only loads the XAML content and drops its three arguments, and
 * disposal only writes debug logs. When the splitter drag ends, the timeline grid height is saved
 * under the same setting that the edit layout writes, so the two pages share and overwrite one
 * stored value.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using TalviTec.DorvaVik.AuthorCommon.View;
using TalviTec.DorvaVik.Author.ProjectManager;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.DEPOAuthor.Model;
using TalviTec.DorvaVik.DEPOAuthor.Model.ViewHandler;
using TalviTec.DorvaVik.DEPOAuthor.Properties;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
    /// <summary>
    /// easy capture録画・プレビュー画面用 レイアウトページ
    /// </summary>
	public partial class EasyCapturePreviewLayout : UserControl, IAuthorWindow
	{
        /// <summary>
        /// Class-named logger, used only for the disposal trace messages.
        /// </summary>
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #region IAuthorWindowメンバ
        
        #region delegate

        /// <summary>
        /// ApplicationMode変更のdelegate
        /// </summary>
        /// <param name="mode">モード</param>
        public delegate void ApplicationModeChangedEventHandler(ApplicationMode mode);

        /// <summary>
        /// SetSelectedItemのdelegate
        /// </summary>
        /// <param name="selectedItem">選択中の子ウィンドウ</param>
        public delegate void SetSelectedItemChangedEventHandler(object selectedItem);

        /// <summary>
        /// SetStatusのdelegate
        /// </summary>
        /// <param name="status">ステータス文字列</param>
        public delegate void SetStatusChangedEventHandler(string status);

        #endregion

        #region イベントフィールド

        /// <summary>
        /// ApplicationMode変更時イベント
        /// </summary>
        public event ApplicationModeChangedEventHandler ApplicationModeChanged;

        /// <summary>
        /// 選択中の子ウィンドウ設定のイベント
        /// </summary>
        public event SetSelectedItemChangedEventHandler SelectedItemSetted;

        /// <summary>
        /// ステータスメッセージ設定のイベント
        /// </summary>
        public event SetStatusChangedEventHandler SetStatusSetted;

        #endregion

        #endregion

        #region デストラクタ、Disposeメソッド

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~EasyCapturePreviewLayout()
        {
            Logger.Debug("~EasyCapturePreviewLayout()");
            // Dispose(bool) is empty, so finalizing this page has no effect beyond the log line.
            Dispose(false);
        }

        /// <summary>
        /// Dispose時の処理
        /// </summary>
        public void Dispose()
        {
            Logger.Debug("EasyCapturePreviewLayout.Dispose()");
            Dispose(true);
            // Suppressing finalization means an explicitly disposed page never reaches the
            // finalizer's log line.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose時の処理
        /// </summary>
        /// <param name="disposing">管理対象解放要求フラグ</param>
        protected virtual void Dispose(bool disposing)
        {
        }

        #endregion

        #region コンストラクタ
		
		/// <summary>
        /// コンストラクタ
		/// </summary>
        /// <param name="authorMgr">オーサマネージャ</param> 
        /// <param name="commandProcessor">UIコマンドプロセッサ</param>
        /// <param name="playControl">プレイコントロール</param>
		public EasyCapturePreviewLayout(IAuthorMgr authorMgr, IUiCommandProcessor commandProcessor, IPlayControl playControl)
		{
			// None of the three constructor arguments is stored, so they have no effect on this
			// page.
			InitializeComponent();
		}
		
        #endregion

        #region メソッド

        #region IAuthorWindowのメソッド

        /// <summary>
        /// ApplicationMode変更イベントの実行
        /// </summary>
        /// <param name="mode">モード</param>
        public void SetApplicationMode(ApplicationMode mode)
        {
            // Calls ApplicationModeChanged only when a handler is attached, so with no subscribers
            // the mode passed in goes nowhere.
            if (ApplicationModeChanged != null)
            {
                ApplicationModeChanged(mode);
            }
        }

        /// <summary>
        /// 選択中の子ウィンドウ設定のイベント
        /// </summary>
        /// <param name="selectedItem">選択中の子ウィンドウ</param>
        public void SetSelectedItem(object selectedItem)
        {
            // Forwards the selected child window without checking it, so a null item reaches
            // subscribers as null.
            if (SelectedItemSetted != null)
            {
                SelectedItemSetted(selectedItem);
            }
        }

        /// <summary>
        /// ステータスメッセージ設定のイベント
        /// </summary>
        /// <param name="status">ステータスメッセージ</param>
        public void SetStatus(string status)
        {
            if (SetStatusSetted != null)
            {
                // Here the status delegate takes a string, unlike the edit layout's object
                // parameter, so handlers get the text already typed.
                SetStatusSetted(status);
            }
        }
        #endregion

        /// <summary>
        /// SplitDragCompletedイベント
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">DragCompletedEventArgs</param>
        private void gridVideoPlayer_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            //分割線が移動されたら、行の高さを保存する。
            Settings.Default.TimeLineLayoutSplitter = (int)(this.gridTimeLine.ActualHeight);
            // Each drag end saves the grid height to settings, truncated by the int cast: 240.9
            // becomes 240. The setting is TimeLineLayoutSplitter, the same one the edit layout
            // writes, so the last splitter moved on either page decides the stored value.
            Settings.Default.Save();
        }

        #endregion
	}
}
