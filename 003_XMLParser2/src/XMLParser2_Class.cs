/*
 * Builds, parses and writes an XML tree kept in unmanaged memory as fixed-size uint records.
 * Elements are 8-slot records (symbol, value pointer, value length, next sibling, first child,
 * last child, first attribute, last attribute) and attributes are 4-slot records (symbol, value
 * pointer, value length, next). Records are carved from blocks listed in aElements and
 * aAttributes, and value bytes are packed into blocks listed in aValues. Setup must run first;
 * then the Add methods, or LoadFile and LoadFileEncrypted through CreateElement, fill the tree via
 * AddElement and AddAttributeFromFile, and Save2String walks it from RootElement through
 * WriteElement2String into a growing write buffer. Pointers are stored in the slots as 32-bit uint
 * values.
 */
using System;
using System.Collections.Generic;
using XSharp;
using XSharp.Internal;
using XMLParser2;
using Core = XSharp.Core.Functions;
using Rt = XSharp.RT.Functions;
using Vo = XSharp.VO.Functions;

public unsafe class XMLParser2_Class
{
	/// <summary>
	/// Default size in bytes of a value block and of the first write buffer, scaled by dwMultiplier
	/// in Setup.
	/// </summary>
	private const uint DEF_64K = 65536;

	/// <summary>
	/// Start of the output buffer filled by Save2String; ptrWriteStringPos is the next free byte
	/// and ptrWriteStringSize the allocated size.
	/// </summary>
	protected byte* ptrWriteString;
	protected byte* ptrWriteStringPos;
	protected uint ptrWriteStringSize;
	/// <summary>
	/// Holds the whole file as read by LoadFile or, after decryption, LoadFileEncrypted; dwLength
	/// is its byte count and dwBufferStart its address, used to turn pointers into remaining
	/// lengths.
	/// </summary>
	protected void* ptrReadBuffer;
	public uint dwLength;
	protected uint dwBufferStart;
	/// <summary>
	/// Parse cursor shared by LoadFile and the recursive CreateElement calls; each call reads from
	/// it and leaves it at the next tag to handle.
	/// </summary>
	protected byte* ptrStartAt;
	protected IVFile oTargetFile;
	/// <summary>
	/// Last element record handed out; AddElement advances it by 32 bytes before each use.
	/// </summary>
	protected uint* ptrCurrElement;

	/// <summary>
	/// Records used in the current element block; when it reaches 1000 * dwMultiplier a new block
	/// is allocated.
	/// </summary>
	protected uint dwElements;
	protected __Array aElements;

	protected uint dwWriteStringRemaining;

	/// <summary>
	/// Last attribute record handed out, advanced by 16 bytes per attribute; dwAttributes counts
	/// records in the current block.
	/// </summary>
	protected uint* ptrCurrAttribute;
	protected uint dwAttributes;
	protected __Array aAttributes;

	/// <summary>
	/// Value blocks; ptrCurrValue is the next free byte of the newest one and dwCurrValueLeft the
	/// bytes still free there.
	/// </summary>
	protected __Array aValues;
	protected byte* ptrCurrValue;
	protected uint dwCurrValueLeft;

	/// <summary>
	/// 1-based index into aEncryptionKeys, used by EncryptionKey and written into the encrypted
	/// file header.
	/// </summary>
	protected uint dwDefaultEncryption;
	protected __Array aEncryptionKeys;

	protected string strEncoding = "";
	protected bool lNoCommas;

	protected bool LoadFileInSharedMode;

	/// <summary>
	/// Scale factor of at least 1, set by Setup, for block and buffer sizes.
	/// </summary>
	protected uint dwMultiplier;
	protected uint DefaultBufferSize;

	public virtual uint DefaultEncryption
	{
		get { return dwDefaultEncryption; }
		set { dwDefaultEncryption = value; }
	}

	public virtual string Encoding
	{
		get { return strEncoding; }
		set { strEncoding = value; }
	}

	public virtual string EncryptionKey
	{
		// DefaultEncryption is 1-based, so index 1 reads the first key.
		get { return (string)aEncryptionKeys[(int)dwDefaultEncryption - 1]; }
	}

	public virtual bool getLoadFileInSharedMode
	{
		get { return LoadFileInSharedMode; }
	}

	public virtual bool setLoadFileInSharedMode
	{
		set { LoadFileInSharedMode = value; }
	}

	public virtual bool NoCommas
	{
		get { return lNoCommas; }
		// Turning this on changes the runtime's global separators, so NTrim writes numbers with a
		// point and no thousand grouping; turning it off leaves the separators as they are.
		set
		{
			lNoCommas = value;
			if (value == true)
			{
				Core.SetDecimalSep('.');
				Core.SetThousandSep(0);
			}
		}
	}

	public virtual uint* RootElement
	{
		get
		{
			uint* ptrReturn = null;
			if (!Rt.Empty(aElements))
			{
				// The first element created sits at the start of the first element block, and both
				// the parser and the Add methods create a parent before its children, so that
				// address is the root.
				ptrReturn = (uint*)(void*)(IntPtr)aElements[0];
			}
			return ptrReturn;
		}
	}

	/// <summary>
	/// Counts attributes by following the chain from slot 6 through each record's next link in slot
	/// 3; a null parent gives 0.
	/// </summary>
	public virtual uint AantalAttributen(uint* ptrParent)
	{
		uint dwReturn = 0;
		uint* ptrAttribute;
		if (ptrParent != null)
		{
			ptrAttribute = (uint*)ptrParent[6];
			while (ptrAttribute != null)
			{
				dwReturn += 1;
				ptrAttribute = (uint*)ptrAttribute[3];
			}
		}
		return dwReturn;
	}

	/// <summary>
	/// Counts direct children only, from the first-child slot 4 along the sibling links in slot 3;
	/// grandchildren are not counted.
	/// </summary>
	public virtual uint AantalSubElementen(uint* ptrParent)
	{
		uint dwReturn = 0;
		uint* ptrElement;
		if (ptrParent != null)
		{
			ptrElement = (uint*)ptrParent[4];
			while (ptrElement != null)
			{
				dwReturn += 1;
				ptrElement = (uint*)ptrElement[3];
			}
		}
		return dwReturn;
	}

	/// <summary>
	/// Escapes the value before storing it, so WriteElement2String can write it unchanged inside
	/// quotes.
	/// </summary>
	public virtual void AddAttribute(uint* ptrParent, __Symbol symName, string strValue)
	{
		ConvertCharToXMLString(ref strValue);
		AddAttributeFromFile(ptrParent, symName, strValue);
	}

