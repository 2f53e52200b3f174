/*
 * Declares a serializable exception derived from DafConvertException; every constructor only hands
 * its message, inner exception or serialization data to the base class, adding no state.
 */
using System;
using System.Runtime.Serialization;


namespace TalviTec.DorvaVik.Author.DafConvert
{
    /// <summary>
    /// 変換中止指示時にスローする例外
    /// </summary>
    [Serializable]
    public class DafConvertAbortException:DafConvertException
    {

        public DafConvertAbortException() { }
        public DafConvertAbortException(string message)
            : base(message) { }

        public DafConvertAbortException(string message, Exception inner)
            : base(message, inner) { }

        /// <summary>
        /// Lets the runtime rebuild this [Serializable] type from SerializationInfo; with no fields
        /// of its own, it leaves all restoring to the base.
        /// </summary>
        public DafConvertAbortException(
              SerializationInfo info,
              StreamingContext context)
            : base(info, context) { }
    }
}
