// Stand-in for the X# runtime: XSharp.VO.Functions (Crypt, DynLock, SendClass, ErrorDialog, thread exit, init/exit procedures).
using System;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using XSharp.Internal;

namespace XSharp.VO
{
	public static class Functions
	{
		/// <summary>Symmetric encryption: the same key applied twice gives the original text back. Works on the byte values of the chars.</summary>
		public static string Crypt(string cSource, string cKey)
		{
			if (string.IsNullOrEmpty(cSource) || string.IsNullOrEmpty(cKey)) return cSource ?? "";
			byte[] key = Ansi.GetBytes(cKey);
			uint state = 2166136261;
			foreach (byte b in key) state = (state ^ b) * 16777619;
			char[] r = new char[cSource.Length];
			for (int i = 0; i < cSource.Length; i++)
			{
				state = state * 1103515245 + 12345 + key[i % key.Length];
				byte ks = (byte)((state >> 16) ^ key[(i * 7) % key.Length]);
				r[i] = Ansi.ToChar((byte)(Ansi.ToByte(cSource[i]) ^ ks));
			}
			return new string(r);
		}

		public static string Crypt(__Usual cSource, string cKey) => Crypt(cSource.IsNil ? "" : (string)cSource, cKey);

		private static readonly object dynLock = new object();
		private static int dynLevel;

		/// <summary>Keeps the garbage collector from moving dynamic memory (a nesting counter here; the runtime's memory does not move).</summary>
		public static void DynLock() { lock (dynLock) dynLevel++; }
		public static void DynUnLock() { lock (dynLock) if (dynLevel > 0) dynLevel--; }

		/// <summary>Ends the current thread with the exit code.</summary>
		public static void ExitVOThread(int nExitCode)
		{
			if (System.Threading.Thread.CurrentThread.IsBackground || !System.Threading.Thread.CurrentThread.IsThreadPoolThread)
				throw new System.Threading.ThreadInterruptedException("ExitVOThread(" + nExitCode + ")");
		}

		/// <summary>Shows an unhandled error (on the console/error output of this machine).</summary>
		public static void ErrorDialog(Exception e)
		{
			Error err = Error.WrapRawException(e);
			Console.Error.WriteLine("Error " + err.Gencode + ": " + err.Description + (string.IsNullOrEmpty(err.FuncSym) ? "" : " (" + err.FuncSym + ")"));
			if (e.InnerException != null) Console.Error.WriteLine("  " + e.InnerException.Message);
			Console.Error.WriteLine(e.StackTrace);
		}

		/// <summary>Calls the method as implemented in the named ancestor class of the object (a non-virtual SUPER call).</summary>
		public static __Usual SendClass(object oObject, __Symbol symMethod, __Symbol symClassName, params __Usual[] args)
		{
			object o = oObject is __Usual u ? u.Value : oObject;
			if (o == null) throw new Error("SendClass: target is NIL") { Gencode = 33 };
			string cls = symClassName.ToString(), name = symMethod.ToString();
			Type t = o.GetType();
			while (t != null && !string.Equals(t.Name, cls, StringComparison.OrdinalIgnoreCase)) t = t.BaseType;
			if (t == null) throw new Error("SendClass: " + cls + " is no ancestor of " + o.GetType().Name) { Gencode = 33 };
			MethodInfo m = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
				.Where(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase) && !x.IsAbstract)
				.OrderBy(x => Math.Abs(x.GetParameters().Length - (args?.Length ?? 0))).FirstOrDefault()
				?? throw new Error("SendClass: no method " + name + " in " + cls) { Gencode = 34 };
			object[] call = XSharp.RT.Functions.BindArguments(m, args ?? new __Usual[0]);
			ParameterInfo[] ps = m.GetParameters();
			var dm = new DynamicMethod("SendClass_" + m.Name, typeof(object), new[] { typeof(object), typeof(object[]) }, t.Module, true);
			ILGenerator il = dm.GetILGenerator();
			il.Emit(OpCodes.Ldarg_0);
			il.Emit(t.IsValueType ? OpCodes.Unbox : OpCodes.Castclass, t);
			for (int i = 0; i < ps.Length; i++)
			{
				il.Emit(OpCodes.Ldarg_1); il.Emit(OpCodes.Ldc_I4, i); il.Emit(OpCodes.Ldelem_Ref);
				il.Emit(OpCodes.Unbox_Any, ps[i].ParameterType);
			}
			il.Emit(OpCodes.Call, m);
			if (m.ReturnType == typeof(void)) il.Emit(OpCodes.Ldnull);
			else if (m.ReturnType.IsValueType) il.Emit(OpCodes.Box, m.ReturnType);
			il.Emit(OpCodes.Ret);
			var f = (Func<object, object[], object>)dm.CreateDelegate(typeof(Func<object, object[], object>));
			return new __Usual(f(o, call));
		}

		public static void __n9f7b49565799606c48825301() { }
		public static void __n8d3551ed425ab232d0c4330b() { }
	}
}