	/// <summary>
	/// Stores the string as given, without escaping; the parser calls this directly because
	/// attribute text read from a file is already in escaped form.
	/// </summary>
	protected virtual void AddAttributeFromFile(uint* ptrParent, __Symbol symName, string strValue)
	{
		uint* ptrWorkParent;
		void* munlVariant;
		uint dwChars = 0;
		// Advance first, then let CheckAttributeSpace replace the pointer with a fresh block start
		// when the block is full. On the first call Setup's counter of 1000 * dwMultiplier becomes
		// 1001 after the increment, which forces that allocation before anything is written.
		ptrCurrAttribute = (uint*)((byte*)ptrCurrAttribute + 4 * 4);
		dwAttributes += 1;
		CheckAttributeSpace();
		dwChars = Core.SLen(strValue);
		// Values share a block until one no longer fits; the rest of the old block stays unused
		// and a new one of max(length, DefaultBufferSize) bytes is started. With multiplier 1, a
		// 70000-character value gets a 70000-byte block of its own, while a 10-character one
		// starts a 65536-byte block.
		if (dwCurrValueLeft < dwChars)
		{
			uint dwAlloc = Math.Max(dwChars, DefaultBufferSize);
			ptrCurrValue = (byte*)Rt.MemAlloc(dwAlloc).ToPointer();
			Rt.AAdd(aValues, (IntPtr)ptrCurrValue);
			dwCurrValueLeft = dwAlloc;
		}
		dwCurrValueLeft -= dwChars;
		// Bytes are copied without a terminator; slot 2 keeps the length, and every reader uses
		// it.
		munlVariant = Rt.MemCopy((IntPtr)ptrCurrValue, (IntPtr)new __Psz(strValue), dwChars).ToPointer();
		ptrCurrValue += dwChars;
		ptrCurrAttribute[0] = (uint)symName;
		ptrCurrAttribute[1] = (uint)munlVariant;
		ptrCurrAttribute[2] = dwChars;
		// Appending goes through the parent's last-attribute slot 7, so each add is constant time
		// and attributes keep insertion order; the first one also sets slot 6.
		if (ptrParent != null)
		{
			ptrWorkParent = (uint*)ptrParent[7]; // get the last item of the attribute CHAIN
			if (ptrWorkParent != null)
			{
				ptrWorkParent[3] = (uint)ptrCurrAttribute;
			}
			else
			{
				ptrParent[6] = (uint)ptrCurrAttribute;
			}
			ptrParent[7] = (uint)ptrCurrAttribute;
		}
	}

	/// <summary>
	/// Stored as DToS text, which DateValue reads back with SToD.
	/// </summary>
	public virtual uint* AddDateElement(uint* ptrParent, __Symbol symName, __Date dValue)
	{
		return AddElement(ptrParent, symName, Rt.DToS(dValue));
	}

	public virtual uint* AddDWordElement(uint* ptrParent, __Symbol symName, uint dwValue)
	{
		return AddElement(ptrParent, symName, Rt.NTrim(dwValue));
	}

	/// <summary>
	/// Same allocation scheme as AddAttributeFromFile but with 32-byte records; returns the new
	/// record so callers can add children or attributes to it. The value is stored as given, with
	/// no escaping.
	/// </summary>
	protected virtual uint* AddElement(uint* ptrParent, __Symbol symName, string strValue)
	{
		uint* ptrWorkParent;
		void* munlVariant;
		uint dwChars = 0;
		// With multiplier 1 a 32000-byte block holds exactly 1000 records: the record placed at a
		// fresh block start has counter 0, and the 1001st add reaches 1000 and starts a new block.
		ptrCurrElement = (uint*)((byte*)ptrCurrElement + 8 * 4);
		dwElements += 1;
		CheckElementSpace();
		dwChars = Core.SLen(strValue);
		if (dwCurrValueLeft < dwChars)
		{
			uint dwAlloc = Math.Max(dwChars, DefaultBufferSize);
			ptrCurrValue = (byte*)Rt.MemAlloc(dwAlloc).ToPointer();
			Rt.AAdd(aValues, (IntPtr)ptrCurrValue);
			dwCurrValueLeft = dwAlloc;
		}
		dwCurrValueLeft -= dwChars;
		munlVariant = Rt.MemCopy((IntPtr)ptrCurrValue, (IntPtr)new __Psz(strValue), dwChars).ToPointer();
		ptrCurrValue += dwChars;
		ptrCurrElement[0] = (uint)symName;
		ptrCurrElement[1] = (uint)munlVariant;
		ptrCurrElement[2] = dwChars;
		// A null parent leaves the record unlinked, as the parser does for the root. Children are
		// appended via the last-child slot 5, setting the previous last child's sibling slot 3 or,
		// for the first child, slot 4.
		if (ptrParent != null)
		{
			ptrWorkParent = (uint*)ptrParent[5]; // get the last item of the Element CHAIN
			if (ptrWorkParent != null)
			{
				ptrWorkParent[3] = (uint)ptrCurrElement;
			}
			else
			{
				ptrParent[4] = (uint)ptrCurrElement;
			}
			ptrParent[5] = (uint)ptrCurrElement;
		}
		return ptrCurrElement;
	}

	public virtual uint* AddEmptyElement(uint* ptrParent, __Symbol symName)
	{
		return AddElement(ptrParent, symName, "");
	}

	/// <summary>
	/// Writes "1" or "0"; LogicValue reads "1" back as true and "0" as false.
	/// </summary>
	public virtual uint* AddLogicElement(uint* ptrParent, __Symbol symName, bool lValue)
	{
		return AddElement(ptrParent, symName, lValue ? "1" : "0");
	}

	/// <summary>
	/// NTrim follows the global decimal separator, so any comma is replaced by a point, the form
	/// Val parses when Real4Value reads it back.
	/// </summary>
	public virtual uint* AddREAL4Element(uint* ptrParent, __Symbol symName, float r4Value)
	{
		string strValue = "";
		strValue = Rt.NTrim(r4Value);
		strValue = Rt.StrTran(new __Usual[] { strValue, ",", "." });
		return AddElement(ptrParent, symName, strValue);
	}

