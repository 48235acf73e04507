using System;
using XSharp;
using XSharp.Internal;
using VO;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;
using Win32 = VOWin32APILibrary.Functions;

public class SEToolBarConfig
{
	private const uint TB_INSERTBUTTON   = 1044u;
	private const uint TB_DELETEBUTTON   = 1046u;
	private const uint TB_GETBUTTON      = 1047u;
	private const uint TB_BUTTONCOUNT    = 1048u;
	private const uint TB_ADDSTRING      = 1052u;
	private const uint TB_AUTOSIZE       = 1057u;
	private const uint TB_SETBUTTONWIDTH = 1083u;
	private const uint TB_SETMAXTEXTROWS = 1084u;

	private const int TBSTYLE_SEP             = 1;
	private const uint TBSTYLE_DROPDOWN       = 8u;
	private const int TBSTYLE_AUTOSIZE        = 16;
	private const int TBSTYLE_EX_DRAWDDARROWS = 1;
	private const int CCS_ADJUSTABLE          = 32;

	// Fields Not Exported
	protected unsafe void* _hWndTB;
	protected SEToolBar _oToolBar;
	protected __Symbol _symTB;
	protected __Array _aButtons;
	protected __Array _aDefault;
	protected __Array _aConfig;
	protected uint _dwButtonStyle;
	protected uint _dwIndex;
	protected __Array _aImageList;
	protected bool _lLargeIcons;
	protected uint _dwTextRows;
	protected int _liButtonWidth;
	protected bool _lAdjustable;
	// EndFields Not Exported

	// Properties Not Exported
	// Adjustable
	public virtual __Usual Adjustable
	{
		get
		{
			return _lAdjustable;
		}
		set
		{
			__Usual l = value;
			if (RT.IsLogic(l))
			{
				_lAdjustable = (bool)l;
			}
			else
			{
				_lAdjustable = true;
			}

			if (_oToolBar != null)
			{
				((Control)_oToolBar).SetStyle(CCS_ADJUSTABLE, _lAdjustable, _symTB);
			}
		}
	}

	// ButtonStyle
	public virtual unsafe __Usual ButtonStyle
	{
		get
		{
			return _dwButtonStyle;
		}
		set
		{
			__Usual uButtonStyle = value;
			if (!RT.IsNumeric(uButtonStyle))
			{
				uButtonStyle = 1;		// Default
			}

			if (__Usual.__InexactNotEquals(_dwButtonStyle, uButtonStyle))
			{
				_dwButtonStyle = (uint)uButtonStyle;

				if (_oToolBar != null)
				{
					Win32.SendMessage(_hWndTB, TB_SETMAXTEXTROWS, _dwButtonStyle == 1u ? 0u : _dwTextRows, 0);
					if (_liButtonWidth > 0 || _dwButtonStyle == 1u)
					{
						Win32.SendMessage(_hWndTB, TB_SETBUTTONWIDTH, 0u, Core.MakeLong(20, _dwButtonStyle == 1u ? (ushort)20 : (ushort)_liButtonWidth));
					}

					Win32.SendMessage(_hWndTB, TB_AUTOSIZE, 0u, 0);

					// Adjust the size of the tb and its band:
					__AdjustSize();
				}
			}
		}
	}

	// ButtonWidth
	public virtual __Usual ButtonWidth
	{
		set
		{
			__Usual liButtonWidth = value;

			if (RT.IsLong(liButtonWidth))
			{
				if (liButtonWidth >= 0)
				{
					_liButtonWidth = (int)liButtonWidth;
				}
				else
				{
					_liButtonWidth = -1;
				}
			}
		}
	}

	// Default
	public virtual __Usual Default
	{
		get
		{
			if (_aDefault == null)
			{
				return _aConfig;
			}
			return _aDefault;
		}
		set
		{
			_aDefault = (__Array)__Usual.ToObject(value);
		}
	}

