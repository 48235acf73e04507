/*
 * Describes one group info entry: a value that may be a code block, a column width and a
 * bRecordGroupInfoStyle view style. Assigning Value compiles a _bcodeblock instance that is not
 * compiled yet. GetValue evaluates any code block on every call and returns other values
 * unchanged.
 */
using System;
using XSharp;
using XSharp.RT;


namespace solreTor.bBrowser
{
	public class bRecordGroupInfo : XSharp.VObject
	{
		protected bRecordGroupInfoStyle oViewStyle;
		protected Int32 iWidth;
		public virtual __Usual Value 
		{
			get { return this.uValue; }
			set
			{ 
				this.uValue = value; 
				if (Functions.IsInstanceOfUsual(this.uValue, (string)Symbols._bcodeblock)
				&& (bool)!Functions.__InternalSend(this.uValue, "IsCompiled", new __Usual[]{})
				)
				{
					Functions.__InternalSend(this.uValue, "Compile", new __Usual[]{});
				}
			}
		}
		public virtual bRecordGroupInfoStyle ViewStyle
		{
			get { return this.oViewStyle; }
			set { this.oViewStyle = value; }
		}
		public virtual Int32 Width
		{
			get { return this.iWidth; }
			set { this.iWidth = value; }
		}
		protected __Usual uValue = __Usual._NIL;

		[XSharp.Internal.ClipperCallingConventionAttribute(new string[] { "uValue", "iWidth", "oViewStyle" }) ]
		public bRecordGroupInfo(params __Usual[] __usualargs__)
		{
			Int32 __usualargcount__ = __usualargs__ == null?0:__usualargs__.Length;
			__Usual uValue = __usualargcount__ >= 1? __usualargs__[0]: __Usual._NIL;
			__Usual iWidth = __usualargcount__ >= 2? __usualargs__[1]: __Usual._NIL;
			__Usual oViewStyle = __usualargcount__ >= 3? __usualargs__[2]: __Usual._NIL;
			// Each argument is applied only when it is supplied. A non-numeric width leaves iWidth
			// at its default 0, and a NIL style leaves ViewStyle null.
			if (! Functions.IsNil(uValue))
			{
				this.Value = uValue;
			}
			if (Functions.IsNumeric(iWidth))
			{
				this.Width = (Int32)iWidth;
			}
			if (! Functions.IsNil(oViewStyle))
			{
				this.ViewStyle = (bRecordGroupInfoStyle)__Usual.ToObject(oViewStyle);
			}
			return;

		}

		[XSharp.Internal.ClipperCallingConventionAttribute(new string[] { }) ]
		public virtual __Usual GetValue(params __Usual[] __usualargs__)
		{
			__Usual uValue;
			if (Functions.IsInstanceOfUsual(this.uValue, (string)Symbols._bcodeblock))
			{
				uValue = Functions.__InternalSend(this.uValue, "Eval", new __Usual[]{});
			}
			else if (Functions.IsCodeBlock(this.uValue))
			{
				// Other code blocks go through Functions.Eval, whereas _bcodeblock instances are
				// sent an Eval message.
				uValue = Functions.Eval(this.uValue);
			}
			else
			{
				uValue = this.uValue;
			}
			return uValue;
		}
	}
}