	public virtual uint* AddREAL8Element(uint* ptrParent, __Symbol symName, double r8Value)
	{
		string strValue = "";
		strValue = Rt.NTrim(r8Value);
		strValue = Rt.StrTran(new __Usual[] { strValue, ",", "." });
		return AddElement(ptrParent, symName, strValue);
	}

	public virtual uint* AddStringElement(uint* ptrParent, __Symbol symName, string strValue)
	{
		ConvertCharToXMLString(ref strValue);
		return AddElement(ptrParent, symName, strValue);
	}

	/// <summary>
	/// Frees every unmanaged block this instance owns: the read buffer, each element, attribute and
	/// value block, and the write buffer, then drops the Axit registration made in Setup. Record
	/// pointers handed out by this instance point into these blocks and must not be used
	/// afterwards.
	/// </summary>
	~XMLParser2_Class()
	{
		uint ii;
		if (ptrReadBuffer != null)
		{
			Rt.MemFree((IntPtr)ptrReadBuffer);
			ptrReadBuffer = null;
		}
		for (ii = 1; ii <= Rt.ALen(aElements); ii++)
		{
			Rt.MemFree((IntPtr)aElements[(int)ii - 1]);
			aElements[(int)ii - 1] = IntPtr.Zero;
		}
		aElements = null;
		for (ii = 1; ii <= Rt.ALen(aAttributes); ii++)
		{
			Rt.MemFree((IntPtr)aAttributes[(int)ii - 1]);
			aAttributes[(int)ii - 1] = IntPtr.Zero;
		}
		aAttributes = null;
		for (ii = 1; ii <= Rt.ALen(aValues); ii++)
		{
			Rt.MemFree((IntPtr)aValues[(int)ii - 1]);
			aValues[(int)ii - 1] = IntPtr.Zero;
		}
		aValues = null;
		Rt.MemFree((IntPtr)ptrWriteString);
		Rt.UnRegisterAxit(this);
	}

	/// <summary>
	/// A block of 16000 * dwMultiplier bytes holds 1000 * dwMultiplier attribute records of 16
	/// bytes; the counter restarts at 0 because the caller uses the block's first record at once.
	/// </summary>
	public virtual void CheckAttributeSpace()
	{
		if (dwAttributes >= 1000 * dwMultiplier)
		{
			ptrCurrAttribute = (uint*)Rt.MemAlloc(16000 * dwMultiplier).ToPointer();
			Rt.AAdd(aAttributes, (IntPtr)ptrCurrAttribute);
			dwAttributes = 0;
		}
	}

	public virtual void CheckElementSpace()
	{
		if (dwElements >= 1000 * dwMultiplier)
		{
			ptrCurrElement = (uint*)Rt.MemAlloc(32000 * dwMultiplier).ToPointer();
			Rt.AAdd(aElements, (IntPtr)ptrCurrElement);
			dwElements = 0;
		}
	}

	/// <summary>
	/// The ampersand is replaced first so that ampersands inside entities added afterwards are not
	/// escaped again: "a&lt;b" becomes "a&amp;lt;b", whereas replacing "&amp;" last would give
	/// "a&amp;amp;lt;b".
	/// </summary>
	protected virtual void ConvertCharToXMLString(ref string strValue)
	{
		if (Core.At3("&", strValue, 0) > 0)
		{
			strValue = Rt.StrTran(new __Usual[] { strValue, "&", "&amp;" });
		}
		if (Core.At3("<", strValue, 0) > 0)
		{
			strValue = Rt.StrTran(new __Usual[] { strValue, "<", "&lt;" });
		}
		if (Core.At3(">", strValue, 0) > 0)
		{
			strValue = Rt.StrTran(new __Usual[] { strValue, ">", "&gt;" });
		}
		if (Core.At3("'", strValue, 0) > 0)
		{
			strValue = Rt.StrTran(new __Usual[] { strValue, "'", "&apos;" });
		}
		if (Core.At3("\"", strValue, 0) > 0)
		{
			strValue = Rt.StrTran(new __Usual[] { strValue, "\"", "&quot;" });
		}
	}

	/// <summary>
	/// The reverse order: "&amp;amp;" is decoded last, so the stored text "&amp;amp;lt;" becomes
	/// the literal "&amp;lt;" and not "&lt;".
	/// </summary>
	protected virtual void ConvertXMLStringToChar(ref string strValue)
	{
		if (Core.At2("&lt;", strValue) > 0)
		{
			strValue = Rt.StrTran(new __Usual[] { strValue, "&lt;", "<" });
		}
		if (Core.At2("&gt;", strValue) > 0)
		{
			strValue = Rt.StrTran(new __Usual[] { strValue, "&gt;", ">" });
		}
		if (Core.At2("&apos;", strValue) > 0)
		{
			strValue = Rt.StrTran(new __Usual[] { strValue, "&apos;", "'" });
		}
		if (Core.At2("&quot;", strValue) > 0)
		{
			strValue = Rt.StrTran(new __Usual[] { strValue, "&quot;", "\"" });
		}
		if (Core.At2("&amp;", strValue) > 0)
		{
			strValue = Rt.StrTran(new __Usual[] { strValue, "&amp;", "&" });
		}
	}

