using System;
using System.Collections.Generic;
using VO;
using XSharp;
using static XSharp.RT.Functions;

namespace welveDor
{
	// The welveDor functions that no other piece holds: the init procedure, the ASCII table cache and the
	// event handler list (objects that want the messages of a window, called with an Event before the window).
	public static unsafe partial class Functions
	{
		/// <summary>The ASCII table sorted as the collation sorts characters (built on first use).</summary>
		internal static __Array fk;

		private static readonly List<KeyValuePair<object, List<KeyValuePair<object, __Symbol>>>> aEventHandlerList = new List<KeyValuePair<object, List<KeyValuePair<object, __Symbol>>>>();

		/// <summary>The init procedure of the library; nothing has to be prepared before the first grid.</summary>
		public static void EmptyInit()
		{
		}

		private static List<KeyValuePair<object, __Symbol>> HandlersOf(object oWindow, bool lCreate)
		{
			foreach (var entry in aEventHandlerList)
			{
				if (ReferenceEquals(entry.Key, oWindow))
				{
					return entry.Value;
				}
			}
			if (!lCreate)
			{
				return null;
			}
			var list = new List<KeyValuePair<object, __Symbol>>();
			aEventHandlerList.Add(new KeyValuePair<object, List<KeyValuePair<object, __Symbol>>>(oWindow, list));
			return list;
		}

		/// <summary>
		/// Registers oObject to get the messages of oWindow: symMethod is called with an Event. lFirst puts it
		/// before the handlers registered earlier. An object is registered once per window.
		/// </summary>
		public static bool bRegisterByEventHandler(object oWindow, object oObject, __Symbol symMethod, bool lFirst)
		{
			if (oWindow == null || oObject == null)
			{
				return false;
			}
			bEventHandlerInit();
			var list = HandlersOf(oWindow, true);
			list.RemoveAll(h => ReferenceEquals(h.Key, oObject));
			var item = new KeyValuePair<object, __Symbol>(oObject, symMethod);
			if (lFirst)
			{
				list.Insert(0, item);
			}
			else
			{
				list.Add(item);
			}
			return true;
		}

		/// <summary>Removes oObject (or with #ALL every object) from the handlers of oWindow.</summary>
		public static bool bUnregisterByEventHandler(object oWindow, __Usual uObject)
		{
			var list = oWindow == null ? null : HandlersOf(oWindow, false);
			if (list == null)
			{
				return false;
			}
			int iCount = list.Count;
			if (IsSymbol(uObject) && (__Symbol)uObject == new __Symbol("ALL"))
			{
				list.Clear();
			}
			else
			{
				object oObject = __Usual.ToObject(uObject);
				list.RemoveAll(h => ReferenceEquals(h.Key, oObject));
			}
			if (list.Count == 0)
			{
				aEventHandlerList.RemoveAll(e => ReferenceEquals(e.Key, oWindow));
			}
			return list.Count != iCount;
		}

		/// <summary>
		/// The window procedure of windows with registered handlers: each handler gets the message as an Event;
		/// the first that answers with a number ends it, with that result. Unanswered messages give 0.
		/// </summary>
		public static int bEventHandler(void* hWindow, uint iMessage, uint iWParam, int iLParam)
		{
			object oWindow = VOGUIClasses.Functions.GetObjectByHandle(hWindow);
			var list = oWindow == null ? null : HandlersOf(oWindow, false);
			if (list == null)
			{
				return 0;
			}
			Event oEvent = new Event((IntPtr)hWindow, iMessage, iWParam, iLParam, new __Usual(oWindow));
			foreach (var h in list.ToArray())
			{
				__Usual uResult = Send(h.Key, h.Value, new __Usual(oEvent));
				if (IsNumeric(uResult))
				{
					return (int)uResult;
				}
			}
			return 0;
		}

		/// <summary>The window that shows the info text while a column is moved: painted as the resize info window.</summary>
		public static int bMoverInfoEventHandler(void* hWindow, uint iMessage, uint iWParam, int iLParam)
		{
			return bResizeInfoEventHandler(hWindow, iMessage, iWParam, iLParam);
		}
	}
}
