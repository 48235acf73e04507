/*
 * A rich-edit control that adds a formatting toolbar, Tab handling, Ctrl-key font shortcuts and
 * word autocorrection to its base class. Dispatch intercepts window messages: Tab is accepted and
 * pasted as a character, and on key-up Ctrl letters go to the toolbar while other keys feed
 * AutoCorrection. AutoCorrection collects the current word in _cACCurText, and on a delimiter key
 * CheckAutoCorrection looks the word up in the toolbar's ACItems and replaces it. FocusChange
 * saves and restores the selection, and it hides the toolbar or asks for it to be opened depending
 * on where focus goes. Kill, Shut and UnregisterToolbar either end, hide or just drop the toolbar.
 */
using global::XSharp;

public partial class NewRTF : VO.RichEdit
{
	/// <summary>
	/// Formatting toolbar; it also supplies the autocorrection list. Every use here except
	/// FormatWord goes through a null check.
	/// </summary>
	protected winRichEdit _oToolbar;
	/// <summary>
	/// Set by Kill and UnregisterToolbar; when true, losing focus to the same owner does not hide
	/// the toolbar.
	/// </summary>
	protected bool _lNoToolbar;
	/// <summary>
	/// Selection saved when focus is lost and restored when focus is gained; null until focus is
	/// first lost.
	/// </summary>
	protected VO.Selection _oSelection;
	/// <summary>
	/// Start offset used by FormatWord, which does nothing while this is 0; AutoCorrection and
	/// FormatWord reset it to 0.
	/// </summary>
	protected uint _nACPos;
	protected XSharp.__Symbol _symACMode;
	/// <summary>
	/// Alphanumeric keys typed since the last delimiter; this is the word that gets looked up for
	/// autocorrection.
	/// </summary>
	protected string _cACCurText;

	/// <summary>
	/// Setting true hides the toolbar before the base control becomes read-only; setting false does
	/// not show it again.
	/// </summary>
	public override XSharp.__Usual readOnly
	{
		set
		{
			if ((bool)value)
			{
				// clear toolbar
				Shut();
			}

			base.ReadOnly = value;
		}
	}

	public override XSharp.__Usual Value
	{
		// Text whose first five characters, compared case-insensitively, are "{\rtf" is loaded as
		// RTF; anything else is loaded as plain text.
		set
		{
			// is value text or rtf?
			if (XSharp.Core.Functions.Lower(XSharp.Core.Functions.Left((string)value, 5)) == "{\\rtf")
			{
				base.Value = value;
			}
			// is text!
			else
			{
				base.TextValue = value;
			}
		}
	}

	/// <summary>
	/// Called with the key-up character; the filter string holds space, three other characters, "1"
	/// and carriage return. Because "1" is checked first, it acts as a delimiter and never becomes
	/// part of the word.
	/// </summary>
	public virtual void AutoCorrection(string cKey)
	{
		// filter key strokes
		if (XSharp.Core.Functions.Instr(cKey, " " + XSharp.Core.Functions.Chr(190) + XSharp.Core.Functions.Chr(188) + XSharp.Core.Functions.Chr(219) + "1\r"))
		{
			// check for autocorrection
			CheckAutoCorrection(cKey == "\r");

			// reset correction
			_cACCurText = "";
			_nACPos = 0;
			_symACMode = default(XSharp.__Symbol);
		}
		// check for empty text
		else if (cKey == "\b" && !XSharp.RT.Functions.Empty(_cACCurText))
		{
			// Backspace removes the last collected character; on an empty word it does nothing.
			_cACCurText = XSharp.Core.Functions.Left(_cACCurText, checked(XSharp.Core.Functions.SLen(_cACCurText) - 1u));
		}
		// check for correction
		else if (XSharp.Core.Functions.IsAlNum(cKey))
		{
			// correction text
			_cACCurText += cKey;
		}
	}

