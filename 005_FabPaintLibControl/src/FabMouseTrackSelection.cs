/*
 * Lets the user drag out a rectangle or a line over a window with the mouse. The constructor gets
 * a window handle from its owner argument, creates a display device context and allocates the
 * selection rectangle in unmanaged memory. TrackStart captures the mouse and runs its own message
 * loop, calling __DrawSelect before and after each update of the rectangle, until the left button
 * is released. Destroy, also run by the finalizer, frees the rectangle and the device context.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms.VisualStyles;
using System.Windows.Forms.Design;

namespace FabPaintLib.Control
{
	using VO;
	using Functions = VOWin32APILibrary.Functions;

	/// <summary>
	/// This class can be used to have the user select a rectangle with the mouse.
	/// The class can also be used to draw a line with the selection tool.
	/// </summary>
	public unsafe partial class FabMouseTrackSelection
	{
		/// <summary>
		/// Mouse-message range passed to PeekMessage as a filter; PM_REMOVE takes each matched
		/// message off the queue.
		/// </summary>
		private const uint WM_MOUSEFIRST = 0x0200;
		private const uint WM_MOUSELAST = 0x020D;
		private const uint WM_LBUTTONUP = 0x0202;
		private const uint PM_REMOVE = 0x0001;

		// Fields
		protected void* hWnd;
		protected void* hDC;
		/// <summary>
		/// Holds screen coordinates: left/top is the drag start point and right/bottom is the
		/// current point.
		/// </summary>
		protected _winRECT* rcClip;
		protected bool lShowCoords;
		protected bool lLineMode;

		// Properties
		public virtual bool LineMode
		{
			get
			{
				return lLineMode;
			}
			set
			{
				this.lLineMode = value;
			}
		}

		public virtual bool ShowCoords
		{
			get
			{
				return lShowCoords;
			}
			set
			{
				this.lShowCoords = value;
			}
		}


		// Methods
		public virtual object __NormalizeRect()
		{
			// Swaps edges so that left <= right and top <= bottom, e.g. left 50, right 10 becomes
			// left 10, right 50.
			if (this.rcClip->right < this.rcClip->left)
			{
				int temp = this.rcClip->right;
				this.rcClip->right = this.rcClip->left;
				this.rcClip->left = temp;
			}
			if (this.rcClip->bottom < this.rcClip->top)
			{
				int temp = this.rcClip->bottom;
				this.rcClip->bottom = this.rcClip->top;
				this.rcClip->top = temp;
			}
			return this;
		}

		~FabMouseTrackSelection()
		{
			this.Destroy();
		}

		public virtual XSharp.__Usual Destroy()
		{
			XSharp.RT.Functions.MemFree((IntPtr) this.rcClip);
			Functions.DeleteDC(this.hDC);
			this.rcClip = null;
			this.hDC = null;
			XSharp.RT.Functions.UnRegisterAxit(this);
			XSharp.__Usual __usualInstance = this;
			return __usualInstance;
		}

		[XSharp.Internal.ClipperCallingConvention(new string[] {
			"oOwner"})]
		public FabMouseTrackSelection(params XSharp.__Usual[] _ClipperArgs__)
		{
			int num;
			if (_ClipperArgs__ != null)
			{
				num = _ClipperArgs__.Length;
			}
			else
			{
				num = 0;
			}
			// With no argument oOwner is NIL, none of the branches below match, and hWnd stays
			// null.
			XSharp.__Usual oOwner = (num >= 1) ? _ClipperArgs__[0] : XSharp.__Usual._NIL;
			// Collects the unmanaged strings from String2Psz so the finally block can release
			// them.
			System.Collections.Generic.List<System.IntPtr> allocPointer = new System.Collections.Generic.List<IntPtr>();
			try
			{
				if (XSharp.RT.Functions.IsPtr(oOwner))
				{
					this.hWnd = (void*) oOwner;
				}
				else if (XSharp.RT.Functions.IsObject(oOwner) && XSharp.RT.Functions.IsInstanceOf(XSharp.__Usual.ToObject(oOwner), "DATAWINDOW"))
				{
					// For a DATAWINDOW, the handle of its form surface is used.
					this.hWnd = (void*) XSharp.RT.Functions.__InternalSend(XSharp.RT.Functions.__InternalSend(oOwner, "__GetFormSurface", new XSharp.__Usual[0]), "handle", new XSharp.__Usual[0]);
				}
				else if (XSharp.RT.Functions.IsObject(oOwner))
				{
					this.hWnd = (void*) XSharp.RT.Functions.__InternalSend(oOwner, "handle", new XSharp.__Usual[0]);
				}
				XSharp.__Psz device = new XSharp.__Psz(XSharp.Internal.CompilerServices.String2Psz("DISPLAY", allocPointer));
				XSharp.__Psz psz = default(XSharp.__Psz);
				// A "DISPLAY" device context covers the whole screen, which fits rcClip holding
				// screen coordinates.
				this.hDC = Functions.CreateDC(device, psz, psz, (_WINDEVMODE*) null);
				this.rcClip = (_winRECT*) (void*) XSharp.RT.Functions.MemAlloc((uint) sizeof(_winRECT));
				this.lLineMode = false;
			}
			finally
			{
				XSharp.Internal.CompilerServices.String2PszRelease(allocPointer);
			}
		}

		public virtual object TrackStart()
		{
			_winMSG msg;
			_winPOINT ptStart;
			// ptStart is in screen coordinates, while rcClient is in client coordinates.
			Functions.GetCursorPos(&ptStart);
			_winRECT rcClient;
			Functions.GetClientRect(this.hWnd, &rcClient);
			// Capture keeps mouse messages coming while the cursor is outside the window.
			Functions.SetCapture(this.hWnd);
			Functions.SetRectEmpty(this.rcClip);
			this.__DrawSelect();
			this.rcClip->left = ptStart.x;
			this.rcClip->top = ptStart.y;
			this.rcClip->right = ptStart.x;
			this.rcClip->bottom = ptStart.y;
			Functions.SetCursor(new Pointer(0).Handle());
			for (;;)
			{
				Functions.WaitMessage();
				// Only mouse messages are removed here; other messages stay queued until the loop
				// ends.
				if (Functions.PeekMessage(&msg, null, WM_MOUSEFIRST, WM_MOUSELAST, PM_REMOVE))
				{
					this.__DrawSelect();
					_winPOINT pt;
					pt.x = msg.pt.x;
					pt.y = msg.pt.y;
					Functions.ScreenToClient(this.hWnd, &pt);
					// Rectangle mode clamps to the client area, e.g. pt.x -20 becomes
					// rcClient.left (0).
					if (!this.LineMode)
					{
						// Constrain movement to client edges in clip mode
						if (pt.x < rcClient.left)
						{
							pt.x = rcClient.left;
						}
						if (pt.x > rcClient.right)
						{
							pt.x = rcClient.right;
						}
						if (pt.y < rcClient.top)
						{
							pt.y = rcClient.top;
						}
						if (pt.y > rcClient.bottom)
						{
							pt.y = rcClient.bottom;
						}
					}
					// In line mode there is no clamping, so a point outside the client area fails
					// this test and the previous end point is kept.
					if (XSharp.RT.Functions.Between(pt.x, rcClient.left, rcClient.right) && XSharp.RT.Functions.Between(pt.y, rcClient.top, rcClient.bottom))
					{
						// Converted back to screen coordinates to match ptStart.
						Functions.ClientToScreen(this.hWnd, &pt);
						this.rcClip->left = ptStart.x;
						this.rcClip->top = ptStart.y;
						this.rcClip->right = pt.x;
						this.rcClip->bottom = pt.y;
					}
					// Line mode skips normalizing, so rcClip keeps start point and end point in
					// that order.
					if (!this.LineMode)
					{
						this.__NormalizeRect();
					}
					this.__DrawSelect();
					// Releasing the left button ends tracking after one more __DrawSelect call.
					if (msg.message == WM_LBUTTONUP)
					{
						this.__DrawSelect();
						break;
					}
				}
			}
			Functions.ReleaseCapture();
			return this;
		}
	}
}
