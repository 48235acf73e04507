/*
 * Reads and deletes the media text rows that are keyed by a media number. It reuses the record set
 * of the server passed to the constructor. Deletion moves through that shared record set and then
 * restores its order and position. Text lookup runs its own SQL query and uses a selector to pick
 * the long or the short text.
 */
using System;
using System.Linq;
using XSharp;
using RT = XSharp.RT;
using Core = XSharp.Core;
using Microsoft.Win32;
using Xs2Ado;



public partial class dbMedienDBT : psAdoServer
{



	[XSharp.Internal.ClipperCallingConvention(new string[] { "cMNummer" })]
	public virtual __Usual deleteMedienTexte(params __Usual[] args)
	{
		__Usual cMNummer = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
		string cOrder = "";

		if (RT.Functions.Empty(cMNummer))
			return false;

		// The current order and record position are saved, so the caller's cursor ends up
		// unchanged whether or not a match is found.
		cOrder = (string)orderInfo(5);

		int nRecPos = (int)RecNo;

		SetOrder("MNUMMER");
		GoTop();
		// Seek relies on the MNUMMER order set above, and trimming lets padded input still match.
		Seek(Core.Functions.AllTrim((string)cMNummer));
		if (!(bool)Found)
		{
			RecNo = nRecPos;
			SetOrder(cOrder);
			return false;
		}

		Delete();
		RecNo = nRecPos;
		SetOrder(cOrder);

		return true;
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { "cMNummer" })]
	public override __Usual GetMedienInhalt(params __Usual[] args)
	{
		__Usual cMNummer = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;

		return getMedienText(cMNummer, 1) ;
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { "cMNummer" })]
	public override __Usual GetMedienKurzbeschreibung(params __Usual[] args)
	{
		__Usual cMNummer = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;

		return getMedienText(cMNummer, 2);

	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { "cMNummer", "nText" })]
	public virtual __Usual getMedienText(params __Usual[] args)
	{
		__Usual cMNummer = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
		__Usual nText = args != null && args.Length >= 2 ? args[1] : __Usual._NIL;

		string cInhalt = "";
		AdoRecordSet lr;

		// Single quotes are doubled, so a number such as A'1 becomes 'A''1' inside the SQL
		// literal.
		lr = (AdoRecordSet)__Usual.ToObject(c.Functions.getRecordset("SELECT inhalt, kurzbeschr from mediendbt where mnummer='" + Core.Functions.AllTrim((string)cMNummer).Replace("'", "''") + "'"));

        if (lr.RecordCount == 0 || RT.Functions.Empty(cMNummer))
			return "";



		// Selector 1 returns the content text and 2 returns the short description. Any other value
		// returns the empty string.
		if (nText == 1)
		{
			cInhalt = Core.Functions.AllTrim((string)lr.FieldGet(m._inhalt));
		}
		else if (nText == 2)
		{
			cInhalt = Core.Functions.AllTrim((string)lr.FieldGet(m._kurzbeschr));
		}

		return cInhalt;
	}
	
	public dbMedienDBT(psAdoServer oServer) : base()
	{
		this.SetRecordSet(oServer.RecordSet);
	}
}
