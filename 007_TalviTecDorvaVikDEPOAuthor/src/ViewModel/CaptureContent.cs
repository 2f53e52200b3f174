/*
 * Represents one capture entry for list display: an id, a title, an icon and an arbitrary tag
 * object. Each can be set with a change notification, and ListString formats the id and title
 * through a resource format string.
 */
using System;

using TalviTec.DorvaVik.Author;
using TalviTec.DorvaVik.Author.ProjectDataManager;

namespace TalviTec.DorvaVik.DEPOAuthor.ViewModel
{
    public class CaptureContent : ViewModelBase
    {
        private int _captureId;

        public System.Windows.Media.ImageSource _icon;
        private object _tag;
        private string _title;

        #region Constructor

        /// <summary>
        /// Assigns the fields directly, so construction raises no property notifications.
        /// </summary>
        public CaptureContent(int captureId, string title, System.Windows.Media.ImageSource icon, object tag)
        {
            _captureId = captureId;
            _title = title;
            _icon = icon;
            _tag = tag;
        }

        #endregion

        #region Property
        public int CaptureId
        {
            get { return _captureId; }
            set
            {
                _captureId = value;
                OnPropertyChanged("CaptureId");
            }
        }

        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                OnPropertyChanged("Title");
            }
        }

        /// <summary>
        /// Computed on every read from _captureId and _title, passed as format arguments 0 and 1.
        /// </summary>
        public string ListString
        {
            get
            {
                return String.Format(Properties.Resources.CAPTURE_DATA_ID_TITLE, _captureId, _title);
            }
        }

        public System.Windows.Media.ImageSource Icon
        {
            get { return _icon; }
            set
            {
                _icon = value;
                OnPropertyChanged("Icon");
            }
        }

        /// <summary>
        /// Accepts any object; this class only stores it and hands it back.
        /// </summary>
        public object Tag
        {
            get { return _tag; }
            set
            {
                _tag = value;
                OnPropertyChanged("Tag");
            }
        }

        #endregion
    }
}
