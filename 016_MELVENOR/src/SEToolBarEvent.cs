using XSharp;

public class SEToolBarEvent : VO.Event
{
	// Fields Not Exported
	protected __Symbol _symCommand;
	// EndFields Not Exported

	public SEToolBarEvent(__Symbol symCommand)
	{
		_symCommand = symCommand;
	}

	// Properties Not Exported
	// NameSym
	public virtual __Symbol NameSym
	{
		get
		{
			return _symCommand;
		}
	}
	// EndProperties Not Exported
}
