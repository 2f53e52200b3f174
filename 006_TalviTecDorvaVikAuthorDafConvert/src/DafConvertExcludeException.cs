/*
 * Declares a second serializable DafConvertException subtype whose constructors all forward to the
 * base, so catch clauses can tell it apart by type alone.
 */
using System;
using System.Runtime.Serialization;

namespace TalviTec.DorvaVik.Author.DafConvert
{
    /// <summary>
    /// 動作変更が必要時にスローする
    /// </summary>
    [Serializable]
    public class DafConvertExcludeException : DafConvertException
    {
        public DafConvertExcludeException() { }
        public DafConvertExcludeException(string message)
            : base(message) { }

        /// <summary>
        /// Keeps the wrapped exception as InnerException, so a caller catching this type can still
        /// reach the underlying cause.
        /// </summary>
        public DafConvertExcludeException(string message, Exception inner)
            : base(message, inner) { }

        public DafConvertExcludeException(
              SerializationInfo info,
              StreamingContext context)
            : base(info, context) { }
    }
}
