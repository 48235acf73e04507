// Stand-in for the X# runtime: codeblocks (Codeblock, _Codeblock, ICodeblock, CodeBlock wrappers of lambdas), Error, WrappedException.
using System;
using System.Reflection;

namespace XSharp
{
	public interface ICodeblock
	{
		__Usual Eval(params __Usual[] args);
		int PCount();
	}

	/// <summary>Base of compiled codeblocks: subclasses override Eval.</summary>
	[Serializable]
	public abstract class Codeblock : ICodeblock
	{
		private readonly int pcount;
		protected Codeblock(int pCount) { pcount = pCount; }
		public virtual int PCount() => pcount;
		public virtual __Usual Eval(params __Usual[] args) => __Usual._NIL;
		public override string ToString() => "{|| ... }";
	}

	/// <summary>Codeblock compiled from text at run time (macro codeblock).</summary>
	[Serializable]
	public class _Codeblock : Codeblock
	{
		private readonly Codeblock inner;
		private readonly string source;
		public _Codeblock(Codeblock inner, string source) : base(inner?.PCount() ?? 0) { this.inner = inner; this.source = source; }
		public override __Usual Eval(params __Usual[] args) => inner == null ? __Usual._NIL : inner.Eval(args);
		public override string ToString() => source;
	}

	public delegate TResult ResultFunc<TResult>();
	public delegate TResult ParamResultFunc<T1, TResult>(T1 p0);
	public delegate TResult ErrorHandler<T1, TResult>(T1 p0);

	/// <summary>Codeblock built from a delegate (a lambda) and its source text.</summary>
	public class CodeBlock : Codeblock
	{
		private readonly Delegate body;
		private readonly string source;

		public CodeBlock(Delegate body, string source) : base(body == null ? 0 : body.Method.GetParameters().Length) { this.body = body; this.source = source; }
		public CodeBlock(Func<__Usual> body, string source) : this((Delegate)body, source) { }
		public CodeBlock(Func<__Usual, __Usual> body, string source) : this((Delegate)body, source) { }
		public CodeBlock(Func<__Usual, __Usual, __Usual> body, string source) : this((Delegate)body, source) { }
		public CodeBlock(Func<__Usual, __Usual, __Usual, __Usual> body, string source) : this((Delegate)body, source) { }

		public override __Usual Eval(params __Usual[] args) => Invoke(body, args);
		public override string ToString() => source ?? base.ToString();

		internal static __Usual Invoke(Delegate body, __Usual[] args)
		{
			if (body == null) return __Usual._NIL;
			args = args ?? new __Usual[0];
			ParameterInfo[] ps = body.Method.GetParameters();
			// closed static delegates over an instance: Method parameters match Invoke's parameters
			ps = body.GetType().GetMethod("Invoke").GetParameters();
			object[] call = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++)
			{
				__Usual a = i < args.Length ? args[i] : __Usual._NIL;
				call[i] = XSharp.RT.Functions.ConvertTo(a, ps[i].ParameterType);
			}
			object r;
			try { r = body.DynamicInvoke(call); }
			catch (TargetInvocationException e) when (e.InnerException != null)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
			return new __Usual(r);
		}
	}

	/// <summary>Codeblock built from a delegate without parameters that yields a text.</summary>
	public class CodeBlockText : CodeBlock
	{
		public CodeBlockText(Delegate body, string source) : base(body, source) { }
	}

	/// <summary>Runtime error object (a System.Exception).</summary>
	[Serializable]
	public partial class Error : Exception
	{
		public Error() : base("") { }
		public Error(string description) : base(description ?? "") { Description = description ?? ""; }
		public Error(Exception inner) : base(inner?.Message ?? "", inner) { Description = inner?.Message ?? ""; }

		public uint Gencode { get; set; }
		public uint SubCode { get; set; }
		public uint Severity { get; set; } = 2;
		public uint OSCode { get; set; }
		public uint Tries { get; set; }
		public string Description { get; set; } = "";
		public string Operation { get; set; } = "";
		public string FileName { get; set; } = "";
		public string SubSystem { get; set; } = "BASE";
		public string FuncSym { get; set; } = "";
		public string CallFuncSym { get; set; } = "";
		public __Usual Args { get; set; }
		public __Usual Arg { get; set; }
		public uint ArgNum { get; set; }
		public uint ArgType { get; set; }
		public bool CanDefault { get; set; }
		public bool CanRetry { get; set; }
		public bool CanSubstitute { get; set; }
		public __Usual MethodSelf { get; set; }
		public uint SubstituteType { get; set; }
		public string Stack => StackTrace ?? "";

		public override string Message => string.IsNullOrEmpty(Description) ? base.Message : Description;

		public virtual void Throw() { throw this; }

		public static Error WrapRawException(Exception ex) => ex as Error ?? new Error(ex) { Gencode = 53, SubSystem = "BASE" };

		public override string ToString() => Description;
	}
}

namespace XSharp.Internal
{
	/// <summary>Carries the value of BREAK to the RECOVER of a BEGIN SEQUENCE.</summary>
	[Serializable]
	public class WrappedException : Exception
	{
		public WrappedException(object value) : base("BREAK") { Value = value is __Usual u ? u.Value : value; }
		public object Value { get; }
	}
}
