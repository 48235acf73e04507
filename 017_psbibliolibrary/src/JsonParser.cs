/*
 * Reads JSON text into a tree of JsonValue, JsonObject and JsonArray instances, and writes such a
 * tree back out as JSON text, using one unmanaged byte buffer for both directions. Loading copies
 * the input bytes into the buffer and parses it by recursive descent: Parse picks the root kind,
 * then ParseObject and ParseArray call each other and the scalar readers. Each of these takes a
 * byte offset and returns the offset after what it consumed. All parse methods share the lIsOK
 * flag and cErrMsg: once lIsOK goes false every loop stops, and the text from the latest SetErr
 * call is left for the caller. Saving empties the buffer, and WriteValue, WriteObject and
 * WriteArray append text through AddToBuffer, so SaveToMemory runs before SaveToFile or
 * SaveToString read the buffer.
 */
using XSharp;
using XSharp.Internal;
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;
using Core = XSharp.Core.Functions;
using RT = XSharp.RT.Functions;

/// <summary>
/// Each instance holds unmanaged memory, is registered with the runtime in the constructor, and
/// frees that memory in its finalizer.
/// </summary>
public unsafe class JsonParser
{
   /// <summary>
   /// When true, GetQuotedJsonString writes '/' as a backslash followed by '/'; when false, which
   /// is the default, slashes are written unchanged. Parsing accepts both forms either way.
   /// </summary>
   public    bool      lEscapeSlashesOnOutput;
   /// <summary>
   /// After construction this holds an object or array value, because the RootJson setter replaces
   /// any other kind with an empty object.
   /// </summary>
   protected JsonValue oRootJsonValue;
   /// <summary>
   /// Start of the unmanaged buffer; it holds the loaded JSON text after a load and the generated
   /// text after a save, never both at once.
   /// </summary>
   protected byte*         ptrBuf;
   /// <summary>
   /// Count of bytes in use; every scan and read stops at this offset, not at dwBufAllocated.
   /// </summary>
   protected uint        dwBufSize;
   /// <summary>
   /// Capacity of ptrBuf in bytes; zero makes AllocBuffer use its 65,536-byte default.
   /// </summary>
   protected uint        dwBufAllocated;
   /// <summary>
   /// Text of the most recent SetErr call; it is cleared at the start of each Parse and
   /// SaveToMemory.
   /// </summary>
   public    string      cErrMsg = "";
   /// <summary>
   /// Shared success flag: any parse method that finds an error sets it false, and every parse loop
   /// tests it so that it stops early.
   /// </summary>
   protected bool        lIsOK = true;

   public virtual JsonValue RootJson
   {
      get
      {
         return oRootJsonValue;
      }

      // Only object or array values are accepted as the root; any other kind, such as a string
      // value, is dropped and an empty JsonObject is installed instead. InitRootJson assigns back
      // through this setter with an object, so the recursion ends after one step.
      set
      {
         var oJV = value;
         if (oJV.JsonType == JsonValue.JSON_TYPEJSONOBJECT || oJV.JsonType == JsonValue.JSON_TYPEJSONARRAY)
         {
            oRootJsonValue = oJV;
         }
         else
         {
            InitRootJson(false);        // Use default Json object
         }
         
      }
   }

   /// <summary>
   /// Converts the string to a zero-terminated byte string, grows the buffer if those bytes would
   /// not fit, and appends them after dwBufSize without the terminator. The temporary pointers
   /// collected in aStringPointers are released in the finally block even if the copy throws.
   /// </summary>
   protected virtual void AddToBuffer(String cString)
   {
      List<IntPtr> aStringPointers = new List<IntPtr>();
      try
      {
         __Psz  dwStrPtr;
         uint   dwLen;
         dwStrPtr  = new __Psz(CompilerServices.String2Psz(cString, aStringPointers));
         dwLen     = RT.PszLen(dwStrPtr);
         // Example: with 65,536 bytes allocated and 65,530 in use, appending 10 bytes calls
         // ExpandBuffer(65,540), which doubles the capacity to 131,072.
         if (dwBufSize + dwLen > dwBufAllocated)
         {
            ExpandBuffer(dwBufSize + dwLen);
         }
         RT.MemCopy((IntPtr)(ptrBuf + dwBufSize), (IntPtr)dwStrPtr, dwLen);
         dwBufSize  += dwLen;
      }
      finally
      {
         CompilerServices.String2PszRelease(aStringPointers);
      }

   }

   /// <summary>
   /// Allocates a new block whose size comes only from dwBufAllocated, or 65,536 when that is zero;
   /// it neither copies nor frees any earlier block.
   /// </summary>
   protected virtual void AllocBuffer()
   {
      if (dwBufAllocated == 0)
      {
         dwBufAllocated    = 65_536;
      }
      ptrBuf   = (byte*)(void*)RT.MemAlloc(dwBufAllocated);
   }

   /// <summary>
   /// Releases the unmanaged buffer and undoes the RegisterAxit registration made in the
   /// constructor.
   /// </summary>
   ~ JsonParser()
   {
      FreeBuffer();
      RT.UnRegisterAxit(this);
   }

   /// <summary>
   /// Bounds-checked read: an offset at or past dwBufSize yields 0, which matches none of the
   /// structural characters the parsers compare against. Running off the end therefore becomes an
   /// Expected error instead of a read beyond the used bytes.
   /// </summary>
   protected virtual byte ByteAtOffset(uint dwOffset)
   {
      if (dwOffset >= dwBufSize)
      {
         return 0;
      }
      return ptrBuf[dwOffset];
   }

