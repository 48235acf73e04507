/*
 * Tests FabPaintLib over FreeImage: loading, colour conversion, editing, saving, reading Exif tags
 * and refusing bad files. xUnit creates a new instance of this class for each test, so each test
 * gets its own temporary folder, which Dispose deletes with everything in it. MakePicture writes a
 * PNG with known colours, so pixel checks have exact values to compare against. Owner collects the
 * event symbols the picture sends while it is edited.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using XSharp;
using Xunit;

namespace Tests
{
	// L24: load, convert, edit and save pictures through FabPaintLibBase (018) over FreeImage (libfreeimage3).
	public class FabPaintLibTests : IDisposable
	{
		/// <summary>
		/// Created per instance, so files saved by one test never meet those of another.
		/// </summary>
		private readonly string dir = Path.Combine(Path.GetTempPath(), "FabPaintLibTests_" + Guid.NewGuid().ToString("N"));

		public FabPaintLibTests() { Directory.CreateDirectory(dir); }

		public void Dispose() { Directory.Delete(dir, true); }

		// a 40x30 PNG, left half red, right half blue
		private string MakePicture()
		{
			string file = Path.Combine(dir, "Bild.png");
			using (var bmp = new Bitmap(40, 30))
			{
				// Fills the whole picture blue, then paints x 0..19 red, so pixel (5,5) is red and
				// pixel (35,5) is blue.
				using (var g = Graphics.FromImage(bmp)) { g.Clear(Color.Blue); g.FillRectangle(Brushes.Red, 0, 0, 20, 30); }
				bmp.Save(file, System.Drawing.Imaging.ImageFormat.Png);
			}
			return file;
		}

		public class Owner
		{
			public List<string> Events = new List<string>();
			/// <summary>
			/// args[1] is the event symbol; its name, such as "_ROTATE", is recorded and the
			/// handler returns true.
			/// </summary>
			public __Usual _OnFabPaintLib(params __Usual[] args) { Events.Add(((__Symbol)args[1]).ToString()); return true; }
		}

		private static Color Pixel(FabPaintLib.FabPaintLibBase pic, int x, int y)
		{
			// The bitmap from Image is disposed right after one pixel has been read.
			using (var bmp = (Bitmap)pic.Image) return bmp.GetPixel(x, y);
		}

		[Fact]
		public void LoadsConvertsEditsAndSavesAPicture()
		{
			var owner = new Owner();
			// the class lower-cases the name, as Windows would not mind
			var pic = new FabPaintLib.FabPaintLib(MakePicture(), owner);
			Assert.True(pic.IsValid);
			Assert.Equal(40u, pic.Width);
			Assert.Equal(30u, pic.Height);
			Assert.Equal(Color.Red.ToArgb(), Pixel(pic, 5, 5).ToArgb());

			pic.GrayScale();
			Assert.Equal(8, pic.BitPerPixel);
			int red = Pixel(pic, 5, 5).R;
			Assert.True(red > Pixel(pic, 35, 5).R);   // grey of red is lighter than grey of blue
			pic.Invert();
			// On 8-bit grey, Invert maps a value v to 255 - v; a red pixel whose grey value is r
			// becomes 255 - r.
			Assert.Equal(255 - red, Pixel(pic, 5, 5).R);
			pic.ResizeBilinear(20, 15);
			pic.RotateDeg(90, Color.White);   // the class's own DllImport("FreeImage.dll"), mapped in FabPaintLib.dll.config
			// Resizing 40x30 gives 20x15, and turning it by 90 degrees swaps the sides to 15 wide
			// and 20 high.
			Assert.Equal(15u, pic.Width);
			Assert.Equal(20u, pic.Height);
			Assert.Contains("_RESIZEBILINEAR", owner.Events);
			Assert.Contains("_ROTATE", owner.Events);

			string jpg = Path.Combine(dir, "klein.jpg");
			pic.SaveAsJPEG(jpg);
			var back = new FabPaintLib.FabPaintLib();
			Assert.True(back.CreateFromFile(jpg));
			Assert.Equal(15u, back.Width);
			// A JPEG file starts with the SOI marker FF D8.
			Assert.Equal(new byte[] { 0xFF, 0xD8 }, File.ReadAllBytes(jpg).Take(2));
			var copy = new FabPaintLib.FabPaintLib();
			copy.AsString = back.AsString;		// the picture as a string (BMP) and back
			Assert.Equal(15u, copy.Width);
		}

		[Fact]
		public void CopyConvertsTheColourDepthAndLeavesTheSource()
		{
			var pic = new FabPaintLib.FabPaintLib(MakePicture(), null);
			// Copy(n) converts to n bits per pixel and Copy() keeps the depth; the last check
			// shows the source keeps its depth too.
			ushort bpp = pic.BitPerPixel;
			Assert.Equal(1, pic.Copy(1).BitPerPixel);
			Assert.Equal(8, pic.Copy(8).BitPerPixel);
			Assert.Equal(bpp, pic.Copy().BitPerPixel);
			Assert.Equal(bpp, pic.BitPerPixel);
		}

		[Fact]
		public void ReadsExifTagsByNameAndPosition()
		{
			var pic = new FabPaintLib.FabPaintLib(MakePicture(), null);
			string jpg = Path.Combine(dir, "exif.jpg");
			pic.SaveAsJPEG(jpg);
			// insert an APP1 Exif segment after SOI: IFD0 with the one tag Make (0x010F, ASCII) = "FabTest"
			byte[] make = Encoding.ASCII.GetBytes("FabTest\0");
			byte[] app1 = Encoding.ASCII.GetBytes("Exif\0\0").Concat(new byte[] { 0x49, 0x49, 0x2A, 0, 8, 0, 0, 0, 1, 0, 0x0F, 0x01, 2, 0 })
				.Concat(BitConverter.GetBytes(make.Length)).Concat(BitConverter.GetBytes(26)).Concat(new byte[4]).Concat(make).ToArray();
			byte[] data = File.ReadAllBytes(jpg);
			// The segment's two-byte big-endian length counts itself plus app1. Its high byte is
			// written as 0 and its low byte as app1.Length + 2, which fits only while app1 is
			// under 254 bytes.
			File.WriteAllBytes(jpg, data.Take(2).Concat(new byte[] { 0xFF, 0xE1, 0, (byte)(app1.Length + 2) }).Concat(app1).Concat(data.Skip(2)).ToArray());

			Assert.True(pic.CreateFromFile(jpg));
			Assert.Equal(1, pic.EXIFTagCount);              // default model: main and sub IFD together
			Assert.Equal("FabTest", pic.EXIFGetTag("Make"));
			Assert.Equal("FabTest", pic.EXIFGetTag("Main.Make"));
			// The tag is written only into the main IFD, so asking for it under Sub gives an empty
			// string; likewise an index past the count at 524.
			Assert.Equal("", pic.EXIFGetTag("Sub.Make"));
			Assert.Equal("Make", pic.EXIFGetTagShortName(0));
			Assert.Equal("FabTest", pic.EXIFGetTagValue(0));
			Assert.Equal("", pic.EXIFGetTagValue(1));
			pic.EXIFModel = FreeImageAPI.FREE_IMAGE_MDMODEL.FIMD_EXIF_EXIF;
			// The EXIF_EXIF model covers only the sub IFD, which holds no tags here.
			Assert.Equal(0, pic.EXIFTagCount);
			Assert.Equal("", pic.EXIFGetTag("Make"));
		}

		[Fact]
		public void NoPictureFromUnreadableOrMissingFiles()
		{
			string txt = Path.Combine(dir, "kein.jpg");
			File.WriteAllText(txt, "kein Bild");
			var pic = new FabPaintLib.FabPaintLib();
			// Both a text file with a picture's extension and a missing file are refused, and
			// Width stays 0.
			Assert.False(pic.CreateFromFile(txt));
			Assert.False(pic.CreateFromFile(Path.Combine(dir, "fehlt.png")));
			Assert.Equal(0u, pic.Width);
			// On an empty picture, Invert and SaveAsJPEG do nothing, no file is written, and Copy
			// returns null.
			pic.Invert();
			pic.SaveAsJPEG(Path.Combine(dir, "nichts.jpg"));
			Assert.False(File.Exists(Path.Combine(dir, "nichts.jpg")));
			Assert.Null(pic.Copy());
		}
	}
}
