using TalviTec.DorvaVik.Author.DafConvert;
using TalviTec.DorvaVik.Author.DafConvert.Ex;
using TalviTec.DorvaVik.Author.ProjectConvert;

namespace TalviTec.DorvaVik.Author.DafConvert.Filters
{
    /// <summary>
    /// 変換コンテキスト
    /// </summary>
    public class ConvertContext
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ConvertContext()
        {
            // Both are set up front so filters can write parameters without null checks.
            this.MdData = new MdData();
            this.ConvertParameter = new ConvertParameter();
        }

        /// <summary>
        /// 変換パラメータ
        /// </summary>
        public ConvertParameter ConvertParameter { get; set; }

        /// <summary>
        /// MD情報
        /// </summary>
        public MdData MdData { get; set; }

        /// <summary>
        /// DAFファイル
        /// </summary>
        public string DafFile { get; set; }

        /// <summary>
        /// 変換元動画ファイル
        /// </summary>
        public string SourceVideoFile { get; set; }

        /// <summary>
        /// Wmvファイル
        /// </summary>
        public string WmvFile { get; set; }

        /// <summary>
        /// プロジェクトファイル
        /// </summary>
        public string ProjectFile { get; set; }

        /// <summary>
        /// プロジェクトフォルダ
        /// </summary>
        public string ProjectFolder { get; set; }

        /// <summary>
        /// ワークフォルダ
        /// </summary>
        public string WorkFolder { get; set; }
        
        /// <summary>
        /// ClusterFile
        /// </summary>
        public string ClusterFile { get; set; }

        /// <summary>
        /// ShotFile
        /// </summary>
        public string ShotFile { get; set; }
        
        /// <summary>
        /// 出力タイプ
        /// </summary>
        public string OutputType { get; set; }

        /// <summary>
        /// Mp4変換
        /// </summary>
        public bool MP4Conversion { get; set; }
        }
}