   /// <summary>
   /// Grows the capacity to at least dwNewSize, copies the used bytes into a new block and frees
   /// the old one; when there is no buffer yet it defers to AllocBuffer.
   /// </summary>
   protected virtual void ExpandBuffer(uint dwNewSize)
   {
      if ((IntPtr)ptrBuf != IntPtr.Zero)
      {
         byte*    ptrOldBuf;

         // Let's grow it exponentially until we are over the required size:
         var  lFirst = true;
         // lFirst forces at least one growth step even when the capacity already covers dwNewSize.
         // Example: a capacity of 1,048,576 that needs 1,500,000 doubles to 2,097,152, because the
         // test uses <=. A capacity of 2,097,152 that needs 2,500,000 gains 1 MiB and reaches
         // 3,145,728.
         while (lFirst || dwBufAllocated < dwNewSize)
         {
            if (dwBufAllocated <= (1_048_576 * 1))
            {
               dwBufAllocated    *= 2;        // Grow exponentially, but only until 1 MiB
            }
            else
            {
               dwBufAllocated    += 1_048_576;   // 1 MiB more on each step
            }
            lFirst = false;
         }
         ptrOldBuf        = ptrBuf;
         ptrBuf           = (byte*)(void*)RT.MemAlloc(dwBufAllocated);
         // Only the first dwBufSize bytes matter, so only those are copied; LoadFromMemory sets
         // dwBufSize to zero beforehand so that old text is not carried over.
         if (dwBufSize > 0)
         {
            RT.MemCopy((IntPtr)ptrBuf, (IntPtr)ptrOldBuf, dwBufSize);
         }
         RT.MemFree((IntPtr)ptrOldBuf);
      }
      else
      {
         AllocBuffer();
      }
   }

   /// <summary>
   /// Returns a pointer to the first double quote at or after dwStart within the used bytes. It
   /// returns a null pointer when there is none or when dwStart is out of range; MemByte limits the
   /// scan to dwBufSize - dwStart bytes.
   /// </summary>
   protected virtual byte* FindDblQuote(uint dwStart)
   {
      var ptrArrPos = (byte*) 0;
      if (dwStart < dwBufSize)
      {
         // Let's search a reasonable option to look for:
         ptrArrPos        = (byte*)(void*)RT.MemByte((IntPtr)(ptrBuf + dwStart), (byte) '"', dwBufSize - dwStart);
      }
      return ptrArrPos;
   }

   /// <summary>
   /// MemByte finds the first occurrence of the string's first character, and each following
   /// character is then checked one byte at a time at the matching position. Only that first
   /// occurrence is tried: if a later character differs or would lie past dwBufSize, the result is
   /// a null pointer rather than a later match. For the one-character strings the parsers pass, "["
   /// and "{", the loop body never runs.
   /// </summary>
   protected virtual byte* FindStr(String cStr, uint dwStart)
   {
      var ptrArrPos     = (byte*) 0;
      var dwStrLen      = Core.SLen(cStr);
      if (dwStrLen > 0 && dwStart < dwBufSize)
      {
         // Let's search a reasonable option to look for:
         var dwFirstChar   = Core.Asc(cStr);
         ptrArrPos         = (byte*)(void*)RT.MemByte((IntPtr)(ptrBuf + dwStart), (byte) dwFirstChar, dwBufSize - dwStart);
         if (ptrArrPos != (byte*) 0)
         {
            // We found the acceptable first character, so the string starts there
            // and we need to check if enough bufferlength is left anyway
            for (uint dwI = 2; dwI <= dwStrLen; dwI++)
            {
               byte* bNextFound;
               // Ptr2Offset turns the candidate address back into an offset so it can be compared
               // with dwBufSize.
               if (Ptr2Offset(ptrArrPos + dwI - 1) < dwBufSize)
               {
                  bNextFound    = (byte*)(void*)RT.MemByte((IntPtr)(ptrArrPos + dwI - 1), (byte) Core.Asc(RT.SubStr(cStr, dwI, 1)), 1);
               }
               else
               {
                  bNextFound    = (byte*) 0;
               }

               if (bNextFound == (byte*) 0)
               {
                  ptrArrPos   = (byte*) 0;
                  break;
               }
            }
         }
      }
      return ptrArrPos;
   }

   /// <summary>
   /// Frees the block and zeroes the capacity, so a following AllocBuffer starts again from 65,536;
   /// dwBufSize is left as it was.
   /// </summary>
   protected virtual void FreeBuffer()
   {
      if ((IntPtr)ptrBuf != IntPtr.Zero)
      {
         RT.MemFree((IntPtr)ptrBuf);
      }
      dwBufAllocated = 0;
   }

   protected virtual String GetQuotedJsonString(String cString)
   {
      var cReturn     = "";
      var cChar       = "";
      var dwLen       = Core.SLen(cString);
      for (uint dwI = 1; dwI <= dwLen; dwI++)
      {
         cChar      = RT.SubStr(cString, dwI, 1);
         switch (cChar)
         {
               case "\"":       // Double quote
                     cReturn     += "\\";
                     break;
               case "\\":       // Backslash
                     cReturn     += "\\";
                     break;
               case "/":       // Forwardslash
                     if (lEscapeSlashesOnOutput)
                     {
                           cReturn     += "\\";
                     }
                     break;
               case "\b":      // Backspace
                     cReturn     += "\\";
                     cChar       = "b";
                     break;
               case "\f":      // Form Feed
                     cReturn     += "\\";
                     cChar       = "f";
                     break;
               case "\n":         // Linefeed
                     cReturn     += "\\";
                     cChar       = "n";
                     break;
               case "\r":         // Carriage return
                     cReturn     += "\\";
                     cChar       = "r";
                     break;
               case "\t":         // Tab
                     cReturn     += "\\";
                     cChar       = "t";
                     break;
               default:
                     var dwAscii = Core.Asc(cChar);
                     if (dwAscii < 32)
                     {
                           cReturn     += "\\u";
                           cChar       = Core.Right("0000" + RT.AsHexString(dwAscii), 4);
                     }
                     break;
         }

         // This runs for every case: cChar holds either the original character or the escape
         // letter or hex digits chosen above.
         cReturn     += cChar;
      }
      cReturn     = "\"" + cReturn + "\"";
      return cReturn;
   }

   /// <summary>
   /// Reads an unquoted token such as a number, true, false or null. It collects bytes from dwStart
   /// until it meets any byte up to 32, a ',', '}', ']' or ':', or the end of the used bytes. The
   /// stopping byte is not consumed: for true} the token is "true" and the returned offset points
   /// at '}'. If the first byte already stops the scan, cStr is empty.
   /// </summary>
   protected virtual uint GetStringAt(uint dwStart, ref String cStr)
   {
      cStr        = "";
      while (dwStart < dwBufSize)
      {
         var bChar      = ptrBuf[dwStart];
         // Whitespace or a structural character ends the value
         if (bChar <= 32 || bChar == ',' || bChar == '}' || bChar == ']' || bChar == ':')
         {
            break;
         }
         cStr        = cStr + Core.Chr(bChar);
         dwStart     = dwStart + 1;
      }
      return dwStart;
   }

