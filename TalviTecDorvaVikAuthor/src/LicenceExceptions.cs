using System;
using System.Runtime.Serialization;
using TalviTec.DorvaVik.Framework;

namespace TalviTec.DorvaVik.Author
{
    /// <summary>
    /// ライセンスが不正です
    /// </summary>
    [Serializable]
    public class LicenceInvalidException : MdException
    {
        public LicenceInvalidException()
        {
        }

        public LicenceInvalidException(string message) : base(message)
        {
        }

        protected LicenceInvalidException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    /// <summary>
    /// ライセンスが見つかりません
    /// </summary>
    [Serializable]
    public class LicenceNotFoundException : MdException
    {
        public LicenceNotFoundException()
        {
        }

        public LicenceNotFoundException(string message) : base(message)
        {
        }

        protected LicenceNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    /// <summary>
    /// ライセンスの有効期限が切れています
    /// </summary>
    [Serializable]
    public class LicenceExpiredException : MdException
    {
        public LicenceExpiredException()
        {
        }

        public LicenceExpiredException(string message) : base(message)
        {
        }

        protected LicenceExpiredException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    /// <summary>
    /// 動作に必要なメディア環境（Windows Media Encoder）がインストールされていません
    /// </summary>
    [Serializable]
    public class MdWmeNotInstalledException : MdSystemException
    {
        public MdWmeNotInstalledException()
        {
        }

        public MdWmeNotInstalledException(string message) : base(message)
        {
        }

        protected MdWmeNotInstalledException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
