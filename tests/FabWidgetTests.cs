using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using XSharp;
using Xunit;
using W32 = VOWin32APILibrary.Functions;

namespace Tests
{
	// L3 (004 OutlookBar), L4 (005 FabMouseTrackSelection), L5 (013 hyperlink label and bitmap buttons) on the VO stand-in.
	public class FabWidgetTests
	{
		private const uint WM_MOUSEMOVE = 0x0200, WM_LBUTTONDOWN = 0x0201, WM_LBUTTONUP = 0x0202;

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

			// pressed on one item, released on another: no click
			owner.Calls.Clear();
			bar.Dispatch(new VO.MouseEvent(bar, WM_LBUTTONDOWN, 0, (60 << 16) | 60));
			bar.Dispatch(new VO.MouseEvent(bar, WM_LBUTTONUP, 0, (300 << 16) | 60));
			Assert.Empty(owner.Calls);
		}

		[Fact]
		public unsafe void L4_MouseTrackSelection_RectangleAndLineFromPostedMouseMessages()
		{
			var owner = new Owner { Size = new VO.Dimension(400, 300) };
			void* h = owner.Handle();
			VO._winMSG msg;
			while (W32.PeekMessage(&msg, null, 0, 0, 1)) { }   // what other windows left in the queue

			W32.PostMouseMessage(h, WM_LBUTTONDOWN, 80, 60);
			W32.PostMouseMessage(h, WM_MOUSEMOVE, 50, 40);
			W32.PostMouseMessage(h, WM_LBUTTONUP, 10, 20);
			W32.GetMessage(&msg, null, 0, 0);   // the button goes down: the owner starts the selection
			var track = new FabPaintLib.Control.FabMouseTrackSelection(owner) { ShowCoords = true };
			track.TrackStart();
			VO._winRECT r = track.Selection;
			Assert.Equal(new[] { 10, 20, 80, 60 }, new[] { r.left, r.top, r.right, r.bottom });   // normalized

			W32.PostMouseMessage(h, WM_LBUTTONDOWN, 80, 60);
			W32.PostMouseMessage(h, WM_LBUTTONUP, 10, 20);
			W32.GetMessage(&msg, null, 0, 0);
			track = new FabPaintLib.Control.FabMouseTrackSelection(owner) { LineMode = true };
			track.TrackStart();
			r = track.Selection;
			Assert.Equal(new[] { 80, 60, 10, 20 }, new[] { r.left, r.top, r.right, r.bottom });   // from start to end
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

				home.Dispatch(new VO.MouseEvent(home, WM_LBUTTONUP, 0, 0));    // owner has Homepage()
				web.Dispatch(new VO.MouseEvent(web, WM_LBUTTONUP, 0, 0));      // no method Web(): the caption is opened
				home.Action = "mailto:info@example.org";
				home.Dispatch(new VO.MouseEvent(home, WM_LBUTTONUP, 0, 0));    // an Action wins over the method
				print.Dispatch(new VO.MouseEvent(print, WM_LBUTTONUP, 0, 0));  // up without down: no click
				Click(print, 5, 5);
				print.Expose(new VO.ExposeEvent(owner));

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
