/*
 * Pairs a numeric id with display text for a list item and picks a pointer icon path from the id.
 */
using System;
using TalviTec.DorvaVik.Author;

namespace TalviTec.DorvaVik.LiveRecorder.ViewModel
{
    public class ValueItemViewModel
    {
        public ValueItemViewModel(int id, string value)
        {
            ValueID = id;
            DispValue = value;
        }
        /// <summary>
        /// ID
        /// </summary>
        public int ValueID
        {
            get;
            set;
        }
        /// <summary>
        /// リストに表示するタイトル
        /// </summary>
        public string DispValue
        {
            get;
            set;
        }

        public string ImagePath
        {
            get
            {
                string imagePath = "";
                // Only ids 0, 1 and 2 have icons; any other id throws when ImagePath is read.
                switch (ValueID)
                {
                    case 0://Blue
                        imagePath = "/AuthorCommon;component/Contents/Pointer_Blue.png";
                        break;
                    case 1://Green
                        imagePath = "/AuthorCommon;component/Contents/Pointer_Green.png";
                        break;
                    case 2://Red
                        imagePath = "/AuthorCommon;component/Contents/Pointer_Red.png";
                        break;
                    default:
                        throw new ArgumentException();
                }
                return imagePath;
            }
        }
    }
}
