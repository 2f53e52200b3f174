using System;
using System.Runtime.Serialization;

namespace TalviTec.DorvaVik.Framework
{
    /// <summary>
    /// パラメータ不正の例外
    /// </summary>
    [Serializable]
    public class MdParameterException : MdApplicationException
    {
        public MdParameterException()
        {
        }

        public MdParameterException(string message) : base(message)
        {
        }

        public MdParameterException(string message, Exception inner) : base(message, inner)
        {
        }

        public MdParameterException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