	/// <summary>
	/// Works only when a toolbar exists. Each ACItems entry is an array whose first element is the
	/// word to match and whose second element, passed through Eval, gives the replacement.
	/// </summary>
	public virtual void CheckAutoCorrection(bool lCrLf)
	{
		AutoCorrectMatch match = new AutoCorrectMatch();
		match.cText = "";

		// no toolbar found
		if (_oToolbar == null)
		{
			return;
		}

		// get autocorrection text
		match.cText = _cACCurText;

		// find matching autocorrection
		uint nAt = XSharp.RT.Functions.AScan(_oToolbar.ACItems, new XSharp.__Usual(new CodeBlock(new ParamResultFunc<XSharp.__Usual, XSharp.__Usual>(match.Matches), " { | a | a [1] == cText }")));

		// is correction matching
		if (nAt > 0)
		{
			// get start position of text
			uint nStart = (uint)(XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(this.Selection), "start") - (XSharp.__Usual)XSharp.Core.Functions.SLen(match.cText) - (XSharp.__Usual)1);

			// get correction
			match.cText = (string)XSharp.RT.Functions.Eval(((XSharp.__Array)XSharp.RT.Functions.ArrayGet(_oToolbar.ACItems, nAt))[1]);

			// replace text
			this.Selection = new XSharp.__Usual(new VO.Selection(
				(XSharp.__Usual)checked(nStart - (lCrLf ? 1u : 0u)),
				XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(this.Selection), "start") - (XSharp.__Usual)1));
			// Example: the word "abc" is followed by a space and start is 10, so nStart = 10-3-1 =
			// 6 and positions 6 to 9 are replaced, which keeps the delimiter. On carriage return
			// the selection begins one position earlier.
			this.Paste(match.cText);
			// Moves the caret past the replacement and the delimiter; with the replacement
			// "hello", 6+5+1 gives 12.
			nStart = checked(nStart + (XSharp.Core.Functions.SLen(match.cText) + 1u));
			this.Selection = new XSharp.__Usual(new VO.Selection((XSharp.__Usual)nStart, (XSharp.__Usual)nStart));
		}
	}

	/// <summary>
	/// Ends the toolbar window before the control itself is destroyed.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public override XSharp.__Usual Destroy(params XSharp.__Usual[] args)
	{
		// remove toolbar
		Kill();

		base.Destroy();

		return XSharp.__Usual._NIL;
	}

	/// <summary>
	/// Hides the toolbar but keeps it, so it can be shown again.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public override XSharp.__Usual Disable(params XSharp.__Usual[] args)
	{
		// remove toolbar
		Shut();

		base.Disable();

		return XSharp.__Usual._NIL;
	}

	/// <summary>
	/// Every message reaches base.Dispatch unless it is a Tab message, which returns early.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { "oEvent" })]
	public override XSharp.__Usual Dispatch(params XSharp.__Usual[] args)
	{
		XSharp.__Usual oEvent = (args != null ? args.Length : 0) >= 1 ? args[0] : XSharp.__Usual._NIL;
		string cKey = "";

		// does the control get asked for its keys?
		if (XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oEvent), "message") == (XSharp.__Usual)135)
		{
			// request the tab key
			if (XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oEvent), "wparam") == (XSharp.__Usual)9)
			{
				// Message 135 is WM_GETDLGCODE. Returning 2 (DLGC_WANTTAB) keeps the dialog from
				// using Tab to move focus.
				return (XSharp.__Usual)(EventReturnValue = 2);
			}
		}
		// is it tab key down?
		else if (XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oEvent), "message") == (XSharp.__Usual)256)
		{
			if (XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oEvent), "wparam") == (XSharp.__Usual)9)
			{
				// write tab to text and cancel event
				this.Paste("\t");

				// On WM_KEYDOWN for Tab, the tab character is inserted and 1 is returned instead
				// of passing the key on.
				return (XSharp.__Usual)(EventReturnValue = 1);
			}
		}
		// check for key strokes
		else if (XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oEvent), "message") == (XSharp.__Usual)257)
		{
			// get key
			cKey = XSharp.Core.Functions.Chr((uint)XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oEvent), "wParam"));

			// if the ctrl-key is down change formatting
			if (VOWin32APILibrary.Functions.GetKeyState(17) < 0)
			{
				// GetKeyState(17) checks Ctrl; a negative value means the key is down. Key codes
				// for letters are uppercase, so Shift does not matter.
				if (cKey == "S")
				{
					RTFChangeFont();
				}
				else if (cKey == "N")
				{
					// Uses the same flags that FormatWord uses to reset properties.
					_oToolbar?.FontProperty(false, false, false, true, true, true, false);
				}
				else if (cKey == "F")
				{
					// Ctrl+F, K and U pass the first six flags that FormatWord uses for bold,
					// italic and underline, but set the last argument to true.
					_oToolbar?.FontProperty(true, false, false, true, false, false, true);
				}
				else if (cKey == "K")
				{
					_oToolbar?.FontProperty(false, true, false, false, true, false, true);
				}
				else if (cKey == "U")
				{
					_oToolbar?.FontProperty(false, false, true, false, false, true, true);
				}
			}
			// check for autocorrection
			else
			{
				// Keys without Ctrl go to autocorrection, and the message is still passed to the
				// base class below.
				AutoCorrection(cKey);
			}
		}

		// Also reached for Ctrl shortcuts and autocorrected keys, so the base control still sees
		// these keys.
		return base.Dispatch(oEvent);
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public override XSharp.__Usual Enable(params XSharp.__Usual[] args)
	{
		base.Enable();

		return XSharp.__Usual._NIL;
	}

	/// <summary>
	/// The base class runs first, so the selection is saved or restored after its own focus
	/// handling.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { "oEvent" })]
	public override unsafe XSharp.__Usual FocusChange(params XSharp.__Usual[] args)
	{
		XSharp.__Usual oEvent = (args != null ? args.Length : 0) >= 1 ? args[0] : XSharp.__Usual._NIL;

		// set selection
		base.FocusChange(oEvent);

		// previously lost focus
		if ((bool)XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oEvent), "gotFocus"))
		{
			// back to previous selection
			if (_oSelection != null)
			{
				// A new Selection is built from the saved one rather than reusing the stored
				// object.
				this.Selection = new XSharp.__Usual(new VO.Selection((XSharp.__Usual)_oSelection.Start, (XSharp.__Usual)_oSelection.Finish));
			}
			// else, set selection
			else
			{
				// On first focus the caret goes to the start, and a simulated Ctrl+Home scrolls
				// the view there too.
				this.Selection = new XSharp.__Usual(new VO.Selection((XSharp.__Usual)0, (XSharp.__Usual)0));

				// position cursor
				VOWin32APILibrary.Functions.keybd_event(17, 0, 0, 0);
				// keybd_event flag 0 presses a key and flag 2 releases it: Ctrl down, Home down,
				// Ctrl up, Home up.
				VOWin32APILibrary.Functions.keybd_event(36, 0, 0, 0);
				VOWin32APILibrary.Functions.keybd_event(17, 0, 2, 0);
				VOWin32APILibrary.Functions.keybd_event(36, 0, 2, 0);
			}

			// show toolbar
			XSharp.RT.Functions.Send(new XSharp.__Usual(this), "Open");
		}
		// just lost focus
		else
		{
			// save current selection
			_oSelection = new VO.Selection(
				XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(this.Selection), "start"),
				XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(this.Selection), "finish"));

			// check the control that got the focus
			object oWindow = VOGUIClasses.Functions.GetObjectByHandle(VOWin32APILibrary.Functions.GetFocus());

			// When focus moves to a winRichEdit, which is the toolbar's type, nothing is hidden,
			// so the toolbar and the selection stay visible.
			if (oWindow != null &&
				!XSharp.RT.Functions.IsInstanceOf(oWindow, (string)ResourceSymbols._winrichedit) &&
				XSharp.RT.Functions.IsAccess(oWindow, (string)ResourceSymbols._owner))
			{
				// same window
				if (XSharp.RT.Functions.InList(XSharp.RT.Functions.IVarGet(oWindow, (string)ResourceSymbols._owner),
					this.Owner,
					XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(this.Owner), "owner")))
				{
					// hide toolbar
					if (!_lNoToolbar)
					{
						// Focus went to a sibling in the same owner or in the owner's owner.
						Shut();
					}
				}
				// remove selection from view
				else
				{
					// Focus left for another window, so only the selection highlight is hidden and
					// the toolbar stays as it is.
					ShowSelection(false);
				}
			}
		}

		return XSharp.__Usual._NIL;
	}

	/// <summary>
	/// Example: with _nACPos 5 and start 12, nStart = 12-5-1 = 6, the range 4 to 12 is selected,
	/// its first and last characters are stripped, and the final selection is 11 to 12.
	/// </summary>
	public virtual void FormatWord(XSharp.__Symbol symMode)
	{
		uint nStart = 0;
		string cText = "";

		// check start value
		if (_nACPos > 0)
		{
			nStart = (uint)(XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(this.Selection), "start") - (XSharp.__Usual)_nACPos - (XSharp.__Usual)1);
			this.Selection = new XSharp.__Usual(new VO.Selection((XSharp.__Usual)checked(_nACPos - 1u), XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(this.Selection), "start")));

			// get text and remove block identifier
			cText = (string)this.SelectedText;
			// Removes the first and last characters; text of length 8 leaves the 6 characters
			// starting at position 2.
			cText = XSharp.Core.Functions.SubStr3(cText, 2, checked(XSharp.Core.Functions.SLen(cText) - 2u));

			// delete block identifier
			this.Selection = new XSharp.__Usual(new VO.Selection((XSharp.__Usual)checked(_nACPos - 1u), XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(this.Selection), "start")));

			// set block properties
			if (symMode == ResourceSymbols._bold)
			{
				_oToolbar.FontProperty(true, false, false, true, false, false, false);
			}
			else if (symMode == ResourceSymbols._italic)
			{
				_oToolbar.FontProperty(false, true, false, false, true, false, false);
			}
			else if (symMode == ResourceSymbols._underline)
			{
				_oToolbar.FontProperty(false, false, true, false, false, true, false);
			}

			// set position
			this.Selection = new XSharp.__Usual(new VO.Selection((XSharp.__Usual)checked(_nACPos + nStart), (XSharp.__Usual)checked(_nACPos + nStart + 1u)));

			// reset start position
			_nACPos = 0;
			// Clears the pending state so the next FormatWord call does nothing until _nACPos is
			// set again.
			_symACMode = default(XSharp.__Symbol);

			// reset properties
			_oToolbar.FontProperty(false, false, false, true, true, true, false);

			// clear backspace key down
			VOWin32APILibrary.Functions.keybd_event(8, 0, 0, 0);
			// Sends a Backspace press and release through keybd_event.
			VOWin32APILibrary.Functions.keybd_event(8, 0, 2, 0);
		}
	}

	/// <summary>
	/// After this, _oToolbar is null, so Shut, the Ctrl shortcuts and autocorrection do nothing.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual XSharp.__Usual Kill(params XSharp.__Usual[] args)
	{
		// eliminate resource leak
		if (_oToolbar != null)
		{
			_oToolbar.EndWindow();
			_oToolbar = null;

			// set toolbar
			_lNoToolbar = true;
		}

		return XSharp.__Usual._NIL;
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { "cURL" })]
	public virtual unsafe XSharp.__Usual LoadURL(params XSharp.__Usual[] args)
	{
		XSharp.__Usual cURL = (args != null ? args.Length : 0) >= 1 ? args[0] : XSharp.__Usual._NIL;

		// ask for correct URL
		if (new TextBoxEx(XSharp.__Usual._NIL, "PS-BIBLIO", "Möchten Sie die folgende URL starten?\r\n\r\n" + cURL, 36).Show() == (XSharp.__Usual)6)
		{
			// is there an email client?
			if ((bool)brirevex.Functions.GetGlobal(ResourceSymbols._promail))
			{
				// If the global flag is set, the URL goes to the shell's OpenEmail handler;
				// otherwise it is opened with ShellExecute.
				XSharp.RT.Functions.Send(new XSharp.__Usual(brirevex.Functions.GetShell(XSharp.__Usual.ToObject(this.Owner))), "OpenEmail", ResourceSymbols._dlgemail_browser, cURL);
			}
			// start browser
			else
			{
				// ShellExecute uses this control's window as parent and show mode 1
				// (SW_SHOWNORMAL).
				VOWin32APILibrary.Functions.ShellExecute(this.Handle(), MapiStrings.OpenVerb, (XSharp.__Psz)cURL, default(XSharp.__Psz), default(XSharp.__Psz), 1);
			}
		}

		return XSharp.__Usual._NIL;
	}

	/// <summary>
	/// Both arguments are passed on to the base class unchanged.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { "nStyle", "lSet" })]
	public override XSharp.__Usual SetStyle(params XSharp.__Usual[] args)
	{
		int nArgs = args != null ? args.Length : 0;
		XSharp.__Usual nStyle = nArgs >= 1 ? args[0] : XSharp.__Usual._NIL;
		XSharp.__Usual lSet = nArgs >= 2 ? args[1] : XSharp.__Usual._NIL;

		// hide toolbar when disabled
		if (XSharp.__Usual.__InexactEquals(nStyle, (XSharp.__Usual)0x08000000) && (bool)lSet)
		{
			// 0x08000000 is WS_DISABLED; setting it hides the toolbar, the same as Disable does.
			Shut();
		}

		base.SetStyle(nStyle, lSet);

		return XSharp.__Usual._NIL;
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual unsafe XSharp.__Usual Shut(params XSharp.__Usual[] args)
	{
		// hide toolbar
		if (_oToolbar != null)
		{
			// ShowWindow mode 0 hides the window without destroying it, so the same toolbar can be
			// shown again.
			VOWin32APILibrary.Functions.ShowWindow(_oToolbar.Handle(), 0);
		}

		return XSharp.__Usual._NIL;
	}

	/// <summary>
	/// Unlike Kill, this does not call EndWindow; it only drops the reference.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual XSharp.__Usual UnregisterToolbar(params XSharp.__Usual[] args)
	{
		// eliminate toolbar
		_lNoToolbar = true;
		_oToolbar = null;

		return XSharp.__Usual._NIL;
	}

	/// <summary>
	/// Holds the word that the AScan code block compares against. The same field is then reused to
	/// hold the replacement text.
	/// </summary>
	private sealed class AutoCorrectMatch
	{
		public string cText;

		/// <summary>
		/// Index 0 here is element 1 of the one-based array in the code-block string.
		/// </summary>
		internal XSharp.__Usual Matches(XSharp.__Usual a)
		{
			// { | a | a [1] == cText }
			return (XSharp.__Usual)(((XSharp.__Array)a)[0] == (XSharp.__Usual)cText);
		}
	}
}