	// Definition
	public virtual unsafe __Usual Definition
	{
		get
		{
			if (_hWndTB != null)
			{
				_winTBBUTTON aButton;				// Struct Button
				uint nCounter = (uint)Win32.SendMessage(_hWndTB, TB_BUTTONCOUNT, 0u, 0);	// Loop Counter
				if (nCounter != 0u)
				{
					_aConfig = new __Array(new __Usual[0]);
					nCounter--;
					for (uint dwInstalledID = 0u; dwInstalledID <= nCounter; dwInstalledID++)
					{
						Win32.SendMessage(_hWndTB, TB_GETBUTTON, dwInstalledID, (int)(&aButton));

						uint dwButtonID;

						if ((aButton.fsStyle & TBSTYLE_SEP) == TBSTYLE_SEP)		// Separator ?
						{
							dwButtonID = 0u;
						}
						else
						{
							// Button Loss ?
							if (aButton.iBitmap >= 0)
							{
								dwButtonID = (uint)(aButton.iBitmap + 1);
							}
							else
							{
								// Button might've been added.
								dwButtonID = __GetButtonIndex(aButton.idCommand, 2u);
								if (dwButtonID != 0u)
								{
									dwButtonID = (uint)_aButtons[(int)dwButtonID - 1, 0];
								}
							}
						}
						RT.AAdd(_aConfig, dwButtonID);
					}
				}
				else
				{
					_aConfig = null;
				}
			}
			else
			{
				if (_aConfig == null)
				{
					return _aDefault;
				}
			}
			return _aConfig;
		}
		set
		{
			_aConfig = (__Array)__Usual.ToObject(value);
			__Reset(_hWndTB, _aConfig);
		}
	}

	// LargeIcons
	public virtual unsafe __Usual LargeIcons
	{
		get
		{
			return _lLargeIcons;
		}
		set
		{
			__Usual lLargeIcons = value;

			if (__Usual.__InexactNotEquals(lLargeIcons, _lLargeIcons))
			{
				_lLargeIcons = (bool)lLargeIcons;
				__SetImageList();

				__Reset(_hWndTB, (__Array)__Usual.ToObject(Definition));
			}
		}
	}

	// TextRows
	public virtual __Usual TextRows
	{
		set
		{
			__Usual nTextRows = value;
			if (RT.IsLong(nTextRows) && nTextRows >= 0)
			{
				_dwTextRows = (uint)nTextRows;
			}
			else
			{
				_dwTextRows = 1u;
			}
		}
	}
	// EndProperties Not Exported

	// Methods Not Exported
	// __AddString
	public virtual unsafe int __AddString(string cText)
	{
		int result;

		if (cText == null)
		{
			result = -1;
		}
		else
		{
			__Psz lpsz = (__Psz)RT.StringAlloc(cText + "\0");
			result = Win32.SendMessage(_hWndTB, TB_ADDSTRING, 0u, (int)lpsz);
			RT.MemFree((IntPtr)lpsz);
		}
		return result;
	}

	// __AdjustSize
	public virtual void __AdjustSize()
	{
		if (_oToolBar != null)
		{
			Dimension oDim = _oToolBar.GetSize(_symTB, true);
			_oToolBar.SetBandSize(_symTB, __Usual._NIL, oDim.Height, __Usual._NIL, oDim.Width);
		}
	}

	// __GetButtonIndex
	public virtual uint __GetButtonIndex(__Usual uSearch, uint dwLookUp)
	{
		uint dwCount = RT.ALen(_aButtons);

		for (uint dwCounter = 1u; dwCounter <= dwCount; dwCounter++)
		{
			if (__Usual.__InexactEquals(_aButtons[(int)dwCounter - 1, (int)dwLookUp - 1], uSearch))
			{
				return dwCounter;
			}
		}
		return 0u;
	}

