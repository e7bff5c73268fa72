using System;
using System.Runtime.InteropServices;

namespace msclr.interop
{
    /// <summary>
    ///   help class of convert string object from managed to unmanaged
    /// </summary>
    /// <remarks>
    ///   this class releases the buffer itself, so never call Marshal.FreeHGlobal if you use this class
    /// </remarks>
    internal class UnicodeStringMarshaler : context_node_base, IDisposable
    {
        /// <summary>
        ///   return convert result
        /// </summary>
        private IntPtr _ip;

        /// <summary>
        ///   object for convert
        /// </summary>
        /// <param name="_to_object">
        ///   receives the unmanaged string
        /// </param>
        /// <param name="_from_object">
        ///   object with String type
        /// </param>
        public unsafe UnicodeStringMarshaler(char** _to_object, string _from_object)
        {
            // Allocates a null-terminated UTF-16 copy on the unmanaged heap; a null string yields
            // IntPtr.Zero and writes a null pointer to the caller.
            _ip = Marshal.StringToHGlobalUni(_from_object);
            *_to_object = (char*)_ip.ToPointer();
        }

        /// <summary>
        /// Finalizer path frees the buffer if Dispose was never called, so the pointer handed out
        /// stays valid until then.
        /// </summary>
        ~UnicodeStringMarshaler()
        {
            Dispose(false);
        }

        private void FreeString()
        {
            if (_ip != IntPtr.Zero)
                Marshal.FreeHGlobal(_ip);
        }

        /// <summary>
        ///  destruct
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Both branches free the same way because the buffer is unmanaged memory, not a
            // managed object.
            if (disposing)
            {
                if (_ip != IntPtr.Zero)
                    Marshal.FreeHGlobal(_ip);
            }
            else
            {
                FreeString();
            }
            _ip = IntPtr.Zero;
        }

        public void Dispose()
        {
            Dispose(true);
            // Suppressing finalization stops the finalizer from freeing the same buffer a second
            // time.
            GC.SuppressFinalize(this);
        }
    }
}
