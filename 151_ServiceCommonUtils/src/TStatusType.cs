using System;
using System.Linq;

namespace ServiceCommonUtils {
    /// <summary>
    /// Status-Type of Prinzipal Variables
    /// </summary>
    [Flags()]
    public enum TStatusType : int {
        /// <summary>
        /// Bit flags combine with bitwise OR; test each with a mask, since a value can carry
        /// several at once.
        /// </summary>
        PS_MODIFIABLE = 1,
        /// <summary>
        /// Has been modified compared to printing process engine
        /// </summary>
        PS_MODIFIED = 2,
        /// <summary>
        /// Not valid
        /// </summary>
        PS_INVALID = 4,
        /// <summary>
        /// Non existing
        /// </summary>
        PS_NOTEXIST = 8,
        /// <summary>
        /// Variable can be read
        /// </summary>
        PS_READABLE = 16,
        /// <summary>
        /// Variable can be changed
        /// </summary>
        PS_WRITEABLE = 32,
        /// <summary>
        /// Variable can be read and changed
        /// </summary>
        PS_READWRITEABLE = PS_READABLE | PS_WRITEABLE,
        /// <summary>
        /// Variable can be uploaded and donwloaded
        /// </summary>
        PS_UPDOWNLOADABLE = 64,
        /// <summary>
        /// Variable belongs to Head-Status
        /// </summary>
        PS_LOCKED = 128,
        /// <summary>
        /// Is current content identical to transient content ?
        /// </summary>
        PS_TRANSIENT = 256,
        /// <summary>
        /// Variable is sent directly (only for Printer Status)
        /// </summary>
        PS_DIRECTMODE = 512,
        /// <summary>
        /// Variable not initalized (set by PSC after power-on)
        /// </summary>
        PS_UNINITIALIZED = 1024,
        /// <summary>
        /// Write error while setting value from receipe
        /// </summary>
        PS_WRITEERROR = 2048,
        /// <summary>
        /// Status type masking
        /// </summary>
        PS_STATEMASK = PS_TRANSIENT | PS_UNINITIALIZED | PS_WRITEERROR,
        /// <summary>
        /// Value edited and not yet written to the device
        /// </summary>
        PS_EDITED = 4096,
        /// <summary>
        /// Last read or write of the value failed
        /// </summary>
        PS_ERROR = 8192,
        /// <summary>
        /// Device refused the value written
        /// </summary>
        PS_SETERROR = 16384,
        /// <summary>
        /// Device refused access for security (write protect or key)
        /// </summary>
        PS_SECURITYERROR = 32768,
        /// <summary>
        /// Value may be edited on the service screen
        /// </summary>
        STS_EDITING = 65536,
        /// <summary>
        /// Value is shown on the service screen
        /// </summary>
        STS_VIEWED = 131072,
        /// <summary>
        /// Value is shown as a display string
        /// </summary>
        DisplayString = 262144,
        /// <summary>
        /// Raw bytes of the value are kept
        /// </summary>
        RawDataAvail = 524288
    }
}
