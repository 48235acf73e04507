using XSharp;
using XSharp.Internal;

// The table servers the search window and its result list open: each opens its own table (getServerList)
// unless it is given a SQL statement; the DBF-era arguments (cDBF, lShare, lReadOnly) are accepted and ignored.

/// <summary>Media and control codes (table MCODE: MCODE, MTEXT, ART 'MC'/'KC').</summary>
public class dbMCode : psAdoServer
{
	[ClipperCallingConvention(new string[] { "cDBF", "lShare", "lReadOnly" })]
	public dbMCode(params __Usual[] args) : base(args) { }
}

/// <summary>Statistics groups (table STATGRU: GRUPPE, GRUPPETEXT).</summary>
public class dbStatistikGruppe : psAdoServer
{
	[ClipperCallingConvention(new string[] { "lShare", "lReadOnly" })]
	public dbStatistikGruppe(params __Usual[] args) : base(args) { }
}

/// <summary>Reading ages (table LESEALTER: LALTER, BESCHREIB).</summary>
public class dbLesealter : psAdoServer
{
	[ClipperCallingConvention(new string[] { "lShare", "lReadOnly" })]
	public dbLesealter(params __Usual[] args) : base(args) { }
}

/// <summary>Branches (table ZWEIGSTELLEN: ID, ZWSTNAME).</summary>
public class dbZweigstellen : psAdoServer
{
	[ClipperCallingConvention(new string[] { "lShare", "lReadOnly" })]
	public dbZweigstellen(params __Usual[] args) : base(args) { }
}

/// <summary>Languages (table SPRACHEN: ID, SPRACHE).</summary>
public class dbSprache : psAdoServer
{
	[ClipperCallingConvention(new string[] { "lShare", "lReadOnly" })]
	public dbSprache(params __Usual[] args) : base(args) { }
}

public partial class dbSachGruppe
{
	[ClipperCallingConvention(new string[] { "lShare", "lReadOnly" })]
	public dbSachGruppe(params __Usual[] args) : base(args) { }
}

public partial class dbLiefer
{
	[ClipperCallingConvention(new string[] { "lShare", "lReadOnly" })]
	public dbLiefer(params __Usual[] args) : base(args) { }
}

public partial class dbSWort
{
	[ClipperCallingConvention(new string[] { "lShare", "lReadOnly" })]
	public dbSWort(params __Usual[] args) : base(args) { }
}

public partial class dbSynonyme
{
	[ClipperCallingConvention(new string[] { "lShare", "lReadOnly" })]
	public dbSynonyme(params __Usual[] args) : base(args) { }
}

namespace ps_biblio_library
{
	public partial class dbMedien
	{
		[ClipperCallingConvention(new string[] { "lShare", "lReadOnly" })]
		public dbMedien(params __Usual[] args) : base(args) { }
	}
}

/// <summary>An image of FabPaintLib that a grid cell or a window shows (media type, loan status, cover).</summary>
public class pdbFabPaintLib : FabPaintLib.FabPaintLib
{
	public pdbFabPaintLib() : base() { }

	public pdbFabPaintLib(string cFile, object oOwner) : base(cFile, oOwner) { }

	public virtual __Usual Size => new __Usual((object)new VO.Dimension((int)this.Width, (int)this.Height));
}