	// __NotifyParent
	public virtual void __NotifyParent()
	{
		if (_oToolBar != null)
		{
			Window oParent = (Window)__Usual.ToObject(((Control)_oToolBar).Owner);
			if (RT.IsMethod(oParent, (string)MessageSymbols._settoolbarstate))
			{
				RT.Send(new __Usual(oParent), MessageSymbols._settoolbarstate, _symTB);
			}
		}
	}

	// __Reset
	public virtual unsafe void __Reset(void* hWndTB, __Array aConfig)
	{
		uint dwCounter;				// Loop Counter
		_winTBBUTTON sButton;		// Struct Button

		if (hWndTB != null)
		{
			Win32.SendMessage(hWndTB, TB_SETMAXTEXTROWS, _dwTextRows, 0);

			// Hide All Buttons
			dwCounter = (uint)Win32.SendMessage(hWndTB, TB_BUTTONCOUNT, 0u, 0);
			for (uint i = 1u; i <= dwCounter; i++)
			{
				Win32.SendMessage(hWndTB, TB_DELETEBUTTON, 0u, 0);
			}

			// First, set Buttons
			uint dwButtonID;

			dwCounter = RT.ALen(aConfig);
			for (uint i = 1u; i <= dwCounter; i++)
			{
				dwButtonID = (uint)aConfig[(int)i - 1];
				if (dwButtonID == 0u)		// Spacer
				{
					sButton.iBitmap   = -1;
					sButton.idCommand = 0;
					sButton.fsStyle   = 1;	// TBSTYLE_SEP
					sButton.fsState   = 4;	// TBSTATE_ENABLED
					sButton.iString   = -1;
					dwButtonID        = 1u;
				}
				else
				{
					dwButtonID = __GetButtonIndex(dwButtonID, 1u);
					if (dwButtonID != 0u)
					{
						__SetButton(dwButtonID, &sButton);
					}
				}

				if (dwButtonID != 0u)
				{
					Win32.SendMessage(hWndTB, TB_INSERTBUTTON, 1u, (int)(&sButton));
				}
			}

			Win32.SendMessage(hWndTB, TB_SETMAXTEXTROWS, _dwButtonStyle == 1u ? 0u : _dwTextRows, 0);
			if (_liButtonWidth > 0 || _dwButtonStyle == 1u)
			{
				Win32.SendMessage(hWndTB, TB_SETBUTTONWIDTH, 0u, Core.MakeLong(20, _dwButtonStyle == 1u ? (ushort)20 : (ushort)_liButtonWidth));
			}

			__AdjustSize();
			__NotifyParent();
		}
	}

	// __SetButton
	// Buttons [bitmap, command, text, tip text, style, string index]
	public virtual unsafe void __SetButton(uint dwID, _winTBBUTTON* sButton)
	{
		if (_dwButtonStyle == 0u) 	// only text
		{
			sButton->iBitmap = -1;
		}
		else
		{
			sButton->iBitmap = (int)_aButtons[(int)dwID - 1, 0] - 1;
		}

		sButton->idCommand = (int)_aButtons[(int)dwID - 1, 1];

		sButton->fsStyle = (byte)_aButtons[(int)dwID - 1, 4];

		if (_liButtonWidth < 0)		// AutoSize
		{
			sButton->fsStyle |= TBSTYLE_AUTOSIZE;
		}

		sButton->fsState = 4;		// TBSTATE_ENABLED
		if (!RT.IsLong(_aButtons[(int)dwID - 1, 5]))
		{
			sButton->iString = -1;
		}
		else
		{
			sButton->iString = (int)_aButtons[(int)dwID - 1, 5];
		}
	}

