// Stand-in for the X# runtime: IVarGetInfo, for 009 (ClassLibrary1.cs asks the App object whether it has BrushWindowsXP).
using System.Reflection;

namespace XSharp.RT
{
	public static partial class Functions
	{
		/// <summary>What oObject's instance variable cName is: 0 none, 1 a protected/hidden field, 2 an exported field, 3 an access (property).</summary>
		public static uint IVarGetInfo(object oObject, string cName)
		{
			if (oObject == null || cName == null) return 0;
			const BindingFlags f = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.IgnoreCase;
			FieldInfo fi = oObject.GetType().GetField(cName, f);
			if (fi != null) return fi.IsPublic ? 2u : 1u;
			return oObject.GetType().GetProperty(cName, f) != null ? 3u : 0u;
		}
	}
}
