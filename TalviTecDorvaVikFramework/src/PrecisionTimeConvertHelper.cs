namespace TalviTec.DorvaVik.Framework
{
    /// <summary>
    /// 高精度時間（100ナノ秒単位）とミリ秒の換算
    /// </summary>
    public static class PrecisionTimeConvertHelper
    {
        /// <summary>1ミリ秒あたりの100ナノ秒単位の数</summary>
        public const long A_MILLI_SEC_RATIO = 10000;
    }
}
