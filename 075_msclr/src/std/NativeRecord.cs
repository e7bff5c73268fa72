using System.Runtime.InteropServices;

namespace std
{
    /// <summary>
    /// Size fixes the struct at 28 bytes so pointers to it match the native layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 28)]
    internal struct NativeRecord
    {
        public static unsafe void CopyFrom(NativeRecord* target, NativeRecord* source)
        {
            NativeHelpers.CopyRecord(target, source);
        }

        /// <summary>
        /// Passes the record to NativeHelpers.ClearRecord; the pointer should not be used again afterwards.
        /// </summary>
        public static unsafe void Release(NativeRecord* target)
        {
            NativeHelpers.ClearRecord(target);
        }
    }
}
