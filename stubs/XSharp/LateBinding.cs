// Stand-in for the X# runtime: late binding (Send, IVarGet, IVarPut, IsMethod, IsAccess, IsAssign, IsInstanceOf, ClassName, CreateInstance) by reflection, ignoring case.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using XSharp.Internal;

namespace XSharp.RT
{
	public static partial class Functions
	{
		private const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.IgnoreCase | BindingFlags.FlattenHierarchy;

		private static object Target(object o) => o is __Usual u ? u.Value : o;

		private static string NameOf(__Usual name)
		{
			if (name.IsSymbol) return ((__Symbol)name).ToString();
			if (name.IsString) return (string)name;
			throw new Error("Late binding: name must be a symbol or string") { Gencode = 33, Args = new __Array(name) };
		}

		private static string NameOf(object name) => name is __Usual u ? NameOf(u) : name is __Symbol s ? s.ToString() : name?.ToString() ?? "";

		private static bool IsClipper(MethodBase m)
		{
			ParameterInfo[] ps = m.GetParameters();
			return ps.Length == 1 && ps[0].ParameterType == typeof(__Usual[]) && ps[0].IsDefined(typeof(ParamArrayAttribute), false);
		}

		private static IEnumerable<MethodInfo> MethodsNamed(Type t, string name) =>
			t.GetMethods(All).Where(m => !m.IsSpecialName && string.Equals(m.Name, name, StringComparison.OrdinalIgnoreCase));

		// an override of only the ASSIGN (or ACCESS) keeps the base class's other half, as in X#: look on in the base classes
		private static PropertyInfo PropertyNamed(Type t, string name, bool lAssign = false)
		{
			PropertyInfo first = null;
			for (Type x = t; x != null; x = x.BaseType)
			{
				PropertyInfo p = x.GetProperties(All | BindingFlags.DeclaredOnly).FirstOrDefault(q => q.GetIndexParameters().Length == 0 && string.Equals(q.Name, name, StringComparison.OrdinalIgnoreCase));
				if (p != null && (lAssign ? p.CanWrite : p.CanRead)) return p;
				first = first ?? p;
			}
			return first;
		}

		private static FieldInfo FieldNamed(Type t, string name)
		{
			for (Type x = t; x != null; x = x.BaseType)
			{
				FieldInfo f = x.GetFields(All | BindingFlags.DeclaredOnly).FirstOrDefault(q => string.Equals(q.Name, name, StringComparison.OrdinalIgnoreCase));
				if (f != null) return f;
			}
			return null;
		}

		/// <summary>Picks the overload that fits the argument count best (CLIPPER methods take any count) and builds its argument list.</summary>
		internal static object[] BindArguments(MethodBase m, __Usual[] args)
		{
			if (IsClipper(m)) return new object[] { args };
			ParameterInfo[] ps = m.GetParameters();
			object[] call = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++)
			{
				if (i == ps.Length - 1 && ps[i].IsDefined(typeof(ParamArrayAttribute), false))
				{
					Type et = ps[i].ParameterType.GetElementType();
					int n = Math.Max(0, args.Length - i);
					Array rest = System.Array.CreateInstance(et, n);
					for (int k = 0; k < n; k++) rest.SetValue(ConvertTo(args[i + k], et), k);
					call[i] = rest;
					break;
				}
				if (i < args.Length && !(args[i].IsNil && ps[i].HasDefaultValue)) call[i] = ConvertTo(args[i], ps[i].ParameterType);
				else if (ps[i].HasDefaultValue && ps[i].DefaultValue != DBNull.Value && !(ps[i].DefaultValue == null && ps[i].ParameterType.IsValueType)) call[i] = ps[i].DefaultValue;
				else call[i] = ConvertTo(__Usual._NIL, ps[i].ParameterType);
			}
			return call;
		}

		private static int Fit(MethodBase m, int argc)
		{
			if (IsClipper(m)) return 1;
			ParameterInfo[] ps = m.GetParameters();
			if (ps.Length == argc) return 0;
			if (ps.Length > 0 && ps[ps.Length - 1].IsDefined(typeof(ParamArrayAttribute), false) && argc >= ps.Length - 1) return 2;
			if (ps.Length > argc) return 3 + ps.Length - argc;
			return 100 + argc - ps.Length;
		}

