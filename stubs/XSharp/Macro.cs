// Stand-in for the X# runtime: the macro compiler behind Evaluate() for codeblock texts {|params| expression}.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace XSharp.RT
{
	/// <summary>Compiles "{|a,b| expr, expr}" into a codeblock: literals, parameters, fields of the first parameter's
	/// server (FieldGet), functions of the loaded Functions classes, obj:method(...), obj:ivar, operators, IIF.</summary>
	internal sealed class Macro
	{
		private readonly string src;
		private int pos;
		private readonly List<string> pars = new List<string>();

		private Macro(string s) { src = s; }

		internal static _Codeblock Compile(string text)
		{
			var m = new Macro(text ?? "");
			Func<__Usual[], __Usual> body = m.ParseBlock();
			return new _Codeblock(new MacroBlock(body, m.pars.Count), text);
		}

		private sealed class MacroBlock : Codeblock
		{
			private readonly Func<__Usual[], __Usual> body;
			public MacroBlock(Func<__Usual[], __Usual> body, int n) : base(n) { this.body = body; }
			public override __Usual Eval(params __Usual[] args) => body(args ?? new __Usual[0]);
		}

		private Error Fail(string msg) => new Error("Macro compiler: " + msg + " in " + src) { Gencode = 33 };

		private void Ws() { while (pos < src.Length && char.IsWhiteSpace(src[pos])) pos++; }
		private bool Eat(string s)
		{
			Ws();
			if (string.Compare(src, pos, s, 0, s.Length, StringComparison.OrdinalIgnoreCase) == 0) { pos += s.Length; return true; }
			return false;
		}
		private char Peek() { Ws(); return pos < src.Length ? src[pos] : '\0'; }

		private Func<__Usual[], __Usual> ParseBlock()
		{
			Ws();
			bool braces = Eat("{");
			if (braces)
			{
				if (!Eat("|")) throw Fail("| expected");
				while (!Eat("|"))
				{
					pars.Add(Ident() ?? throw Fail("parameter expected"));
					Eat(",");
				}
			}
			var list = new List<Func<__Usual[], __Usual>> { Expr() };
			while (Eat(",")) list.Add(Expr());
			if (braces && !Eat("}")) throw Fail("} expected");
			return a => { __Usual r = __Usual._NIL; foreach (var f in list) r = f(a); return r; };
		}

		private string Ident()
		{
			Ws(); int s = pos;
			while (pos < src.Length && (char.IsLetterOrDigit(src[pos]) || src[pos] == '_')) pos++;
			return pos > s && !char.IsDigit(src[s]) ? src.Substring(s, pos - s) : (pos = s) < 0 ? null : null;
		}

		private Func<__Usual[], __Usual> Expr() => Or();

		private Func<__Usual[], __Usual> Or()
		{
			var l = And();
			while (Eat(".OR.")) { var a = l; var b = And(); l = x => (bool)a(x) || (bool)b(x); }
			return l;
		}

		private Func<__Usual[], __Usual> And()
		{
			var l = Not();
			while (Eat(".AND.")) { var a = l; var b = Not(); l = x => (bool)a(x) && (bool)b(x); }
			return l;
		}

		private Func<__Usual[], __Usual> Not()
		{
			if (Eat(".NOT.") || (Peek() == '!' && pos + 1 < src.Length && src[pos + 1] != '=' && Eat("!"))) { var a = Not(); return x => !(bool)a(x); }
			return Rel();
		}

		private Func<__Usual[], __Usual> Rel()
		{
			var l = Add();
			while (true)
			{
				var a = l;
				if (Eat("==")) { var b = Add(); l = x => a(x) == b(x); }
				else if (Eat("!=") || Eat("<>") || Eat("#")) { var b = Add(); l = x => !__Usual.__InexactEquals(a(x), b(x)); }
				else if (Eat("<=")) { var b = Add(); l = x => a(x) <= b(x); }
				else if (Eat(">=")) { var b = Add(); l = x => a(x) >= b(x); }
				else if (Eat("<")) { var b = Add(); l = x => a(x) < b(x); }
				else if (Eat(">")) { var b = Add(); l = x => a(x) > b(x); }
				else if (Peek() == '=' && !(pos + 1 < src.Length && src[pos + 1] == '=') && Eat("=")) { var b = Add(); l = x => __Usual.__InexactEquals(a(x), b(x)); }
				else if (Eat("$")) { var b = Add(); l = x => ((string)b(x) ?? "").Contains((string)a(x) ?? ""); }
				else return l;
			}
		}

		private Func<__Usual[], __Usual> Add()
		{
			var l = Mul();
			while (true)
			{
				var a = l;
				if (Eat("+")) { var b = Mul(); l = x => a(x) + b(x); }
				else if (Peek() == '-' && !(pos + 1 < src.Length && src[pos + 1] == '>') && Eat("-")) { var b = Mul(); l = x => a(x) - b(x); }
				else return l;
			}
		}

		private Func<__Usual[], __Usual> Mul()
		{
			var l = Unary();
			while (true)
			{
				var a = l;
				if (Eat("*")) { var b = Unary(); l = x => a(x) * b(x); }
				else if (Eat("/")) { var b = Unary(); l = x => a(x) / b(x); }
				else if (Eat("%")) { var b = Unary(); l = x => a(x) % b(x); }
				else return l;
			}
		}

		private Func<__Usual[], __Usual> Unary()
		{
			if (Peek() == '-' && Eat("-")) { var a = Unary(); return x => -a(x); }
			if (Peek() == '+' && Eat("+")) return Unary();
			return Postfix(Primary());
		}

		private Func<__Usual[], __Usual> Postfix(Func<__Usual[], __Usual> l)
		{
			while (true)
			{
				Ws();
				if (Eat(":"))
				{
					string name = Ident() ?? throw Fail("member name expected");
					var target = l;
					if (Peek() == '(')
					{
						var args = ArgList();
						l = x => Functions.Send(target(x).Value, name, args.Select(f => f(x)).ToArray());
					}
					else if (Peek() == ':' && pos + 1 < src.Length && src[pos + 1] == '=')
					{
						pos += 2; var v = Expr();
						l = x => Functions.IVarPut(target(x).Value, name, v(x));
					}
					else l = x => Functions.IVarGet(target(x).Value, name);
				}
				else if (Peek() == '[')
				{
					Eat("["); var idx = Expr(); if (!Eat("]")) throw Fail("] expected");
					var target = l;
					l = x => ((__Array)target(x))[(int)idx(x) - 1];
				}
				else return l;
			}
		}

		private List<Func<__Usual[], __Usual>> ArgList()
		{
			var args = new List<Func<__Usual[], __Usual>>();
			if (!Eat("(")) throw Fail("( expected");
			if (Eat(")")) return args;
			do { args.Add(Peek() == ',' || Peek() == ')' ? (x => __Usual._NIL) : Expr()); } while (Eat(","));
			if (!Eat(")")) throw Fail(") expected");
			return args;
		}

		private Func<__Usual[], __Usual> Primary()
		{
			char c = Peek();
			// Of a parenthesized list only the last expression is kept, so the earlier ones are
			// parsed but never run; an X# expression list evaluates each one in turn and yields
			// the last.
			if (c == '(') { Eat("("); var e = Expr(); while (Eat(",")) e = Expr(); if (!Eat(")")) throw Fail(") expected"); return e; }
			if (c == '"' || c == '\'' || c == '[')
			{
				char end = c == '[' ? ']' : c; int s = ++pos;
				while (pos < src.Length && src[pos] != end) pos++;
				string lit = src.Substring(s, pos - s); pos++;
				return x => lit;
			}
			if (c == '#') { pos++; string sym = Ident(); var sy = new __Symbol(sym); return x => sy; }
			if (char.IsDigit(c) || c == '.' && pos + 1 < src.Length && char.IsDigit(src[pos + 1]))
			{
				int s = pos; while (pos < src.Length && (char.IsDigit(src[pos]) || src[pos] == '.')) pos++;
				string num = src.Substring(s, pos - s);
				__Usual v = num.Contains(".") ? __Usual.FromFloat(double.Parse(num, CultureInfo.InvariantCulture), num.Length - num.IndexOf('.') - 1) : (__Usual)long.Parse(num, CultureInfo.InvariantCulture);
				return x => v;
			}
			if (Eat(".T.") || Eat(".Y.")) return x => true;
			if (Eat(".F.") || Eat(".N.")) return x => false;
			if (c == '{' && pos + 1 < src.Length && src[pos + 1] == '|')
			{
				int s = pos, depth = 0;
				for (; pos < src.Length; pos++) { if (src[pos] == '{') depth++; else if (src[pos] == '}' && --depth == 0) { pos++; break; } }
				var inner = Compile(src.Substring(s, pos - s));
				return x => new __Usual((object)inner);
			}
			if (c == '{')
			{
				Eat("{"); var items = new List<Func<__Usual[], __Usual>>();
				if (!Eat("}")) { do items.Add(Expr()); while (Eat(",")); if (!Eat("}")) throw Fail("} expected"); }
				return x => new __Array(items.Select(f => f(x)).ToArray());
			}
			string id = Ident() ?? throw Fail("unexpected '" + c + "'");
			if (string.Equals(id, "NIL", StringComparison.OrdinalIgnoreCase)) return x => __Usual._NIL;
			if (string.Equals(id, "SELF", StringComparison.OrdinalIgnoreCase)) return x => __Usual._NIL;
			if (Peek() == '(')
			{
				var args = ArgList();
				if (string.Equals(id, "IIF", StringComparison.OrdinalIgnoreCase) || string.Equals(id, "IF", StringComparison.OrdinalIgnoreCase))
				{
					if (args.Count != 3) throw Fail("IIF needs 3 arguments");
					return x => (bool)args[0](x) ? args[1](x) : args[2](x);
				}
				string fname = id;
				return x => CallFunction(fname, args.Select(f => f(x)).ToArray());
			}
			int pi = pars.FindIndex(p => string.Equals(p, id, StringComparison.OrdinalIgnoreCase));
			if (pi >= 0)
			{
				if (Peek() == ':' && pos + 1 < src.Length && src[pos + 1] == '=') { pos += 2; var v = Expr(); return x => { __Usual r = v(x); if (pi < x.Length) x[pi] = r; return r; }; }
				return x => pi < x.Length ? x[pi] : __Usual._NIL;
			}
			// a field of the server given as first parameter (the codeblocks of browsers get the server first)
			string field = id;
			// A name that is not NIL, SELF, a call or a parameter is read only through FIELDGET on
			// the block's first argument, and without such a server the block throws when run; the
			// X# macro compiler takes such a name as a field of the current work area or a memvar
			// instead.
			return x =>
			{
				__Usual server = x.Length > 0 ? x[0] : __Usual._NIL;
				if (server.IsObject && Functions.IsMethod(server.Value, "FIELDGET")) return Functions.Send(server.Value, "FIELDGET", new __Symbol(field));
				throw new Error("Variable does not exist: " + field.ToUpperInvariant()) { Gencode = 33, FuncSym = field };
			};
		}

		private static readonly Dictionary<string, List<MethodInfo>> functions = new Dictionary<string, List<MethodInfo>>(StringComparer.OrdinalIgnoreCase);

		private static __Usual CallFunction(string name, __Usual[] args)
		{
			List<MethodInfo> cands;
			lock (functions)
			{
				if (!functions.TryGetValue(name, out cands))
				{
					cands = new List<MethodInfo>();
					var classes = new List<Type> { typeof(Functions), typeof(XSharp.Core.Functions), typeof(XSharp.VO.Functions) };
					foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
					{
						if (a.IsDynamic || a == typeof(Functions).Assembly) continue;
						try { classes.AddRange(a.GetTypes().Where(t => t.Name == "Functions" && t.IsAbstract && t.IsSealed)); } catch (ReflectionTypeLoadException) { }
					}
					foreach (Type t in classes)
						cands.AddRange(t.GetMethods(BindingFlags.Public | BindingFlags.Static).Where(m => string.Equals(m.Name, name, StringComparison.OrdinalIgnoreCase) && !m.GetParameters().Any(p => p.ParameterType.IsByRef || p.ParameterType.IsPointer)));
					functions[name] = cands;
				}
			}
			MethodInfo best = null; int bestScore = int.MaxValue;
			foreach (MethodInfo m in cands)
			{
				ParameterInfo[] ps = m.GetParameters();
				int score = ps.Length == args.Length ? 0 : ps.Length > args.Length && ps.Skip(args.Length).All(p => p.HasDefaultValue) ? 1 : ps.Length == 1 && ps[0].ParameterType == typeof(__Usual[]) ? 2 : 50;
				for (int i = 0; i < Math.Min(ps.Length, args.Length); i++)
				{
					Type pt = ps[i].ParameterType; __Usual a = args[i];
					if (pt == typeof(__Usual)) continue;
					if (pt == typeof(string) && !a.IsString) score += 5;
					if ((pt == typeof(int) || pt == typeof(uint) || pt == typeof(double)) && !a.IsNumeric) score += 5;
					if (pt == typeof(__Date) && !a.IsDate) score += 5;
					if (pt == typeof(__Array) && !a.IsArray) score += 5;
				}
				if (score < bestScore) { bestScore = score; best = m; }
			}
			if (best == null) throw new Error("Function not found: " + name.ToUpperInvariant()) { Gencode = 33, FuncSym = name };
			return Functions.Invoke(null, best, args);
		}
	}
}
