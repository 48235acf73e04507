/*
 * Tests the XML parser class on files in a per-test temporary directory. The tests load an
 * ISO-8859-1 file and walk its elements and attributes through raw node pointers. They read typed
 * values, save and reload files, and build a tree in code that is saved encrypted. The assertions
 * show that element and attribute names come back in upper case and that lookups by name ignore
 * case. The class is unsafe because the parser hands out uint pointers to nodes.
 */
using System;
using System.IO;
using System.Text;
using XSharp;
using Xunit;

namespace Tests
{
	// L2: XMLParser2_Class (003) parses, navigates, builds, saves and (de)crypts XML files.
	public unsafe class XMLParser2Tests : IDisposable
	{
		private readonly string dir = Path.Combine(Path.GetTempPath(), "xmlp2_" + Guid.NewGuid().ToString("N"));

		public XMLParser2Tests() { Directory.CreateDirectory(dir); }
		/// <summary>
		/// Deletion errors are swallowed so that a file still held open does not fail the run.
		/// </summary>
		public void Dispose() { try { Directory.Delete(dir, true); } catch (IOException) { } }

		/// <summary>
		/// Every parser here is created through this helper, so each one gets Setup(1) before use.
		/// </summary>
		private static XMLParser2_Class NewParser() { var p = new XMLParser2_Class(); p.Setup(1); return p; }

		[Fact]
		public void ParsesNavigatesAndSavesAFile()
		{
			string file = Path.Combine(dir, "katalog.xml");
			// A comment before the XML declaration and CRLF whitespace between elements must not
			// stop loading; code page 28591 is ISO-8859-1, so ö is a single byte.
			File.WriteAllText(file, "<!-- Bestand --><?xml version=\"1.0\" encoding=\"ISO-8859-1\"?>\r\n<katalog ort=\"Köln\" jahr=\"2024\">\r\n"
				+ " <buch id=\"1\"><titel>Faust &amp; Co</titel><jahr>1808</jahr></buch>\r\n <buch id=\"2\"><titel>Emil</titel><preis>12.5</preis><da>T</da></buch>\r\n</katalog>\r\n",
				Encoding.GetEncoding(28591));
			var x = NewParser();
			Assert.True(x.LoadFile(file));
			uint* root = x.RootElement;
			Assert.Equal("KATALOG", (string)x.Name(root));
			Assert.Equal(2u, x.AantalAttributen(root));
			Assert.Equal(2u, x.AantalSubElementen(root));
			Assert.Equal("Köln", x.StringValue(x.GetAttributeOnName(root, new __Symbol("ort"))));
			// Attribute positions are 1-based: position 2 is jahr.
			Assert.Equal(2024, x.LongIntValue(x.GetAttributeOnPosition(root, 2)));
			// Called on the root, GetFirstSibling returns its first child element, the first buch.
			uint* first = x.GetFirstSibling(root), second = x.GetNextSibling(first);
			Assert.Equal("Faust & Co", x.StringValue(x.GetElementOnName(first, new __Symbol("TITEL"))));
			Assert.Equal(1808u, x.DWordValue(x.GetElementOnPosition(first, 2)));
			Assert.Equal(12.5, x.Real8Value(x.GetElementOnName(second, new __Symbol("preis"))));
			Assert.True(x.LogicValue(x.GetElementOnName(second, new __Symbol("da"))));
			// A missing name yields a null pointer rather than an exception.
			Assert.True(x.GetElementOnName(second, new __Symbol("fehlt")) == null);

			string copy = Path.Combine(dir, "kopie.xml");
			Assert.True(x.SaveFile(copy));
			var y = NewParser();
			Assert.True(y.LoadFile(copy));
			Assert.Equal(x.Save2String(), y.Save2String());
			// The saved form drops the leading comment and whitespace, upper-cases names and
			// escapes the ampersand again.
			Assert.StartsWith("<?xml version=\"1.0\" encoding=\"ISO-8859-1\"?><KATALOG ORT=\"Köln\" JAHR=\"2024\"><BUCH ID=\"1\"><TITEL>Faust &amp; Co</TITEL>", y.Save2String());
		}

		[Fact]
		public void KeepsSelfClosingElementsAndTheirAttributes()
		{
			string file = Path.Combine(dir, "leer.xml");
			// Self-closing elements count as children and keep their attributes.
			File.WriteAllText(file, "<katalog><buch id=\"1\"/><leer/><titel>Emil</titel></katalog>", Encoding.GetEncoding(28591));
			var x = NewParser();
			Assert.True(x.LoadFile(file));
			uint* root = x.RootElement;
			Assert.Equal(3u, x.AantalSubElementen(root));
			Assert.Equal("1", x.StringValue(x.GetAttributeOnName(x.GetElementOnName(root, new __Symbol("buch")), new __Symbol("id"))));
			Assert.Equal("Emil", x.StringValue(x.GetElementOnName(root, new __Symbol("titel"))));
		}

		[Fact]
		public void BuildsATreeAndSavesAndLoadsItEncrypted()
		{
			var x = NewParser();
			uint* root = x.AddEmptyElement(null, new __Symbol("einstellungen"));
			// The < and & in values check escaping on save and unescaping on load.
			x.AddAttribute(root, new __Symbol("version"), "5<6");
			x.AddStringElement(root, new __Symbol("name"), "Müller & Söhne");
			x.AddDateElement(root, new __Symbol("datum"), new __Date(2024, 2, 29));
			x.AddLogicElement(root, new __Symbol("aktiv"), true);
			x.AddDWordElement(root, new __Symbol("anzahl"), 42);
			string file = Path.Combine(dir, "geheim.xml");
			Assert.True(x.SaveFileEncrypted(file));
			// The encrypted file must not contain the plain text.
			Assert.DoesNotContain("Müller", File.ReadAllText(file, Encoding.GetEncoding(28591)));

			var y = NewParser();
			Assert.True(y.LoadFileEncrypted(file, true));
			uint* r = y.RootElement;
			Assert.Equal("5<6", y.StringValue(y.GetAttributeOnName(r, new __Symbol("VERSION"))));
			Assert.Equal("Müller & Söhne", y.StringValue(y.GetElementOnName(r, new __Symbol("name"))));
			Assert.True(y.DateValue(y.GetElementOnName(r, new __Symbol("datum"))) == new __Date(2024, 2, 29));
			Assert.True(y.LogicValue(y.GetElementOnName(r, new __Symbol("aktiv"))));
			Assert.Equal(42u, y.DWordValue(y.GetElementOnName(r, new __Symbol("anzahl"))));
		}

		[Fact]
		public void RejectsAChangedEncryptedFileAndAMissingFile()
		{
			var x = NewParser();
			x.AddStringElement(x.AddEmptyElement(null, new __Symbol("a")), new __Symbol("b"), "c");
			string file = Path.Combine(dir, "geaendert.xml");
			Assert.True(x.SaveFileEncrypted(file));
			// A single appended byte is enough for LoadFileEncrypted to reject the file.
			File.AppendAllText(file, "x");
			Assert.False(NewParser().LoadFileEncrypted(file, true));
			Assert.False(NewParser().LoadFile(Path.Combine(dir, "fehlt.xml")));
		}
	}
}
