/*
 * Releases native memory used by interop marshaling. marshal_context keeps a list of objects and,
 * on explicit Dispose, disposes each one that implements IDisposable. NativeBuffer hands its
 * pointer to NativeHelpers.FreeNativeBuffer from Dispose or its finalizer. It and
 * UnicodeStringMarshaler derive from context_node_base, which carries one static flag.
 */
using System;
using System.Collections.Generic;

namespace msclr.interop
{
    internal class context_node_base
    {
        public static bool _Needs_Context = true;
    }

    internal class marshal_context : IDisposable
    {
        /// <summary>
        /// CleanUp disposes the objects in list order and skips any entry that does not implement
        /// IDisposable.
        /// </summary>
        internal readonly LinkedList<object> _clean_up_list = new LinkedList<object>();

        private void CleanUp()
        {
            foreach (object node in _clean_up_list)
            {
                IDisposable disposable = node as IDisposable;
                if (disposable != null)
                    disposable.Dispose();
            }
        }

        /// <summary>
        /// Only the public Dispose passes true; with false nothing in the list is touched.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
                CleanUp();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    internal class NativeBuffer : context_node_base, IDisposable
    {
        private unsafe sbyte* _ptr;

        ~NativeBuffer()
        {
            Dispose(false);
        }

        private unsafe void FreeBuffer()
        {
            sbyte* ptr = _ptr;
            // A null pointer means nothing was allocated, so NativeHelpers.FreeNativeBuffer is not called.
            if (ptr != null)
                NativeHelpers.FreeNativeBuffer(ptr);
        }

        /// <summary>
        /// Both paths skip a null _ptr.
        /// </summary>
        protected virtual unsafe void Dispose(bool disposing)
        {
            if (disposing)
            {
                sbyte* ptr = _ptr;
                if (ptr != null)
                    NativeHelpers.FreeNativeBuffer(ptr);
            }
            else
            {
                FreeBuffer();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Prevents the finalizer from passing the same pointer to NativeHelpers.FreeNativeBuffer again.
            GC.SuppressFinalize(this);
        }
    }
}
