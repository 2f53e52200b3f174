using System;
using System.Runtime.Serialization;

namespace TalviTec.DorvaVik.Framework
{
    /// <summary>
    /// メッセージを利用者に表示するアプリケーション例外
    /// </summary>
    [Serializable]
    public class MdApplicationException : MdException
    {
        public MdApplicationException()
        {
        }

        public MdApplicationException(string message) : base(message)
        {
        }

        public MdApplicationException(string message, Exception inner) : base(message, inner)
        {
        }

        public MdApplicationException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