	/// <summary>
	/// Parses one element starting at ptrStartAt, adds it under ptrParent, recurses for its
	/// children and then reads its attributes; it returns the new record, or null when no complete
	/// tag is found. On return ptrStartAt points at the '&lt;' that follows the element's end.
	/// </summary>
	protected virtual uint* CreateElement(uint* ptrParent)
	{
		byte* ptrStart;
		byte* ptrStartSearch;
		byte* ptrEndSearch;
		byte* ptrStartQuote = null;
		byte* ptrEndQuote;
		byte* ptrPtrReturn;
		uint dwCureLength = 0;
		uint* ptrRetElement = null;
		uint dwSmallerEnd = 0;
		uint dwStartSearch;
		uint dwStartEndSearch;
		uint dwStartElementName;
		uint dwEndSearch = 0;
		uint dwVarLength;
		bool lGoDeeper;
		__Symbol symElName;
		string strValue = "";
		__Symbol symAttributeName;
		string strTrimmed = "";
		dwStartSearch = (uint)ptrStartAt;
		dwVarLength = dwLength - (dwStartSearch - dwBufferStart);
		ptrStart = (byte*)Rt.MemChr((IntPtr)ptrStartAt, 60, dwVarLength).ToPointer(); // 60 = "<"
		if (ptrStart != null)
		{
			dwStartElementName = (uint)ptrStart;
			dwSmallerEnd = dwStartElementName;
			dwVarLength = dwLength - (dwStartSearch - dwBufferStart);
			ptrEndSearch = (byte*)Rt.MemChr((IntPtr)ptrStart, 62, dwVarLength).ToPointer(); // 62 = ">"
			if (ptrEndSearch != null)
			{
				dwEndSearch = (uint)ptrEndSearch;
				dwVarLength = dwEndSearch - dwStartElementName;
				// A space inside the tag marks where attributes begin; ptrStartQuote keeps that
				// position for the attribute loop at the end.
				ptrStartQuote = (byte*)Rt.MemChr((IntPtr)ptrStart, 32, dwVarLength).ToPointer(); // 32 = " "
				// Check for a self closing element
				ptrPtrReturn = (byte*)Rt.MemChr((IntPtr)(ptrEndSearch - 1), 47, 1).ToPointer(); // 47 = "/"
				// The name ends at the first space, otherwise before the '/' of a self-closing
				// tag, otherwise at the '>'. Example: "<a x=\"1\">" gives "a", "<b/>" gives "b",
				// and "<c>" gives "c".
				if (ptrStartQuote != null)
				{
					dwStartEndSearch = (uint)ptrStartQuote;
					symElName = Rt.String2Symbol(Rt.Mem2String((IntPtr)(ptrStart + 1), dwStartEndSearch - dwStartElementName - 1));
				}
				else if (ptrPtrReturn != null)
				{
					dwStartEndSearch = (uint)ptrPtrReturn;
					symElName = Rt.String2Symbol(Rt.Mem2String((IntPtr)(ptrStart + 1), dwStartEndSearch - dwStartElementName - 1));
				}
				else
				{
					dwVarLength = dwEndSearch - dwStartElementName;
					symElName = Rt.String2Symbol(Rt.Mem2String((IntPtr)(ptrStart + 1), dwVarLength - 1));
				}
				// Self-closing: the element gets an empty value and the cursor moves to the next
				// '<' after the '/'.
				if (ptrPtrReturn != null)
				{
					dwStartEndSearch = (uint)ptrPtrReturn;
					dwVarLength = dwLength - (dwStartEndSearch - dwBufferStart);
					ptrRetElement = AddElement(ptrParent, symElName, "");
					ptrStartAt = (byte*)Rt.MemChr((IntPtr)ptrPtrReturn, 60, dwVarLength).ToPointer(); // 60 = "<"
				}
				else
				{
					dwVarLength = dwLength - (dwEndSearch - dwBufferStart);
					ptrStart = (byte*)Rt.MemChr((IntPtr)ptrEndSearch, 60, dwVarLength).ToPointer();
					if (ptrStart != null)
					{
						dwStartElementName = (uint)ptrStart;
						// Text between '>' and the next '<' becomes the value, while adjacent tags
						// give an empty value. The text is kept raw, so entities stay escaped
						// until StringValue decodes them.
						if (dwStartElementName > (dwEndSearch + 1))
						{
							strValue = Rt.Mem2String((IntPtr)(ptrEndSearch + 1), dwStartElementName - dwEndSearch - 1);
							if (Rt.Empty(strValue))
							{
								strValue = "";
							}
						}
						else
						{
							strValue = "";
						}
						ptrRetElement = AddElement(ptrParent, symElName, strValue);
						// Check for end element
						ptrPtrReturn = (byte*)Rt.MemChr((IntPtr)ptrStart, 47, 2).ToPointer(); // 47 = "/"
						// A '/' within the two bytes at the next '<' means a closing tag such as
						// "</a>", so the element has no children and the cursor moves past it.
						if (ptrPtrReturn != null)
						{
							dwStartEndSearch = (uint)ptrPtrReturn;
							dwVarLength = dwLength - (dwStartEndSearch - dwBufferStart);
							ptrStartAt = (byte*)Rt.MemChr((IntPtr)ptrPtrReturn, 60, dwVarLength).ToPointer(); // 60 = "<"
						}
						else
						{
							// Otherwise each pass parses one child under the new element, and the
							// loop ends when the cursor reaches a closing tag, which belongs to
							// this element.
							ptrStartAt = ptrStart;
							lGoDeeper = true;
							while (lGoDeeper)
							{
								CreateElement(ptrRetElement);
								ptrPtrReturn = (byte*)Rt.MemChr((IntPtr)ptrStartAt, 47, 2).ToPointer(); // 47 = "/"
								if (ptrPtrReturn != null)
								{
									lGoDeeper = false;
									dwStartEndSearch = (uint)ptrPtrReturn;
									dwVarLength = dwLength - (dwStartEndSearch - dwBufferStart);
									ptrStartAt = (byte*)Rt.MemChr((IntPtr)ptrPtrReturn, 60, dwVarLength).ToPointer(); // 60 = "<"
								}
							}
						}
					}
				}
			}
		}
		// Attributes
		if (ptrRetElement != null)
		{
			// Attributes are read only between the first space and the '>' of this element's tag,
			// each as a name, '=', then a double-quoted value; a missing '=', opening quote or
			// closing quote ends the loop.
			while (ptrStartQuote != null)
			{
				ptrStart = ptrStartQuote;
				dwVarLength = dwEndSearch - (uint)ptrStart;
				ptrStartSearch = (byte*)Rt.MemChr((IntPtr)ptrStart, 61, dwVarLength).ToPointer(); // 61 = "="
				if (ptrStartSearch == null)
				{
					break;
				}
				ptrStartQuote = (byte*)Rt.MemChr((IntPtr)ptrStart, 34, dwVarLength).ToPointer(); // 34 = """
				if (ptrStartQuote == null)
				{
					break;
				}
				ptrStartQuote++;
				dwVarLength = dwEndSearch - (uint)ptrStartQuote;
				ptrEndQuote = (byte*)Rt.MemChr((IntPtr)ptrStartQuote, 34, dwVarLength).ToPointer();
				if (ptrEndQuote == null)
				{
					break;
				}
				ptrStart++;
				dwCureLength = (uint)ptrStartSearch - (uint)ptrStart;
				// The name runs from after the space up to the '=', with trailing blanks trimmed.
				symAttributeName = Rt.String2Symbol(Core.RTrim(Rt.Mem2String((IntPtr)ptrStart, dwCureLength)));

				// An attribute named CODE is stored under the FileAttributeSymbols._code_trans
				// symbol instead.
				if (Rt.Symbol2String(symAttributeName) == "CODE")
				{
					symAttributeName = FileAttributeSymbols._code_trans;
				}
				dwCureLength = (uint)ptrEndQuote - (uint)ptrStartQuote;
				strTrimmed = Rt.Mem2String((IntPtr)ptrStartQuote, dwCureLength);
				AddAttributeFromFile(ptrRetElement, symAttributeName, strTrimmed);
				ptrEndQuote++;
				dwVarLength = dwEndSearch - (uint)ptrEndQuote;
				// The next attribute starts at the next space after the closing quote; if there is
				// none, the loop ends.
				ptrStartQuote = (byte*)Rt.MemChr((IntPtr)ptrEndQuote, 32, dwVarLength).ToPointer();
			}
		}
		return ptrRetElement;
	}

