using System.Collections.Generic;

namespace TalviTec.DorvaVik.Author.ProjectDataManager
{
    /// <summary>
    /// キャプチャ画像
    /// </summary>
    public class CaptureInfo
    {
        /// <summary>
        /// キャプチャID（取り込むと付く）
        /// </summary>
        public int CaptureId { get; internal set; }

        /// <summary>
        /// タイトル
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 取り込む画像ファイルのパス
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// プロジェクトの画像ファイルのパス
        /// </summary>
        public string FullSizeFilePath { get; internal set; }

        /// <summary>
        /// サムネイル画像ファイルのパス
        /// </summary>
        public string SmallSizeFilePath { get; internal set; }

        internal CaptureInfo Clone()
        {
            return (CaptureInfo)MemberwiseClone();
        }
    }

    /// <summary>
    /// マウスカーソルの位置
    /// </summary>
    public class VoiceImagePointer
    {
        public int PointerId { get; set; }

        /// <summary>
        /// 表示位置（ミリ秒）
        /// </summary>
        public long Time { get; set; }

        /// <summary>
        /// 横位置（画像の幅に対する %）
        /// </summary>
        public float X { get; set; }

        /// <summary>
        /// 縦位置（画像の高さに対する %）
        /// </summary>
        public float Y { get; set; }

        /// <summary>
        /// カーソルの色（blue, black, white）
        /// </summary>
        public string Color { get; set; }
    }

    /// <summary>
    /// マウスカーソルの動き（タイムラインの1ブロック）
    /// </summary>
    public class VoiceImageItem
    {
        public VoiceImageItem()
        {
            Pointers = new List<VoiceImagePointer>();
        }

        public int ItemId { get; set; }

        public List<VoiceImagePointer> Pointers { get; private set; }
    }
}
