using System;
using System.Runtime.Serialization;

namespace TalviTec.DorvaVik.Author.ProjectConvert
{
    /// <summary>
    /// プロジェクトファイルの展開・作成が中断されたことを示す例外
    /// </summary>
    [Serializable]
    public class AbortException : Exception
    {
        public AbortException()
        {
        }

        public AbortException(string message) : base(message)
        {
        }

        protected AbortException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
