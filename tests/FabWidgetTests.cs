using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using XSharp;
using Xunit;
using W32 = VOWin32APILibrary.Functions;

namespace Tests
{
	// L3 (004 OutlookBar), L4 (005 FabMouseTrackSelection), L5 (013 hyperlink label and bitmap buttons) on the VO stand-in,
	// worked from its console (pick, drag, click: the mouse at the control's centre).
	[Collection("VO console")]
	public class FabWidgetTests : IDisposable
	{
		private readonly StringWriter screen = new StringWriter();

		public FabWidgetTests()
		{
			VO.Screen.Reset();
			VO.Screen.Output = screen;
		}

		public void Dispose() => VO.Screen.Output = null;

		private const uint WM_LBUTTONDOWN = 0x0201, WM_LBUTTONUP = 0x0202;

		public class Owner : VO.Window
		{
			public List<string> Calls = new List<string>();
			public __Usual Homepage(params __Usual[] a) { Calls.Add("Homepage"); return true; }
			public __Usual Drucken(params __Usual[] a) { Calls.Add("Drucken"); return true; }
			public __Usual OlbItemClicked(params __Usual[] a) { Calls.Add("clicked " + ((GartaNia.OutlookBarItem)__Usual.ToObject(a[0])).Caption); return true; }
			public __Usual OlbItemChanged(params __Usual[] a) { Calls.Add("changed " + ((GartaNia.OutlookBarItem)__Usual.ToObject(a[0])).Caption); return true; }
			public __Usual OlbHeaderChanged(params __Usual[] a) { Calls.Add("header " + ((GartaNia.OutlookBarHeader)__Usual.ToObject(a[0])).Caption); return true; }
		}

		private static void Click(VO.Control c, int x, int y)
		{
			c.Dispatch(new VO.MouseEvent(c, WM_LBUTTONDOWN, 0, (y << 16) | x));
			c.Dispatch(new VO.MouseEvent(c, WM_LBUTTONUP, 0, (y << 16) | x));
		}

		[Fact]
		public void L3_OutlookBar_ItemAndHeaderClicksReachTheOwner()
		{
			var owner = new Owner();
			var bar = new GartaNia.OutlookBar(owner, 100, new VO.Point(0, 0), new VO.Dimension(120, 300));
			bar.ImageList = new VO.ImageList(2, new VO.Dimension(32, 32));
			var mail = bar.AddHeader(new GartaNia.OutlookBarHeader(new __Symbol("MAIL"), "Mail"));
			mail.AddItem(new GartaNia.OutlookBarItem(new __Symbol("INBOX"), "Eingang", 1));
			mail.AddItem(new GartaNia.OutlookBarItem(new __Symbol("SENT"), "Gesendet", 2));
			var books = bar.AddHeader(new GartaNia.OutlookBarHeader(new __Symbol("BOOKS"), "Medien"));
			books.AddItem(new GartaNia.OutlookBarItem(new __Symbol("SEARCH"), "Suche", 1));
			bar.Update();

			// header 1 on top (0..22), items from y 26, each 32 + 4 + 26 high and 8 apart: the second at 96..128
			Assert.Equal(96, mail.GetItem(2).Area.Top);
			Click(bar, 60, 110);
			Click(bar, 60, 110);
			Click(bar, 60, 10);              // the current header: no change
			Click(bar, 60, 290);             // header 2 sits at the bottom
			Assert.Equal(new[] { "clicked Gesendet", "changed Gesendet", "clicked Gesendet", "header Medien" }, owner.Calls);
			Assert.Same(books, bar.CurrentHeader);
			Assert.Equal(22, books.Area.Top);
			Assert.Equal("Mail | *Medien: Suche", (string)bar.TextValue);

			// from the console: a header by its caption, an item by its caption (its header first)
			owner.Calls.Clear();
			owner.Show();
			VO.Screen.Execute("pick OutlookBar Mail");
			VO.Screen.Execute("pick OutlookBar Eingang");
			Assert.Equal(new[] { "header Mail", "clicked Eingang", "changed Eingang" }, owner.Calls);
			Assert.Equal("*Mail | Medien: [Eingang], Gesendet", (string)bar.TextValue);

			// pressed on one item, released on another: no click
			owner.Calls.Clear();
			bar.Dispatch(new VO.MouseEvent(bar, WM_LBUTTONDOWN, 0, (60 << 16) | 60));
			bar.Dispatch(new VO.MouseEvent(bar, WM_LBUTTONUP, 0, (300 << 16) | 60));
			Assert.Empty(owner.Calls);
		}

