/*
 * Shows the project's capture images as rows in dgDetailList, each row a CaptureContent built from
 * a CaptureInfo with one shared icon. The list is reloaded from the project whenever a capture is
 * updated or removed or an import completes. Selection, from a mouse-down or from the grid's
 * selection change, is passed to the view handler as the selected item and current capture.
 * _captureList and _captureContentList are rebuilt together in the same order, so a grid index, a
 * content index and a list index all point to the same capture. Dragging a selected row starts a
 * drag-and-drop that carries its CaptureInfo under a format name taken from resources.
 */
namespace TalviTec.DorvaVik.DEPOAuthor.View
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using TalviTec.DorvaVik.Author.ProjectDataManager;
    using TalviTec.DorvaVik.Author.UiHelper;
    using TalviTec.DorvaVik.AuthorCommon.Model;
    using TalviTec.DorvaVik.DEPOAuthor.Model;
    using TalviTec.DorvaVik.DEPOAuthor.Model.ViewHandler;
    using TalviTec.DorvaVik.DEPOAuthor.ViewModel;

    /// <summary>
    /// キャプチャ画像管理画面詳細部
    /// </summary>
    public partial class CaptureImageListDetail : UserControl
    {
        /// <summary>アイコン</summary>
        private readonly BitmapImage _icon;

        /// <summary>プロジェクト</summary>
        private readonly IVideoProject _project;

        /// <summary> VIewHandler </summary>
        private readonly IAuthorViewHandler _viewHandler;

        /// <summary>
        /// Pointer position at the last mouse-down on the grid, relative to this control; MouseMove
        /// compares against it to decide whether a drag has begun.
        /// </summary>
        private Point _mouseDownPosition;

        /// <summary>表示データリスト</summary>
        private List<CaptureContent> _captureContentList;

        /// <summary>
        /// キャプチャのID
        /// </summary>
        private int _captureId;

        /// <summary>CaptureInfo保存用リスト</summary>
        private List<CaptureInfo> _captureList;

        /// <summary>PlayControl</summary>
        private IPlayControl _playControl;
       
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="viewHandler">ビューハンドラー</param>
        /// <param name="project">プロジェクト</param>
        /// <param name="playControl">画面クラス</param>
        public CaptureImageListDetail(IAuthorViewHandler viewHandler, IVideoProject project, IPlayControl playControl)
        {
            this.InitializeComponent();
            this._viewHandler = viewHandler;
            this._playControl = playControl;
            this._project = project;
            var captureIconFilePath = Properties.Resources.FOLDER_NAME_COMMON_CONTENTS + Properties.Resources.FILE_NAME_JPEG_IMAGE_PATH;
            // The icon path is relative, built from a folder name and a file name in resources,
            // and the one BitmapImage is reused for every row.
            this._icon = AuthorCommonUtility.GetBitmapImage(new Uri(captureIconFilePath, UriKind.Relative));

            // All three subscribed events end in a full reload through SetDetailList.
            this._project.VoiceImageData.CaptureUpdated += this.VoiceImageData_CaptureUpdated;
            this._project.VoiceImageData.CaptureImageRemoved += this.VoiceImageData_CaptureImageRemoved;
            this._project.VoiceImageData.CaptureImageImported += this.VoiceImageData_CaptureImageImportCompleted;

            // First fill, from the captures the project holds now.
            this.SetDetailList();
        }

        /// <summary>
        /// DataGridのSelectedIndexを設定する
        /// </summary>
        /// <param name="captureId">選択されたCaptureのID</param>
        public void SetSelectedIndex(int captureId)
        {
            // 0 is the id this class uses for no selection, so it is ignored here.
            if (captureId == 0)
            {
                return;
            }

            if (this.dgDetailList.Items.Count != 0)
            {
                this._captureId = captureId;
                // GetDataGridIndex throws ArgumentException if the id is not in the current list,
                // so callers must pass an id that is present.
                int index = this.GetDataGridIndex(captureId);
                this.dgDetailList.SelectedIndex = index;
            }
        }

        /// <summary>
        /// CaptureImageDataでスナップショットキャプチャが行われた時
        /// </summary>
        public void VoiceImageData_CaptureUpdated(object sender, CaptureUpdatedEventArgs e)
        {
            // The whole list is reloaded rather than patched, so the grid matches the project's
            // current list after an update.
            this.SetDetailList();
        }

        /// <summary>
        /// CaptureImageDataからスナップショットキャプチャが削除された時
        /// </summary>
        public void VoiceImageData_CaptureImageRemoved(object sender, CaptureImageRemovedEventArgs e)
        {
            this.SetDetailList();
        }

        /// <summary>
        /// キャプチャ画像取込み完了時
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        public void VoiceImageData_CaptureImageImportCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            // The import can finish off the UI thread; in that case the handler queues itself on
            // the dispatcher with the same args and returns, and the reload runs in that second
            // call on the UI thread.
            if (!this.Dispatcher.CheckAccess())
            {
                this.Dispatcher.BeginInvoke(new System.ComponentModel.AsyncCompletedEventHandler(this.VoiceImageData_CaptureImageImportCompleted), this, e);
                return;
            }

            this.SetDetailList();
        }

        /// <summary>
        /// DataGridのリストを設定する
        /// </summary>
        private void SetDetailList()
        {
            // The list comes fresh from the project on each call and replaces the previous one.
            this._captureList = this._project.VoiceImageData.GetCaptureInfoList();

            this._captureContentList = new List<CaptureContent>(); // 表示用データ

            foreach (var info in this._captureList)
            {
                CaptureContent captureData = new CaptureContent(info.CaptureId, info.Title, this._icon, info);

                this._captureContentList.Add(captureData);
            }

            // DataContext is set to null before the new list is assigned, so the grid's binding is
            // reset in between.
            this.dgDetailList.DataContext = null;
            this.dgDetailList.DataContext = this._captureContentList;
        }

        /// <summary>
        /// dgDetailList.SelectionChanged
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void dgDetailList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A null DataContext means no list is bound, so the view handler is told there is no
            // selection.
            if (this.dgDetailList.DataContext != null)
            {
                var captureContent = (CaptureContent)this.dgDetailList.SelectedItem;
                if (captureContent == null)
                {
                    // With no selected row, the id is reset to 0 and the view handler is not
                    // called.
                    this._captureId = 0;
                    return;
                }

                // SetSelectedIndex records the id and writes the matching index back to the grid;
                // Tag is the CaptureInfo the row was built from, so both view-handler calls get
                // the same object.
                this.SetSelectedIndex(captureContent.CaptureId);
                this._viewHandler.SetSelectedItem(captureContent.Tag);
                this._viewHandler.CurrentCapture = (CaptureInfo)captureContent.Tag;
            }
            else
            {
                this._viewHandler.SetSelectedItem(null);
                this._viewHandler.CurrentCapture = null;
            }
        }

        private void dgDetailList_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // The drag check uses the position relative to this control, while the hit test below
            // uses the position relative to the grid (sender).
            this._mouseDownPosition = Mouse.GetPosition(this);

            Point pt = e.GetPosition(sender as UIElement);
            // The hit test finds the visual under the pointer, and ContainerFromElement walks up
            // from it to its row; a click outside any row yields no row.
            DependencyObject hitItem = VisualTreeHelper.HitTest(this.dgDetailList, pt).VisualHit;
            DataGridRow row = this.dgDetailList.ContainerFromElement(hitItem) as DataGridRow;
            if (row != null)
            {
                // The row's index in Items equals its index in _captureContentList, because the
                // grid is bound to that list.
                int index = dgDetailList.Items.IndexOf(row.Item);
                var capture = (CaptureInfo)this._captureContentList[index].Tag;

                this._viewHandler.SetSelectedItem(capture);
                this._captureId = capture.CaptureId;
            } 
            else
            {
                // A click outside any row clears the selection in the view handler and the grid
                // and resets the stored id to 0.
                this._viewHandler.SetSelectedItem(null);
                this.dgDetailList.SelectedIndex = -1;
                this._captureId = 0;
            }
        }

        #region Drag and Drop
        private void dgDetailList_MouseMove(object sender, MouseEventArgs e)
        {
            // A drag starts only with the left button down, the pointer moved since mouse-down and
            // a row selected.
            if (e.LeftButton == MouseButtonState.Pressed && this.MousePositionChanged(Mouse.GetPosition(this)) && this.dgDetailList.SelectedItem != null)
            {
                CaptureInfo capImage = (CaptureInfo)this._captureContentList[this.dgDetailList.SelectedIndex].Tag;
                DataObject data = new DataObject(Properties.Resources.DRAGDROP_FORMAT_CAPTURE, capImage);
                // DoDragDrop blocks until the drop ends, and only the Move effect is offered.
                DragDrop.DoDragDrop(sender as DataGrid, data, DragDropEffects.Move);
            }
        }

        private bool MousePositionChanged(Point pt)
        {
            // Only the X coordinate is compared, so any horizontal shift, even one pixel, counts
            // as movement, while purely vertical movement does not.
            return !(this._mouseDownPosition.X == pt.X);
        }

        #endregion

        #region IDataView の実装

        /// <summary>
        /// 表示モードを変更する通知が行われた
        /// </summary>
        /// <param name="mode">エディットモード</param>
        public void SetApplicationMode(ApplicationMode mode)
        {
            // 特になし
        }

        /// <summary>
        /// アイテムの選択状態が変更された通知が行われた
        /// </summary>
        /// <param name="selectedItem">
        /// 選択されているアイテム。選択されていない場合は null
        /// </param>
        public void SetSelectedItem(object selectedItem)
        {
            // 特になし
        }

        /// <summary>
        /// IAuthorView のステータスが変更された
        /// </summary>
        /// <param name="status">ステータス出力情報</param>
        public void SetStatus(string status)
        {
            // 特になし
        }

        #endregion
        /// <summary>
        /// 選択しているCaptureのID
        /// </summary>
        public int SelectedCaptureId
        {
            // Returns 0 when nothing is selected.
            get { return this._captureId; }
        }

        /// <summary>
        /// _capturelist内のデータを更新する
        /// </summary>
        /// <param name="captureInfo">CaptureInfo</param>
        private bool UpdateCapture(CaptureInfo captureInfo)
        {
            // The loop bound is the content list's count but the loop indexes _captureList;
            // SetDetailList fills both from the same list, so their lengths match. The first entry
            // with the same CaptureId is replaced and true returned; false means no match.
            for (int i = 0; i < this._captureContentList.Count; i++)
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

        /// <summary>
        /// 指定したキャプチャIDのインデックスを取得する
        /// </summary>
        /// <param name="captureId">キャプチャID</param>
        /// <returns>指定したキャプチャIDのインデックス</returns>
        private int GetDataGridIndex(int captureId)
        {
            // The position in _captureList is also the grid row index, because rows are built in
            // the same order; an id that is not found reaches the throw.
            for (int i = 0; i < this._captureContentList.Count; i++)
            {
                if (this._captureList[i].CaptureId == captureId)
                {
                    return i;
                }
            }

            throw new ArgumentException();
        }
    }
}
