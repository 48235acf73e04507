using XSharp;
using Functions = c.Functions;

public class menBild : VO.Menu
{
	public virtual void BildBuchcoverOnlineSuchen()
	{
		Functions.FehlerBox("Verlanegern bis tabbasisanageben menBild to delete");
	}
}
