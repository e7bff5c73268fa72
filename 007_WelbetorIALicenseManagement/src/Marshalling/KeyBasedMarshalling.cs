/*
 * Declares the native interop for serial decoding: a struct with explicit byte offsets that
 * mirrors the native serial info record, and the import of the function that fills it from a
 * serial string. KeyBasedLicenseHandler calls the function and copies fields out of the struct.
 */
namespace Welbetor.IA.License.Management.Marshalling
{
    using System.Runtime.InteropServices;
    using Welbetor.IA.Dtm.License.Interfaces;
    using Welbetor.IA.License.DataTypes;
    using Microsoft.Win32.SafeHandles;
    public static class KeyBasedMarshalling
    {
        /// <summary>
        /// Explicit layout pins each field at a byte offset with no padding: strings of 16, 16 and
        /// 4 characters (single bytes under the default ANSI charset) fill offsets 0 to 35, two
        /// single bytes sit at 36 and 37, and seven 4-byte ints follow at 38, 42 and so on up to
        /// 62, so the record spans 66 bytes. Changing any size or offset shifts every later field
        /// out of step with the native record.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct PRMSerialNoInfo { 
            /// <summary>
            /// Manufacture date
            /// </summary>
            [
            FieldOffset(0),
                MarshalAs(UnmanagedType.ByValTStr, SizeConst=16)
            ]
            public string szDATE;
            /// <summary>
            /// Customer name
            /// </summary>
            [
            FieldOffset(16),
                MarshalAs(UnmanagedType.ByValTStr, SizeConst=16)
            ]
            public string szCustNAME;
            /// <summary>
            /// Product A code
            /// </summary>
            [
            FieldOffset(32),
                MarshalAs(UnmanagedType.ByValTStr, SizeConst=4)
            ]
            public string szProduct1;
            /// <summary>
            /// Product B code
            /// </summary>
            [
            FieldOffset(36)
            ]
            public sbyte szProduct2;
            /// <summary>
            /// System no
            /// </summary>
            [
            FieldOffset(37)
            ]
            public sbyte szAdd;
            /// <summary>
            /// Language ID
            /// </summary>
            [
            FieldOffset(38)
            ]
            public int nLangID;
            /// <summary>
            /// Tral flag 
            /// </summary>
            [
            FieldOffset(42)
            ]
            public int nTrialFlag;
            /// <summary>
            /// Major version
            /// </summary>
            [
            FieldOffset(46)
            ]
            public int nVer;
            /// <summary>
            /// Revision
            /// </summary>
            [
            FieldOffset(50)
            ]
            public int nRev;
            /// <summary>
            /// Special code
            /// </summary>
            [
            FieldOffset(54)
            ]
            public int nCode;
            /// <summary>
            /// Production no.
            /// </summary>
            [
            FieldOffset(58)
            ]
            public int nPlace;
            /// <summary>
            /// Total
            /// </summary>
            [
            FieldOffset(62)
            ]
            public int nTotal;
        }
        /// <summary>
        /// With the default ANSI charset the serial goes out as a null-terminated single-byte
        /// string, and the native side fills the struct through the out parameter. The library is
        /// resolved by name at the first call, and a missing library throws DllNotFoundException
        /// there.
        /// </summary>
        [DllImport("libEJXMVToolSerialNo.dll", EntryPoint = "PRMGetSerialNoInfo")]
        public static extern int PRMGetSerialNoInfo(string pcszSerial, out PRMSerialNoInfo pSerialInfo);
    }
}
