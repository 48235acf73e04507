// Stand-in for the X# runtime: unmanaged memory for MemAlloc/__Psz, placed below 2 GB (the callers keep pointers in 32-bit DWORDs).
using System;
using System.Runtime.InteropServices;

namespace XSharp.Internal
{
	internal static unsafe class LowMemory
	{
		private const int PROT_READ = 1, PROT_WRITE = 2, MAP_PRIVATE = 2, MAP_ANONYMOUS = 0x20, MAP_32BIT = 0x40;
		private const int Header = 16;
		private static readonly bool useMmap = Environment.OSVersion.Platform == PlatformID.Unix && IntPtr.Size == 8;

		[DllImport("libc", SetLastError = true)]
		private static extern IntPtr mmap(IntPtr addr, UIntPtr length, int prot, int flags, int fd, IntPtr offset);

		[DllImport("libc", SetLastError = true)]
		private static extern int munmap(IntPtr addr, UIntPtr length);

		/// <summary>Zeroed block of at least nBytes, address below 2 GB where the platform allows it.</summary>
		internal static IntPtr Alloc(long nBytes)
		{
			if (nBytes < 0) return IntPtr.Zero;
			long total = nBytes + Header + 16; // 16 spare bytes: callers read one byte past their length
			IntPtr block;
			if (useMmap)
			{
				block = mmap(IntPtr.Zero, (UIntPtr)(ulong)total, PROT_READ | PROT_WRITE, MAP_PRIVATE | MAP_ANONYMOUS | MAP_32BIT, -1, IntPtr.Zero);
				if (block == new IntPtr(-1)) return IntPtr.Zero;
			}
			else
			{
				block = Marshal.AllocHGlobal(new IntPtr(total));
				byte* b = (byte*)block; for (long i = 0; i < total; i++) b[i] = 0;
			}
			*(long*)block = total;
			return block + Header;
		}

		internal static void Free(IntPtr p)
		{
			if (p == IntPtr.Zero) return;
			IntPtr block = p - Header;
			long total = *(long*)block;
			if (useMmap) munmap(block, (UIntPtr)(ulong)total);
			else Marshal.FreeHGlobal(block);
		}

		internal static long Size(IntPtr p) => p == IntPtr.Zero ? 0 : *(long*)(p - Header) - Header - 16;

		internal static IntPtr Realloc(IntPtr p, long nBytes)
		{
			IntPtr q = Alloc(nBytes);
			if (p != IntPtr.Zero && q != IntPtr.Zero)
			{
				long n = Math.Min(Size(p), nBytes);
				Buffer.MemoryCopy((void*)p, (void*)q, nBytes, n);
				Free(p);
			}
			return q;
		}
	}
}