		internal static __Usual Invoke(object target, MethodBase m, __Usual[] args)
		{
			object[] call = BindArguments(m, args);
			object r;
			try { r = m.Invoke(target, call); }
			catch (TargetInvocationException e) when (e.InnerException != null)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
			return m is MethodInfo mi && mi.ReturnType == typeof(void) ? __Usual._NIL : new __Usual(r);
		}

		/// <summary>Calls the method of the object by name (symbol or string, any case) with the arguments.</summary>
		public static __Usual Send(object oObject, __Usual symMethod, params __Usual[] args)
		{
			object o = Target(oObject);
			string name = NameOf(symMethod);
			args = args ?? new __Usual[0];
			if (o == null) throw new Error("Send " + name + ": target is NIL") { Gencode = 33, FuncSym = name };
			MethodInfo m = MethodsNamed(o.GetType(), name).OrderBy(x => Fit(x, args.Length)).FirstOrDefault();
			if (m != null) return Invoke(o, m, args);
			if (args.Length == 0 && (PropertyNamed(o.GetType(), name)?.CanRead ?? false)) return IVarGet(o, name);
			MethodInfo no = MethodsNamed(o.GetType(), "NoMethod").FirstOrDefault();
			if (no != null) return Invoke(o, no, new[] { (__Usual)new __Symbol(name) }.Concat(args).ToArray());
			throw new Error("No exported method " + name.ToUpperInvariant() + " in class " + o.GetType().Name) { Gencode = 34, FuncSym = name, Args = new __Array(args) };
		}

		public static __Usual __InternalSend(object oObject, __Usual symMethod, params __Usual[] args) => Send(oObject, symMethod, args);

		/// <summary>Reads an exported variable or access (property) of the object.</summary>
		public static __Usual IVarGet(object oObject, __Usual symVar)
		{
			object o = Target(oObject);
			string name = NameOf(symVar);
			if (o == null) throw new Error("IVarGet " + name + ": target is NIL") { Gencode = 33, FuncSym = name };
			Type t = o.GetType();
			PropertyInfo p = PropertyNamed(t, name);
			if (p != null && p.CanRead)
			{
				try { return new __Usual(p.GetValue(o, null)); }
				catch (TargetInvocationException e) when (e.InnerException != null) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
			}
			FieldInfo f = FieldNamed(t, name);
			if (f != null) return new __Usual(f.GetValue(o));
			MethodInfo m = MethodsNamed(t, name).FirstOrDefault(x => x.GetParameters().Length == 0 || IsClipper(x));
			if (m != null) return Invoke(o, m, new __Usual[0]);
			MethodInfo no = MethodsNamed(t, "NoIVarGet").FirstOrDefault();
			if (no != null) return Invoke(o, no, new __Usual[] { new __Symbol(name) });
			throw new Error("No exported variable " + name.ToUpperInvariant() + " in class " + t.Name) { Gencode = 35, FuncSym = name };
		}

		/// <summary>Assigns an exported variable or assign (property) of the object; returns the value.</summary>
		public static __Usual IVarPut(object oObject, __Usual symVar, __Usual value)
		{
			object o = Target(oObject);
			string name = NameOf(symVar);
			if (o == null) throw new Error("IVarPut " + name + ": target is NIL") { Gencode = 33, FuncSym = name };
			Type t = o.GetType();
			PropertyInfo p = PropertyNamed(t, name, true);
			if (p != null && p.CanWrite)
			{
				try { p.SetValue(o, ConvertTo(value, p.PropertyType), null); }
				catch (TargetInvocationException e) when (e.InnerException != null) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
				return value;
			}
			FieldInfo f = FieldNamed(t, name);
			if (f != null && !f.IsInitOnly) { f.SetValue(o, ConvertTo(value, f.FieldType)); return value; }
			MethodInfo no = MethodsNamed(t, "NoIVarPut").FirstOrDefault();
			if (no != null) { Invoke(o, no, new __Usual[] { new __Symbol(name), value }); return value; }
			throw new Error("No exported variable " + name.ToUpperInvariant() + " in class " + t.Name) { Gencode = 36, FuncSym = name };
		}

