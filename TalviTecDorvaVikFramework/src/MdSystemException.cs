using System;
using System.Runtime.Serialization;

namespace TalviTec.DorvaVik.Framework
{
    /// <summary>
    /// システム例外（ファイル入出力など、利用者の操作では直らない失敗）
    /// </summary>
    [Serializable]
    public class MdSystemException : MdException
    {
        public MdSystemException()
        {
        }

        public MdSystemException(string message) : base(message)
        {
        }

        public MdSystemException(string message, Exception inner) : base(message, inner)
        {
        }

        public MdSystemException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
