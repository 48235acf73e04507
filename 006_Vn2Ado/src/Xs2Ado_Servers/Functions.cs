/*
 * Holds the servers library's startup and shutdown hooks; Initialize and Release both have empty
 * bodies.
 */
using System.Runtime.CompilerServices;
using XSharp;
using VO;
using Xs2Ado;
using Xs2Ado_Runtime;


#pragma warning disable CS1591
#pragma warning disable CS0162
#pragma warning disable CS0219


#pragma warning disable 1591

namespace Xs2Ado_Servers
{
	public static class Functions
	{
		public static void Initialize()
		{
		}

		public static void Release()
		{
		}
	}
}