   /// <summary>
   /// Replaces the root with a new, empty array or object through the RootJson setter, discarding
   /// the previous tree.
   /// </summary>
   public virtual void InitRootJson(bool lInitAsArray)
   {
      if (lInitAsArray)
      {
         RootJson    = new JsonValue(new JsonArray());
      }
      else
      {
         RootJson    = new JsonValue(new JsonObject());
      }
   }

   // Load from various sources
   public virtual bool LoadFromFile(String cFileName)
   {
      // Reads the whole file into a temporary unmanaged block and hands it to LoadFromMemory,
      // which copies and then frees it. Returns false without parsing, and without touching
      // cErrMsg, when the file cannot be opened, is empty or cannot be read in full. The file
      // handle is closed on every path that opened it.
      var lOK           = false;
      var fHandle       = Core.FOpen(cFileName);                    // Default:   0    Read; 1 -> Write
      if (fHandle != Core.F_ERROR)                    // Default = FE_Error = -1
      {
         // This local dwBufSize, and the local ptrBuf below, shadow the fields of the same names
         // and describe only the temporary block. The parser's own buffer is filled later by
         // LoadFromMemory. Seeking to offset 0 from the end (origin 2) returns the file length.
         var dwBufSize = (uint) RT.FSeek(fHandle, 0, 2);          // Get file size
         RT.FSeek(fHandle, 0, 0);                             // Reset back to beginning of file
         if (dwBufSize > 0)
         {
            byte*   ptrBuf    = (byte*)(void*)RT.MemAlloc(dwBufSize);
            // Read the whole file:
            if (RT.FRead3(fHandle, (IntPtr)ptrBuf, dwBufSize) != dwBufSize)
            {
                  RT.MemFree((IntPtr)ptrBuf);
                  Core.FClose(fHandle);
            }
            else
            {
                  Core.FClose(fHandle);
                  lOK   = LoadFromMemory(ptrBuf, dwBufSize, true);
            }
         }
         else
         {
            Core.FClose(fHandle);
         }
      }
      return lOK;
   }
   
   /// <summary>
   /// Copies dwTextSize bytes into the parser buffer, frees the source with MemFree when
   /// lFreeOrigText is set, then parses; the result is Parse's success flag. When lFreeOrigText is
   /// true, the source must be a MemAlloc block.
   /// </summary>
   public virtual bool LoadFromMemory(byte* ptrText, uint dwTextSize, bool lFreeOrigText)
   {
      // Reset before ExpandBuffer so that the growth step copies none of the previous contents.
      dwBufSize   = 0;        // New load
      // The buffer only has to grow when the text exceeds the capacity; text of exactly the
      // capacity fits.
      if (dwTextSize > dwBufAllocated)
      {
            ExpandBuffer(dwTextSize);
      }
      RT.MemCopy((IntPtr)ptrBuf, (IntPtr)ptrText, dwTextSize);
      dwBufSize   = dwTextSize;
      if (lFreeOrigText)
      {
            RT.MemFree((IntPtr)ptrText);
      }
      return Parse();
   }

   /// <summary>
   /// Copies the string's SLen characters into a temporary block and passes it to LoadFromMemory
   /// with lFreeOrigText set, so the block is freed there. The local ptrBuf shadows the field.
   /// </summary>
   public virtual bool LoadFromString(String cJsonText)
   {
      var ptrBuf     = (byte*)(void*)RT.MemAlloc(Core.SLen(cJsonText));
      RT.MemCopyString((IntPtr)ptrBuf, cJsonText, Core.SLen(cJsonText));
      return LoadFromMemory(ptrBuf, Core.SLen(cJsonText), true);
   }

   /// <summary>
   /// Any arguments are ignored. The parser starts with an empty object as root and a 65,536-byte
   /// buffer, and is registered with the runtime so that the finalizer's UnRegisterAxit has a
   /// registration to undo.
   /// </summary>
   [ClipperCallingConvention(new string[] { })]
   public          JsonParser(params __Usual[] args) 
   {
      ptrBuf      = (byte*) 0;
      InitRootJson(false);     // Create a default root JsonObject
      AllocBuffer();
      RT.RegisterAxit(this);
   }

   /// <summary>
   /// Chooses the root kind from the first non-whitespace byte ('{' for an object, '['  for an
   /// array; lReturn true means array), resets the root to an empty container of that kind, and
   /// fills it with ParseObject or ParseArray. On an error found before filling starts, the root is
   /// an empty object; an error found while filling leaves a partly filled tree. The offset
   /// returned by the recursive call is not checked, so bytes after the closing bracket are never
   /// examined.
   /// </summary>
   protected virtual bool Parse()
   {
      var lReturn       = false;
      lIsOK        = true;
      cErrMsg      = "";
      uint dwPos        = 0;
      if (dwBufSize > 0)
      {
         dwPos          = SkipEmpty(0);
         if (dwPos < dwBufSize)
         {
            if (ByteAtOffset(dwPos) == '{')
            {
                     lReturn     = false;
            }
            else if (ByteAtOffset(dwPos) == '[')
            {
                     lReturn     = true;
            }
            else
            {
                  lIsOK     = false;
                  SetErr("Parse()", "Expected '{' or '['", dwPos);
            }
         }
         else
         {
            lIsOK        = false;
            SetErr("Parse()", "No Json object/array found", dwPos);
         }
      }
      else
      {
         lIsOK        = false;
         SetErr("Parse()", "Empty buffer", 0);
      }
      // This runs on both success and failure, so a failed Parse also discards whatever root
      // existed before.
      InitRootJson(lReturn);
      if (lIsOK)
      {
            if (lReturn)
            {
                  ParseArray(dwPos, oRootJsonValue.ValAsArray);
            }
            else
            {
                  ParseObject(dwPos, oRootJsonValue.ValAsObject);
            }
      }
      return lIsOK;
   }