	// __SetImageList
	public virtual void __SetImageList()
	{
		if (_oToolBar != null)
		{
			if (_aImageList != null)
			{
				uint nImageList = (uint)(_lLargeIcons ? 2 : 1);

				for (uint i = 1u; i <= 3u; i++)
				{
					__Usual uImageList = _aImageList[(int)nImageList - 1, (int)i - 1];
					if (RT.IsObject(uImageList))
					{
						__Symbol symType;

						if (i == 1u)
						{
							symType = MessageSymbols._imagelist;
						}
						else if (i == 2u)
						{
							symType = MessageSymbols._hotimagelist;
						}
						else
						{
							symType = MessageSymbols._disabledimagelist;
						}

						_oToolBar.SetImageList(uImageList, symType, _symTB);
						// Keep the image list of the tool bar
						// if a bitmap was given.
						if (__Usual.ToObject(uImageList) is Bitmap)
						{
							_aImageList[(int)nImageList - 1, (int)i - 1] = _oToolBar.GetImageList(symType, _symTB);
						}
					}
				}
			}
		}
	}
	// EndMethods Not Exported

	// Methods Exported
	// __SetMenuImages
	/// <summary>
	/// Set the images of the menu associated with the tool bar
	/// </summary>
	/// <param name="oMenuXP"> The SEMenuXP object with that the image will be set</param>
	[ClipperCallingConvention(new string[] { "oMenuXP" })]
	public virtual __Usual __SetMenuImages(params __Usual[] args)
	{
		int nArgs = args != null ? args.Length : 0;
		__Usual oMenuXP = nArgs >= 1 ? args[0] : __Usual._NIL;

		SEMenuXP oMenu = __Usual.ToObject(oMenuXP) as SEMenuXP;
		if (oMenu != null)
		{
			uint dwCount = RT.ALen(_aButtons);
			for (uint dwCounter = 1u; dwCounter <= dwCount; dwCounter++)
			{
				__Array aButton = (__Array)__Usual.ToObject(_aButtons[(int)dwCounter - 1]);

				if (aButton[0] > 0)
				{
					oMenu.__AddImage((int)aButton[1], (int)aButton[0]);
				}
			}
		}
		return new __Usual(this);
	}
	// EndMethod Exported __SetMenuImages

	// AddButton
	/// <summary>
	/// Add a button to the list of buttons of the tool bar
	/// </summary>
	/// <param name="nBitmapID"> The number of the bitmap inside the ImageList</param>
	/// <param name="nCommandID"> The ID of the command</param>
	/// <param name="cText">The tool bar text</param>
	/// <param name="cTipText"> The tool tip text </param>
	/// <param name="dwStyle"> The button style (default: 0)</param>
	[ClipperCallingConvention(new string[] { "nBitmapID", "nCommandID", "cText", "cTipText", "dwStyle" })]
	public virtual unsafe __Usual AddButton(params __Usual[] args)
	{
		int nArgs = args != null ? args.Length : 0;
		__Usual nBitmapID = nArgs >= 1 ? args[0] : __Usual._NIL;
		__Usual nCommandID = nArgs >= 2 ? args[1] : __Usual._NIL;
		__Usual cText = nArgs >= 3 ? args[2] : __Usual._NIL;
		__Usual cTipText = nArgs >= 4 ? args[3] : __Usual._NIL;
		__Usual dwStyle = nArgs >= 5 ? args[4] : __Usual._NIL;
		__Array aButton;
		__Usual result;

		try
		{
			if (RT.IsNumeric(nBitmapID) && RT.IsNumeric(nCommandID))
			{
				if (!RT.IsString(cText))
				{
					cText = new __Usual((object)null);
				}

				if (!RT.IsString(cTipText))
				{
					cTipText = new __Usual((object)null);
				}

				if (!RT.IsLong(dwStyle))
				{
					dwStyle = 0;
				}

				if (cText == new __Usual((object)null))
				{
					cText = cTipText;
				}

				// Buttons [bitmap, command, text, tip text, style, string index]
				aButton = new __Array(new __Usual[] { nBitmapID, nCommandID, cText, cTipText, dwStyle, __Usual._NIL });

				if (_hWndTB != null)
				{
					aButton[5] = __AddString((string)cText);
				}

				RT.AAdd(_aButtons, aButton);
			}
			result = new __Usual(this);
		}
		finally
		{
			if (nArgs >= 3)
			{
				args[2] = cText;
				if (nArgs >= 4)
				{
					args[3] = cTipText;
					if (nArgs >= 5)
					{
						args[4] = dwStyle;
					}
				}
			}
		}
		return result;
	}
	// EndMethod Exported AddButton

