/*
 * Keeps a group header's value together with an options bit field, and the value may be a code
 * block that GetValue evaluates again on every call. Assigning Value compiles a _bcodeblock
 * instance at once if it is not compiled yet, and the constructor passes its first argument
 * through that setter.
 */
using System;
using XSharp;
using XSharp.RT;


namespace solreTor.bBrowser
{
	public class bRecordGroupHeader : XSharp.VObject
	{
		protected UInt32 iOptions;
		public virtual UInt32 Options
		{
			get { return this.iOptions; }
			set { this.iOptions = value; }
		}
		public virtual __Usual Value
		{
			get { return this.uValue; }
			set
			{ 
				this.uValue = value; 
				// Only _bcodeblock instances are compiled here; other code blocks and plain values
				// are stored as given.
				if (Functions.IsInstanceOfUsual(this.uValue, (string)Symbols._bcodeblock)
				&& (bool)!Functions.__InternalSend(this.uValue, "IsCompiled", new __Usual[]{})
				)
				{
					Functions.__InternalSend(this.uValue, "Compile", new __Usual[]{});
				}
			}
		}
		protected __Usual uValue = __Usual._NIL;

		[XSharp.Internal.ClipperCallingConventionAttribute(new string[] { "uValue", "iOptions" }) ]
		public bRecordGroupHeader(params __Usual[] __usualargs__)
		{
			Int32 __usualargcount__ = __usualargs__ == null?0:__usualargs__.Length;
			__Usual uValue = __usualargcount__ >= 1? __usualargs__[0]: __Usual._NIL;
			__Usual iOptions = __usualargcount__ >= 2? __usualargs__[1]: __Usual._NIL;
			// A missing or non-numeric second argument leaves the options at 0.
			if (Functions.IsNumeric(iOptions))
			{
				this.iOptions = (UInt32)iOptions;
			}
			else
			{
				this.iOptions = 0;
			}
			if (! Functions.IsNil(uValue))
			{
				this.Value = uValue;
			}
			return;

		}

		[XSharp.Internal.ClipperCallingConventionAttribute(new string[] { }) ]
		public virtual __Usual GetValue(params __Usual[] __usualargs__)
		{
			__Usual uValue;
			// Both code-block kinds are evaluated with no arguments, and any other value is
			// returned unchanged.
			if (Functions.IsInstanceOfUsual(this.uValue, (string)Symbols._bcodeblock))
			{
				uValue = Functions.__InternalSend(this.uValue, "Eval", new __Usual[]{});
			}
			else if (Functions.IsCodeBlock(this.uValue))
			{
				uValue = Functions.__InternalSend(this.uValue, "Eval", new __Usual[]{});
			}
			else
			{
				uValue = this.uValue;
			}
			return uValue;
		}
	}
}