	/// <summary>
	/// The value readers work on element and attribute records alike, since both keep the value
	/// pointer and length in slots 1 and 2; a null item reads as an empty string.
	/// </summary>
	public virtual __Date DateValue(uint* ptrItem)
	{
		return Rt.SToD(StringValueInternal(ptrItem));
	}

	/// <summary>
	/// Val parses the raw text, Integer drops any fraction, and the result is cast to uint.
	/// </summary>
	public virtual uint DWordValue(uint* ptrItem)
	{
		return (uint)Rt.Integer(Rt.Val(StringValueInternal(ptrItem)));
	}

	/// <summary>
	/// Compares the symbol value directly with slot 0 of each attribute and returns the first
	/// match, or null.
	/// </summary>
	public virtual uint* GetAttributeOnName(uint* ptrParent, __Symbol symName)
	{
		uint* ptrReturn = null;
		uint dwAttribute = 0;
		if (ptrParent != null)
		{
			dwAttribute = (uint)symName;
			ptrReturn = (uint*)ptrParent[6];
			while (ptrReturn != null)
			{
				if (*ptrReturn == dwAttribute)
				{
					break;
				}
				ptrReturn = (uint*)ptrReturn[3];
			}
		}
		return ptrReturn;
	}

	/// <summary>
	/// Positions are 1-based: 1 returns the first attribute, while 0 or a position past the end
	/// walks off the chain and returns null.
	/// </summary>
	public virtual uint* GetAttributeOnPosition(uint* ptrParent, uint dwPosition)
	{
		uint* ptrReturn = null;
		uint dwPos = 0;
		if (ptrParent != null)
		{
			dwPos = 0;
			ptrReturn = (uint*)ptrParent[6];
			while (ptrReturn != null)
			{
				dwPos += 1;
				if (dwPos == dwPosition)
				{
					break;
				}
				ptrReturn = (uint*)ptrReturn[3];
			}
		}
		return ptrReturn;
	}

	/// <summary>
	/// Searches only direct children and returns the first one with that name.
	/// </summary>
	public virtual uint* GetElementOnName(uint* ptrParent, __Symbol symName)
	{
		uint* ptrReturn = null;
		uint dwElement = 0;
		if (ptrParent != null)
		{
			dwElement = (uint)symName;
			ptrReturn = (uint*)ptrParent[4];
			while (ptrReturn != null)
			{
				if (*ptrReturn == dwElement)
				{
					break;
				}
				ptrReturn = (uint*)ptrReturn[3];
			}
		}
		return ptrReturn;
	}

	public virtual uint* GetElementOnPosition(uint* ptrParent, uint dwPosition)
	{
		uint* ptrReturn = null;
		uint dwPos = 0;
		if (ptrParent != null)
		{
			dwPos = 0;
			ptrReturn = (uint*)ptrParent[4];
			while (ptrReturn != null)
			{
				dwPos += 1;
				if (dwPos == dwPosition)
				{
					break;
				}
				ptrReturn = (uint*)ptrReturn[3];
			}
		}
		return ptrReturn;
	}

	/// <summary>
	/// Returns the parent's first child from slot 4, or null.
	/// </summary>
	public virtual uint* GetFirstSibling(uint* ptrParent)
	{
		uint* ptrReturn = null;
		if (ptrParent != null)
		{
			ptrReturn = (uint*)ptrParent[4];
		}
		return ptrReturn;
	}

	/// <summary>
	/// Follows slot 3 to the next record on the same chain, giving null at the end.
	/// </summary>
	public virtual uint* GetNextSibling(uint* ptrElement)
	{
		if (ptrElement != null)
		{
			ptrElement = (uint*)ptrElement[3];
		}
		return ptrElement;
	}