	// Constructor
	/// <summary>
	/// Constructor
	/// </summary>
	/// <param name="kButtonStyle"> </param>
	/// <param name="nButtonWidth"> </param>
	/// <param name="nTextRows"> </param>
	/// <param name="lAdjustable"> </param>
	[ClipperCallingConvention(new string[] { "kButtonStyle", "nButtonWidth", "nTextRows", "lAdjustable" })]
	public SEToolBarConfig(params __Usual[] args)
	{
		int nArgs = args != null ? args.Length : 0;
		__Usual kButtonStyle = nArgs >= 1 ? args[0] : __Usual._NIL;
		__Usual nButtonWidth = nArgs >= 2 ? args[1] : __Usual._NIL;
		__Usual nTextRows = nArgs >= 3 ? args[2] : __Usual._NIL;
		__Usual lAdjustable = nArgs >= 4 ? args[3] : __Usual._NIL;

		_aButtons = new __Array(new __Usual[0]);
		ButtonStyle = kButtonStyle;
		ButtonWidth = nButtonWidth;
		TextRows = nTextRows;
		Adjustable = lAdjustable;
	}

	// GetTipText
	/// <summary>
	/// Get a Tip Text
	/// </summary>
	/// <param name="nButtonID"> The value to search for</param>
	/// <param name="symLookUp">	#ButtonID - Retrieve TipText by Button ID (DEFAULT)
	///								any other - Retrieve Tip Text by Command ID </param>
	[ClipperCallingConvention(new string[] { "nButtonID", "symLookUp" })]
	public virtual __Usual GetTipText(params __Usual[] args)
	{
		int nArgs = args != null ? args.Length : 0;
		__Usual nButtonID = nArgs >= 1 ? args[0] : __Usual._NIL;
		__Usual symLookUp = nArgs >= 2 ? args[1] : __Usual._NIL;

		RT.Default(ref symLookUp, MessageSymbols._buttonid);

		uint dwLookUp;
		if ((__Symbol)symLookUp == MessageSymbols._buttonid)
		{
			dwLookUp = 1u;
		}
		else
		{
			dwLookUp = 2u;
		}

		uint dwIndex;
		if ((dwIndex = __GetButtonIndex(nButtonID, dwLookUp)) != 0u)
		{
			return _aButtons[(int)dwIndex - 1, 3];
		}
		return __Usual._NIL;
	}
	// EndMethod Exported GetTipText

