/*
 * Bindable row for a slide or page list, with type, titles, a downloaded flag and an arbitrary
 * tag. ImagePath and ImageType map the numeric slide type 0 to 4 to an icon path and a label; type
 * 2 is split by whether the title ends in ".pdf". Setting IsDownload notifies listeners through
 * UpdateDownload with the item's id.
 */
using System;
using System.IO;
using TalviTec.DorvaVik.Author;
using TalviTec.DorvaVik.LiveRecorder.Properties;

namespace TalviTec.DorvaVik.LiveRecorder.ViewModel
{
    public class SlideItem : ViewModelBase
    {
        /// <summary>
        /// Receives the item's id and its new downloaded flag.
        /// </summary>
        public delegate void DownloadChangeEventHandler(int lineNum, bool isChecked);
        public event DownloadChangeEventHandler UpdateDownload;
        /// <summary>
        /// Download-list form: sets the id and the downloaded flag, and leaves the page fields
        /// unset.
        /// </summary>
        public SlideItem(int id, int type, string title, bool check,object obj)
        {
            this.id = id;
            this.slideType = type;
            this.slideTitle = title;
            this.isDownload = check;
            this.tag = obj;
        }
        /// <summary>
        /// Page form: note that the type comes first here and the id goes to PageID, so Id stays 0.
        /// </summary>
        public SlideItem(int type, int id, string pTitle, string sTitle, object obj)
        {
            this.slideType = type;
            this.pageID = id;
            this.pageTitle = pTitle;
            this.slideTitle = sTitle;
            this.tag = obj; 
        }

        private int id;

        public int Id
        {
            get { return this.id; }
            set { this.id = value; }
        }
        private int pageID;
        private int slideType;
        private string slideTitle;
        private string pageTitle;
        private bool isDownload;
        private object tag;
        public int PageID
        {
            get { return pageID; }
            set
            {
                pageID = value;
                this.OnPropertyChanged("PageID");
            }
        }
        /// <summary>
        /// スライドのタイプ
        /// </summary>
        public int SlideType
        {
            get { return slideType; }
            set
            {
                slideType = value;
                this.OnPropertyChanged("SlideType");
                // ImagePath depends on the type, so it is refreshed too.
                this.OnPropertyChanged("ImagePath");
            }
        }
        /// <summary>
        /// スライド名
        /// </summary>
        public string SlideTitle
        {
            get { return slideTitle; }
            set
            {
                slideTitle = value;
                this.OnPropertyChanged("SlideTitle");
            }
        }
        /// <summary>
        /// ページ名
        /// </summary>
        public string PageTitle
        {
            get { return pageTitle; }
            set
            {
                pageTitle = value;
                this.OnPropertyChanged("PageTitle");
            }
        }
        /// <summary>
        /// ダウンロード済フラグ
        /// </summary>
        public bool IsDownload
        {
            get { return isDownload; }
            set
            {
                isDownload = value;
                this.OnPropertyChanged("IsDownload");
                // The callback gets the id, which is 0 for items built with the page constructor.
                if (UpdateDownload != null)
                    UpdateDownload(this.id, this.isDownload);
            }
        }

        public object Tag
        {
            get { return tag; }
            set
            {
                tag = value;
                this.OnPropertyChanged("Tag");
            }
        }
        /// <summary>
        /// スライドのタイプ
        /// </summary>
        public string ImagePath
        {
            get
            {
                string imagePath = "";
                switch (slideType)
                {
                    case 0://ppt
                        imagePath = "/AuthorCommon;component/Contents/Slide_pptx.png";//ppt
                        break;
                    case 1:
                        imagePath = "/AuthorCommon;component/Contents/Slide_jpeg.png";//jpeg
                        break;
                    case 2://pdf,dw
                        // A null title in this case throws because ToLower is called on a null
                        // extension; "Deck.PDF" selects the PDF icon.
                        if (Path.GetExtension(slideTitle).ToLower() == ".pdf")
                        {
                            imagePath = "/AuthorCommon;component/Contents/Slide_pdf.png";//PDF
                        }
                        else
                        {
                            imagePath = "/AuthorCommon;component/Contents/Slide_xdw.png";//DW
                        }
                        break;
                    case 3:
                        imagePath = "/AuthorCommon;component/Contents/slide_url.png";//url
                        break;
                    case 4://wmv
                        imagePath = "/AuthorCommon;component/Contents/Slide_video.png";
                        break;
                    default:
                        // Any type outside 0 to 4 throws when the binding reads the icon.
                        throw new ArgumentException();
                }
                return imagePath;
            }

        }
        /// <summary>
        /// スライドのタイプ
        /// </summary>
        public string ImageType
        {
            get
            {
                string imageType = "";
                switch (slideType)
                {
                    case 0:
                        imageType = Resources.LABEL_SLIDE_TYPE_PPT;//ppt
                        break;
                    case 1:
                        imageType = Resources.LABEL_SLIDE_TYPE_IMAGE;//jpeg
                        break;
                    case 2://pdf,dw
                        // Same type split as ImagePath, giving a localized label instead of an
                        // icon.
                        if (Path.GetExtension(slideTitle).ToLower() == ".pdf")
                        {
                            imageType = Resources.LABEL_SLIDE_TYPE_PDF;//PDF
                        }
                        else
                        {
                            imageType = Resources.LABEL_SLIDE_TYPE_DW;//DW
                        }
                        break;
                    case 3:
                        imageType = Resources.LABEL_SLIDE_TYPE_URL;//url
                        break;
                    case 4://wmv
                        imageType = Resources.LABEL_SLIDE_TYPE_VIDEO;
                        break;
                    default:
                        // Types outside 0 to 4 throw here as well.
                        throw new ArgumentException();
                }
                return imageType;
            }

        }
    }
}
