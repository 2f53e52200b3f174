using System;
using System.Runtime.Serialization;

namespace TalviTec.DorvaVik.Framework
{
    /// <summary>
    /// 現在の状態では許されない操作の例外
    /// </summary>
    [Serializable]
    public class MdOperationForbiddenException : MdApplicationException
    {
        public MdOperationForbiddenException()
        {
        }

        public MdOperationForbiddenException(string message) : base(message)
        {
        }

        public MdOperationForbiddenException(string message, Exception inner) : base(message, inner)
        {
        }

        public MdOperationForbiddenException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