	/// <summary>
	/// Reads the whole file into ptrReadBuffer, skips a leading BOM, comments and declarations,
	/// then hands the rest to CreateElement with no parent, so the root is the first element
	/// created. It returns false only when the file cannot be opened.
	/// </summary>
	public virtual bool LoadFile(string strFileName)
	{
		bool lSuccessfull = false;
		byte* ptrVarLine;
		byte* ptrReturn;
		uint dwVarLength;
		uint dwMode = 0;
		string strVAPXTemp = "";
		oTargetFile = new IVFile();
		dwMode = 0;
		if (LoadFileInSharedMode)
		{
			// Shared mode adds 32 to the open mode.
			dwMode += 32;
		}
		if (oTargetFile.OpenFile(strFileName, (ushort)dwMode))
		{
			lSuccessfull = true;
			dwLength = (uint)oTargetFile.Size;
			// A buffer from an earlier load is released first.
			if (ptrReadBuffer != null)
			{
				Rt.MemFree((IntPtr)ptrReadBuffer);
			}
			ptrReadBuffer = Rt.MemAlloc(dwLength).ToPointer();
			oTargetFile.GoTop();
			oTargetFile.ReadIntoPtr(ptrReadBuffer, dwLength);
			oTargetFile.Close();
			dwBufferStart = (uint)ptrReadBuffer;
			ptrStartAt = (byte*)dwBufferStart;
			ptrVarLine = (byte*)ptrReadBuffer;
			dwVarLength = dwLength - ((uint)ptrVarLine - dwBufferStart);

			strVAPXTemp = Rt.Mem2String((IntPtr)ptrVarLine, 7);
			if (Rt.SubStr(new __Usual[] { strVAPXTemp, 1, 3 }) == "\u00EF\u00BB\u00BF") // UTF8 BOM 239,187,191
			{
				ptrVarLine += 3;
			}
			while (true)
			{
				if (Rt.Mem2String((IntPtr)ptrVarLine, 4) == "<!--")
				{
					ptrVarLine = (byte*)Rt.MemChr((IntPtr)ptrVarLine, 62, dwVarLength).ToPointer();
					ptrVarLine++;
					dwVarLength = dwLength - ((uint)ptrVarLine - dwBufferStart);
					ptrStartAt = ptrVarLine;
				}
				else if (Rt.Mem2String((IntPtr)ptrVarLine, 2) == "<?")
				{
					// The declaration text, up to and including '>', replaces Encoding, so
					// Save2String writes the same declaration back; if there are several, the last
					// one wins.
					ptrReturn = (byte*)Rt.MemChr((IntPtr)ptrVarLine, 62, dwVarLength).ToPointer();
					Encoding = Rt.Mem2String((IntPtr)ptrVarLine, (uint)ptrReturn - (uint)ptrVarLine + 1);
					ptrVarLine = ptrReturn;
					ptrVarLine++;
					dwVarLength = dwLength - ((uint)ptrVarLine - dwBufferStart);
					ptrStartAt = ptrVarLine;
				}
				else
				{
					break;
				}
			}
			// Every '?' in the rest of the buffer is visited, and wherever it is directly followed
			// by '>' the cursor moves past that pair, so ptrStartAt ends after the last "?>"
			// found.
			ptrReturn = (byte*)Rt.MemChr((IntPtr)ptrVarLine, 63, dwVarLength).ToPointer();
			ptrVarLine = ptrReturn;
			while (ptrReturn != null)
			{
				if (Rt.MemChr((IntPtr)ptrVarLine, 62, 2) != IntPtr.Zero)
				{
					ptrStartAt = ptrVarLine + 2;
				}
				ptrVarLine = ptrVarLine + 1;
				dwVarLength = dwLength - ((uint)ptrVarLine - dwBufferStart);
				ptrReturn = (byte*)Rt.MemChr((IntPtr)ptrVarLine, 63, dwVarLength).ToPointer();
				ptrVarLine = ptrReturn;
			}
			CreateElement(null);
		}
		return lSuccessfull;
	}

	/// <summary>
	/// Reads a file written by SaveFileEncrypted: a 50-byte header followed by the encrypted
	/// document. When lVerifyFileUntouched is set, the file's own date and time must equal those in
	/// the header, the stored size must equal the file size, and the stored key index must lie
	/// within aEncryptionKeys; any mismatch returns false without parsing.
	/// </summary>
	public virtual bool LoadFileEncrypted(string strFileName, bool lVerifyFileUntouched)
	{
		byte* ptrVarLine;
		byte* ptrReturn;
		uint dwVarLength;
		bool lSuccessfull = false;
		string strVAPXTemp = "";
		uint dwSize = 0;
		__Float fTimed = default(__Float);
		__Date dTimed = default(__Date);
		__Float fFileTime = default(__Float);
		__Date dFileDate = default(__Date);
		uint dwCrypt = 0;
		lSuccessfull = false;
		oTargetFile = new IVFile();
		if (oTargetFile.OpenFile(strFileName, 0))
		{
			dwLength = (uint)oTargetFile.Size;
			if (lVerifyFileUntouched)
			{
				oTargetFile.GetFileTime(ref dFileDate, ref fFileTime, 3);
				// Read Crypt mode
				oTargetFile.Goto(0, 0);
				// Header layout: key index at 0, total file size at 4, date at 8 (4 bytes) and
				// time as a 12-byte float at 12; the rest up to byte 50 is padding.
				dwCrypt = Core.Bin2DW(oTargetFile.Read(4));
				// Read filesize
				oTargetFile.Goto(4, 0);
				dwSize = Core.Bin2DW(oTargetFile.Read(4));
				// Read File date
				oTargetFile.Goto(8, 0);
				dTimed = Rt.Bin2Date(oTargetFile.Read(4));
				// Read File time
				oTargetFile.Goto(12, 0);
				fTimed = Rt.Bin2F(oTargetFile.Read(12));
				if (fFileTime != fTimed)
				{
					lSuccessfull = false;
				}
				else if (dFileDate != dTimed)
				{
					lSuccessfull = false;
				}
				else if ((long)dwSize != oTargetFile.Size)
				{
					lSuccessfull = false;
				}
				else if (dwCrypt == 0 || dwCrypt > Rt.ALen(aEncryptionKeys))
				{
					lSuccessfull = false;
				}
				else
				{
					lSuccessfull = true;
				}
			}
			else
			{
				// Without verification dwCrypt stays 0, so the body is decoded with the default
				// EncryptionKey.
				lSuccessfull = true;
			}

			if (lSuccessfull)
			{
				// Forward to filestart
				oTargetFile.Goto(50, 0);
				// dwLength now counts only the document after the header.
				dwLength -= 50;
				if (ptrReadBuffer != null)
				{
					Rt.MemFree((IntPtr)ptrReadBuffer);
				}
				ptrReadBuffer = Rt.MemAlloc(dwLength).ToPointer();
				oTargetFile.ReadIntoPtr(ptrReadBuffer, dwLength);
				oTargetFile.Close();

				if (dwCrypt >= 1 && dwCrypt <= Rt.ALen(aEncryptionKeys))
				{
					// Crypt is applied again with the key used for saving to restore the text,
					// which is then copied back over the buffer before parsing.
					strVAPXTemp = Vo.Crypt(Rt.Mem2String((IntPtr)ptrReadBuffer, dwLength), (string)aEncryptionKeys[(int)dwCrypt - 1]);
				}
				else
				{
					strVAPXTemp = Vo.Crypt(Rt.Mem2String((IntPtr)ptrReadBuffer, dwLength), EncryptionKey);
				}
				Rt.MemCopy((IntPtr)ptrReadBuffer, (IntPtr)new __Psz(strVAPXTemp), dwLength);
				dwBufferStart = (uint)ptrReadBuffer;
				ptrStartAt = (byte*)dwBufferStart;
				ptrVarLine = (byte*)ptrReadBuffer;
				dwVarLength = dwLength - ((uint)ptrVarLine - dwBufferStart);
				while (true)
				{
					if (Rt.Mem2String((IntPtr)ptrVarLine, 4) == "<!--")
					{
						ptrVarLine = (byte*)Rt.MemChr((IntPtr)ptrVarLine, 62, dwVarLength).ToPointer();
						ptrVarLine++;
						dwVarLength = dwLength - ((uint)ptrVarLine - dwBufferStart);
						ptrStartAt = ptrVarLine;
					}
					else if (Rt.Mem2String((IntPtr)ptrVarLine, 2) == "<?")
					{
						ptrReturn = (byte*)Rt.MemChr((IntPtr)ptrVarLine, 62, dwVarLength).ToPointer();
						Encoding = Rt.Mem2String((IntPtr)ptrVarLine, (uint)ptrReturn - (uint)ptrVarLine + 1);
						ptrVarLine = ptrReturn;
						ptrVarLine++;
						dwVarLength = dwLength - ((uint)ptrVarLine - dwBufferStart);
						ptrStartAt = ptrVarLine;
					}
					else
					{
						break;
					}
				}
				ptrReturn = (byte*)Rt.MemChr((IntPtr)ptrVarLine, 63, dwVarLength).ToPointer();
				ptrVarLine = ptrReturn;
				while (ptrReturn != null)
				{
					if (Rt.MemChr((IntPtr)ptrVarLine, 62, 2) != IntPtr.Zero)
					{
						ptrStartAt = ptrVarLine + 2;
					}
					ptrVarLine = ptrVarLine + 1;
					dwVarLength = dwLength - ((uint)ptrVarLine - dwBufferStart);
					ptrReturn = (byte*)Rt.MemChr((IntPtr)ptrVarLine, 63, dwVarLength).ToPointer();
					ptrVarLine = ptrReturn;
				}
				// Parsing is the same as in LoadFile except that no BOM is skipped; it runs
				// between DynLock and DynUnLock and is followed by a forced collection.
				Vo.DynLock();
				CreateElement(null);
				Vo.DynUnLock();
				Rt.CollectForced();
			}
			else
			{
				oTargetFile.Close();
			}
		}
		return lSuccessfull;
	}

