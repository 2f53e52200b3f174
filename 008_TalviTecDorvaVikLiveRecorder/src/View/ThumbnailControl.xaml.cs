/*
 * Displays one page thumbnail with a shortened title and reports clicks on it. Each instance
 * subscribes to its parent's SetMask event. When the parent announces a selected page, every
 * thumbnail compares that page's id with its own and tints itself only on a match. A mouse press
 * on the mask raises SelectImage with the page id, not a list position.
 */
using System.Windows.Controls;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.AuthorCommon.Model;
using System;
using System.Windows.Media;
using System.Windows.Input;
using TalviTec.DorvaVik.LiveRecorder.Model;
using TalviTec.DorvaVik.LiveRecorder.Properties;

namespace TalviTec.DorvaVik.LiveRecorder.View
{
    /// <summary>
    /// ThumbnailControl.xaml の相互作用ロジック
    /// </summary>
    public partial class ThumbnailControl
    {
        /// <summary>
        /// Holds the page id, used both for the selection match and as the SelectImage argument.
        /// </summary>
        private readonly int selfNumber; // スライド番号
        private ThumbnailCanvasControl parentControl;

        // 最大表示文字数
        private const int TITLE_MAX_SIZE = 20;
        private const string ADD_STRING = "...";

        public ThumbnailControl(ThumbnailCanvasControl parentCtl, ISyncPage page)
        {
            InitializeComponent();
            selfNumber = page.PageId;

            // イメージの取得とタイトル
            Uri uri = null;
		
			// URL以外の場合、サムネイル画像
			if ( page.PageType != SlidePageType.Url )
			{
				// Non-URL pages are assumed to be IImgPage with an absolute thumbnail path; a
				// relative path makes the Uri constructor throw.
				uri = new Uri(((IImgPage)page).SmallThumbnailPath);
				thumbImg.Source = AuthorCommonUtility.GetBitmapImage(uri.LocalPath);
			}

			// URLの場合、デフォルトのサムネイル画像
			else
			{
				// URL pages have no thumbnail file, so a fixed image packed in the AuthorCommon
				// assembly is used instead.
				uri = new Uri("/AuthorCommon;component/Contents/Slide_URL2.png", UriKind.Relative);
				thumbImg.Source = AuthorCommonUtility.GetBitmapImage(uri);
			}
			
            // The label is cut to TITLE_MAX_SIZE by LeftB with ADD_STRING appended, while the
            // tooltip carries the full text.
            thumbTitle.Text = LiveRecorderUtility.LeftB(string.Format(Properties.Resources.LABEL_PAGE_NAME_FORMAT, page.PageId, page.Title), TITLE_MAX_SIZE, ADD_STRING);
            thumbTitle.ToolTip = string.Format(Properties.Resources.LABEL_PAGE_NAME_FORMAT, page.PageId, page.Title);

            // 選択有無のイベント
            parentControl = parentCtl;
            parentControl.SetMask += SetMask;
        }

        #region デリゲート

        /// <summary>
        /// 画像選択処理デリゲート
        /// </summary>
        /// <param name="imgNum"></param>
        public delegate void SelectImageEventHandler(int imgNum);

        #endregion

        #region イベント
        public event SelectImageEventHandler SelectImage;
        #endregion

        /// <summary>
        /// 選択状態のスライドに、半透明のマスクをかける
        /// </summary>
        /// <param name="page"></param>
        private void SetMask(ISyncPage page)
        {
            if (page == null) return;

            // Only the alpha differs between the two brushes: 50 of 255 gives a light tint, and 0
            // hides the mask while it still takes mouse presses.
            if (selfNumber == page.PageId)
            {
                // 選択中は半透明のマスクを表示する
                maskCanvas.Fill = new SolidColorBrush(Color.FromArgb(50, 51, 153, 255));

            }
            else
            {
                // 非選択はマスクを透明にする
                maskCanvas.Fill = new SolidColorBrush(Color.FromArgb(0, 51, 153, 255));
            }
        }

        /// <summary>
        /// 押された画像処理
        /// </summary>
        private void maskCanvas_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (SelectImage != null)
            {
                SelectImage(selfNumber);
            }
        }
    }
}