   /// <summary>
   /// Parses an array whose '[' is at or after dwStart, appends each element to oTargetJsonArray in
   /// order, and returns the offset just past the closing ']'. Nested objects and arrays are added
   /// to the target before they are filled, so an error partway through leaves them partly
   /// populated.
   /// </summary>
   protected virtual uint ParseArray(uint dwStart, JsonArray oTargetJsonArray)
   {
      var dwPos         = dwStart;
      var dwPosFail     = dwStart;
      var ptrArrPos     = FindStr("[", dwPos);
      if (ptrArrPos != (byte*) 0)  // Check Null_Ptr
      {
         dwPos             = Ptr2Offset(ptrArrPos) + 1;
         JsonArray  oJsonArray    = null;
         JsonObject oJsonObject   = null;
         var cVal          = "";
         // lValEnd starts true, becomes false after the first ',' and is never set back. A normal
         // closing ']' is consumed by the check after each value, so a ']' that reaches the top of
         // the loop is accepted only for an empty array such as [ ]. With a trailing comma, as in
         // [1,], it gives the not-allowed error.
         var lValEnd       = true;        // Not end of array
         JsonValue  oTmpVal       = null;
         while (dwPos < dwBufSize && lIsOK)
         {
            dwPosFail         = dwPos;                 // In case of an error
            dwPos             = SkipEmpty(dwPos);
            if (dwPos < dwBufSize)
            {
               if (ByteAtOffset(dwPos) == ']')
               {
                  dwPos             += 1;
                  if (lValEnd)
                  {
                     break;           // Empty array
                  }
                  else
                  {
                     lIsOK     = false;
                     SetErr("ParseArray()", "End of array ']' not allowed", dwPos - 1);
                  }
               }
               else if (ByteAtOffset(dwPos) == '{')
               {
                     oJsonObject    = new JsonObject();
                     oTargetJsonArray.Add(oJsonObject);
                     dwPos          = ParseObject(dwPos, oJsonObject);
               }
               else if (ByteAtOffset(dwPos) == '[')
               {
                     oJsonArray     = new JsonArray();
                     oTargetJsonArray.Add(oJsonArray);
                     dwPos          = ParseArray(dwPos, oJsonArray);
               }
               else if (ByteAtOffset(dwPos) == '"')
               {
                     dwPos          = ParseString(dwPos, ref cVal);
                     oTargetJsonArray.Add(cVal);
               }
               else
               {
                     // Anything else is read as an unquoted token; ParseOtherSimpleValue returns
                     // null for text that is neither a literal nor a number, such as nul or True.
                     dwPosFail      = dwPos;
                     dwPos          = GetStringAt(dwPos, ref cVal);
                     oTmpVal        = ParseOtherSimpleValue(cVal);
                     if (oTmpVal == null)
                     {
                           lIsOK    = false;
                           SetErr("ParseArray()", "Invalid value = '"+cVal+"'", dwPosFail);
                     }
                     else
                     {
                           oTargetJsonArray.Add(oTmpVal);
                     }
               }
               // Exactly one ',' or ']' must follow each element. Because ByteAtOffset gives 0
               // past the end, an unclosed array such as [1 ends with the Expected ',' or ']'
               // error.
               if (lIsOK)
               {
                     dwPos             = SkipEmpty(dwPos);
                     if (ByteAtOffset(dwPos) == ',')
                     {
                           dwPos             += 1;
                           lValEnd           = false;       // Still no end of array found after ','
                     }
                     else if (ByteAtOffset(dwPos) == ']')
                     {
                           dwPos             += 1;
                           break;           // End of array found
                     }
                     else
                     {
                           lIsOK        = false;
                           SetErr("ParseArray()", "Expected ',' or ']'", dwPos);
                     }
               }
            }
            else
            {
               lIsOK        = false;
               SetErr("ParseArray()", "Nothing there", dwPosFail);
            }
         }
      }
      else
      {
         // Setting dwPos to dwBufSize also makes the bound check of any enclosing loop fail.
         dwPos             = dwBufSize;
         lIsOK        = false;
         SetErr("ParseArray()", "Could not find starting '['", dwPosFail);
      }
      return dwPos;
   }

