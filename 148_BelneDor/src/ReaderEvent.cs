using System;

namespace BelneDor
{
    /// <summary>
    /// Plain integer constants for the reader's request and completion states, listed in order from
    /// idle through read to write.
    /// </summary>
    public class ReaderState
    {
        // start idle
        public const int STATE_IDLE			= 0;

        // start read
        public const int STATE_READ_REQ	= 1;

        // done reading
        public const int STATE_READ		= 2;

        // start write
        public const int STATE_WRITE_REQ	= 3;

        // done writing
        public const int STATE_WRITE		= 4;
    }

    public class CommunicationResult
    {
        // everything went OK
        public const int RES_SUCCESS		= 0;

        // no communication to field device
        public const int RES_COMM_BROKEN	= -1;

        // all else
        public const int RES_OTHERS       = 1;

        // may be the parameters aborted?
        public const int RES_ABORT        = 2;
    }

    /// <summary>
    /// Message can be any object, possibly null; the receiver has to test its type.
    /// </summary>
    public class ReaderEventArgs : EventArgs
    {
        private object _message;
        public ReaderEventArgs(object message)
        {
            _message = message;
        }

        public object Message
        {
            get { return _message; }
        }
    }
} // of namespace BelneDor
