using TalviTec.DorvaVik.Author.DafConvert;

namespace TalviTec.DorvaVik.BatchStarter.Model
{
    /// <summary>
    /// 一覧ファイルの 1 行 (1 件のコンバート) を保持するクラスです。
    /// 一覧ファイル (.csv / .txt 共通、UTF-8) は 1 行 1 件、カンマ区切りの 5 項目です (空行は読み飛ばします)。
    /// <code>プロジェクトファイル,DAFファイル(.daf),プロファイル番号(0～10),音声インデックス(1:日本語 2:英語 3:両方),スライダー画像幅(1～800)</code>
    /// 例: <c>C:\work\lecture1.dapx,C:\out\lecture1.daf,0,1,160</c>
    /// スライダーのアプレット幅とマンガの列数・行数はコンバータの ConvertSettings.xml から取ります。
    /// </summary>
    public class CsvParameter
    {
        /// <summary>コンバートするプロジェクトファイルを取得、設定します。</summary>
        public string ProjectFile { get; set; }

        /// <summary>出力する DAF ファイルを取得、設定します。</summary>
        public string DafFile { get; set; }

        /// <summary>コンバートパラメータ (プロファイル番号、音声インデックス、スライダー画像幅) を取得、設定します。</summary>
        public ConvertParameter ConvertParameter { get; set; }
    }
}
