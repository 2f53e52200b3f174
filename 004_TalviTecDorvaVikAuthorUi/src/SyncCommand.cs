/*
 * Defines an event argument that carries the sync command about to run, and an exception type for
 * failures while running one, built on the framework's application exception.
 */
using System;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Framework;
using System.Runtime.Serialization;

namespace TalviTec.DorvaVik.Author.Ui
{
    public class SyncCommandExecutingEventArgs : EventArgs
    {
        /// <summary>
        /// Readonly and set only in the constructor, which does not reject null, so SyncCommand can
        /// return null.
        /// </summary>
        readonly ISyncCommand _command;

        public SyncCommandExecutingEventArgs(ISyncCommand command)
        {
            _command = command;
        }

        public ISyncCommand SyncCommand
        {
            get { return _command; }
        }
    }

    public class SyncCommandExecutionException : MdApplicationException
    {
        public SyncCommandExecutionException()
            : base()
        {
        }

        public SyncCommandExecutionException(string message)
            : base(message)
        {
        }

        public SyncCommandExecutionException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Deserialization constructor that hands the serialized state on to the base exception.
        /// </summary>
        public SyncCommandExecutionException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
