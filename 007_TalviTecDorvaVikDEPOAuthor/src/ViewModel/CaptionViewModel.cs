/*
 * Builds a project's caption list by wrapping each stored caption record in a CaptionContent and
 * sorting the list by start position. SelectedCaptionId tracks the current choice and raises a
 * change notification when set.
 */
using System;
using System.Collections.Generic;

using TalviTec.DorvaVik.Author;
using TalviTec.DorvaVik.Author.ProjectDataManager;

namespace TalviTec.DorvaVik.DEPOAuthor.ViewModel
{
    public class CaptionViewModel : ViewModelBase
    {
        #region Field

        /// <summary>
        /// Only the reference is readonly: CaptionContentList hands out this same list, so edits
        /// made through the property change this model's contents.
        /// </summary>
        private readonly List<CaptionContent> _ccList;

        private int _selectedCaptionId;

        #endregion

        #region Constructor

        /// <summary>
        /// 新規作成
        /// </summary>
        public CaptionViewModel()
        {
            _ccList = new List<CaptionContent>();
        }

        /// <summary>
        /// 既存ファイル読み込み
        /// </summary>
        /// <param name="cdList"></param>
        public CaptionViewModel(List<CaptionData> cdList)
        {
            _ccList = new List<CaptionContent>();

            foreach (var captionData in cdList)
            {
                var c = new CaptionContent(captionData);
                _ccList.Add(c);
            }

            // Sorting is skipped for zero or one item. List.Sort is unstable, so captions with
            // equal start positions can end up in any order.
            if (_ccList.Count > 1)
            {
                _ccList.Sort(Compare);
            }
        }

        #endregion

        #region Property

        /// <summary>
        /// 現在選ばれている表示テキストID
        /// </summary>
        public int SelectedCaptionId
        {
            get { return _selectedCaptionId; }
            set
            {
                _selectedCaptionId = value;
                OnPropertyChanged("SelectedCaptionId");
            }
        }

        public List<CaptionContent> CaptionContentList
        {
            get { return _ccList; }
        }

        #endregion

        #region function

        /// <summary>
        /// Sorts ascending by StartPosition, so positions 5000 and 1000 come out as 1000, 5000;
        /// equal positions compare as 0.
        /// </summary>
        private static int Compare(CaptionContent x, CaptionContent y)
        {
            if (x.StartPosition < y.StartPosition)
                return -1;
            if (x.StartPosition > y.StartPosition)
                return 1;
            return 0;
        }

        #endregion

    }
}
