/*
 * Shows the project's captures as icon controls in a wrap panel, one CaptureImageListIconChildren
 * per CaptureInfo, kept in _iconControls by CaptureId. When a capture is updated or removed or an
 * import completes, the panel and the dictionary are rebuilt from the project's current list, and
 * the old icon controls are disposed first. Clicking an icon stores its id and raises
 * CaptureSelected, which tells other code which capture was picked.
 */
namespace TalviTec.DorvaVik.DEPOAuthor.View
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using TalviTec.DorvaVik.Author.ProjectDataManager;
    using TalviTec.DorvaVik.DEPOAuthor.Model;
    using TalviTec.DorvaVik.DEPOAuthor.Model.ViewHandler;

    /// <summary>
    /// キャプチャ画像管理画面詳細部アイコン部
    /// </summary>
    public partial class CaptureImageListIcon : UserControl
    {
        /// <summary>アイコンDictionary</summary>
        private readonly Dictionary<int, CaptureImageListIconChildren> _iconControls;

        /// <summary>
        /// プロジェクト
        /// </summary>
        private readonly IVideoProject _project;

        /// <summary> ViewHandler </summary>
        private readonly IAuthorViewHandler _viewHandler;

        /// <summary>キャプチャのCaptureId</summary>
        private int _captureId;

        /// <summary>CaptureInfo保存用リスト</summary>
        private List<CaptureInfo> _captureList;
       
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="viewHandler">ビューハンドラー</param>
        /// <param name="project">プロジェクト</param>
        public CaptureImageListIcon(IAuthorViewHandler viewHandler, IVideoProject project)
        {
            this.InitializeComponent();
            this._viewHandler = viewHandler;
            this._project = project;
            this._captureList = new List<CaptureInfo>();
            this._iconControls = new Dictionary<int, CaptureImageListIconChildren>(); // 表示用データの作成

            this._project.VoiceImageData.CaptureUpdated += this.VoiceImageData_CaptureUpdated;
            this._project.VoiceImageData.CaptureImageRemoved += this.VoiceImageData_CaptureImageRemoved;
            this._project.VoiceImageData.CaptureImageImported += this.VoiceImageData_CaptureImageImportCompleted;

            this.SetIconList();
        }

        /// <summary>
        /// Handlers receive the id of the clicked capture.
        /// </summary>
        public delegate void CaptureSelectedHandler(int captureId);

        public event CaptureSelectedHandler CaptureSelected;

        public int CaptureId
        { 
            get { return _captureId; }
        }

        /// <summary>
        /// DataGridのSelectedIndexを設定する
        /// </summary>
        /// <param name="captureId">キャプチャID</param>
        public void SetSelectedIndex(int captureId)
        {
            // With an empty list nothing is stored or raised, whatever id is passed.
            if (this._captureList.Count != 0)
            {
                this._captureId = captureId;
                // The null check skips raising the event when no handler is attached.
                if (this.CaptureSelected != null)
                {
                    this.CaptureSelected(captureId);
                }
            }
        }

        /// <summary>
        /// Captureが更新された時
        /// </summary>
        public void VoiceImageData_CaptureUpdated(object sender, CaptureUpdatedEventArgs e)
        {
            // The panel is rebuilt only if the updated capture is already in the list; an unknown
            // id leaves the icons as they are. The rebuild reloads the list from the project, so
            // the entry replaced by UpdateCapture is itself replaced by the fresh list.
            if (this.UpdateCapture(e.CaptureInfo))
            {
                this.RefreshIconList();
            }
        }

        /// <summary>
        /// CaptureImageDataからスナップショットキャプチャが削除された時
        /// </summary>
        public void VoiceImageData_CaptureImageRemoved(object sender, CaptureImageRemovedEventArgs e)
        {
            // A removal always leads to a full rebuild.
            this.RefreshIconList();
        }

        /// <summary>
        /// キャプチャ画像取込み完了時
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        public void VoiceImageData_CaptureImageImportCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            if (!this.Dispatcher.CheckAccess())
            {
                // The import can finish off the UI thread; the handler then queues itself on the
                // dispatcher with the same args and returns, and the rebuild runs in that second
                // call.
                this.Dispatcher.BeginInvoke(new System.ComponentModel.AsyncCompletedEventHandler(this.VoiceImageData_CaptureImageImportCompleted), this, e);
                return;
            }

            this.RefreshIconList();
        }

        /// <summary>
        /// DataGridのリストを設定する
        /// </summary>
        private void SetIconList()
        {
            // The list is reloaded from the project before any control is rebuilt.
            this._captureList = this._project.VoiceImageData.GetCaptureInfoList();

            foreach (var control in this._iconControls.Values)
            {
                // RefreshIconList has already cleared the panel before this runs, and in the
                // constructor both the panel and the dictionary start empty.
                control.Dispose();
            }

            this._iconControls.Clear();

            foreach (var info in this._captureList)
            {
                // Each child gets this control, the view handler and its CaptureInfo, and its
                // MouseDown is routed to iconChild_MouseDown.
                CaptureImageListIconChildren captureIcon = new CaptureImageListIconChildren(this, this._viewHandler, info);

                captureIcon.MouseDown += this.iconChild_MouseDown;
                this.wrapPanelIcon.Children.Add(captureIcon);

                // CaptureIds must be unique in the list, since Dictionary.Add throws on a repeated
                // key.
                this._iconControls.Add(info.CaptureId, captureIcon);
            }
        }

        /// <summary>
        /// アイコンリストを再描画する
        /// </summary>
        private void RefreshIconList()
        {
            // The panel is cleared first because SetIconList only adds children; without this the
            // old icons would stay beside the new ones.
            this.wrapPanelIcon.Children.Clear();
            this.SetIconList();
        }

        /// <summary>
        /// 選択時に呼ばれる
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void iconChild_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The only MouseDown subscriptions to this handler are made on children in
            // SetIconList, and GetCapture supplies the child's CaptureInfo.
            CaptureInfo info = (sender as CaptureImageListIconChildren).GetCapture();

            this._captureId = info.CaptureId;

            // SetSelectedIndex stores the same id again and raises CaptureSelected.
            this.SetSelectedIndex(info.CaptureId);
        }

     
        /// <summary>
        /// _capturelist内のデータを更新する
        /// </summary>
        /// <param name="captureInfo">CaptureInfo</param>
        private bool UpdateCapture(CaptureInfo captureInfo)
        {
            // Replaces the first entry with a matching CaptureId in place; false means no match,
            // and VoiceImageData_CaptureUpdated then skips the rebuild.
            for (int i = 0; i < this._captureList.Count; i++)
            {
                if (this._captureList[i].CaptureId == captureInfo.CaptureId)
                {
                    this._captureList[i] = captureInfo;

                    // 成功したらreturnで抜ける。
                    return true;
                }
            }

            // 失敗
            return false;
        }
    }
}
