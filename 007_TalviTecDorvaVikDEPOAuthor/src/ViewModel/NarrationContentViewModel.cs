/*
 * Builds the narration list by wrapping each stored record in a NarrationContent and sorting the
 * list by position. SelectedNarrationId tracks the selected narration and raises a change
 * notification when set.
 */
using System;
using System.Collections.Generic;

using TalviTec.DorvaVik.Author;
using TalviTec.DorvaVik.Author.ProjectDataManager;

namespace TalviTec.DorvaVik.DEPOAuthor.ViewModel
{
    public class NarrationContentViewModel : ViewModelBase
    {
        #region Field
        /// <summary>
        /// Readonly reference: NarrationContentList returns this very list, not a copy.
        /// </summary>
        private readonly List<NarrationContent> _ncList;
        private int _selectedNarrationId;
        #endregion

        #region Constructor
        public NarrationContentViewModel(List<NarrationData> ndList)
        {
            _ncList = new List<NarrationContent>();

            foreach (var narrationData in ndList)
            {
                var nc = new NarrationContent(narrationData);
                _ncList.Add(nc);
            }

            // Lists of zero or one item are left as built. List.Sort is unstable, so narrations
            // with equal positions keep no guaranteed order.
            if (_ncList.Count > 1)
            {
                _ncList.Sort(Compare);
            }
        }
        #endregion

        #region Property
        /// <summary>
        /// 現在選ばれているナレーションID
        /// </summary>
        public int SelectedNarrationId
        {
            get { return _selectedNarrationId; }
            set
            {
                _selectedNarrationId = value;
                OnPropertyChanged("SelectedNarrationId");
            }
        }

        public List<NarrationContent> NarrationContentList
        {
            get { return _ncList; }
        }
        #endregion

        #region function

        /// <summary>
        /// Sorts ascending by Position, so 3000 comes before 8000; equal positions return 0.
        /// </summary>
        private static int Compare(NarrationContent x, NarrationContent y)
        {
            if (x.Position < y.Position)
                return -1;
            if (x.Position > y.Position)
                return 1;
            return 0;
        }

        #endregion

    }
}