	// Initialize
	/// <summary>
	/// The Init-Method for the object
	/// </summary>
	///	<param name="oToolBar"> The tool bar object</param>
	///	<param name="symTB"> The name of or the pointer to the tool bar </param>
	[ClipperCallingConvention(new string[] { "oToolBar", "symTB" })]
	public virtual unsafe __Usual Initialize(params __Usual[] args)
	{
		int nArgs = args != null ? args.Length : 0;
		__Usual oToolBar = nArgs >= 1 ? args[0] : __Usual._NIL;
		__Usual symTB = nArgs >= 2 ? args[1] : __Usual._NIL;

		uint dwCounter;
		uint dwStyle;

		if (_oToolBar == null && __Usual.ToObject(oToolBar) is SEToolBar)
		{
			_oToolBar = (SEToolBar)__Usual.ToObject(oToolBar);

			if (RT.IsPtr(symTB))
			{
				_hWndTB = (void*)symTB;
				_symTB = _oToolBar.__GetNameSym(_hWndTB);
			}
			else
			{
				_symTB = (__Symbol)symTB;
				_hWndTB = ((Control)_oToolBar).Handle(symTB);
			}

			((Control)_oToolBar).SetStyle(CCS_ADJUSTABLE, _lAdjustable, _symTB);
			((Control)_oToolBar).SetExStyle(128, true, _symTB);

			__SetImageList();

			bool lYes = false;

			dwCounter = RT.ALen(_aButtons);
			for (uint nButtonID = 1u; nButtonID <= dwCounter; nButtonID++)
			{
				if (!RT.IsLong(_aButtons[(int)nButtonID - 1, 5]))
				{
					_aButtons[(int)nButtonID - 1, 5] = __AddString((string)_aButtons[(int)nButtonID - 1, 2]);
				}

				dwStyle = (uint)_aButtons[(int)nButtonID - 1, 4];
				if ((dwStyle & TBSTYLE_DROPDOWN) == TBSTYLE_DROPDOWN)
				{
					lYes = true;
				}
			}

			if (lYes)
			{
				_oToolBar.SetTBExStyle(TBSTYLE_EX_DRAWDDARROWS, true, _symTB);
			}

			// If no definition, set the default one.
			if (_aConfig == null)
			{
				__Reset(_hWndTB, _aDefault);
			}
			else
			{
				__Reset(_hWndTB, _aConfig);
			}

			// Set the band style:
			_oToolBar.SetBandStyle(_symTB, 1, true);
		}
		return new __Usual(this);
	}
	// EndMethod Exported INIT

	// Reset
	/// <summary>
	/// Method to set the default-configuration of the tool bar
	/// </summary>
	public virtual unsafe __Usual Reset()
	{
		__Reset(_hWndTB, (__Array)__Usual.ToObject(Default));
		return new __Usual(this);
	}
	// EndMethod Exported RESET

	// SetImageList
	/// <summary>
	/// Method to set the Image Lists
	/// </summary>
	/// <param name="uImageList"> The ImageList</param>
	/// <param name="symType">The type:		#Imagelist (DEFAULT),
	/// 										#HotImageList or
	/// 										#DisabledImageList</param>
	/// <param name="lLarge"> If the image list is a large image:
	///		true = LargeImage
	///		false = SmallImage (DEFAULT)</param>
	[ClipperCallingConvention(new string[] { "uImageList", "symType", "lLarge" })]
	public virtual __Usual SetImageList(params __Usual[] args)
	{
		int nArgs = args != null ? args.Length : 0;
		__Usual uImageList = nArgs >= 1 ? args[0] : __Usual._NIL;
		__Usual symType = nArgs >= 2 ? args[1] : __Usual._NIL;
		__Usual lLarge = nArgs >= 3 ? args[2] : __Usual._NIL;
		__Usual result;

		try
		{
			uint kLarge;

			if (RT.IsLogic(lLarge) && (bool)lLarge)
			{
				kLarge = 2u;
			}
			else
			{
				kLarge = 1u;
			}

			if (!RT.IsSymbol(symType))
			{
				symType = MessageSymbols._imagelist;
			}

			if (_aImageList == null)
			{
				_aImageList = RT.ArrayNew(2, 3);
			}

			uint kType;
			if (__Usual.__InexactEquals(symType, MessageSymbols._hotimagelist))
			{
				kType = 2u;
			}
			else if (__Usual.__InexactEquals(symType, MessageSymbols._disabledimagelist))
			{
				kType = 3u;
			}
			else
			{
				kType = 1u;
			}

			_aImageList[(int)kLarge - 1, (int)kType - 1] = uImageList;
			result = new __Usual(this);
		}
		finally
		{
			if (nArgs >= 2)
			{
				args[1] = symType;
			}
		}
		return result;
	}
	// EndMethod SetImageList
	// EndMethods Exported
}
