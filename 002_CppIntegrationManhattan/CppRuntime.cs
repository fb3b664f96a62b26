using System;
using System.Runtime.InteropServices;

namespace SNAPLib
{
    /// <summary>
    /// Heap of the engine core: what C++'s operator new / operator delete were for the native PSSNAP.
    /// </summary>
    internal static unsafe class CppRuntime
    {
        /// <summary>
        /// Allocates size bytes, zero-filled (operator new)
        /// </summary>
        public static void* @new(uint size)
        {
            IntPtr ptr = Marshal.AllocHGlobal((int)size);
            byte* pbt = (byte*)ptr;
            // AllocHGlobal leaves the block uninitialized, so every byte is cleared here and
            // callers of @new always get zeroed memory.
            for (uint i = 0; i < size; i++) pbt[i] = 0;
            return (void*)ptr;
        }

        /// <summary>
        /// Frees what @new allocated (operator delete); null is ignored
        /// </summary>
        public static void delete(void* p)
        {
            // Only blocks from @new belong here, because they are released with FreeHGlobal.
            if (p != null) Marshal.FreeHGlobal((IntPtr)p);
        }
    }
}
