// Stand-in for the C runtime that the module calls: operator new and delete, memmove_s, the report
// of an invalid parameter, pointer encoding and _cexit. The module keeps native addresses in 32-bit
// slots, so the heap hands out blocks in [0x10000000, 0x40000000), mapped with libc's mmap.
internal static unsafe class Crt
{
    const long Low = 0x10000000, High = 0x40000000, Page = 4096;

    static long next = Low;

    static readonly long cookie = new System.Random().Next(1, int.MaxValue);

    [System.Runtime.InteropServices.DllImport("libc")]
    static extern void* mmap(void* address, nuint length, int protection, int flags, int fd, nint offset);

    [System.Runtime.InteropServices.DllImport("libc")]
    static extern int munmap(void* address, nuint length);

    [System.Runtime.InteropServices.DllImport("libc")]
    static extern void* memmove(void* destination, void* source, nuint count);

    /// <summary>
    /// Maps a block of at least size bytes at the first free place from the last one on, wrapping
    /// round to the low bound; the block's first 8 bytes keep its mapped length. A block that finds
    /// no place in the range, or is longer than it, throws OutOfMemoryException.
    /// </summary>
    public static void* @new(uint size)
    {
        long length = ((long)size + 8 + Page - 1) / Page * Page;
        for (long tried = 0; tried <= High - Low - length; tried += Page) {
            if (next + length > High) {
                next = Low;
            }
            // PROT_READ | PROT_WRITE; MAP_PRIVATE | MAP_ANONYMOUS | MAP_FIXED_NOREPLACE.
            void* block = mmap((void*)next, (nuint)length, 3, 0x100022, -1, 0);
            if (block == (void*)next) {
                next += length;
                *(long*)block = length;
                return (byte*)block + 8;
            }
            if (block != (void*)-1) {
                munmap(block, (nuint)length);
            }
            next += Page;
        }
        throw new System.OutOfMemoryException();
    }

    public static void delete(void* p)
    {
        if (p != null) {
            long* block = (long*)((byte*)p - 8);
            munmap(block, (nuint)(*block));
        }
    }

    public static int memmove_s(void* destination, uint size, void* source, uint count)
    {
        memmove(destination, source, count);
        return 0;
    }

    public static void _invalid_parameter_noinfo()
    {
        throw new System.ArgumentException("Invalid parameter passed to a C runtime function.");
    }

    public static void* _encode_pointer(void* p)
    {
        return (void*)((long)p ^ cookie);
    }

    public static void* _decode_pointer(void* p)
    {
        return (void*)((long)p ^ cookie);
    }

    public static void _cexit()
    {
        System.Console.Out.Flush();
        System.Console.Error.Flush();
    }
}
