/*
 * Represents one node in a tree of record groups. It links to a parent, which is a bRecordGroup at
 * the top or another bRecordGroupItem, and to its bRecordGroupLevel and level number. It also
 * holds a group value, a record number and an options field whose bit 1 marks the node as
 * expanded. Child nodes live in ItemList, which the constructor always creates. GetParent, IsOpen
 * and IsParentOpen use these links and flags to find ancestors and test whether this node or its
 * parents are expanded.
 */
using System;
using XSharp;
using XSharp.RT;


namespace solreTor.bBrowser
{
	public class bRecordGroupItem : XSharp.VObject
	{
		protected object oParent;
		protected bRecordGroupLevel oLevel;
		protected Int32 iLevelNo;
		protected UInt32 iOptions;
		protected bRecordGroupItemList oItemList;
		public virtual bRecordGroupItemList ItemList
		{
			get { return this.oItemList; }
		}
		public virtual bRecordGroupLevel Level
		{
			get { return this.oLevel; }
		}
		public virtual Int32 LevelNo
		{
			get { return this.iLevelNo; }
		}
		public virtual UInt32 Options
		{
			get { return this.iOptions; }
			set { this.iOptions = value; }
		}
		public virtual object Parent
		{
			get { return this.oParent; }
		}
		public virtual __Usual RecNo
		{
			get { return this.uRecNo; }
			set { this.uRecNo = value; }
		}
		public virtual __Usual Value 
		{
			get { return this.uValue; }
			set { this.uValue = value; }
		}
		protected __Usual uValue = __Usual._NIL;
		protected __Usual uRecNo = __Usual._NIL;

		[XSharp.Internal.ClipperCallingConventionAttribute(new string[] { "oParent", "oLevel", "iLevelNo", "uValue", "uRecNo", "iOptions" }) ]
		public bRecordGroupItem(params __Usual[] __usualargs__)
		{
			Int32 __usualargcount__ = __usualargs__ == null?0:__usualargs__.Length;
			__Usual oParent = __usualargcount__ >= 1? __usualargs__[0]: __Usual._NIL;
			__Usual oLevel = __usualargcount__ >= 2? __usualargs__[1]: __Usual._NIL;
			__Usual iLevelNo = __usualargcount__ >= 3? __usualargs__[2]: __Usual._NIL;
			__Usual uValue = __usualargcount__ >= 4? __usualargs__[3]: __Usual._NIL;
			__Usual uRecNo = __usualargcount__ >= 5? __usualargs__[4]: __Usual._NIL;
			__Usual iOptions = __usualargcount__ >= 6? __usualargs__[5]: __Usual._NIL;
			this.oParent = __Usual.ToObject(oParent);
			this.oLevel = (bRecordGroupLevel)__Usual.ToObject(oLevel);
			this.iLevelNo = (Int32)iLevelNo;
			this.uValue = uValue;
			this.uRecNo = uRecNo;
			// Without numeric options a new item gets 1, so it starts with its expanded bit set.
			if (Functions.IsNumeric(iOptions))
			{
				this.iOptions = (UInt32)iOptions;
			}
			else
			{
				this.iOptions = 1u;
			}
			this.oItemList = new bRecordGroupItemList();
			return ;

		}

		public virtual bRecordGroupItem GetParent(Int32 iLevelNo)
		{
			bRecordGroupItem RetVal = null;
			// Returns null unless the requested level lies strictly between 0 and this item's own
			// level. Otherwise it climbs Parent links until LevelNo is no greater than requested;
			// for example, from level 3 asking for 1 it passes the level-2 parent and stops at
			// level 1. The casts expect each ancestor on that path to be a bRecordGroupItem.
			if (iLevelNo > 0
			&& iLevelNo < this.iLevelNo)
			{
				RetVal = (bRecordGroupItem)this.Parent;
				while (RetVal.LevelNo > iLevelNo)
				{
					RetVal = (bRecordGroupItem)RetVal.Parent;
				}
			}
			return RetVal;
		}

		[XSharp.Internal.ClipperCallingConventionAttribute(new string[] { }) ]
		public virtual bool IsOpen(params __Usual[] __usualargs__)
		{
			bool RetVal = false;
			// An item counts as open only when it has children and bit 1 is set, so a leaf is
			// never open.
			if (this.ItemList.Count > 0
			&& (this.Options & 1u) != 0)
			{
				RetVal = true;
			}
			return RetVal;
		}

		public virtual bool IsParentOpen(bool lCheckAllParent)
		{
			bool RetVal = false;
			if (Functions.Empty(this.oParent))
			{
				RetVal = true;
			}
			else if (Functions.IsInstanceOf(this.oParent, (string)Symbols._brecordgroup))
			{
				RetVal = true;
			}
			else if (Functions.IsInstanceOf(this.oParent, (string)Symbols._brecordgroupitem))
			{
				// Unlike IsOpen, this test also treats a parent item with no children as open.
				// With lCheckAllParent the test repeats up the chain until an empty parent or a
				// bRecordGroup returns true; a closed ancestor or any other parent type yields
				// false.
				if (Functions.IVarGet(__Usual.ToObject(Functions.IVarGet(this.oParent, "ItemList")), "Count") == 0
				|| ((UInt32)Functions.IVarGet(this.oParent, "Options") & 1u) != 0)
				{
					if (!lCheckAllParent)
					{
						RetVal = true;
					}
					else
					{
						RetVal = Functions.__InternalSend(new __Usual(this.oParent), "IsParentOpen", new __Usual[]{true});
					}
				}
			}
			return RetVal;
		}
	}
}
