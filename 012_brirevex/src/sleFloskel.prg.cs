/*
 * Changes the cursor of the edit's window class to a custom cursor when the mouse enters and back
 * to the standard I-beam when it leaves.
 */
using System;

using XSharp;
using XSharp.Internal;
using VO;
using static XSharp.RT.Functions;
using static VOWin32APILibrary.Functions;

public class sleFloskel : sleStandard {
	[ClipperCallingConvention(new string[] { })]
	public virtual unsafe __Usual MouseEnter(params __Usual[] args) {
		// SetClassLong sets the cursor for the whole window class, so every window of that class
		// shows it until MouseExit restores the I-beam.
		SetClassLong(this.Handle(), GCL_HCURSOR, new CURFLOSKEL().Handle());
		return default(__Usual);
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual unsafe __Usual MouseExit(params __Usual[] args) {
		SetClassLong(this.Handle(), GCL_HCURSOR, LoadCursor(null, new __Psz((IntPtr)IDC_IBEAM)));
		return default(__Usual);
	}

	[ClipperCallingConvention(new string[] { "oOwner", "nID", "oPoint", "oDimension", "kStyle" })]
	public sleFloskel(params __Usual[] args) : base(args) {
	}
}