   /// <summary>
   /// Parses an object whose '{' is at or after dwStart, adds each key and value to
   /// oTargetJsonObject, and returns the offset just past the closing '}'. Each member is a
   /// non-empty double-quoted key, ':' with optional whitespace around it, then a value dispatched
   /// as in ParseArray. lValEnd works as in ParseArray: a '}' at the top of the loop is accepted
   /// only for an empty object, so {"a":1,} is an error.
   /// </summary>
   protected virtual uint ParseObject(uint dwStart, JsonObject oTargetJsonObject)
   {
      var dwPos         = dwStart;
      var dwPosFail     = dwStart;
      var ptrArrPos     = FindStr("{", dwPos);
      var cKey          = "";
      var cVal          = "";
      JsonArray  oJsonArray    = null;
      JsonObject oJsonObject   = null;
      JsonValue  oTmpVal       = null;
      var lValEnd       = true;        // Not end of object
      if (ptrArrPos != (byte*) 0)  // Check Null_Ptr
      {
         dwPos             = Ptr2Offset(ptrArrPos) + 1;
         while (dwPos <  dwBufSize && lIsOK)
         {
            dwPosFail         = dwPos;                 // In case of an error
            dwPos             = SkipEmpty(dwPos);
            if (dwPos < dwBufSize)
            {
                  if (ByteAtOffset(dwPos) == '}')
                  {
                     dwPos             += 1;
                     if (lValEnd)
                     {
                           break;           // Empty object
                     }
                     else
                     {
                           lIsOK     = false;
                           SetErr("ParseObject()", "End of object '}' not allowed", dwPos - 1);
                     }
                  }
                  else if (ByteAtOffset(dwPos) == '"')
                  {
                     dwPos             = ParseString(dwPos, ref cKey);
                     // An empty key such as "" is rejected. This branch also runs when ParseString
                     // itself failed, and its message then replaces the one from ParseString.
                     if (lIsOK && Core.SLen(cKey) > 0)
                     {
                           dwPos             = SkipEmpty(dwPos);
                     }
                     else
                     {
                           lIsOK     = false;
                           SetErr("ParseObject()", "Empty key", dwPos);
                     }
                     if (lIsOK)
                     {
                           if (dwPos < dwBufSize && ByteAtOffset(dwPos) == ':')
                           {
                              dwPos             = SkipEmpty((dwPos + 1));
                           }
                           else
                           {
                              lIsOK     = false;
                              SetErr("ParseObject()", "No colon ':' found for key '"+cKey+"'", dwPos);
                           }
                     }
                     if (lIsOK)
                     {
                           // The first byte of the value chooses between string, object, array and
                           // unquoted token; nested containers are added before they are parsed,
                           // as in ParseArray.
                           if (ByteAtOffset(dwPos) == '"')
                           {
                              dwPos             = ParseString(dwPos, ref cVal);
                              oTargetJsonObject.Add(cKey, cVal);
                           }
                           else if (ByteAtOffset(dwPos) == '{')
                           {
                              oJsonObject        = new JsonObject();
                              oTargetJsonObject.Add(cKey, oJsonObject);
                              dwPos             = ParseObject(dwPos, oJsonObject);
                           }
                           else if (ByteAtOffset(dwPos) == '[')
                           {
                              oJsonArray        = new JsonArray();
                              oTargetJsonObject.Add(cKey, oJsonArray);
                              dwPos             = ParseArray(dwPos, oJsonArray);
                           }
                           else
                           {
                              dwPosFail         = dwPos;
                              dwPos             = GetStringAt(dwPos, ref cVal);
                              oTmpVal           = ParseOtherSimpleValue(cVal);
                              if (oTmpVal == null)
                              {
                                    lIsOK    = false;
                                    SetErr("ParseObject()", "Invalid value = '"+cVal+"' for key = '"+cKey+"'", dwPosFail);
                              }
                              else
                              {
                                    oTargetJsonObject.Add(cKey, oTmpVal);
                              }
                           }
                     }
                     if (lIsOK)
                     {
                           dwPos             = SkipEmpty(dwPos);
                           if (ByteAtOffset(dwPos) == ',')
                           {
                              dwPos             += 1;
                              lValEnd           = false;       // Still no end of object found after ','
                           }
                           else if (ByteAtOffset(dwPos) == '}')
                           {
                              dwPos             += 1;
                              break;           // End of object found without trailing ','
                           }
                           else
                           {
                              lIsOK        = false;
                              SetErr("ParseObject()", "Expected ',' or '}' after key = '"+cKey+"'", dwPos);
                           }
                     }
                  }
                  else
                  {
                     lIsOK        = false;
                     SetErr("ParseObject()", "Expected a key - string enclosed by double quotes", dwPos);
                  }
            }
            else
            {
               lIsOK        = false;
               SetErr("ParseObject()", "Nothing there", dwPosFail);
            }
         }
      }
      else
      {
         // As in ParseArray, moving to dwBufSize stops any enclosing loop.
         dwPos             = dwBufSize;
         lIsOK        = false;
         SetErr("ParseObject()", "Could not find starting '{'", dwPosFail);
      }
      return dwPos;
   }

   /// <summary>
   /// Maps an unquoted token to a JsonValue, or returns null when it is none of null, false, true
   /// or a number; the literals must be exact and lowercase. A token counts as numeric when it
   /// starts with a digit or '-', and it is uppercased so that both 'e' and 'E' exponents are
   /// found. With '.' or 'E' it becomes a real; otherwise it becomes an int when it fits the int
   /// range and a real when it does not. For example, 42 gives an int, -1.5e2 a real, and
   /// 3000000000 a real.
   /// </summary>
   protected virtual JsonValue ParseOtherSimpleValue(String cValue)
   {
      JsonValue oJV     = null;
      if (cValue == "null")
      {
            // Null binds to the params array itself, so the constructor falls back to NIL and
            // ValAsUsual stores the null type.
            oJV         = new JsonValue(null);
      }
      else
      {
         if (cValue == "false")
         {
               oJV         = new JsonValue(false);
         }
         else if (cValue == "true")
         {
               oJV         = new JsonValue(true);
         }
         else if ((Core.Asc(cValue) >= Core.Asc("0") && Core.Asc(cValue) <= Core.Asc("9"))   ||   RT.SubStr(cValue, 1, 1) == "-")
         {
               Core.UpperA(ref cValue);
               if (Core.At(".", cValue) > 0     ||     Core.At("E", cValue) > 0)
               {
                     var iVal    = (double) RT.Val(cValue);
                     oJV         = new JsonValue(iVal);
               }
               else
               {
                     var iVal    = (double) RT.Val(cValue);
                     if (iVal >= int.MinValue && iVal <= int.MaxValue)
                     {
                           oJV         = new JsonValue((int) iVal);
                     }
                     else
                     {
                           oJV         = new JsonValue(iVal);      // Too large for int, keep as real
                     }
               }
         }
      }
      return oJV;
   }

