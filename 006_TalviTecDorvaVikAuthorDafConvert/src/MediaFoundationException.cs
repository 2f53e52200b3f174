/*
 * Application-level exception derived from MdApplicationException, carrying only an optional
 * message.
 */
using System;
using TalviTec.DorvaVik.Framework;

namespace TalviTec.DorvaVik.Author.DafConvert
{
    public class MediaFoundationException : MdApplicationException
    {
        public MediaFoundationException()
        {
        }
 
        public MediaFoundationException(String message): base(message)
        {
        }
    }
}
