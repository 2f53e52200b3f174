/*
 * A layout page for the easy capture edit screen that implements IAuthorWindow by re-raising its
 * mode, selection and status calls as events. Its status event is declared with an object
 * parameter, so handlers receive the string typed as object. The constructor only loads the XAML
 * content and ignores its three arguments, and disposal does no more than log. The page's one
 * behaviour of its own is saving the timeline grid's height to the application settings whenever
 * the splitter drag ends.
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
    /// easy capture編集画面用 レイアウトページ
    /// </summary>
	public partial class EasyCaptureEditLayout : UserControl, IAuthorWindow
	{
        /// <summary>
        /// Class-named logger, used only in the finalizer and Dispose.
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
        /// <param name="status">ステータスメッセージ</param>
        public delegate void SetStatusChangedEventHandler(object status);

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
        ~EasyCaptureEditLayout()
        {
            Logger.Debug("~EasyCaptureEditLayout()");
            // With false, the empty Dispose(bool) does nothing, so finalization only leaves a
            // debug line.
            Dispose(false);
        }

        /// <summary>
        /// Dispose時の処理
        /// </summary>
        public void Dispose()
        {
            Logger.Debug("EasyCaptureEditLayout.Dispose()");
            Dispose(true);
            // Suppressing finalization means the finalizer's log line does not appear after an
            // explicit Dispose.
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
		public EasyCaptureEditLayout(IAuthorMgr authorMgr, IUiCommandProcessor commandProcessor, IPlayControl playControl)
		{
			// The author manager, command processor and play control are not kept, so nothing in
			// this page can reach them after construction.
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
            // Raises ApplicationModeChanged only if something has subscribed; otherwise the mode
            // change is ignored here.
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
            // Passes the selected child window through as it is, including null.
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
                // The string is passed to a handler declared with an object parameter, so
                // subscribers must cast it back to read it as text.
                SetStatusSetted(status);
            }
        }
        #endregion

        #region privateメソッド

        /// <summary>
        /// SplitDragCompletedイベント
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">DragCompletedEventArgs</param>
        private void gsTimeLine_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            //分割線が移動されたら、行の高さを保存する。
            Settings.Default.TimeLineLayoutSplitter = (int)(this.gridTimeLine.ActualHeight);
            // The setting is saved to disk at the end of every drag, not only at shutdown. The
            // height is cut to a whole number by the int cast, so 183.7 is stored as 183.
            Settings.Default.Save();
        }
        #endregion
        #endregion
	}
}
