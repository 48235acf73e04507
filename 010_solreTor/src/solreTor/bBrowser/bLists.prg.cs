using System;
using XSharp;
using XSharp.Internal;
using static XSharp.RT.Functions;

namespace solreTor.bBrowser
{
	public class bItemList : XSharp.VObject {
		/// <summary>
		/// Holds iItemCountMax slots, of which only the first iItemCount are live; any slots past
		/// iItemCount are spare capacity and may hold NIL or stale values.
		/// </summary>
		protected __Array aoItem;
		protected int iItemCount;
		protected int iItemCountMax;
		protected int iBlockSize;
		///<exclude />
		public virtual int BlockSize {
			get {
				return this.iBlockSize;
			}
			set {
				iBlockSize = value;
			}
		}
		///<exclude />
		public virtual int Count {
			get {
				return this.iItemCount;
			}
		}
		///<exclude />
		[ClipperCallingConvention(new string[] { "iBlockSize" })]
		public bItemList(params __Usual[] args) {
			int argCount = args != null ? args.Length : 0;
			__Usual uBlockSize = argCount >= 1 ? args[0] : __Usual._NIL;
			this.aoItem = new __Array(new __Usual[0]);
			this.iItemCount = 0;
			this.iItemCountMax = 0;
			// A missing, non-numeric or non-positive block size falls back to 1, which means the
			// array grows by one element per Add.
			if (IsNumeric(uBlockSize) && uBlockSize > 0) {
				this.iBlockSize = (int)uBlockSize;
			} else {
				this.iBlockSize = 1;
			}
		}
		///<seealso cref="solreTor.bBrowser.bItemList.Delete">bItemList.Delete()</seealso>
		///<param name="oItem" byref="true">
		///<br />Ref to item
		///<br />
		///<br />Add item
		///<br />
		///</param>
		///<param name="iPosition" byref="true">
		///<br />Where to put item in list
		///<br />
		///<br />0, add at end
		///<br />
		///<br />
		///</param>
		///<returns>
		///<br /><see cref="T:XSharp.__Usual">Usual</see>
		///<br />
		///<br />Logical value
		///<br />
		///</returns>
		[ClipperCallingConvention(new string[] { "oItem", "iPosition" })]
		public virtual __Usual Add(params __Usual[] args) {
			int argCount = args != null ? args.Length : 0;
			__Usual oItem = argCount >= 1 ? args[0] : __Usual._NIL;
			__Usual iPosition = argCount >= 2 ? args[1] : __Usual._NIL;
			try {
				if (!IsNumeric(iPosition)) {
					iPosition = 0;
				}
				// The test runs before the count is raised, so a position equal to the current
				// count inserts before the last item, and only count+1 or more appends. Example:
				// with 3 items, position 3 inserts and pushes the old third item to 4, while
				// position 4 appends.
				if (iPosition <= 0 || iPosition > this.iItemCount) {
					// # of items
					this.iItemCount = this.iItemCount + 1;
					// Addition of new item will
					if (this.iItemCount <= this.iItemCountMax) {
						//       not require resizing
						this.aoItem[this.iItemCount - 1] = oItem;
						//       of array
					} else if (this.iBlockSize <= 1) {
						// List item size has been
						this.iItemCountMax = this.iItemCountMax + 1;
						//       preset to 1 - add new
						AAdd(this.aoItem, oItem);
						//       element at end of array
					} else {
						// List item size has not
						this.iItemCountMax = this.iItemCountMax + this.iBlockSize;
						//       been preset to 1 - enlarge
						ASize(this.aoItem, (uint)this.iItemCountMax);
						//       array
						this.aoItem[this.iItemCount - 1] = oItem;
					}
				} else {
					// Adding new item at specified position
					this.iItemCount = this.iItemCount + 1;
					// # of items
					if (this.iItemCount <= this.iItemCountMax) {
						// Addition of new item will
						AIns(this.aoItem, (uint)iPosition);
						//       not require resizing
					} else {
						//       of array
						// List item size has not
						this.iItemCountMax = this.iItemCountMax + this.iBlockSize;
						//       been preset to 1 - enlarge
						ASize(this.aoItem, (uint)Max((__Usual)1, (__Usual)(uint)this.iItemCountMax));
						//       array
						AIns(this.aoItem, (uint)iPosition);
					}
					this.aoItem[(int)iPosition - 1] = oItem;
				}
				return true;
			} finally {
				// Writes the normalised position back into the argument array, so a by-reference
				// caller sees 0 when it passed a non-numeric position.
				if (argCount >= 2) {
					args[1] = iPosition;
				}
			}
		}
		///<summary>
		///<br />Clear list
		///<br />
		///</summary>
		///<returns>
		///<br /><see cref="T:System.Boolean">LOGIC</see>
		///<br />
		///<br />logical value
		///<br />
		///</returns>
		[ClipperCallingConvention(new string[] { })]
		public virtual bool Clear(params __Usual[] args) {
			this.aoItem = new __Array(new __Usual[0]);
			this.iItemCount = 0;
			this.iItemCountMax = 0;
			// All list contents have been vanished
			return true;
		}
		///<summary>
		///<br />Clone list
		///<br />
		///</summary>
		///<seealso cref="solreTor.bBrowser.bItemList.Add">bItemList.Add()</seealso>
		///<returns>
		///<br /><see cref="T:XSharp.__Usual">Usual</see>
		///<br />
		///<br /><see cref="T:XSharp.__Usual">Usual</see>
		///<br />Object
		///<br />
		///</returns>
		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual Clone(params __Usual[] args) {
			// Creates an instance of the runtime class, so a subclass clones as itself. The block
			// size is set before the items are re-added so the copy grows the same way. Item
			// values are carried over as they are, and objects are shared, not cloned.
			var oItemList = (bItemList)(object)CreateInstance(ClassName(this));
			oItemList.BlockSize = this.iBlockSize;
			for (var i = 1; i <= this.iItemCount; i++)
			{
				oItemList.Add(this.aoItem[i - 1]);
			}
			return new __Usual(oItemList);
		}
		///<summary>
		///<br />Deletes an entry from the List
		///<br />
		///</summary>
		///<seealso cref="solreTor.bBrowser.bItemList.Add">bItemList.Add()</seealso>
		///<param name="uItem">
		///<br />Object reference or item position in list
		///<br />
		///<br />
		///</param>
		///<returns>
		///<br /><see cref="T:System.Boolean">LOGIC</see>
		///<br />
		///<br />Logical value
		///<br />
		///</returns>
		public virtual bool Delete(__Usual uItem) {
			bool lOk;
			int iItem;
			lOk = false;
			iItem = 0;
			// A numeric outside 1..Count, or any value that is neither numeric nor an object,
			// deletes nothing and returns FALSE.
			if (IsNumeric(uItem)) {
				if (uItem > 0 && uItem <= this.iItemCount) {
					// Position given
					iItem = (int)uItem;
				}
			} else if (IsObject(uItem)) {
				// Only the first matching item is removed when the same object appears more than
				// once.
				for (var i = 1; i <= this.iItemCount; i++)
				{
					if (__Usual.__InexactEquals(this.aoItem[i - 1], uItem)) {
						// Scan list for Item match
						iItem = i;
						//   Is in List
						break;
					}
				}
			}
			if (iItem > 0) {
				// Object exists in List
				this.iItemCount = this.iItemCount - 1;
				//   Yes: reduce # of items
				ADel(this.aoItem, (uint)iItem);
				// Remove object from array
				if (this.iBlockSize <= 1) {
					// List item size has been
					this.iItemCountMax = this.iItemCountMax - 1;
					//   preset to 1 - reduce array
					ASize(this.aoItem, (uint)this.iItemCountMax);
					//   size by 1 element
				} else if (this.iItemCountMax - this.iItemCount >= this.iBlockSize) {
					this.iItemCountMax = this.iItemCountMax - this.iBlockSize;
					ASize(this.aoItem, (uint)this.iItemCountMax);
				}
				lOk = true;
				//   Inform caller about success
			}
			return lOk;
		}
		///<summary>
		///<br />Empty List
		///<br />
		///</summary>
		///<seealso cref="solreTor.bBrowser.bItemList.Count">bItemList.Count</seealso>
		///<returns>
		///<br /><see cref="T:System.Boolean">LOGIC</see>
		///<br />
		///</returns>
		[ClipperCallingConvention(new string[] { })]
		public virtual bool Empty(params __Usual[] args) {
			return this.iItemCount == 0;
			// True: list is empty
		}
		///<summary>
		///<br />Check for existing item
		///<br />
		///</summary>
		///<exclude />
		///<param name="uItem">
		///<br />Numeric constant or object
		///<br />
		///<br />
		///</param>
		///<returns>
		///<br /><see cref="T:XSharp.__Usual">Usual</see>
		///<br />
		///<br />Logical value
		///<br />
		///</returns>
		[ClipperCallingConvention(new string[] { "uItem" })]
		public virtual __Usual Exist(params __Usual[] args) {
			int argCount = args != null ? args.Length : 0;
			__Usual uItem = argCount >= 1 ? args[0] : __Usual._NIL;
			bool lOk;
			lOk = false;
			if (IsNumeric(uItem)) {
				if (uItem > 0 && uItem <= this.iItemCount) {
					lOk = true;
					// exists
				}
			} else if (IsObject(uItem)) {
				// Non-numeric, non-object values always report FALSE.
				if (this.GetPos(__Usual.ToObject(uItem)) > 0) {
					// exists
					lOk = true;
				}
			}
			return lOk;
		}
		///<summary>
		///<br />Get item contents
		///<br />
		///</summary>
		///<exclude />
		///<param name="iItem">
		///<br />Position in List
		///<br />
		///<br />1..
		///<br />
		///</param>
		///<returns>
		///<br /><see cref="T:System.Object">OBJECT</see>
		///<br />
		///<br />Object at position
		///<br />
		///</returns>
		public virtual object Get(int iItem) {
			object oItem;
			oItem = null;
			// Out-of-range positions yield null rather than an error.
			if (iItem > 0 && iItem <= this.iItemCount) {
				oItem = __Usual.ToObject(this.aoItem[iItem - 1]);
			}
			return oItem;
		}
		///<summary>
		///<br />Get Position of item contents
		///<br />
		///</summary>
		///<exclude />
		///<param name="oItem">
		///<br />Object
		///<br />
		///<br />
		///</param>
		///<returns>
		///<br /><see cref="T:System.Int32">INT</see>
		///<br />
		///<br />>0: Object found (returned # = position)
		///<br />
		///<br />If not found, 0 is returned
		///<br />
		///</returns>
		public virtual int GetPos(object oItem) {
			int iPosition;
			iPosition = 0;
			// No position
			for (var i = 1; i <= this.iItemCount; i++)
			{
				if (__Usual.__InexactEquals(this.aoItem[i - 1], new __Usual(oItem))) {
					iPosition = i;
					break;
				}
			}
			return iPosition;
		}
		///<summary>
		///<br />Put item contents
		///<br />
		///</summary>
		///<exclude />
		///<param name="iItem">
		///<br />Position in List
		///<br />
		///<br />
		///</param>
		///<param name="oItem">
		///<br />Object to be put
		///<br />
		///<br />
		///</param>
		///<returns>
		///<br /><see cref="T:System.Boolean">LOGIC</see>
		///<br />
		///<br />TRUE, if put was successful
		///<br />
		///</returns>
		public virtual bool Put(int iItem, object oItem) {
			bool lOk;
			lOk = false;
			// Put replaces in place only; it never grows the list, so a position past Count
			// returns FALSE.
			if (iItem > 0 && iItem <= this.iItemCount) {
				this.aoItem[iItem - 1] = new __Usual(oItem);
				lOk = true;
			}
			return lOk;
		}
		///<summary>
		///<br />Sort all List entries
		///<br />
		///</summary>
		///<seealso cref="!:ASort()">ASort()</seealso>
		///<param name="cbOrder" byref="true">
		///<br />Code block - defines sort order (e.g. { |x,y| x[1] &lt; y[2] }.
		///<br />This code block specifies a Less-Than sort order
		///<br />
		///<br />Substitutes Clipper's ASort()
		///<br />
		///</param>
		///<param name="iStart" byref="true">
		///<br />Sort first element
		///<br />
		///<br />1..n, defaults to 1
		///<br />
		///</param>
		///<param name="iCount" byref="true">
		///<br />Number of array items to sort
		///<br />
		///<br />Defaults to the number of list items from iStart on
		///<br />
		///</param>
		///<returns>
		///<br /><see cref="T:XSharp.__Usual">Usual</see>
		///<br />
		///<br /><see cref="T:XSharp.__Usual">Usual</see>
		///<br />Logical value
		///<br />
		///</returns>
		[ClipperCallingConvention(new string[] { "cbOrder", "iStart", "iCount" })]
		public virtual __Usual Sort(params __Usual[] args) {
			int argCount = args != null ? args.Length : 0;
			__Usual cbOrder = argCount >= 1 ? args[0] : __Usual._NIL;
			__Usual iStart = argCount >= 2 ? args[1] : __Usual._NIL;
			__Usual iCount = argCount >= 3 ? args[2] : __Usual._NIL;
			try {
				if (!IsNumeric(iStart)) {
					iStart = 1;
				}
				if (!IsNumeric(iCount)) {
					// The default length stops at the last live item, so the spare capacity slots
					// past iItemCount are kept out of the sort. Example: 5 items from start 2
					// gives a count of 4.
					iCount = (__Usual)this.iItemCount - iStart + 1;
				}
				ASort(this.aoItem, iStart, iCount, cbOrder);
				return true;
			} finally {
				// Hands the defaulted start and count back to by-reference callers.
				if (argCount >= 2) {
					args[1] = iStart;
					if (argCount >= 3) {
						args[2] = iCount;
					}
				}
			}
		}
	}
	///<summary>Pair non-sorted array </summary>
	public class bNameArray {
		/// <summary>
		/// Each element is a two-element array {symbol name, value}. ALen(auItem) always equals
		/// iItemCount, and names are kept unique by Add and Insert.
		/// </summary>
		protected __Array auItem;
		///<summary>
		///<br />Get number of Items
		///<br />
		///</summary>
		///<returns>
		///<br /><see cref="T:System.UInt32">DWORD</see>
		///<br />
		///<br />Number of Items
		///<br />
		///</returns>
		public virtual uint Count {
			get {
				return this.iItemCount;
			}
		}
		///<summary>
		///<br />Current list of Names
		///<br />
		///</summary>
		///<returns>
		///<br /><see cref="T:XSharp.__Usual">Usual</see>
		///<br />
		///<br /><see cref="T:XSharp.__Usual">Usual</see>
		///<br />Names
		///<br />
		///</returns>
		///<seealso cref="solreTor.bBrowser.bNameArray.Get">bNameArray.Get()</seealso>
		public virtual __Usual NameList {
			get {
				// Builds a fresh array on every read, so changing the result does not affect the
				// list.
				var names = ArrayCreate(this.iItemCount);
				for (var i = 1u; i <= this.iItemCount; i++)
				{
					// Capture names
					names[(int)i - 1] = this.auItem[(int)i - 1, 0];          // of array items
				}
				return (__Usual)names;
			}
		}
		protected uint iItemCount;
		///<exclude />
		///<param name="uValue">
		///<br />Vulcan named array
		///<br />
		///<br />
		///</param>
		[ClipperCallingConvention(new string[] { "uValue" })]
		public bNameArray(params __Usual[] args) {
			int argCount = args != null ? args.Length : 0;
			__Usual uValue;
			uint iItem;
			// Instance variables
			this.auItem = new __Array(new __Usual[0]);
			this.iItemCount = 0u;
			// Transform Vulcan named array
			uValue = argCount >= 1 ? args[0] : __Usual._NIL;
			// Accepts either one pair {#name, value}, detected by a first element that is not an
			// array, or an array of such pairs. An empty array or a non-array leaves the list
			// empty.
			if (IsArray(uValue)) {
				if (ALen((__Array)uValue) == 0u) {
					return;
				} else if (!IsArray(((__Array)uValue)[0])) {
					// Single named item
					this.Add((__Symbol)((__Array)uValue)[0], ((__Array)uValue)[1]);
				} else {
					// Array of named items
					for (iItem = 1u; iItem <= ALen((__Array)uValue); iItem++)
					{
						// A repeated name in the source array is skipped by Add, so the first
						// occurrence wins.
						this.Add((__Symbol)((__Array)uValue)[(int)iItem - 1, 0], ((__Array)uValue)[(int)iItem - 1, 1]);
					}
				}
			}
		}
		///<exclude />
		///<param name="uValue">
		///<br />Item contents
		///<br />
		///<br />
		///</param>
		///<param name="symName">
		///<br />Unique Item name
		///<br />
		///<br />
		///</param>
		///<returns>
		///<br /><see cref="T:System.Boolean">LOGIC</see>
		///<br />
		///<br />Return TRUE if item has been added
		///<br />
		///</returns>
		public virtual bool Add(__Symbol symName, __Usual uValue) {
			bool lOk;
			lOk = false;
			// A duplicate name is rejected with FALSE and leaves the list unchanged.
			if (!this.Exist((__Usual)symName)) {
				this.iItemCount = this.iItemCount + 1u;
				AAdd(this.auItem, (__Usual)new __Array(new __Usual[] { (__Usual)symName, uValue }));
				lOk = true;
			}
			return lOk;
		}
		///<summary>
		///<br />Clear file names
		///<br />
		///</summary>
		///<seealso cref="solreTor.bBrowser.bNameArray.Add">bNameArray.Add()</seealso>
		///<returns>
		///<br /><see cref="T:System.Boolean">LOGIC</see>
		///<br />
		///<br />Return TRUE
		///<br />
		///</returns>
		[ClipperCallingConvention(new string[] { })]
		public virtual bool Clear(params __Usual[] args) {
			this.auItem = new __Array(new __Usual[0]);
			this.iItemCount = 0u;
			// All file names have been vanished
			return true;
		}
		///<summary>
		///<br />Delete single entry
		///<br />
		///</summary>
		///<param name="uName" byref="true">
		///<br />Item name or position
		///<br />
		///<br />
		///</param>
		///<returns>
		///<br /><see cref="T:System.Boolean">LOGIC</see>
		///<br />
		///<br />TRUE, if deleted
		///<br />
		///</returns>
		public virtual bool Delete(__Usual uName) {
			bool lOk;
			uint iPos;
			lOk = false;
			// Only a Long position or a Symbol name is handled; other types, such as a float
			// position or a string name, return FALSE.
			switch (UsualType(uName)) {
			case (uint)__UsualType.Long:
				if (uName > 0 && uName <= this.iItemCount) {
					this.iItemCount = this.iItemCount - 1u;
					ADel(this.auItem, (uint)uName);
					// ASize trims the NIL that ADel leaves at the end, so the array length stays
					// equal to iItemCount.
					ASize(this.auItem, this.iItemCount);
					lOk = true;
				}
				break;
			case (uint)__UsualType.Symbol:
				iPos = this.GetPos((__Symbol)uName);
				if (iPos != 0u) {
					this.iItemCount = this.iItemCount - 1u;
					ADel(this.auItem, iPos);
					ASize(this.auItem, this.iItemCount);
					lOk = true;
				}
				break;
			}
			return lOk;
		}
		///<summary>
		///<br />Check for entry
		///<br />
		///</summary>
		///<exclude />
		///<param name="uName">
		///<br />File name or number
		///<br />
		///<br />
		///</param>
		///<returns>
		///<br /><see cref="T:System.Boolean">LOGIC</see>
		///<br />
		///<br />TRUE, if exists
		///<br />
		///</returns>
		public virtual bool Exist(__Usual uName) {
			bool lOk;
			lOk = false;
			if (IsLong(uName)) {
				// Only a Long is read as a position; any other value is taken as a name and looked
				// up.
				lOk = Between(uName, 1, this.iItemCount);
			} else if (this.GetPos((__Symbol)uName) != 0u) {
				lOk = true;
			}
			return lOk;
		}
		///<summary>
		///<br />Get item content
		///<br />
		///</summary>
		///<exclude />
		///<param name="uName">
		///<br />Item name or number
		///<br />
		///<br />
		///</param>
		///<returns>
		///<br /><see cref="T:XSharp.__Usual">Usual</see>
		///<br />
		///<br />Item contents
		///<br />
		///</returns>
		public virtual __Usual Get(__Usual uName) {
			__Usual uItem;
			uint iPos;
			uItem = __Usual._NIL;
			iPos = 0u;
			if (IsNumeric(uName)) {
				if (uName > 0 && uName <= this.iItemCount) {
					iPos = (uint)uName;
				}
			} else {
				iPos = this.GetPos((__Symbol)uName);
			}
			// NIL is returned both for a missing entry and for an entry stored with a NIL value;
			// Exist tells them apart.
			if (iPos != 0u) {
				uItem = this.auItem[(int)iPos - 1, 1];
			}
			return uItem;
		}
		///<summary>
		///<br />Get item name
		///<br />
		///</summary>
		///<exclude />
		///<param name="iItem">
		///<br />Item number
		///<br />
		///<br />
		///</param>
		///<returns>
		///<br /><see cref="T:XSharp.__Symbol">__Symbol</see>
		///<br />
		///<br />Item name
		///<br />
		///</returns>
		public virtual __Symbol GetName(uint iItem) {
			__Symbol symName;
			symName = default(__Symbol);
			// An out-of-range number yields the default symbol.
			if (iItem > 0u && iItem <= this.iItemCount) {
				symName = (__Symbol)this.auItem[(int)iItem - 1, 0];
			}
			return symName;
		}
		///<summary>
		///<br />Get item number
		///<br />
		///</summary>
		///<exclude />
		///<param name="symName">
		///<br />Item name
		///<br />
		///<br />
		///</param>
		///<returns>
		///<br /><see cref="T:System.UInt32">DWORD</see>
		///<br />
		///<br />>0 = Item number (position)
		///<br />
		///<br />0 = Not found
		///<br />
		///</returns>
		public virtual uint GetPos(__Symbol symName) {
			uint iPosition;
			iPosition = 0u;
			// No position
			for (var i = 1u; i <= this.iItemCount; i++)
			{
				// Returns the first match, which is the only one while names stay unique.
				if (__Usual.__InexactEquals(this.auItem[(int)i - 1, 0], (__Usual)symName)) {
					iPosition = i;
					break;
				}
			}
			return iPosition;
		}
		///<summary>
		///<br />Insert item content at specified position
		///<br />
		///</summary>
		///<exclude />
		///<param name="symName">
		///<br />Object name
		///<br />
		///<br />
		///</param>
		///<param name="uValue">
		///<br />Item content to be put
		///<br />
		///<br />
		///</param>
		///<param name="iPos">
		///<br />Position to insert new entry at
		///<br />
		///<br />
		///</param>
		///<returns>
		///<br /><see cref="T:System.Boolean">LOGIC</see>
		///<br />
		///<br />TRUE, if put was successful
		///<br />
		///</returns>
		public virtual bool Insert(__Symbol symName, __Usual uValue, uint iPos) {
			bool lOk;
			lOk = false;
			if (!this.Exist((__Usual)symName)) {
				this.iItemCount = this.iItemCount + 1u;
				// Growing by one before AIns gives AIns a trailing NIL to drop, so no existing
				// pair is lost. Example: {a,b} with Insert(#c, v, 1) becomes {a,b,NIL}, then
				// {NIL,a,b}, then {c,a,b}.
				ASize(this.auItem, this.iItemCount);
				AIns(this.auItem, iPos);
				this.auItem[(int)iPos - 1] = (__Usual)new __Array(new __Usual[] { (__Usual)symName, uValue });
				lOk = true;
			}
			return lOk;
		}
		///<summary>
		///<br />Put item name and contents
		///<br />
		///</summary>
		///<exclude />
		///<param name="symName">
		///<br />Object name
		///<br />
		///<br />
		///</param>
		///<param name="uValue">
		///<br />Item content to be put
		///<br />
		///<br />
		///</param>
		///<returns>
		///<br /><see cref="T:System.Boolean">LOGIC</see>
		///<br />
		///<br />TRUE, if put was successful
		///<br />
		///</returns>
		public virtual bool Put(__Symbol symName, __Usual uValue) {
			bool lOk;
			uint iPos;
			// Put adds the pair when the name is new and otherwise replaces only the value,
			// keeping the entry's position.
			iPos = this.GetPos(symName);
			if (iPos == 0u) {
				lOk = this.Add(symName, uValue);
			} else {
				this.auItem[(int)iPos - 1, 1] = uValue;
				lOk = true;
			}
			return lOk;
		}
	}
}
