using System;
using System.Windows;
using System.Windows.Controls;
using TalviTec.DorvaVik.AuthorCommon.Properties;
using TalviTec.DorvaVik.AuthorCommon.ViewModel;

namespace TalviTec.DorvaVik.AuthorCommon.View
{
    /// <summary>
    /// UrlInputDialog.xaml の相互作用ロジック
    /// </summary>
    public partial class UrlInputDialog : Window, IDisposable
    {
        /// <summary>
        /// Created and subscribed in the constructor, and released only through Dispose(true).
        /// </summary>
        private CheckEditControl _checkEditControl;

        #region Log
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #endregion
        #region Dispose

                /// <summary>
        /// デストラクタ
        /// </summary>
        ~UrlInputDialog()
        {
            Logger.Debug("~UrlInputDialog()");
            // With false, Dispose touches no managed objects, so only an explicit Dispose releases
            // the watcher.
            Dispose(false);
        }

        /// <summary>
        /// Disposeメソッド
        /// </summary>
        public void Dispose()
        {
            Logger.Debug("UrlInputDialog().Dispose");
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose.                                        
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this._checkEditControl != null)
                {
                    // The handler is removed first so that the watcher no longer holds a reference
                    // back to this dialog.
                    this._checkEditControl.WatchControlChanged -= new EventHandler(UrlInputDialog_WatchControlChanged);
                    this._checkEditControl.Dispose();
                }
            }
        }
        #endregion
        public UrlInputDialog()
        {
            InitializeComponent();
            this._checkEditControl = new CheckEditControl();
            this._checkEditControl.WatchControlChanged += new EventHandler(UrlInputDialog_WatchControlChanged);
        }

        /// <summary>
        /// Returns the raw, untrimmed text; it is meant to be read after ShowDialog returns true.
        /// </summary>
        public string Url
        {
            get
            {
                return txtUrl.Text;
            }
        }

        private void txtUrl_Loaded(object sender, RoutedEventArgs e)
        {
            // The watcher is attached here, once the text box has loaded, rather than in the
            // constructor.
            _checkEditControl.SetControl(this.txtUrl);
        }

        private void UrlInputDialog_WatchControlChanged(object sender, EventArgs e)
        {
            if (IsValidUrlPrefix())
            {
                imgErrorUrl.Visibility = Visibility.Hidden;
                imgErrorUrl.ToolTip = null;
                btnOK.IsEnabled = true;
            }
            else
            {
                imgErrorUrl.Visibility = Visibility.Visible;
                imgErrorUrl.ToolTip = Properties.Resources.MSG_URL_DIALOG_HTTP;
                btnOK.IsEnabled = false;
            }
        }

        /// <summary>
        /// urlに含まれるプロトコル名をチェックする
        /// </summary>
        /// <returns></returns>
        private bool IsValidUrlPrefix()
        {
            if (IsUrlPrefix_http() || IsUrlPrefix_https())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// プロトコル名がhttp://で始まっているかの判定
        /// </summary>
        private bool IsUrlPrefix_http()
        {
            //"http://"の7文字であるかをチェック
            if (txtUrl.Text.Length <= 6)
            {
                return false;
            }
            if (txtUrl.Text.Substring(0, 7).ToLower() == "http://")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// プロトコル名がhttps://で始まっているかの判定
        /// </summary>
        private bool IsUrlPrefix_https()
        {
            //"https://"の8文字であるかをチェック
            if (txtUrl.Text.Length <= 7)
            {
                return false;
            }
            if (txtUrl.Text.Substring(0, 8).ToLower() == "https://")
            {
                return true;
            }
            return false;
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the dialog with a true result; Cancel closes it without
            // one, so ShowDialog returns false.
            DialogResult = true;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
