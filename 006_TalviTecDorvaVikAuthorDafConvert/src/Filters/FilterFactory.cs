/*
 * Builds a fixed list of nine conversion filters and exposes it as an enumerable in insertion
 * order: project, convert setting, encode, cluster, slider, manga, voice index, XML data, then
 * archive.
 */
using System.Collections.Generic;
using System.Collections;

namespace TalviTec.DorvaVik.Author.DafConvert.Filters
{
    /// <summary>
    /// [Filter Factory]クラス
    /// </summary>
    public class FilterFactory : IFilterFactory
    {
        #region メンバ

        /// <summary>フィルタリスト</summary>
        private List<IConvertFilter> _filterList { get; set; }

        #endregion
        #region コンストラクタ

        /// <summary>コンストラクタ</summary>
        public FilterFactory()
        {
            // Each factory creates its own filter instances; enumerating the same factory again
            // yields those same instances rather than new ones.
            _filterList = new List<IConvertFilter>();
            _filterList.Add(new ProjectFilter());
            _filterList.Add(new ConvertSettingFilter());
            _filterList.Add(new EncodeFilter());
            _filterList.Add(new ClusterFilter());
            _filterList.Add(new SliderFilter());
            _filterList.Add(new MangaFilter());
            _filterList.Add(new VoiceIndexFilter());
            _filterList.Add(new XmlDataFilter());
            _filterList.Add(new ArchiveFilter());
        }
        #endregion

        #region 列挙

        /// <summary>列挙</summary> 
        /// <returns>列挙</returns>
        public IEnumerator<IConvertFilter> GetEnumerator()
        {
            return _filterList.GetEnumerator();
        }

        /// <summary>列挙</summary> 
        /// <returns>列挙</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            // The non-generic enumerator forwards to the typed one, so both give the same order.
            return GetEnumerator();
        }
        #endregion
    }
}
