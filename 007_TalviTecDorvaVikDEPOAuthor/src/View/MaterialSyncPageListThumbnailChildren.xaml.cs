/*
 * Shows one page as a thumbnail tile with a title and an image, stores the page in Tag, and reacts
 * to the parent list's selection and to mouse input. The constructor subscribes to the parent's
 * PageSelected event, and Dispose has to be called to unsubscribe so that the parent no longer
 * references this tile. PageSelected recolors the tile depending on whether its page id matches
 * the selected one. A mouse press records the press point and makes the page current and selected
 * through the view handler. A later move with the left button held and a changed X position starts
 * a move drag that carries the page.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using log4net;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.AuthorCommon.Model;
using TalviTec.DorvaVik.DEPOAuthor.Model;
using TalviTec.DorvaVik.DEPOAuthor.Model.ViewHandler;
using TalviTec.DorvaVik.DEPOAuthor.ViewModel;
using TalviTec.DorvaVik.DEPOAuthor.Properties;
namespace TalviTec.DorvaVik.DEPOAuthor.View
{
    /// <summary>
    /// サムネイル表示UI(子)クラス
    /// </summary>
    /// <remarks>
    /// 傘下のスライドに関する情報は、タグ(<see cref="ISyncPage"/>)に保持されています。
    /// <br/>
    /// [ライフサイクル]
    /// <para>
    /// <b>Creation</b><br/>
    /// サムネイル表示UI(親)クラス／作成元<br/>
    /// <br/>
    /// </para>
    /// <para>
    /// <b>Termination</b><br/>
    /// サムネイル表示UI(親)クラス／作成元
    /// </para>
    /// 
    /// </remarks>
    public partial class MaterialSyncPageListThumbnailChildren : UserControl
    {
        #region フィールド
        /// <summary>親UI</summary>
        private readonly MaterialSyncPageListThumbnail _parent = null;

        /// <summary>ビューハンドラ</summary>
        private readonly IAuthorViewHandler _viewHandler = null;

        /// <summary>マウスの押下位置</summary>
        private Point _mouseDownPosition;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// パラメタを指定したコンストラクタ
        /// </summary>
        /// <param name="parent">作成元</param>
        /// <param name="viewHandler">ビューハンドラ</param>
        /// <param name="page">コンテント情報</param>
        public MaterialSyncPageListThumbnailChildren(MaterialSyncPageListThumbnail parent, IAuthorViewHandler viewHandler, ISyncPage page)
        {
            InitializeComponent();
            _viewHandler = viewHandler;
            _parent = parent;
            // Through this subscription the parent keeps a reference to this tile until Dispose
            // removes it.
            _parent.PageSelected += new MaterialSyncPageListThumbnail.PageSelectedHandler(_parent_PageSelected);

            // The title fills the resource format with the page id as the first argument and the
            // title as the second.
            this.tblTitle.Text = String.Format(Properties.Resources.LABEL_PAGE_NAME_FORMAT, page.PageId, page.Title);

            if (page.PageType == SlidePageType.Url)
            {
                this.imgThumbNail.Source = GetUrlThumbnailImage();
            }
            else
            {
                // Every page type other than Url is cast to IImgPage, so a non-Url page that does
                // not implement it throws InvalidCastException here.
                this.imgThumbNail.Source = AuthorCommonUtility.GetBitmapImage(((IImgPage)page).LargeThumbnailPath, 160);
            }

            // Tag is the only place the page is kept; GetSyncPage and every handler read it back
            // from here.
            this.Tag = page;

        }
        #endregion

        /// <summary>
        /// 破棄。
        /// </summary>
        public void Dispose()
        {
            // A new delegate with the same target and method compares equal, so this removes the
            // handler added in the constructor.
            _parent.PageSelected -= new MaterialSyncPageListThumbnail.PageSelectedHandler(_parent_PageSelected);
        }

        #region イベントハンドラ
        private void _parent_PageSelected(int pageId)
        {
            // The matching tile gets a blue border on light blue and every other tile is reset to
            // white, so only the tile with the selected page id stays highlighted.
            if (GetSyncPage().PageId == pageId)
            {
                this.thumbnailBorder.BorderBrush = Brushes.Blue;
                this.ucThumbnailChild.Background = Brushes.LightBlue;
            }
            else
            {
                this.thumbnailBorder.BorderBrush = Brushes.White;
                this.ucThumbnailChild.Background = Brushes.White;
            }
        }
        #endregion

        /// <summary>
        /// ページ情報の取得
        /// </summary>
        /// <returns>ページ情報</returns>
        public ISyncPage GetSyncPage()
        {
            // Throws InvalidCastException if Tag has been set to something that is not an
            // ISyncPage.
            return (ISyncPage)this.Tag;
        }
        #region プライベートメソッド(サムネイル操作)
        private BitmapImage GetUrlThumbnailImage()
        {
            // The URL icon is a relative URI formed by joining the common-contents folder and the
            // URL image file name from resources.
            return AuthorCommonUtility.GetBitmapImageByIcon(new Uri(Properties.Resources.FOLDER_NAME_COMMON_CONTENTS + Properties.Resources.FILE_NAME_URL_IMAGE, UriKind.Relative), 160);
        }
        #endregion


        #region マウス移動イベント
        /// <summary>
        /// サムネイル上のマウスボタンを押下した場合
        /// </summary>
        /// <remarks>スライド選択とID退避は実行順が関与するため、明示的に順番を整えて実行する。</remarks>
        /// <param name="sender">sender</param>
        /// <param name="e">MouseButtonEventArgs</param>
        private void ucThumbnailChild_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Later mouse moves are compared against this press point to decide whether a drag
            // starts.
            this._mouseDownPosition = Mouse.GetPosition(this);
            ISyncPage page = GetSyncPage();
            // As the remarks require, CurrentPage is set before SetSelectedItem; keep this order.
            _viewHandler.CurrentPage = page;
            _viewHandler.SetSelectedItem(page);
        }

        /// <summary>
        /// サムネイル上のマウスが移動した場合
        /// </summary>
        /// <remarks>本メソッドでドラッグ＆ドロップを実装する。</remarks>
        /// <param name="sender">sender</param>
        /// <param name="e">MouseEventArgs</param>

        private void ucThumbnailChild_MouseMove(object sender, MouseEventArgs e)
        {
            // 左マウスボタンを押下したままマウス移動した場合
            // ＆マウス移動方向がX方向だったらd＆d実行
            if (e.LeftButton == MouseButtonState.Pressed && this.MousePositionChanged(Mouse.GetPosition(this)))
            {
                // モデルをドラッグ＆ドロップ値としてセット
                ISyncPage page = GetSyncPage();
                // The page is stored under the page drag format from resources, so a drop target
                // must ask for that same format to get it back.
                DataObject data = new DataObject(Properties.Resources.DRAGDROP_FORMAT_PAGE, page);
                // DoDragDrop blocks until the drop finishes or is cancelled, and it offers only
                // the Move effect.
                DragDrop.DoDragDrop((UserControl)sender, data, DragDropEffects.Move);
            }
        }

        /// <summary>
        /// マウスの押下位置とサムネイル上のマウス位置を比較し、移動していれば<c>true</c>
        /// </summary>
        /// <param name="pt">マウス位置</param>
        /// <returns>移動していれば<c>true</c></returns>
        private bool MousePositionChanged(Point pt)
        {
            // マウスの押下位置とサムネイル上のマウス移動後位置を比較して当該返却。
            return _mouseDownPosition.X != pt.X;
        }
        #endregion

    }
}
