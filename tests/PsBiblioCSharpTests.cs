/*
 * Exercises four helpers of the C# library with xUnit: MD5 hashing and checking for strings and
 * streams, MARC-XML parsing into per-record tag/subfield arrays, string cleanup and encoding
 * detection, and a Windows Forms image picker. Each test creates its own temporary files and
 * deletes them afterwards. The picker test also changes the process's current directory and
 * restores it in a finally block.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PS_BIBLIO_Library_C_Sharp;
using Xunit;

namespace Tests
{
	public class PsBiblioCSharpTests
	{
		[Fact]
		public void Md5HashesTextAndFileAndVerifies()
		{
			Assert.Equal("900150983cd24fb0d6963f7d28e17f72", EasyMD5.Hash("abc"));
			Assert.True(EasyMD5.Verify("abc", "900150983CD24FB0D6963F7D28E17F72"));
			Assert.False(EasyMD5.Verify("abd", "900150983cd24fb0d6963f7d28e17f72"));
			Assert.True(EasyMD5.Verify("Grüße", EasyMD5.Hash("Grüße")));
			var file = Path.GetTempFileName();
			File.WriteAllText(file, "abc");
			// The stream overload hashes the file's bytes, and "abc" written by WriteAllText
			// (UTF-8 without a byte-order mark) gives the same digest as the string.
			using (var fs = File.OpenRead(file))
				Assert.True(EasyMD5.Verify(fs, EasyMD5.Hash("abc")));
			File.Delete(file);
		}

		[Fact]
		public void MarcXmlGivesTagAndSubfieldsPerRecord()
		{
			var file = Path.GetTempFileName();
			File.WriteAllText(file, "<collection xmlns='http://www.loc.gov/MARC21/slim'>"
				+ "<record><datafield tag='245'><subfield code='a'>Titel</subfield><subfield code='c'>Autor</subfield></datafield></record>"
				+ "<record><datafield tag='020'><subfield code='a'>3-12-345678-9</subfield></datafield></record></collection>");
			var records = MARCXmlParser.ParseXml(file);
			File.Delete(file);
			Assert.Equal(2, records.Count);
			// Each record is a list of fields, and each field is a pair: the tag, then one string
			// joining every subfield as "$code value " with a trailing space.
			Assert.Equal(new[] { "245", "$a Titel $c Autor " }, records[0][0]);
			Assert.Equal("020", records[1][0][0]);
		}

		[Fact]
		public void StringHelpersCleanAndConvert()
		{
			Assert.Equal("Hallo Welt 42", PsStrings.CleanInput("Hallo, Welt! #42"));
			Assert.Equal("Grüße", PsStrings.ConvertUTF8toUnicode("Grüße"));
			var file = Path.GetTempFileName();
			// UnicodeEncoding(false, true) writes a little-endian byte-order mark, which
			// DetectFileEncoding must report as Encoding.Unicode.
			File.WriteAllText(file, "x", new System.Text.UnicodeEncoding(false, true));
			Assert.Equal(System.Text.Encoding.Unicode.EncodingName, PsStrings.DetectFileEncoding(file));
			Assert.Equal("Der Zeichensatz des Strings ist " + System.Text.Encoding.UTF8.EncodingName + ".", PsStrings.detectEncoding("Grüße"));
			File.Delete(file);
		}

		[Fact]
		public void PickerMarksTheClickedPicture()
		{
			var dir = Path.Combine(Path.GetTempPath(), "bildauswahl-test");
			Directory.CreateDirectory(dir);
			var old = Environment.CurrentDirectory;
			Environment.CurrentDirectory = dir;
			try
			{
				foreach (var name in new[] { "book5", "book6", "book7" })
					using (var bmp = new System.Drawing.Bitmap(8, 8))
						bmp.Save(@"C:\temp\" + name + ".bmp", System.Drawing.Imaging.ImageFormat.Bmp);
				using (var form = new BildauswahlForm())
				{
					var pictures = form.Controls.OfType<PictureBox>().OrderBy(p => p.Left).ToList();
					// OnClick is protected on Control, so reflection raises Click the way a user's
					// click would.
					typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
						.Invoke(pictures[2], new object[] { EventArgs.Empty });
					Assert.Equal(@"C:\temp\book7.bmp", form.getSeletedImage());
					Assert.Equal(System.Drawing.Color.Orange, pictures[2].BackColor);
					Assert.NotEqual(System.Drawing.Color.Orange, pictures[0].BackColor);
				}
			}
			finally
			{
				Environment.CurrentDirectory = old;
			}
		}
	}
}
