// Stand-in for the FreeImage .NET wrapper (FreeImageAPI): handles, structs and enums (values of the C library's FreeImage.h).
using System;
using System.Runtime.InteropServices;

namespace FreeImageAPI
{
	/// <summary>Image file formats (FREE_IMAGE_FORMAT of the C API).</summary>
	public enum FREE_IMAGE_FORMAT
	{
		FIF_UNKNOWN = -1,
		FIF_BMP = 0,
		FIF_ICO = 1,
		FIF_JPEG = 2,
		FIF_PCX = 10,
		FIF_PNG = 13,
		FIF_TIFF = 18,
		FIF_GIF = 25,
		FIF_J2K = 30,
	}

	/// <summary>Pixel data types (FREE_IMAGE_TYPE of the C API).</summary>
	public enum FREE_IMAGE_TYPE
	{
		FIT_UNKNOWN = 0,
		FIT_BITMAP = 1,
	}

	/// <summary>Metadata models (FREE_IMAGE_MDMODEL of the C API).</summary>
	public enum FREE_IMAGE_MDMODEL
	{
		FIMD_NODATA = -1,
		FIMD_EXIF_MAIN = 1,
		FIMD_EXIF_EXIF = 2,
	}

	/// <summary>Resampling filters of FreeImage_Rescale (FREE_IMAGE_FILTER of the C API).</summary>
	public enum FREE_IMAGE_FILTER
	{
		FILTER_BOX = 0,
		FILTER_BICUBIC = 1,
		FILTER_BILINEAR = 2,
		FILTER_BSPLINE = 3,
	}

	/// <summary>Plug-in save flags; the callers pass the plug-in's number (JPEG quality, PNG level) as it is.</summary>
	[Flags]
	public enum FREE_IMAGE_SAVE_FLAGS
	{
		DEFAULT = 0,
	}

	/// <summary>Target colour depth of FreeImage.ConvertColorDepth (bits per pixel; AUTO = unchanged).</summary>
	public enum FREE_IMAGE_COLOR_DEPTH
	{
		FICD_AUTO = 0,
		FICD_01_BPP = 1,
		FICD_08_BPP = 8,
		FICD_32_BPP = 32,
	}

	/// <summary>Handle of a FreeImage bitmap (FIBITMAP* of the C API).</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct FIBITMAP : IEquatable<FIBITMAP>
	{
		private IntPtr data;

		public static readonly FIBITMAP Zero;

		public bool IsNull => data == IntPtr.Zero;

		public void SetNull() { data = IntPtr.Zero; }

		public bool Equals(FIBITMAP other) => data == other.data;
		public override bool Equals(object obj) => obj is FIBITMAP other && Equals(other);
		public override int GetHashCode() => data.GetHashCode();
		public static bool operator ==(FIBITMAP a, FIBITMAP b) => a.data == b.data;
		public static bool operator !=(FIBITMAP a, FIBITMAP b) => a.data != b.data;
	}

	/// <summary>Search handle of FindFirstMetadata/FindNextMetadata (FIMETADATA* of the C API) and its model.</summary>
	public struct FIMETADATA
	{
		internal IntPtr data;
		internal FREE_IMAGE_MDMODEL model;

		public bool IsNull => data == IntPtr.Zero;
	}

	/// <summary>Palette entry / colour (RGBQUAD, blue first as in the little-endian library).</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct RGBQUAD
	{
		public byte rgbBlue;
		public byte rgbGreen;
		public byte rgbRed;
		public byte rgbReserved;

		public RGBQUAD(System.Drawing.Color color)
		{
			rgbBlue = color.B;
			rgbGreen = color.G;
			rgbRed = color.R;
			rgbReserved = color.A;
		}
	}

	/// <summary>The DIB header FreeImage keeps in front of the pixels (BITMAPINFOHEADER, 40 bytes).</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct BITMAPINFOHEADER
	{
		public uint biSize;
		public int biWidth;
		public int biHeight;
		public ushort biPlanes;
		public ushort biBitCount;
		public uint biCompression;
		public uint biSizeImage;
		public int biXPelsPerMeter;
		public int biYPelsPerMeter;
		public uint biClrUsed;
		public uint biClrImportant;
	}
}

namespace FreeImageAPI.Metadata
{
	/// <summary>One metadata tag (FITAG* of the C API), read out when found.</summary>
	public class MetadataTag
	{
		private readonly string cValue;

		internal MetadataTag(IntPtr tag, FREE_IMAGE_MDMODEL model)
		{
			Key = Marshal.PtrToStringAnsi(FreeImage.Native.FreeImage_GetTagKey(tag)) ?? "";
			Description = Marshal.PtrToStringAnsi(FreeImage.Native.FreeImage_GetTagDescription(tag)) ?? "";
			cValue = Marshal.PtrToStringAnsi(FreeImage.Native.FreeImage_TagToString(model, tag, IntPtr.Zero)) ?? "";
		}

		public string Key { get; }

		public string Description { get; }

		/// <summary>The tag's value as readable text (FreeImage_TagToString).</summary>
		public override string ToString() => cValue;
	}
}
