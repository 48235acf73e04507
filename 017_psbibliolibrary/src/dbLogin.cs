/*
 * Declares a server class with no members of its own; its constructor passes all arguments
 * unchanged to psAdoServer's constructor.
 */
using System; using System.Collections.Generic; using System.Runtime.CompilerServices; using System.Linq; using System.Diagnostics;

using XSharp;
using XSharp.Internal;

public class dbLogin : psAdoServer {

	[ClipperCallingConvention(new string[] {"uSource","uConn","nCursor","nLock","nOptions","lLongNames","cStandardWhereClause"})]
	public dbLogin(params __Usual[] args) : base(args) {
	}
}
