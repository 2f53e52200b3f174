/*
 * A layout page that implements IAuthorWindow by passing each of its three calls (application
 * mode, selected child window and status text) straight out as an event. If nothing is subscribed,
 * each call does nothing. The constructor only loads the XAML content and keeps none of its three
 * arguments. Dispose(bool) is empty, so Dispose and the finalizer do nothing but log.
 */
using System;
using System.Windows.Controls;
using TalviTec.DorvaVik.Author.ProjectManager;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.DEPOAuthor.Model;
using TalviTec.DorvaVik.DEPOAuthor.Model.ViewHandler;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
    /// <summary>
    /// Document用 レイアウトページ
    /// </summary>
	public partial class DocumentLayout : UserControl, IAuthorWindow
	{
        /// <summary>
        /// Class-named logger, used only for the disposal traces.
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
        public delegate void SetStatusChangedEventHandler(string status);

        #endregion

        #region イベントフィールド

        /// <summary>
        /// ApplicationMode変更時イベント
        /// </summary>
        public event ApplicationModeChangedEventHandler ApplicationModelChanged;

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
        ~DocumentLayout()
        {
            Logger.Debug("~DocumentLayout()");
            // Dispose(bool) has no body, so this call and the explicit Dispose only differ in
            // their log text.
            Dispose(false);
        }

        /// <summary>
        /// Dispose時の処理
        /// </summary>
        public void Dispose()
        {
            Logger.Debug("DocumentLayout.Dispose()");
            Dispose(true);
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
        /// <param name="toolMgr">ツールマネージャ</param>
        /// <param name="commandProcessor">UIコマンドプロセッサ</param>
        /// <param name="playControl">プレイコントロール</param>
		public DocumentLayout(IToolMgr toolMgr, IUiCommandProcessor commandProcessor, IPlayControl playControl)
		{
			// The tool manager, command processor and play control are accepted but not stored, so
			// no method of this page can use them.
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
            // The event here is named ApplicationModelChanged, with "Model", unlike the two easy
            // capture layouts, so subscribers must use this exact name. With no subscribers the
            // mode is dropped.
            if (ApplicationModelChanged != null)
            {
                ApplicationModelChanged(mode);
            }
        }

        /// <summary>
        /// 選択中の子ウィンドウ設定のイベント
        /// </summary>
        /// <param name="selectedItem">選択中の子ウィンドウ</param>
        public void SetSelectedItem(object selectedItem)
        {
            // Forwards the selected child window unchanged. A null item is passed through as well.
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
            // Relays the status text as a string. With no handlers attached, the message is
            // dropped silently.
            if (SetStatusSetted != null)
            {
                SetStatusSetted(status);
            }
        }

        #endregion

        #endregion
	}
}
