/*
 * Collects a list of JPEG capture images to import, picked one at a time through an open-file
 * dialog or dropped as files onto the grid, and on OK hands the whole list to the project as one
 * add command. _captureList holds the entries; every change goes through AddCaptureList or
 * RemoveCaptureList and is then copied into dataGrid by RefreshDataGrid, which also resets the
 * buttons. Drag-over checks the file extensions and the 100-item limit and stores both results in
 * flags, which the drop handler reads instead of checking again. The video player is stopped as
 * soon as the dialog is created.
 */
namespace TalviTec.DorvaVik.DEPOAuthor.View
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using TalviTec.DorvaVik.Author.ProjectDataManager;
    using TalviTec.DorvaVik.Author.Ui.Logics;
    using TalviTec.DorvaVik.Author.UiHelper;
    using TalviTec.DorvaVik.AuthorCommon.View;

    /// <summary>
    /// キャプチャ画像読込画面
    /// </summary>
    public partial class CaptureImageImportDialog : Window, IDisposable
    {
        /// <summary>ロガー</summary>
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(
        System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>JPEG拡張子リスト</summary>
        private readonly string[] _extJpegList = new[] { ".jpeg", ".jpg" };

        /// <summary>一度で追加可能な上限個数</summary>
        private const int MAX_ADD_COUNT = 100;

        /// <summary>コマンド処理クラスを保持する</summary>
        private IUiCommandProcessor _commandProcessor;

        /// <summary>
        /// プロジェクト
        /// </summary>
        private IVideoProject _project;

        /// <summary>CaptureInfo保存用リスト</summary>
        private List<CaptureInfo> _captureList;

        /// <summary>拡張子チェック結果（全て許可された拡張子ならtrue）</summary>
        private bool checkExtResult = false;

        /// <summary>キャプチャ画像取込み上限数を超えた場合</summary>
        private bool checkMaxCount = false;

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~CaptureImageImportDialog()
        {
            Logger.Debug("~CaptureImageImportDialog()");
            // The finalizer passes false, so nothing is released on this path; the fields are
            // cleared only by an explicit Dispose().
            this.Dispose(false);
        }

        #region IDisposable メンバ

        /// <summary>
        /// リソース解放
        /// </summary>
        public void Dispose()
        {
            Logger.Debug("~CaptureImageImportDialog().Dispose");
            this.Dispose(true);
            // Suppressing finalization after a full dispose stops the finalizer from running a
            // second pass that would do nothing.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// リソース解放：オーバーライド用
        /// </summary>
        /// <param name="disposing">マネージリソースを解放するのにtrue、それ以外でfalse</param>
        protected virtual void Dispose(bool disposing)
        {
            // Managed release only drops the references to the command processor, project and
            // capture list; none of them is disposed here.
            if (disposing)
            {
                // マネージ解放
                if (this._commandProcessor != null)
                {
                    this._commandProcessor = null;
                }

                if (this._project != null)
                {
                    this._project = null;
                }

                if (this._captureList != null)
                {
                    this._captureList = null;
                }
            }
        }

        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="project">プロジェクト</param>
        /// <param name="commandProcessor">コマンド</param>
        /// <param name="playControl">プレイヤー操作クラス</param>
        public CaptureImageImportDialog(IVideoProject project, IUiCommandProcessor commandProcessor, IPlayControl playControl)
        {
            this.InitializeComponent();
            // The player is put into the Stop state when the dialog is built, before any capture
            // is chosen.
            playControl.SetVideoPlayerStatus(VideoPlayerStatus.Stop);
            this._project = project;
            this._commandProcessor = commandProcessor;
            this._captureList = new List<CaptureInfo>();
            // With the list still empty, this starts with OK and Delete disabled and Add enabled.
            this.ChangeBtnEnabled();
        }

        /// <summary>
        /// リストにCaptureInfoを追加する
        /// </summary>
        /// <param name="newData">CaptureInfo</param>
        public void AddCaptureList(CaptureInfo newData)
        {
            // Adds with no duplicate or limit check; the 100-item limit is kept by the callers,
            // through the Add button state and the drag-over check.
            this._captureList.Add(newData);
        }

        /// <summary>
        /// リストからCaptureInfoを削除する
        /// </summary>
        /// <param name="selectInfo">CaptureInfo</param>
        public void RemoveCaptureList(CaptureInfo selectInfo)
        {
            // List.Remove drops only the first element equal to selectInfo and does nothing if it
            // is absent.
            this._captureList.Remove(selectInfo);
        }

        /// <summary>
        /// dataGridを更新する
        /// </summary>
        public void RefreshDataGrid()
        {
            // The grid is rebuilt from scratch, cleared and then refilled in list order, so after
            // a refresh grid row i holds _captureList[i].
            this.DeleteAll();
            foreach (var selected in this._captureList)
            {
                this.dataGrid.Items.Add(selected);
                this.BtnOk.IsEnabled = true;
            }

            // ChangeBtnEnabled runs last, so its OK state replaces the one set in the loop.
            this.ChangeBtnEnabled();
        }

        private void BtnOkClick(object sender, RoutedEventArgs e)
        {
            // ToArray copies the list, so the state and the command share one array that later
            // changes to _captureList cannot alter.
            CaptureInfo[] captureInfoList = this._captureList.ToArray();
            var state = new CaptureImageImportState(this._project, captureInfoList);
            var command = new AddCaptureImageUiCommand(this._project, captureInfoList);
            // Execute runs the command and then blocks on a modal progress dialog; this dialog
            // closes only after that one returns.
            this.Execute(state, command);
            this.Close();
        }

        private void BtnCanselClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void BtnDeleteClick(object sender, RoutedEventArgs e)
        {
            var index = this.dataGrid.SelectedIndex;
            // SelectedIndex is -1 when no row is selected, so there is nothing to delete.
            if (index == -1)
            {
                return;
            }

            // Grid indices of all selected rows are taken before any removal; the loop changes
            // only _captureList and the grid is untouched until RefreshDataGrid, so every index
            // stays valid throughout.
            var list = this.dataGrid.SelectedItems.OfType<CaptureInfo>().Select(i => this.dataGrid.Items.IndexOf(i)).ToArray();

            for (var i = 0; i < list.Count(); i++)
            {
                var delInfo = (CaptureInfo)this.dataGrid.Items.GetItemAt(list[i]);
                this.RemoveCaptureList(delInfo);
            }

            this.RefreshDataGrid();
        }

        private void BtnAddClick(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog();

            dialog.Title = Properties.Resources.TITLE_SCREEN_IMPORT;
            dialog.RestoreDirectory = true;
            dialog.FileName = string.Empty;
            dialog.Filter = Properties.Resources.FILTER_CAPTURE;

            // ShowDialog returns a nullable bool; only true (a file was chosen) adds an entry,
            // while cancel leaves the list as it is.
            var res = dialog.ShowDialog();
            if (res == true)
            {
                CaptureInfo addCap = new CaptureInfo();
                addCap.Url = dialog.FileName;

                // The title is the file name without its extension, cut to at most 127 characters.
                addCap.Title = System.IO.Path.GetFileNameWithoutExtension(dialog.FileName);
                if (addCap.Title.Length > 127)
                {
                    // Remove(127) keeps characters 0 to 126, so a 130-character name loses its
                    // last 3.
                    addCap.Title = addCap.Title.Remove(127);
                }

                this.AddCaptureList(addCap);

                this.RefreshDataGrid();
            }
        }

        private void Execute(IProcessState state, IUiCommand command)
        {
            // The command goes to the processor before the status dialog opens; the state shown by
            // that dialog was built from the same capture array.
            this.DoCommand(command);
            Window dialog = new ProcessStatusDisplayDialog(state, string.Empty);
            dialog.Owner = this;
            dialog.ShowDialog();
        }

        /// <summary>
        /// コマンドを実行する
        /// </summary>
        /// <param name="command">コマンド</param>
        private void DoCommand(IUiCommand command)
        {
            // Every command from this dialog is passed to Do with true as its second argument.
            this._commandProcessor.Do(command, true);
        }

        /// <summary>
        /// dataGridへのドロップ処理
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">eventargs</param>
        private void FileName_Drop(object sender, DragEventArgs e)
        {
            // The drop relies on the flags left by the last PreviewDragOver; if that check
            // rejected any file or the count, the whole drop is ignored rather than adding only
            // the valid files.
            if (this.checkExtResult && !this.checkMaxCount)
            {
                // Each dropped path becomes one entry, titled the same way as in BtnAddClick: the
                // file name without extension, cut to 127 characters.
                foreach (string data in (string[])e.Data.GetData(DataFormats.FileDrop))
                {
                    CaptureInfo addCap = new CaptureInfo();
                    addCap.Url = data;

                    addCap.Title = System.IO.Path.GetFileNameWithoutExtension(data);
                    if (addCap.Title.Length > 127)
                    {
                        addCap.Title = addCap.Title.Remove(127);
                    }

                    this.AddCaptureList(addCap);
                }
                // The grid is refreshed once after the whole batch, not once per file.
                this.RefreshDataGrid();
            }
        }

        /// <summary>
        /// dataGridでのドラッグ処理
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">eventargs</param>
        private void FileName_PreviewDragOver(object sender, DragEventArgs e)
        {
            // Only file drops are examined; for other data formats Effects and Handled are left as
            // they are.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] data = (string[])e.Data.GetData(DataFormats.FileDrop);

                // The flag starts true and turns false at the first path whose lowercased
                // extension is not allowed, so .JPG passes but a file with no extension (an empty
                // string) fails.
                this.checkExtResult = true;
                foreach (string fileName in data)
                {
                    if (!this.IsPermissionExt(System.IO.Path.GetExtension(fileName).ToLower()))
                    {
                        this.checkExtResult = false;
                        break;
                    }
                }
                // Example: with 98 entries listed, dropping 3 files gives 101 > 100 and the drop
                // is refused; dropping 2 gives exactly 100 and is allowed.
                this.checkMaxCount = this.IsMaxCount(data.Length);

                if (this.checkExtResult && !this.checkMaxCount)
                {
                    e.Effects = DragDropEffects.Copy;
                }
                else
                {
                    e.Effects = DragDropEffects.None;
                }

                // Marking the event handled stops it from routing on to other ordinary handlers.
                e.Handled = true;
            }
        }

        /// <summary>
        /// 選択状態変更時に呼ばれる
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">eventargs</param>
        private void FileName_Select(object sender, SelectionChangedEventArgs e)
        {
            // Delete is enabled only while a row is selected.
            this.BtnDelete.IsEnabled = !(this.dataGrid.SelectedIndex == -1);
        }

        /// <summary>
        /// 拡張子の許可リストに対して、指定拡張子がいずれかと等しいものがあるか
        /// 実際は現在のJPEGしかないので、条件記述の最適化用
        /// </summary>
        /// <param name="fileExt">拡張子</param>
        /// <returns>いずれかと等しいならtrue</returns>
        private bool IsPermissionExt(string fileExt)
        {
            // JPEG is the only allowed type, so this just forwards to IsJpegExt.
            return this.IsJpegExt(fileExt);
        }

        /// <summary>
        /// キャプチャ画像取込み上限数を超えないかどうか
        /// </summary>
        /// <param name="dragCount">ドラッグ&ドロップされた個数</param>
        /// <returns>上限数を超えているか</returns>
        private bool IsMaxCount(int dragCount)
        {
            // The result is also stored in checkMaxCount, so calling this updates the flag that
            // FileName_Drop reads.
            this.checkMaxCount = (this._captureList.Count + dragCount) > MAX_ADD_COUNT;
            return this.checkMaxCount;
        }

        /// <summary>
        /// 拡張子の許可リストに対して、指定拡張子がJPEGかどうか
        /// </summary>
        /// <param name="fileExt">拡張子</param>
        /// <returns>いずれかと等しいならtrue</returns>
        private bool IsJpegExt(string fileExt)
        {
            // The comparison is exact and case-sensitive: callers lowercase the extension first,
            // and the dot must be included (".jpg", not "jpg").
            foreach (string jpegExt in this._extJpegList)
            {
                if (fileExt == jpegExt)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 全て消す
        /// </summary>
        private void DeleteAll()
        {
            // The count is read once and item 0 is removed that many times, because each removal
            // shifts the rest down; removing at index i would skip every other item.
            var allList = this.dataGrid.Items.Count;
            for (var i = 0; i < allList; i++)
            {
                var delInfo = (CaptureInfo)this.dataGrid.Items.GetItemAt(0);
                this.dataGrid.Items.Remove(delInfo);
            }
        }
        
        /// <summary>
        /// ボタンの有効・無効を変更する
        /// </summary>
        private void ChangeBtnEnabled()
        {
            // OK needs at least one entry, Delete starts off until a row is selected, and Add
            // turns off once 100 entries are listed.
            this.BtnOk.IsEnabled = this._captureList.Count > 0;
            this.BtnDelete.IsEnabled = false;
            this.BtnAdd.IsEnabled = this._captureList.Count < MAX_ADD_COUNT;
        }
    }
}