		// a drawing area that, as callers do, starts the selection when the button goes down on it
		public class Flaeche : VO.CustomControl
		{
			public bool LineMode;
			public VO._winRECT Auswahl;
			public Flaeche(VO.Window owner) : base(owner, new VO.HyperLabel(new __Symbol("Flaeche")), new VO.Point(0, 0), new VO.Dimension(400, 300)) { }
			public override __Usual MouseButtonDown(params __Usual[] a)
			{
				var track = new FabPaintLib.Control.FabMouseTrackSelection(this) { ShowCoords = true, LineMode = LineMode };
				track.TrackStart();
				Auswahl = track.Selection;
				return base.MouseButtonDown(a);
			}
		}

		[Fact]
		public unsafe void L4_MouseTrackSelection_RectangleAndLineDraggedOnTheConsole()
		{
			var owner = new Owner();
			var area = new Flaeche(owner);
			VO._winMSG msg;
			while (W32.PeekMessage(&msg, null, 0, 0, 1)) { }   // what other windows left in the queue
			owner.Show();
			VO.Screen.Execute("drag Flaeche 80 60 10 20");
			VO._winRECT r = area.Auswahl;
			Assert.Equal(new[] { 10, 20, 80, 60 }, new[] { r.left, r.top, r.right, r.bottom });   // normalized

			area.LineMode = true;
			VO.Screen.Execute("drag Flaeche 80 60 10 20");
			r = area.Auswahl;
			Assert.Equal(new[] { 80, 60, 10, 20 }, new[] { r.left, r.top, r.right, r.bottom });   // from start to end
			Assert.False(W32.PeekMessage(&msg, null, 0, 0, 0));   // the selection took every move and the button's release
		}

		[Fact]
		public void L5_HyperlinkAndBitmapButton_ClickCallsOwnerOrShellExecute()
		{
			string dir = Path.Combine(Path.GetTempPath(), "FabWidgetTests_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			string log = Path.Combine(dir, "opened.txt"), path = Environment.GetEnvironmentVariable("PATH");
			File.WriteAllText(Path.Combine(dir, "xdg-open"), "#!/bin/sh\necho \"$1\" >> '" + log + "'\n");
			System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(dir, "xdg-open")).WaitForExit();
			Environment.SetEnvironmentVariable("PATH", dir + ":" + path);
			try
			{
				var owner = new Owner();
				var home = new PrilaLix.ZalvozoHyperLink(owner, new VO.HyperLabel(new __Symbol("Homepage")), new VO.Point(0, 0), new VO.Dimension(100, 20));
				var web = new PrilaLix.ZalvozoHyperLink(owner, new VO.HyperLabel(new __Symbol("Web")), new VO.Point(0, 20), new VO.Dimension(100, 20));
				web.Caption = "https://opac.example.org/katalog";
				var print = new PrilaLix.ZalvozoDropDownBitmapButton(owner, new VO.HyperLabel(new __Symbol("Drucken")), new VO.Point(0, 40), new VO.Dimension(80, 24));
				print.Caption = "Drucken";

				owner.Show();
				VO.Screen.Execute("click Homepage");                           // owner has Homepage()
				VO.Screen.Execute("click Web");                                // no method Web(): the caption is opened
				home.Action = "mailto:info@example.org";
				VO.Screen.Execute("click Homepage");                           // an Action wins over the method
				print.Dispatch(new VO.MouseEvent(print, WM_LBUTTONUP, 0, 0));  // up without down: no click
				VO.Screen.Execute("click Drucken");
				print.Expose(new VO.ExposeEvent(owner));
				VO.Screen.Execute("show");
				Assert.Contains("WEB ZalvozoHyperLink: https://opac.example.org/katalog\n", screen.ToString().Replace("\r", ""));   // the caption set through WM_SETTEXT

				Assert.Equal(new[] { "Homepage", "Drucken" }, owner.Calls);
				for (int i = 0; i < 100 && (!File.Exists(log) || File.ReadAllLines(log).Length < 2); i++) Thread.Sleep(50);
				var opened = new List<string>(File.ReadAllLines(log));
				opened.Sort();
				Assert.Equal(new[] { "https://opac.example.org/katalog", "mailto:info@example.org" }, opened);
			}
			finally
			{
				Environment.SetEnvironmentVariable("PATH", path);
				Directory.Delete(dir, true);
			}
		}
	}
}
