/*
 * A menu whose online cover-search command only shows a fixed FehlerBox message.
 */
using XSharp;
using Functions = c.Functions;

public partial class menBild : VO.Menu
{
	public virtual void BildBuchcoverOnlineSuchen()
	{
		Functions.FehlerBox("Verlanegern bis tabbasisanageben menBild to delete");
	}
}