	/// <summary>
	/// Case-insensitive: "TRUE", "T", "Y" and "1" give true; anything else, including an empty or
	/// null item, gives false.
	/// </summary>
	public virtual bool LogicValue(uint* ptrItem)
	{
		if (Rt.InList(Core.Upper(StringValueInternal(ptrItem)), new __Usual[] { "TRUE", "T", "Y", "1" }))
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	public virtual int LongIntValue(uint* ptrItem)
	{
		return (int)Rt.Integer(Rt.Val(StringValueInternal(ptrItem)));
	}

	/// <summary>
	/// Works for elements and attributes alike, since both keep the symbol in slot 0; null gives
	/// the default symbol.
	/// </summary>
	public virtual __Symbol Name(uint* ptrItem)
	{
		__Symbol symReturn = default(__Symbol);
		if (ptrItem != null)
		{
			symReturn = (__Symbol)(*ptrItem);
		}
		return symReturn;
	}

	public virtual float Real4Value(uint* ptrItem)
	{
		return (float)Rt.Val(StringValueInternal(ptrItem));
	}

	public virtual double Real8Value(uint* ptrItem)
	{
		return (double)Rt.Val(StringValueInternal(ptrItem));
	}

	/// <summary>
	/// Resets the write position to reuse the existing buffer, writes the tree from the first
	/// record of aElements, and puts the Encoding declaration in front; it returns "" when no
	/// element exists.
	/// </summary>
	public virtual string Save2String()
	{
		string strTarget = "";
		if (aElements != null && Rt.ALen(aElements) > 0)
		{
			if (!Rt.Empty(aElements[0]))
			{
				if (ptrWriteString != null)
				{
					ptrWriteStringPos = ptrWriteString;
				}
				WriteElement2String((uint*)(void*)(IntPtr)aElements[0]);
				strTarget = Encoding + Rt.Mem2String((IntPtr)ptrWriteString, (uint)ptrWriteStringPos - (uint)ptrWriteString);
			}
			else
			{
				strTarget = "";
			}
		}
		return strTarget;
	}

	/// <summary>
	/// Writes the unencrypted Save2String text; returns false when there are no elements or the
	/// file cannot be created.
	/// </summary>
	public virtual bool SaveFile(string strFileName)
	{
		bool lSuccessFull = false;
		if (!Rt.Empty(aElements))
		{
			lSuccessFull = false;
			oTargetFile = new IVFile();
			if (oTargetFile.CreateFile(strFileName, 2))
			{
				lSuccessFull = true;
				// Write the root element to the file
				oTargetFile.Write(Save2String());
				oTargetFile.Close();
			}
		}
		return lSuccessFull;
	}

	/// <summary>
	/// Encrypts the Save2String text with EncryptionKey and writes it after the 50-byte header that
	/// LoadFileEncrypted checks, then sets the file's date and time to the values stored in the
	/// header so that a verified load matches.
	/// </summary>
	public virtual bool SaveFileEncrypted(string strFileName)
	{
		bool lSuccessFull = false;
		string strCrypt = "";
		string strHeader = "";
		string strTemp = "";
		string strTimed = "";
		uint dwLeft = 0;
		__Float fEnd;
		if (!Rt.Empty(aElements))
		{
			oTargetFile = new IVFile();
			if (oTargetFile.CreateFile(strFileName, 2))
			{
				Vo.DynLock();
				// Write the root element to the file
				strCrypt = Save2String();
				strCrypt = Vo.Crypt(strCrypt, EncryptionKey);
				lSuccessFull = true;
				// The stored size is the encrypted length plus the 50 header bytes, which is the
				// final file size.
				strTimed = Core.DW2Bin(Core.SLen(strCrypt) + 50);
				fEnd = (__Float)Core.Seconds();
				strTemp = Rt.F2Bin(fEnd);
				// Setup File crypt settings
				strHeader = Core.DW2Bin(dwDefaultEncryption) + strTimed + Rt.Date2Bin(Rt.Today()) + strTemp;
				// If the date and time encode to the 4 and 12 bytes LoadFileEncrypted reads, the
				// header text is 24 bytes and dwLeft is 26.
				dwLeft = (uint)(50 - (int)Core.SLen(strHeader));
				strHeader += Vo.Crypt(Core.Space(dwLeft), EncryptionKey);
				oTargetFile.Write(strHeader);
				// Write the encrypted document
				oTargetFile.Write(strCrypt);
				// Timestamp the file with the time stored in the header
				oTargetFile.SetFileTime(Rt.Today(), fEnd, 3);
				oTargetFile.Close();
				Vo.DynUnLock();
				Rt.CollectForced();
			}
		}
		return lSuccessFull;
	}

	/// <summary>
	/// Must run before any other call: it creates the block lists and sets both record counters to
	/// the full-block value so that the first add allocates a block. A multiplier of 0 is raised to
	/// 1, and a multiplier of 2 gives 131072-byte value blocks and 2000-record blocks.
	/// </summary>
	public virtual void Setup(uint dwMultiplier)
	{
		this.dwMultiplier = Math.Max(dwMultiplier, 1u);
		DefaultBufferSize = DEF_64K * this.dwMultiplier;

		aElements = new __Array(new __Usual[0]);
		dwElements = 1000 * this.dwMultiplier;
		aAttributes = new __Array(new __Usual[0]);
		dwAttributes = 1000 * this.dwMultiplier;
		aValues = new __Array(new __Usual[0]);

		// The registration is removed again by the finalizer after it frees the unmanaged blocks.
		Rt.RegisterAxit(this);
		dwDefaultEncryption = 1;
		aEncryptionKeys = new __Array(new __Usual[] {
			"<encryption-key-1>",
			"<encryption-key-2>",
			"<encryption-key-3>",
			"<encryption-key-4>",
			"<encryption-key-5>",
			"<encryption-key-6>",
			"<encryption-key-7>",
			"<encryption-key-8>",
			"<encryption-key-9>",
			"<encryption-key-10>"
		});

		strEncoding = "<?xml version=\"1.0\" encoding=\"ISO-8859-1\"?>";

		// Assigning through the property rather than the field also sets the global separators.
		NoCommas = true;
	}

	/// <summary>
	/// Decodes the five entities; StringValueInternal returns the stored text unchanged.
	/// </summary>
	public virtual string StringValue(uint* ptrItem)
	{
		string strReturn = "";
		strReturn = StringValueInternal(ptrItem);
		ConvertXMLStringToChar(ref strReturn);
		return strReturn;
	}

	protected virtual string StringValueInternal(uint* ptrItem)
	{
		string strReturn = "";
		if (ptrItem == null)
		{
			strReturn = "";
		}
		else
		{
			// Reads exactly slot 2 bytes from the address in slot 1, since the stored bytes have
			// no terminator.
			strReturn = Rt.Mem2String((IntPtr)(int)ptrItem[1], ptrItem[2]);
		}
		return strReturn;
	}

	public virtual __Symbol SymbolValue(uint* ptrItem)
	{
		return Rt.String2Symbol(Core.AllTrim(StringValueInternal(ptrItem)));
	}

	/// <summary>
	/// Writes the element recursively in document order: the start tag with its attributes, the
	/// trimmed value, all children, then the end tag. Empty elements are written as a start and end
	/// tag pair, never self-closing, and values are written as stored, so they must already be
	/// escaped.
	/// </summary>
	public virtual void WriteElement2String(uint* ptrElement)
	{
		List<IntPtr> pszList = new List<IntPtr>();
		// Each text becomes an unmanaged string recorded in pszList, and the finally block
		// releases all of them once the element and its subtree are written.
		Func<string, __Psz> toPsz = strText => new __Psz(CompilerServices.String2Psz(strText, pszList));
		try
		{
			uint* ptrAttribute;
			uint* ptrSubelement;
			bool lGoDeeper;
			WriteString(toPsz("<" + Rt.Symbol2String((__Symbol)ptrElement[0])));
			ptrAttribute = (uint*)ptrElement[6];
			if (ptrAttribute != null)
			{
				lGoDeeper = true;
				while (lGoDeeper)
				{
					WriteString(toPsz(" " + Rt.Symbol2String((__Symbol)ptrAttribute[0]) + "=" + "\""));
					WriteString(toPsz(Rt.Mem2String((IntPtr)(int)ptrAttribute[1], ptrAttribute[2]) + "\""));
					ptrAttribute = (uint*)ptrAttribute[3];
					if (ptrAttribute == null)
					{
						lGoDeeper = false;
					}
				}
			}
			WriteString(toPsz(">"));
			WriteString(toPsz(Core.AllTrim(Rt.Mem2String((IntPtr)(int)ptrElement[1], ptrElement[2]))));

			// Seek deeper ...............
			ptrSubelement = (uint*)ptrElement[4];
			if (ptrSubelement != null)
			{
				lGoDeeper = true;
				while (lGoDeeper)
				{
					WriteElement2String(ptrSubelement);
					// Pickup the next element
					ptrSubelement = (uint*)ptrSubelement[3];
					if (ptrSubelement == null)
					{
						lGoDeeper = false;
					}
				}
			}
			WriteString(toPsz("</" + Rt.Symbol2String((__Symbol)ptrElement[0]) + ">"));
		}
		finally
		{
			CompilerServices.String2PszRelease(pszList);
		}
	}

	/// <summary>
	/// Appends the terminated string to the output buffer, allocating DefaultBufferSize bytes on
	/// first use and growing by max(length, DefaultBufferSize) when full. Example: with size 65536,
	/// 65530 bytes used and 10 bytes to add, 65540 is needed, so the buffer grows to 131072.
	/// </summary>
	public virtual void WriteString(__Psz pszData)
	{
		uint dwWrite;
		dwWrite = Rt.PszLen(pszData);
		if (ptrWriteString == null)
		{
			ptrWriteString = (byte*)Rt.MemAlloc(DefaultBufferSize).ToPointer();
			ptrWriteStringPos = ptrWriteString;
			ptrWriteStringSize = DefaultBufferSize;
		}
		else if (((uint)ptrWriteStringPos - (uint)ptrWriteString + dwWrite) > ptrWriteStringSize)
		{
			// The position is kept as an offset across the reallocation, since the block may move,
			// and is rebuilt from the new start afterwards.
			ptrWriteStringPos = (byte*)((uint)ptrWriteStringPos - (uint)ptrWriteString);
			// Make sure that the byte pointer points to the correct adres ...
			ptrWriteString = (byte*)Rt.MemRealloc((IntPtr)ptrWriteString, ptrWriteStringSize + Math.Max(dwWrite, DefaultBufferSize)).ToPointer();
			ptrWriteStringSize = ptrWriteStringSize + Math.Max(dwWrite, DefaultBufferSize);
			ptrWriteStringPos = ptrWriteString + (uint)ptrWriteStringPos;
		}
		Rt.MemCopy((IntPtr)ptrWriteStringPos, (IntPtr)pszData, dwWrite);
		ptrWriteStringPos += dwWrite;
	}
}
