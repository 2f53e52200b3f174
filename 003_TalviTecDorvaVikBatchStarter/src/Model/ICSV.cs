namespace TalviTec.DorvaVik.BatchStarter.Model
{
    /// <summary>一覧ファイル (.csv / .txt) を読むインターフェースです。</summary>
    public interface ICSV
    {
        /// <summary>一覧ファイルを読み、1 行 1 件のコンバートパラメータを返します。</summary>
        CsvParameter[] Parse(string filePath);
    }
}
