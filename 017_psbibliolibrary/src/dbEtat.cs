/*
 * Provides getNeueEtatNr, which takes the next ETATNR value from the inherited getNewID.
 */
using XSharp;
using XSharp.Internal;

public class dbEtat : psAdoServer
{
	public virtual __Usual getEtat(int nEtatNr)
	{
		return 10;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual getNeueEtatNr(params __Usual[] args)
	{
		return getNewID(new __Symbol("ETATNR"));
	}
}