   /// <summary>
   /// Reads a double-quoted string that starts at dwStart, where callers place the opening quote,
   /// decodes escapes into cTargetStr, and returns the offset just past the closing quote.
   /// FindDblQuote only confirms that some double quote exists at or after dwStart; the byte at
   /// dwStart is skipped without being checked. Each byte becomes one character through Chr, so
   /// multi-byte sequences in the text are not combined.
   /// </summary>
   protected virtual uint ParseString(uint dwStart, ref String cTargetStr)
   {
      var dwPos         = dwStart;
      cTargetStr        = "";
      if (FindDblQuote(dwPos) != (byte*) 0)
      {
            dwPos             = dwPos + 1;      // Strings starts after the '"'
            while (dwPos < dwBufSize)
            {
               var dwChar        = ptrBuf[dwPos];
               if (dwChar == '"')
               {
                     dwPos             = dwPos + 1;
                     break;              // We know it is a string now - space until ending double quotes
               }
               else if (dwChar == '\\')
               {
                     // After a backslash, the next byte is the escape letter; for a backslash,
                     // double quote or slash that byte is kept as it is. A backslash as the last
                     // byte leaves the loop at the end and is reported as an unterminated string.
                     dwPos             = dwPos + 1;
                     if (dwPos >= dwBufSize)
                     {
                           break;
                     }
                     dwChar            = ptrBuf[dwPos];
                     if (dwChar == 'b')
                     {
                           // Backspace
                           dwChar   = 8;
                     }
                     else if (dwChar == 'f')
                     {
                           // Form Feed
                           dwChar   = 12;
                     }
                     else if (dwChar == 'n')
                     {
                           // New line character
                           dwChar   = 10;
                     }
                     else if (dwChar == 'r')
                     {
                           // Carriage return
                           dwChar   = 13;
                     }
                     else if (dwChar == 't')
                     {
                           // Tab
                           dwChar   = 9;
                     }
                     else if (dwChar == '\\')
                     {
                           // Backslash
                     }
                     else if (dwChar == '"')
                     {
                           // Double quote is just that
                     }
                     else if (dwChar == '/')
                     {
                           // Forwardslash doesn't have to be escaped - but is allowed!
                     }
                     else if (dwChar == 'u')
                     {
                           // Unicode (special characters): only codes below 256 are supported
                           dwPos             = dwPos + 1;
                           // With fewer than four bytes left for the hex digits, jumping to the
                           // end makes the check below report the string as unterminated.
                           if (dwBufSize - dwPos < 4)
                           {
                                 dwPos       = dwBufSize;
                                 break;
                           }
                           var dwVal         = (uint) RT.Val("0x" + RT.Mem2String((IntPtr)(ptrBuf + dwPos), 4));
                           dwChar            = 32;     // A blank space - Just as placeholder
                           if (dwVal < 256)
                           {
                              // Supported Ascii character
                              dwChar = (byte) dwVal;
                           }
                           // Together with the shared dwPos + 1 below, this moves past all four
                           // hex digits.
                           dwPos             = dwPos + 3;      // We skip the 4 following characters
                     }
                     else
                     {
                           // Any other escape letter, such as \x, becomes a space.
                           dwChar            = 32;   // A blank space - Just as placeholder
                     }
               }
               cTargetStr  = cTargetStr + Core.Chr(dwChar);
               dwPos       = dwPos + 1;
            }
            // Reaching the end without a closing quote clears the result and fails. Because dwPos
            // is already past the quote after a break, a closing quote that is the very last byte
            // of the buffer is also reported here; in a complete document a closing bracket always
            // follows a string.
            if (dwPos >= dwBufSize)
            {
               cTargetStr     = "";
               lIsOK          = false;
               SetErr("ParseString()", "No closing double quote found", dwStart);
            }
      }
      else
      {
         dwPos             = dwBufSize;
         lIsOK          = false;
         SetErr("ParseString()", "No opening double quote found", dwStart);
      }
      return dwPos;
   }

   /// <summary>
   /// Converts a pointer into ptrBuf to an offset. A null pointer maps to dwBufSize, so a caller's
   /// offset &lt; dwBufSize test treats it as not found.
   /// </summary>
   protected virtual uint Ptr2Offset(byte* ptrInBuf)
   {
      var dwOffset      = dwBufSize;
      if (ptrInBuf != (byte*) 0)
      {
            dwOffset          = (uint) (int) unchecked((Int64)ptrInBuf - (Int64)ptrBuf);
      }
      return dwOffset;
   }

   /// <summary>
   /// Serializes the root into the buffer with SaveToMemory, then writes the used bytes to a newly
   /// created file with attribute 0. Returns false when serialization produced nothing, the file
   /// cannot be created, or fewer bytes were written than requested; a handle that was opened is
   /// always closed.
   /// </summary>
   public virtual bool SaveToFile(String cFileName, bool lNiceFormatting)
   {
      var  lOk    = false;
      if (SaveToMemory(lNiceFormatting) && dwBufSize > 0)
      {
         var fHandle       = Core.FCreate(cFileName, 0);
         if (fHandle != Core.F_ERROR)                           // FE_ERROR!!   (-1)
         {
            lOk         = true;
            if (RT.FWrite3(fHandle, (IntPtr)ptrBuf, dwBufSize) < dwBufSize)
            {
               lOk         = false;
            }
            Core.FClose(fHandle);
         }
      }
      return lOk;
   }

   /// <summary>
   /// Serializes the root tree into the buffer, replacing whatever the buffer held, including
   /// loaded text. Level -1 is passed so that the root container is written at level 0 with no
   /// extra indentation. Returns lIsOK, which none of the Write methods here set to false.
   /// </summary>
   public virtual bool SaveToMemory(bool lNiceFormatting)
   {
      lIsOK       = true;
      cErrMsg     = "";
      dwBufSize   = 0;           // Always do a new write!
      WriteValue(RootJson, -1, lNiceFormatting);
      return lIsOK;
   }

   /// <summary>
   /// Returns the serialized text, or an empty string when nothing was produced; Mem2String copies
   /// dwBufSize bytes into a new string.
   /// </summary>
   public virtual String SaveToString (bool lNiceFormatting)
   {
      var  cText  = "";
      if (SaveToMemory(lNiceFormatting) && dwBufSize > 0)
      {
         cText       = RT.Mem2String((IntPtr)ptrBuf, dwBufSize);
      }
      return cText;
   }

   /// <summary>
   /// Formats the method name, the message and the position against the used size, for example:
   /// JsonParser:ParseArray() - Error: Expected ',' or ']'. Position = 12/40. Only the latest
   /// call's text survives.
   /// </summary>
   protected virtual void SetErr(String cMethod, String cMessage, uint dwPos)
   {
      cErrMsg           = "JsonParser:"+cMethod+" - Error: "+cMessage
      +". Position = "+dwPos.ToString()+"/"+dwBufSize.ToString();
   }

   /// <summary>
   /// Skips every byte up to 32, so control characters count as whitespace along with space, tab,
   /// CR and LF. Returns dwBufSize when only such bytes remain.
   /// </summary>
   protected virtual uint SkipEmpty(uint dwStart)
   {
      while (dwStart < dwBufSize && ptrBuf[dwStart] <= 32)
      {
            dwStart     = dwStart + 1;
      }
      return dwStart;
   }

