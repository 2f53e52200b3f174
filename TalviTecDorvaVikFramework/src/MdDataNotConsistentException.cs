using System;
using System.Runtime.Serialization;

namespace TalviTec.DorvaVik.Framework
{
    /// <summary>
    /// データの不整合を表す例外
    /// </summary>
    [Serializable]
    public class MdDataNotConsistentException : MdSystemException
    {
        public MdDataNotConsistentException()
        {
        }

        public MdDataNotConsistentException(string message) : base(message)
        {
        }

        public MdDataNotConsistentException(string message, Exception inner) : base(message, inner)
        {
        }

        public MdDataNotConsistentException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
