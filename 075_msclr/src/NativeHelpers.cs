using System;
using System.Runtime.InteropServices;
using std;

/// <summary>
/// Module-level helper functions of this assembly for the native records and buffers it hands out.
/// </summary>
internal static class NativeHelpers
{
    /// <summary>
    /// Copies the whole 28-byte record from source to target.
    /// </summary>
    public static unsafe void CopyRecord(NativeRecord* target, NativeRecord* source)
    {
        *target = *source;
    }

    /// <summary>
    /// Releases a record: its bytes are cleared, so nothing read from it afterwards is valid.
    /// </summary>
    public static unsafe void ClearRecord(NativeRecord* target)
    {
        *target = default(NativeRecord);
    }

    /// <summary>
    /// Frees a native buffer allocated on the unmanaged heap (Marshal.AllocHGlobal).
    /// </summary>
    public static unsafe void FreeNativeBuffer(sbyte* ptr)
    {
        Marshal.FreeHGlobal((IntPtr)ptr);
    }
}
