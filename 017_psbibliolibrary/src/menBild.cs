using XSharp;

public class menBild : VO.Menu
{
	public virtual void BildBuchcoverOnlineSuchen()
	{
		Functions.FehlerBox("Verlanegern bis tabbasisanageben menBild to delete");
	}
}
