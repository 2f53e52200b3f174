using System;
using System.Runtime.Serialization;

namespace TalviTec.DorvaVik.Framework
{
    /// <summary>
    /// 例外の基底クラス
    /// </summary>
    [Serializable]
    public class MdException : Exception
    {
        public MdException()
        {
        }

        public MdException(string message) : base(message)
        {
        }

        public MdException(string message, Exception inner) : base(message, inner)
        {
        }

        protected MdException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
