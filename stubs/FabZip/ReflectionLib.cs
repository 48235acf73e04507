// Stand-in for FabZip's ReflectionLib: calls a method of an object by name (used to reach a control's owner).
using System;
using System.Linq;
using System.Reflection;

namespace FabZip
{
	public static class ReflectionLib
	{
		/// <summary>
		/// Calls the public instance method <paramref name="cMethod"/> (name without regard to case) whose
		/// parameters take <paramref name="aArgs"/>, and returns its result. With no target or no such
		/// method nothing is called and null comes back: an owner need not handle every notification.
		/// </summary>
		public static object InvokeMethod(object oTarget, string cMethod, object[] aArgs)
		{
			if (oTarget == null || string.IsNullOrEmpty(cMethod))
				return null;
			aArgs = aArgs ?? new object[0];
			MethodInfo m = oTarget.GetType()
				.GetMethods(BindingFlags.Public | BindingFlags.Instance)
				.Where(x => string.Equals(x.Name, cMethod, StringComparison.OrdinalIgnoreCase))
				.FirstOrDefault(x => Fits(x.GetParameters(), aArgs));
			if (m == null)
				return null;
			try
			{
				return m.Invoke(oTarget, aArgs);
			}
			catch (TargetInvocationException e) when (e.InnerException != null)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		private static bool Fits(ParameterInfo[] aPar, object[] aArgs)
		{
			if (aPar.Length != aArgs.Length)
				return false;
			for (int i = 0; i < aPar.Length; i++)
			{
				Type t = aPar[i].ParameterType;
				if (aArgs[i] == null ? t.IsValueType && Nullable.GetUnderlyingType(t) == null : !t.IsInstanceOfType(aArgs[i]))
					return false;
			}
			return true;
		}
	}
}