		public static bool IsMethod(object oObject, __Usual symMethod)
		{
			object o = Target(oObject);
			return o != null && MethodsNamed(o.GetType(), NameOf(symMethod)).Any();
		}

		public static bool IsMethodUsual(__Usual oObject, __Usual symMethod) => oObject.IsObject && IsMethod(oObject.Value, symMethod);

		public static bool IsAccess(object oObject, __Usual symVar)
		{
			object o = Target(oObject);
			return o != null && (PropertyNamed(o.GetType(), NameOf(symVar))?.CanRead ?? false);
		}

		public static bool IsAssign(object oObject, __Usual symVar)
		{
			object o = Target(oObject);
			return o != null && (PropertyNamed(o.GetType(), NameOf(symVar), true)?.CanWrite ?? false);
		}

		/// <summary>True when the object's class or one of its ancestors has the name (any case).</summary>
		public static bool IsInstanceOf(object oObject, string cClassName)
		{
			object o = Target(oObject);
			if (o == null || string.IsNullOrEmpty(cClassName)) return false;
			for (Type t = o.GetType(); t != null; t = t.BaseType)
				if (string.Equals(t.Name, cClassName, StringComparison.OrdinalIgnoreCase) || string.Equals(t.FullName, cClassName, StringComparison.OrdinalIgnoreCase)) return true;
			return false;
		}

		public static bool IsInstanceOfUsual(__Usual oObject, string cClassName) => (oObject.IsObject || oObject.IsCodeblock || oObject.IsArray) && IsInstanceOf(oObject.Value, cClassName);

		public static __Symbol ClassName(object oObject)
		{
			object o = Target(oObject);
			return o == null ? default : new __Symbol(o.GetType().Name);
		}

		public static __Array ClassTree(object oObject)
		{
			var r = new __Array();
			for (Type t = Target(oObject)?.GetType(); t != null && t != typeof(object); t = t.BaseType) r.Add(new __Symbol(t.Name));
			return r;
		}

		private static readonly Dictionary<string, Type> classCache = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);

		/// <summary>Finds a class by name (any case) in the loaded assemblies; the main module's assembly first.</summary>
		public static Type FindClass(string name)
		{
			lock (classCache)
			{
				if (classCache.TryGetValue(name, out Type t)) return t;
				IEnumerable<Assembly> asms = AppDomain.CurrentDomain.GetAssemblies();
				if (RuntimeState.AppModule != null) asms = new[] { RuntimeState.AppModule.Assembly }.Concat(asms);
				foreach (Assembly a in asms)
				{
					if (a.IsDynamic) continue;
					Type[] types;
					try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(x => x != null).ToArray(); }
					t = types.FirstOrDefault(x => x.IsClass && !x.IsAbstract && (string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase) || string.Equals(x.FullName, name, StringComparison.OrdinalIgnoreCase)));
					if (t != null) break;
				}
				if (t != null) classCache[name] = t;
				return t;
			}
		}

		public static bool IsClass(string cClassName) => FindClass(cClassName ?? "") != null;

		/// <summary>Creates an object of the named class (first argument, symbol or string) with the remaining arguments.</summary>
		public static dynamic CreateInstance(params __Usual[] args)
		{
			if (args == null || args.Length == 0) throw new Error("CreateInstance: class name missing") { Gencode = 33 };
			string name = NameOf(args[0]);
			Type t = FindClass(name) ?? throw new Error("Class " + name.ToUpperInvariant() + " not found") { Gencode = 33, FuncSym = name };
			__Usual[] rest = args.Skip(1).ToArray();
			ConstructorInfo c = t.GetConstructors(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).OrderBy(x => Fit(x, rest.Length)).FirstOrDefault();
			if (c == null) return Activator.CreateInstance(t);
			try { return c.Invoke(BindArguments(c, rest)); }
			catch (TargetInvocationException e) when (e.InnerException != null) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
		}

		/// <summary>Calls a method on an object with the arguments given as an array.</summary>
		public static __Usual _SendClassParams(object oObject, string cMethod, __Array aArgs) => Send(oObject, cMethod, aArgs?.ToArray() ?? new __Usual[0]);
	}
}
