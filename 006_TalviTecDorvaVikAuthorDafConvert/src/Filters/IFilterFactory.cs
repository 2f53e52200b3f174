using System.Collections.Generic;

namespace TalviTec.DorvaVik.Author.DafConvert.Filters
{
    /// <summary>
    /// [Filter Factory]インターフェース：変換フィルタを実行順に列挙します
    /// </summary>
    public interface IFilterFactory : IEnumerable<IConvertFilter>
    {
    }
}
