/*
 * Holds the data for reading notes aloud: one text built from each page's notes, a start position
 * for reading, and a list of ISyncPage entries. All three are plain read-write properties over
 * fields. The constructor stores the given text and starts with an empty page list, so SyncPage is
 * non-null until a caller assigns null.
 */
using System.Collections.Generic;
using TalviTec.DorvaVik.Author.ProjectDataManager;

namespace TalviTec.DorvaVik.DEPOAuthor.Model
{
    /// <summary>
    /// 各ページごとのノートへの入力内容で構成されるテキストをもつクラスです。
    /// </summary>
    public class PPTNarration
    {
        /// <summary>
        /// 各ページごとのノートからなるテキスト
        /// </summary>
        private string _pptText;

        /// <summary>
        /// 音声読み上げの開始位置
        /// </summary>
        private long _startPosition;

        /// <summary>
        /// パワーポイントの各ノートテキスト
        /// </summary>
        private List<ISyncPage> _syncPage;

        /// <summary>
        /// 音声読み上げ設定ダイアログの開始位置
        /// </summary>
        public long StartPosition
        {
            get
            {
                return _startPosition;
            }
            set
            {
                // Not set by the constructor, so it is 0 until assigned; no range is checked.
                _startPosition = value;
            }
        }

        /// <summary>
        /// 各ページごとのノートテキスト
        /// </summary>
        public string PPTText
        {
            get
            {
                return _pptText;
            }
            set
            {
                _pptText = value;
            }
        }

        /// <summary>
        /// SyncPageクラスのリスト
        /// </summary>
        public List<ISyncPage> SyncPage
        {
            get
            {
                return _syncPage;
            }
            set
            {
                _syncPage = value;
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="text">ページごとのノートテキスト</param>
        public PPTNarration(string text)
        {
            // Starts as an empty list, not null, so pages can be added right after construction.
            _syncPage = new List<ISyncPage>();
            _pptText = text;
        }
    }
}