   /// <summary>
   /// Appends an array: '[', then each element on its own line indented by 4 * iLevel + 4 spaces,
   /// with commas between elements, then ']' at the level's own indentation. When lNiceFormatting
   /// is false every spacing string is empty, which gives compact output such as [1,2]. Only the
   /// root level (iLevel 0) adds a line break after the closing bracket; nested levels get theirs
   /// from the parent's loop. Nice output for a root array of 1 and 2 is "[\r\n    1,\r\n
   /// 2\r\n]\r\n".
   /// </summary>
   protected virtual void WriteArray(JsonArray aJsonArray, int iLevel, bool lNiceFormatting)
   {
      var cCR           = "";                         // Carriange Return
      var cIndent       = "";                         // Basic indentation for this level
      var cStdIndent    = "";                         // Standard indentation
      if (lNiceFormatting)
      {
            cCR         = "\r\n";
            if (iLevel > 0)
            {
               cIndent     = Core.Space((uint)(4 * iLevel));
            }
            cStdIndent  = Core.Space(4);
      }
      AddToBuffer("["  +  cCR);                    // Starting "[", then pretty format, then standard indent
      var dwMax = aJsonArray.Size;
      for (uint dwI = 1; dwI <= dwMax; dwI++)
      {
         AddToBuffer(cIndent + cStdIndent);
         // The current level is passed on; WriteValue adds one only when the element is itself an
         // object or array.
         WriteValue(aJsonArray.GetJson(dwI), iLevel, lNiceFormatting);
         if (dwI < dwMax)
         {
               AddToBuffer(",");
         }
         AddToBuffer(cCR);
      }
      AddToBuffer(cIndent+"]");  // We know what type of entry we are
      if (iLevel <= 0 && lNiceFormatting)  // At the lowest level we do need a cr
      {
         AddToBuffer(cCR);
      }
   }

   /// <summary>
   /// Uses the same layout as WriteArray, but writes each member as its quoted key, ':' and value;
   /// in nice mode the colon gets a space on each side, as in "a" : 1. Keys come from the
   /// zero-based AllKeys array and values from the one-based GetJsonValue, so entry dwI pairs
   /// aKeys[dwI - 1] with GetJsonValue(dwI).
   /// </summary>
   protected virtual void WriteObject(JsonObject oJsonObject, int iLevel, bool lNiceFormatting)
   {
      var cCR           = "";                         // Carriange Return
      var cIndent       = "";                         // Basic indentation for this level
      var cStdIndent    = "";                         // Standard indentation
      var cStdSpace     = "";                         // Space between ':'
      if (lNiceFormatting)
      {
            cCR         = "\r\n";
            if (iLevel > 0)
            {
               cIndent     = Core.Space((uint)(4 * iLevel));
            }
            cStdIndent  = Core.Space(4);
            cStdSpace   = " ";
      }
      AddToBuffer("{" + cCR);                    // Starting "{", then pretty format, then standard indent
      var aKeys         = oJsonObject.AllKeys;
      var dwMax = oJsonObject.Size;
      for (uint dwI = 1; dwI <= dwMax; dwI++)
      {
         AddToBuffer(cIndent + cStdIndent + GetQuotedJsonString(RT.AsString(aKeys[(int) dwI - 1])) + cStdSpace +":"+ cStdSpace);
         WriteValue(oJsonObject.GetJsonValue(dwI), iLevel, lNiceFormatting);
         if (dwI < dwMax)
         {
               AddToBuffer(",");
         }
         AddToBuffer(cCR);
      }
      AddToBuffer(cIndent+"}");  // We know what type of entry we are
      if (iLevel <= 0 && lNiceFormatting)  // At the lowest level we do need a cr
      {
         AddToBuffer(cCR);
      }
   }

   /// <summary>
   /// Writes one value by type. Strings are quoted and escaped; ints, reals, logicals and null use
   /// ValAsString's text; objects and arrays recurse one level deeper. A type code that matches
   /// none of these writes nothing.
   /// </summary>
   protected virtual void WriteValue(JsonValue oJsonValue, int iLevel, bool lNiceFormatting)
   {
      if (oJsonValue.JsonType == JsonValue.JSON_TYPESTRING)
      {
            AddToBuffer(GetQuotedJsonString(oJsonValue.ValAsString));
      }
      else if (oJsonValue.JsonType == JsonValue.JSON_TYPEINT || oJsonValue.JsonType == JsonValue.JSON_TYPEREAL ||
                  oJsonValue.JsonType == JsonValue.JSON_TYPELOGICAL || oJsonValue.JsonType == JsonValue.JSON_TYPENULL)
      {
            AddToBuffer(oJsonValue.ValAsString);
      }
      else if (oJsonValue.JsonType == JsonValue.JSON_TYPEJSONOBJECT)
      {
            WriteObject(oJsonValue.ValAsObject, (iLevel+1), lNiceFormatting);
      }
      else if (oJsonValue.JsonType == JsonValue.JSON_TYPEJSONARRAY)
      {
            WriteArray(oJsonValue.ValAsArray, (iLevel+1), lNiceFormatting);
      }
   }

}

/// <summary>
/// Holds one JSON value as a runtime __Usual together with a type code. Each typed setter sets
/// both, so the code describes what was last stored. The typed getters cast without checking the
/// code; the parser and writer check JsonType before choosing a getter.
/// </summary>
public class JsonValue : XSharp.VObject
{
   /// <summary>
   /// Type codes stored in dwType and compared by WriteValue, the RootJson setter and ValAsString.
   /// </summary>
   internal const uint JSON_TYPESTRING      = 0;
   internal const uint JSON_TYPEINT         = 1;
   internal const uint JSON_TYPEREAL        = 2;
   internal const uint JSON_TYPELOGICAL     = 3;
   internal const uint JSON_TYPENULL        = 4;
   internal const uint JSON_TYPEJSONOBJECT  = 5;
   internal const uint JSON_TYPEJSONARRAY   = 6;

   protected uint     dwType;
   /// <summary>
   /// Starts as NIL; the constructor then stores its argument through ValAsUsual, and NIL there
   /// becomes the null type.
   /// </summary>
   protected __Usual  uJsonValue = __Usual._NIL;

   public virtual uint JsonType
   {
      get
      {
         return dwType;
      }
   }

   public virtual JsonArray ValAsArray
   {
      get
      {
         return (JsonArray)__Usual.ToObject(uJsonValue);
      }
      set
      {
         var oJA        = value;
         dwType         = JSON_TYPEJSONARRAY;
         uJsonValue     = oJA;
      }
   }

   public virtual bool ValAsLogic
   {
      get
      {
         return (bool)uJsonValue;
      }
      set
      {
         var lJA        = value;
         dwType         = JSON_TYPELOGICAL;
         uJsonValue     = lJA;
      }
   }

