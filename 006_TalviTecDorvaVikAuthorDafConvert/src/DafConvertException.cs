using System;

using TalviTec.DorvaVik.Framework;
using System.Runtime.Serialization;

namespace TalviTec.DorvaVik.Author.DafConvert
{
  /// <summary>
  ///  DafConvert の例外オブジェクト
  /// </summary>
  [Serializable]
  public class DafConvertException : MdApplicationException
  {
    #region コンストラクタ

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public DafConvertException()
    {
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="message">メッセージ</param>
    public DafConvertException(string message) : base(message)
    {
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="message">メッセージ</param>
    /// <param name="inner">例外発生元のエラー</param>
    public DafConvertException(string message, Exception inner) : base(message, inner)
    {
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public DafConvertException(SerializationInfo info, StreamingContext context): base(info, context)
    {
    }

    #endregion
  }
}
