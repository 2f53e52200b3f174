/*
 * Dialog for choosing the narration talker. A NarrationSettingsViewModel is the data context. OK
 * copies its SelectedTalker into the project's NarrationDatas.PPTTalkerName and sets DialogResult
 * to true. Cancel sets it to false and leaves the project unchanged.
 */
using System;
using System.Reflection;
using System.Windows;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.DEPOAuthor.ViewModel;
using TalviTec.DorvaVik.DEPOAuthor.Properties;
using log4net;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
    /// <summary>
    /// NarrationTalkerSettingDialog.xaml の相互作用ロジック
    /// </summary>
    public partial class NarrationTalkerSettingDialog : Window, IDisposable
    {
        /// <summary>
        /// Logger named after the declaring type and shared by all instances.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private IVideoProject _project = null;

        /// <summary>
        /// Created in the constructor without the project, and read only when OK is pressed.
        /// </summary>
        private NarrationSettingsViewModel _nsModel = null;

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~NarrationTalkerSettingDialog()
        {
            Logger.Debug("~NarrationTalkerSettingDialog()");
            Dispose(false);
        }

        /// <summary>
        /// Disposeメソッド
        /// インスタンスが破棄されるとき
        /// </summary>
        public void Dispose()
        {
            Logger.Debug("NarrationTalkerSettingDialog().Dispose");
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposeメソッド
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Disposing only drops the two references; nothing is released beyond that.
            if (disposing)
            {
                if (_project != null)
                {
                    _project = null;
                }
                if (_nsModel != null)
                {
                    _nsModel = null;
                }
            }
        }

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="project"></param>
        public NarrationTalkerSettingDialog(IVideoProject project)
        {
            InitializeComponent();
            _project = project;

            _nsModel = new NarrationSettingsViewModel();

            // The view model is the data context, so the talker selection is read from the view
            // model rather than from the controls.
            this.DataContext = _nsModel;

            SetAccessKey();
        }
        #endregion

        #region <アクセスキー設定>
        /// <summary>
        /// 各Labelにアクセスキーを設定する。
        /// </summary>
        private void SetAccessKey()
        {
            // Appends the hotkey suffix once, from the constructor.
            lblTalker.Content = lblTalker.Content.ToString() + Properties.Resources.LABEL_HOTKEY_T;
        }
        #endregion

        #region <ボタン一覧>

        /// <summary>
        /// OKボタン押下時の処理
        /// データを更新して閉じる
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // This is the only place the dialog writes to project data.
            _project.NarrationDatas.PPTTalkerName = _nsModel.SelectedTalker;
            // In WPF, setting DialogResult closes a window opened with ShowDialog and becomes its
            // return value.
            DialogResult = true;
        }

        /// <summary>
        /// キャンセルボタン押下時の処理
        /// 何もせず、閉じる
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // A false result tells the caller that nothing was changed.
            DialogResult = false;
        }
        #endregion
    }
}