   public virtual int ValAsLongInt
   {
      get
      {
         return (int)uJsonValue;
      }
      set
      {
         var iJA        = value;
         dwType         = JSON_TYPEINT;
         uJsonValue     = iJA;
      }
   }

   public virtual JsonObject ValAsObject
   {
      get
      {
         return (JsonObject)__Usual.ToObject(uJsonValue);
      }
      set
      {
         var oJA        = value;
         dwType         = JSON_TYPEJSONOBJECT;
         uJsonValue     = oJA;
      }
   }

   public virtual double ValAsReal8
   {
      get
      {
         return (double)uJsonValue;
      }
      set
      {
         var rJA        = value;
         dwType         = JSON_TYPEREAL;
         uJsonValue     = rJA;
      }
   }

   /// <summary>
   /// Text for the stored value. Reals are formatted with Str under temporary SetFixed(false) and
   /// SetDecimal(8) settings, which are restored afterwards, and then normalized. Logicals and null
   /// give their JSON literals, containers give a size summary, and strings and ints go through
   /// AsString.
   /// </summary>
   public virtual string ValAsString
   {
      get
      {
         var cReturn    = "";
         if (dwType == JSON_TYPEREAL)
         {
               var lFix       = Core.SetFixed(false);
               var dwDec      = Core.SetDecimal(8);
               var rVal       = (double)uJsonValue;
               cReturn        = Core.Upper(RT.Str(rVal, -1, -1));   // Remove leading and trailing spaces
               var dwDot      = Core.At(".", cReturn);
               var dwE        = Core.At("E", cReturn);
               // A real printed with neither a dot nor an exponent gets ".0", so it still reads as
               // a real.
               if (dwDot == 0 && dwE == 0)
               {
                     cReturn     += ".0";
               }
               else if (dwDot > 0)
               {
                     // Removing tailing zeros:
                     var cEPart  = "";
                     // For 1.50000000E22, the exponent part E22 is set aside, the mantissa
                     // 1.50000000 is trimmed to 1.5, and E22 is appended again.
                     if (dwE > 0)
                     {
                           // We need to handle numbers with use of the "E", e.g. 1.23312312E22
                           cEPart      = RT.SubStr(cReturn, dwE);
                           cReturn     = RT.SubStr(cReturn, 1, dwE - 1);
                     }
                     var dwLen      = Core.SLen(cReturn);
                     // Walks back from the last character while it is '0', stopping at dwDot + 2
                     // so that at least one digit remains after the dot. Example: 2.50000000 has
                     // its dot at position 2 and length 10; positions 10 down to 4 are zeros,
                     // dwLen drops to 3, and the result is 2.5.
                     for (var dwI = Core.SLen(cReturn); dwI >= dwDot + 2; dwI--)   // Do not go up to the dot itself (+1), plus we need at least one decimal (+1)
                     {
                        if (RT.SubStr(cReturn, dwI, 1) != "0")
                        {
                              break;
                        }
                        dwLen          -= 1;
                     }
                     cReturn     = RT.SubStr(cReturn, 1, dwLen) + cEPart;
               }
               Core.SetFixed(lFix);
               Core.SetDecimal(dwDec);
         }
         else if (dwType == JSON_TYPELOGICAL)
         {
               if (ValAsLogic)
               {
                     cReturn  = "true";
               }
               else
               {
                     cReturn  = "false";
               }
         }
         else if (dwType == JSON_TYPENULL)
         {
               cReturn  = "null";
         }
         else if (dwType == JSON_TYPEJSONOBJECT)
         {
               cReturn  = "<JsonObject; Size = "+RT.AsString(ValAsObject.Size)+">";
         }
         else if (dwType == JSON_TYPEJSONARRAY)
         {
               cReturn  = "<JsonArray; Size = "+RT.AsString(ValAsArray.Size)+">";
         }
         else
         {
               // Strings and ints reach this branch.
               cReturn  = RT.AsString(uJsonValue);
         }
         return cReturn;
      }
      set
      {
         var cVal       = value;
         dwType         = JSON_TYPESTRING;
         uJsonValue     = cVal;
      }
   }

   public virtual __Usual ValAsUsual
   {
      get
      {
         return uJsonValue;
      }
      // Chooses the type from the runtime type of the value, testing in this order: logical,
      // float, long, string, object. An object is kept only if it is a JsonObject or JsonArray
      // instance; any other object, NIL or other type becomes the null type. For example, 5 gives
      // the int type and 5.0 as a float gives the real type.
      set
      {
         var uVal = value;
         if (RT.IsLogic(uVal))
         {
               ValAsLogic   = (bool)uVal;
         }
         else if (RT.IsFloat(uVal))
         {
               ValAsReal8   = (double)uVal;
         }
         else if (RT.IsLong(uVal))
         {
               ValAsLongInt = (int)uVal;
         }
         else if (RT.IsString(uVal))
         {
               ValAsString  = (string)uVal;
         }
         else if (RT.IsObject(uVal))
         {
               var oJO     = __Usual.ToObject(uVal);
               if (RT.IsInstanceOf(oJO, "JsonObject"))
               {
                     ValAsObject  = (JsonObject)oJO;
               }
               else if (RT.IsInstanceOf(oJO, "JsonArray"))
               {
                     ValAsArray   = (JsonArray)oJO;
               }
               else
               {
                     SetJsonTypeAsNull();
               }
         }
         else
         {
               SetJsonTypeAsNull();
         }
      }
   }

   /// <summary>
   /// Stores an optional first argument through ValAsUsual; with no arguments or a null array the
   /// value is NIL and the type becomes null.
   /// </summary>
   [ClipperCallingConvention(new string[] { "uJsValue" })]
   public JsonValue(params __Usual[] args)
   {
      var uVal = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;
      ValAsUsual = uVal;
   }

   /// <summary>
   /// Marks the value as JSON null and stores 0 in the __Usual; WriteValue and ValAsString produce
   /// "null" from the type code, not from that stored value.
   /// </summary>
   public virtual void SetJsonTypeAsNull()
   {
      dwType      = JSON_TYPENULL;
      uJsonValue  = 0;
   }
}
