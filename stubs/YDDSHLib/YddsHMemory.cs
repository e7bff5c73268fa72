// Stands in for the YDDSHLib COM type library (yddsH HART DD service engine): the engine's memory for flat records.
// The records keep pointers as 32-bit ints, so the memory lies below 2 GB: on Linux it is mapped at a free low
// address, elsewhere (the 32-bit Windows process) it comes from the process heap. The engine keeps a loaded DD for the
// life of the process, so nothing is freed.
namespace YDDSHLib
{
    using System;
    using System.Runtime.InteropServices;
    using System.Text;

    public static unsafe class YddsHMemory
    {
        private const int PROT_READ = 1, PROT_WRITE = 2, MAP_PRIVATE = 2, MAP_ANONYMOUS = 0x20;
        private const int ChunkSize = 1 << 20;
        private static readonly object sync = new object();
        private static byte* chunk;
        private static int chunkLength;
        private static int used;

        [DllImport("libc", SetLastError = true)]
        private static extern IntPtr mmap(IntPtr addr, UIntPtr length, int prot, int flags, int fd, IntPtr offset);

        [DllImport("libc", SetLastError = true)]
        private static extern int munmap(IntPtr addr, UIntPtr length);

        /// <summary>Maps length bytes at the first free hinted address below 2 GB.</summary>
        private static IntPtr MapLow(int length)
        {
            for (long hint = 0x10000000; hint + length <= 0x7FFF0000; hint += 0x01000000)
            {
                IntPtr p = mmap(new IntPtr(hint), (UIntPtr)(uint)length, PROT_READ | PROT_WRITE, MAP_PRIVATE | MAP_ANONYMOUS, -1, IntPtr.Zero);
                if (p == new IntPtr(hint))
                {
                    return p;
                }
                if (p != new IntPtr(-1))
                {
                    munmap(p, (UIntPtr)(uint)length);
                }
            }
            throw new OutOfMemoryException();
        }

        /// <summary>Zeroed memory of size bytes; returns its address as the records keep it, 0 for size 0.</summary>
        public static int Alloc(int size)
        {
            if (size <= 0)
            {
                return 0;
            }
            size = (size + 7) & ~7;
            lock (sync)
            {
                if (used + size > chunkLength)
                {
                    int length = Math.Max(ChunkSize, size);
                    IntPtr p;
                    if (Environment.OSVersion.Platform == PlatformID.Unix)
                    {
                        p = MapLow(length);
                    }
                    else
                    {
                        p = Marshal.AllocHGlobal(length);
                        for (int i = 0; i < length; i++)
                        {
                            ((byte*)p)[i] = 0;
                        }
                    }
                    chunk = (byte*)p;
                    chunkLength = length;
                    used = 0;
                }
                byte* r = chunk + used;
                used += size;
                return checked((int)(long)r);
            }
        }

        /// <summary>A DD string record holding s (with a closing NUL after len bytes); null gives an empty record.</summary>
        public static YDDSH_STRING String(string s)
        {
            YDDSH_STRING r = new YDDSH_STRING();
            if (s == null)
            {
                return r;
            }
            byte[] bytes = Encoding.Default.GetBytes(s);
            r.str = Alloc(bytes.Length + 1);
            Marshal.Copy(bytes, 0, (IntPtr)r.str, bytes.Length);
            r.len = (ushort)bytes.Length;
            return r;
        }

        /// <summary>A list record holding copies of items; null or empty gives an empty record.</summary>
        public static YDDSH_LIST List<T>(params T[] items) where T : unmanaged
        {
            YDDSH_LIST r = new YDDSH_LIST();
            if (items == null || items.Length == 0)
            {
                return r;
            }
            r.list = Alloc(sizeof(T) * items.Length);
            T* p = (T*)r.list;
            for (int i = 0; i < items.Length; i++)
            {
                p[i] = items[i];
            }
            r.count = r.limit = (ushort)items.Length;
            return r;
        }

        /// <summary>A copy of one record in engine memory; returns its address.</summary>
        public static int Struct<T>(T value) where T : unmanaged
        {
            int p = Alloc(sizeof(T));
            *(T*)p = value;
            return p;
        }
    }
}
