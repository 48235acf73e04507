public partial class llDrucken
{
	/// <summary>
	/// Native window handle taken from the owner's Handle in the constructor. It is passed as the
	/// parent window to every layout editor, print start, options dialog and preview call in this
	/// class.
	/// </summary>
	protected unsafe void* oOwnerHandle;
	/// <summary>
	/// Owner object handed to dlgMemoField, which shows the text from getFehlerText when a print
	/// start, options dialog or final print result is not 0.
	/// </summary>
	protected object oOwner;
	/// <summary>
	/// Assigned only by the constructor, and only when an oServer argument is given. DruckeLabel
	/// and DruckeListe read their records from it, while the Design methods take their server as an
	/// argument.
	/// </summary>
	protected VO.DataServer server;
	/// <summary>
	/// Record numbers read from the server's aSelection ivar. When this array exists and is not
	/// empty, the print loops visit exactly these records with GoTo, in array order, instead of
	/// walking the table from GoTop.
	/// </summary>
	protected XSharp.__Array aSelection;
	[XSharp.Internal.ClipperCallingConvention(new string[] { "oServer", "cName" })]
	public virtual unsafe XSharp.__Usual DesignLabel([System.Runtime.CompilerServices.CompilerGenerated] params XSharp.__Usual[] args)
	{
	// Clipper-style unpacking: any argument that is not passed becomes NIL. Every params method in
	// this class starts with the same pattern.
	int argCount = args != null ? args.Length : 0;
	XSharp.__Usual oServer = argCount >= 1? args[0] : XSharp.__Usual._NIL;
	XSharp.__Usual cName = argCount >= 2? args[1] : XSharp.__Usual._NIL;
		int i;
		XSharp.__Array aFieldName,aFieldInfo,aFieldType,aFieldLen;
		int hJob;
		// Every job handle comes from openJob, which sets option 99 on the new job before anything
		// is defined. The handle is released with LlJobClose at the end.
		hJob = (int)openJob();
		// The variable block must be opened before LlDefineAdditionalVariables and LlDefineData
		// add to it. Here the record columns become variables only, and no field block is opened.
		c.Functions.LlDefineVariableStart(hJob);
		this.LlDefineAdditionalVariables(hJob,oServer);
		// The four arrays are sized by FCount and filled by position from DbStruct below. Argument
		// order at the LlDefineData call matters: aFieldInfo holds DbStruct column 1 and lands in
		// LlDefineData's aType parameter, which is the one compared with N, D, L, C and M.
		aFieldName = XSharp.RT.Functions.Array(XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oServer), "FCount"));
		aFieldInfo = XSharp.RT.Functions.Array(XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oServer), "FCount"));
		aFieldType = XSharp.RT.Functions.Array(XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oServer), "FCount"));
		aFieldLen = XSharp.RT.Functions.Array(XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oServer), "FCount"));
		XSharp.__Array aDBStruct = (XSharp.__Array)XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oServer), "DbStruct");
		for (i= 1; i <= XSharp.RT.Functions.ALen(aDBStruct); i++)
		{
			aFieldName[i-1] = aDBStruct[i-1][0];
			aFieldInfo[i-1] = aDBStruct[i-1][1];
			aFieldType[i-1] = aDBStruct[i-1][2];
			aFieldLen[i-1] = aDBStruct[i-1][3];
		}
		// With bAsField false, LlDefineData defines each column of the server's current record as
		// a variable. When the first column is character, it also defines the BARCODE_CODE39
		// variable.
		this.LlDefineData(hJob,oServer,false, aFieldName, aFieldInfo, aFieldType, aFieldLen);
		c.Functions.LlSetDlgboxMode(10250 );
		// Opens the layout editor for file cName with type value 1, parented to the owner window.
		// DruckeLabel passes the same value 1 when it starts printing.
		c.Functions.LlDefineLayout(hJob, oOwnerHandle, "Designer", 1, (string)cName );
		c.Functions.LlJobClose(hJob );
		return XSharp.__Usual._NIL;
	}
	[XSharp.Internal.ClipperCallingConvention(new string[] { "oServer", "cName" })]
	public virtual unsafe XSharp.__Usual DesignListe([System.Runtime.CompilerServices.CompilerGenerated] params XSharp.__Usual[] args)
	{
	int argCount = args != null ? args.Length : 0;
	XSharp.__Usual oServer = argCount >= 1? args[0] : XSharp.__Usual._NIL;
	XSharp.__Usual cName = argCount >= 2? args[1] : XSharp.__Usual._NIL;
		int i;
		XSharp.__Array aFieldName,aFieldInfo,aFieldType,aFieldLen;
		int hJob;
		hJob = (int)openJob();
		// Option 20 is set to 1 on the list jobs: here, in DesignStatistik and in DruckeListe.
		c.Functions.LlSetOption(hJob,20,1 );
		aFieldName = XSharp.RT.Functions.Array(XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oServer), "FCount"));
		aFieldInfo = XSharp.RT.Functions.Array(XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oServer), "FCount"));
		aFieldType = XSharp.RT.Functions.Array(XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oServer), "FCount"));
		aFieldLen = XSharp.RT.Functions.Array(XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oServer), "FCount"));
		XSharp.__Array aDBStruct = (XSharp.__Array)XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oServer), "DbStruct");
		for (i= 1; i <= XSharp.RT.Functions.ALen(aDBStruct); i++)
		{
			aFieldName[i-1] = aDBStruct[i-1][0];
			aFieldInfo[i-1] = aDBStruct[i-1][1];
			aFieldType[i-1] = aDBStruct[i-1][2];
			aFieldLen[i-1] = aDBStruct[i-1][3];
		}
		// Variables are opened first, then fields. The record columns are passed with bAsField
		// true, so they go into the field block rather than becoming variables.
		c.Functions.LlDefineVariableStart(hJob);
		this.LlDefineAdditionalVariables(hJob);
		c.Functions.LlDefineFieldStart(hJob);
		this.LlDefineData(hJob,oServer,true, aFieldName, aFieldInfo, aFieldType, aFieldLen);
		c.Functions.LlSetDlgboxMode(10250 );
		// Type value 2 is the same value that DruckeListe and LlInitJob pass when they start a
		// print.
		c.Functions.LlDefineLayout(hJob, oOwnerHandle, "Vorlage bearbeiten", 2, (string)cName );
		c.Functions.LlJobClose(hJob );
		return XSharp.__Usual._NIL;
	}
	[XSharp.Internal.ClipperCallingConvention(new string[] { "oStatistikServer", "cName" })]
	public virtual unsafe XSharp.__Usual DesignStatistik([System.Runtime.CompilerServices.CompilerGenerated] params XSharp.__Usual[] args)
	{
	int argCount = args != null ? args.Length : 0;
	XSharp.__Usual oStatistikServer = argCount >= 1? args[0] : XSharp.__Usual._NIL;
	XSharp.__Usual cName = argCount >= 2? args[1] : XSharp.__Usual._NIL;
		int i;
		XSharp.__Array aFieldName,aFieldInfo,aFieldType,aFieldLen;
		int hJob;
		// Unlike DesignListe, this method opens all three blocks (variables, fields and chart
		// fields) before any record column is defined.
		hJob = (int)openJob();
		c.Functions.LlSetOption(hJob,20,1 );
		c.Functions.LlDefineVariableStart(hJob);
		this.LlDefineAdditionalVariables(hJob);
		c.Functions.LlDefineFieldStart(hJob);
		c.Functions.LlDefineChartFieldStart(hJob);
		aFieldName = XSharp.RT.Functions.Array(XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oStatistikServer), "FCount"));
		aFieldInfo = XSharp.RT.Functions.Array(XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oStatistikServer), "FCount"));
		aFieldType = XSharp.RT.Functions.Array(XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oStatistikServer), "FCount"));
		aFieldLen = XSharp.RT.Functions.Array(XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oStatistikServer), "FCount"));
		XSharp.__Array aDBStruct = (XSharp.__Array)XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oStatistikServer), "DbStruct");
		for (i= 1; i <= XSharp.RT.Functions.ALen(aDBStruct); i++)
		{
			aFieldName[i-1] = aDBStruct[i-1][0];
			aFieldInfo[i-1] = aDBStruct[i-1][1];
			aFieldType[i-1] = aDBStruct[i-1][2];
			aFieldLen[i-1] = aDBStruct[i-1][3];
		}
		// The same record columns are defined again for each target. lChart false sends them
		// through LlDefineFieldExt, and lChart true sends them through LlDefineChartFieldExt, so
		// the names exist both as table fields and as chart fields.
		this.LlDefineData(hJob,oStatistikServer,true, aFieldName, aFieldInfo, aFieldType, aFieldLen, false);
		this.LlDefineData(hJob,oStatistikServer,true, aFieldName, aFieldInfo, aFieldType, aFieldLen, true);
		this.LlDefineData(hJob,oStatistikServer,true, aFieldName, aFieldInfo, aFieldType, aFieldLen);
		c.Functions.LlDefineLayout(hJob, oOwnerHandle, "Vorlage bearbeiten", 2, (string)cName );
		c.Functions.LlJobClose(hJob );
		return XSharp.__Usual._NIL;
	}
	[XSharp.Internal.ClipperCallingConvention(new string[] { "cName" })]
	public virtual unsafe XSharp.__Usual DruckeLabel([System.Runtime.CompilerServices.CompilerGenerated] params XSharp.__Usual[] args)
	{
	// The only argument is the layout file. The records come from the server field, so the object
	// must have been built with an oServer.
	XSharp.__Usual cName = (args != null? args.Length: 0) < 1? XSharp.__Usual._NIL: args[0];
		int returncode;
		int i,z,nRecOrg,j;
		bool lSelect;
		XSharp.__Array aFieldName,aFieldInfo,aFieldType,aFieldLen,aDBStruct;
		int hJob;
		hJob = (int)openJob();
		// The record that is current on entry is saved here. The GoTo just before the final return
		// restores it.
		nRecOrg = (int)server.RecNo;
		c.Functions.LlDefineVariableStart(hJob);
		// The server is wrapped in a usual because these helpers use the Clipper-style params
		// signature.
		this.LlDefineAdditionalVariables(hJob,new XSharp.__Usual(server));
		aFieldName = XSharp.RT.Functions.Array(server.FCount);
		aFieldInfo = XSharp.RT.Functions.Array(server.FCount);
		aFieldType = XSharp.RT.Functions.Array(server.FCount);
		aFieldLen = XSharp.RT.Functions.Array(server.FCount);
		aDBStruct = (XSharp.__Array) (server.DBStruct);
		for (j= 1; j <= XSharp.RT.Functions.ALen(aDBStruct); j++)
		{
			aFieldName[j-1] = aDBStruct[j-1][0];
			aFieldInfo[j-1] = aDBStruct[j-1][1];
			aFieldType[j-1] = aDBStruct[j-1][2];
			aFieldLen[j-1] = aDBStruct[j-1][3];
		}
		// The first record is defined once before the print starts. The loop below defines the
		// variables again for each printed record.
		this.LlDefineData(hJob,new XSharp.__Usual(server),false, aFieldName, aFieldInfo, aFieldType, aFieldLen);
		c.Functions.LlSetDlgboxMode(10250 );
		// Starts the print with a progress box titled "Vorschau", type value 1 and layout cName. A
		// nonzero result is shown through getFehlerText, and the job is closed without printing.
		returncode = c.Functions.LlPrintWithBoxStart(hJob,(uint)1 , (string)cName , 2048,0,oOwnerHandle,"Vorschau");
		if (returncode != 0)
		{
			dlgMemoField oDlg = new dlgMemoField(new XSharp.__Usual(oOwner), getFehlerText(returncode));
			oDlg.Show(3);
			c.Functions.LlJobClose(hJob );
			return XSharp.__Usual._NIL;
		}
		// Lets the user pick an output target. Any nonzero result ends the method the same way a
		// failed start does: error text, LlJobClose, NIL.
		returncode = c.Functions.LlPrintOptionsDialog(hJob,oOwnerHandle,"Wählen Sie ein Ziel aus...");
		if (returncode != 0)
		{
			dlgMemoField oDlg = new dlgMemoField(new XSharp.__Usual(oOwner), getFehlerText(returncode));
			oDlg.Show(3);
			c.Functions.LlJobClose(hJob );
			return XSharp.__Usual._NIL;
		}
		server.GoTop();
		if(XSharp.RT.Functions.Empty(XSharp.RT.Functions.IVarGet(server, "Filter")))
		{
			i = (int)server.RecCount;
		}
		else
		{
			i = (int)server.RecCount;
		}
		// z is the 1-based position of the record about to be printed, and i is the number of
		// records to print. The loop ends once z passes i or the server reaches end of file.
		z = 1;
		#region Aktuelle Markierung - Übergabe einer Auswahl
		// With a selection, i becomes the number of selected record numbers and the server jumps
		// to the first one. For example, aSelection {12, 7, 30} gives i = 3 and prints records 12,
		// 7 and 30 in that order.
		if(!XSharp.RT.Functions.IsNil(this.aSelection) && XSharp.RT.Functions.ALen(aSelection)>0)
		{
			lSelect = true;
			i = (int)(XSharp.RT.Functions.ALen(aSelection));
			server.GoTo(aSelection[z-1]);
		}
		else
		{
			lSelect = false;
			if(XSharp.RT.Functions.Empty(XSharp.RT.Functions.IVarGet(server, "Filter")))
			{
				i = (int)server.RecCount;
			}
			else
			{
				i = (int)server.RecCount;
			}
			server.GoTop();
		}
		#endregion
		// -998 is accepted alongside 0 because the code's own table lists it as a notice: the
		// record did not fit on the page and must be sent again. Any other code stops the loop,
		// and so does i = 0 from an empty table or selection.
		while(i > 0 && (returncode == 0 || returncode == (int)-998) && (bool)!server.EoF && z <= i)
		{
			// The variables are redefined from the server's current record before each LlPrint, so
			// each label carries that record's values.
			this.LlDefineData(hJob,new XSharp.__Usual(server),false, aFieldName, aFieldInfo, aFieldType, aFieldLen);
			returncode = c.Functions.LlPrint(hJob);
			// -99 is the table's USER_ABORTED code. The print and the job are ended inside try; if
			// either call throws, an "Abbruch" box is shown instead. Both paths return NIL without
			// a preview and without restoring the saved record.
			if(returncode == (int)-99) 
			{
				try
				{
					c.Functions.LlPrintEnd(hJob, 0);
					c.Functions.LlJobClose(hJob );
				}
				 catch(System.Exception) {
					c.Functions.FehlerBox( "Abbruch" );
					return XSharp.__Usual._NIL;
				 }
				return XSharp.__Usual._NIL;
			}
			// On -998 the loop restarts without advancing z or the server. The same record is
			// therefore defined and printed again on the next pass.
			if(returncode == (int)-998)
			{
				continue;
			}
			// In selection mode, the next record number is aSelection[z-1], but the server only
			// moves while z ≤ i. After the last entry the server stays put, and z = i + 1 ends the
			// loop. Without a selection, Skip moves forward and EoF ends the loop.
			z += 1;
			if(lSelect)
			{
				if(z<=i)
				{
					server.GoTo(aSelection[z-1]);
				}
			}
			else
			{
				server.Skip();
			}
			// The progress percentage is computed after z has advanced. With i = 10 and z now 4,
			// 100*4/10 gives 40. Convert.ToInt32 rounds halves to even, so z = 3 with i = 24 gives
			// 12.5, which becomes 12.
			c.Functions.LlPrintSetBoxText(hJob,"Erzeuge Vorschau...",System.Convert.ToInt32((double)(100*z)/(double)i));
		}
		
		// Every path that reaches here ends the print. The preview is shown and its files deleted
		// only when the last return code is 0, so a loop that stopped on any other code closes the
		// job without a preview.
		c.Functions.LlPrintEnd(hJob, 0);
		if (returncode == 0)
		{
			c.Functions.LlPreviewDisplay(hJob,(string)cName,"",this.oOwnerHandle);
			c.Functions.LlPreviewDeleteFiles(hJob,(string)cName,"");
		}
		c.Functions.LlJobClose(hJob );
		server.GoTo(nRecOrg);
		return XSharp.__Usual._NIL;
	}
	public virtual unsafe XSharp.__Usual DruckeListe(string cName,XSharp.__Usual lExport)
	{
		// A NIL lExport is treated as false, so the export options block below is skipped.
		XSharp.RT.Functions.Default(ref lExport, false);
		int j;
		int i,z,returncode;
		bool lSelect;
		XSharp.__Array aFieldName,aFieldInfo,aFieldType,aFieldLen;
		int hJob;
		hJob = (int)openJob();
		// Same order as DesignListe: variable block, field block, then the record columns defined
		// as fields.
		c.Functions.LlSetOption(hJob,20,1 );
		c.Functions.LlDefineVariableStart(hJob);
		this.LlDefineAdditionalVariables(hJob);
		c.Functions.LlDefineFieldStart(hJob);
		aFieldName = XSharp.RT.Functions.Array(server.FCount);
		aFieldInfo = XSharp.RT.Functions.Array(server.FCount);
		aFieldType = XSharp.RT.Functions.Array(server.FCount);
		aFieldLen = XSharp.RT.Functions.Array(server.FCount);
		XSharp.__Array aDBStruct = (XSharp.__Array) (server.DBStruct);
		for (j= 1; j <= XSharp.RT.Functions.ALen(aDBStruct); j++)
		{
			aFieldName[j-1] = aDBStruct[j-1][0];
			aFieldInfo[j-1] = aDBStruct[j-1][1];
			aFieldType[j-1] = aDBStruct[j-1][2];
			aFieldLen[j-1] = aDBStruct[j-1][3];
		}
		this.LlDefineData(hJob,new XSharp.__Usual(server),true, aFieldName, aFieldInfo, aFieldType, aFieldLen);
		c.Functions.LlSetDlgboxMode(10250 );
		// Type value 2 matches DesignListe, and the progress box is titled "Vorschau". A nonzero
		// start result is reported and the job is closed.
		returncode = c.Functions.LlPrintWithBoxStart(hJob,(uint)2 , cName , 2048,0,oOwnerHandle, "Vorschau" );
		if (returncode != 0)
		{
			dlgMemoField oDlg = new dlgMemoField(new XSharp.__Usual(oOwner), getFehlerText(returncode));
			oDlg.Show(3);
			c.Functions.LlJobClose(hJob );
			return XSharp.__Usual._NIL;
		}
		// In export mode, print options 0 and 1 are set to -32768 and option string 18 gets the
		// list of formats before the options dialog opens. The return codes of these calls are
		// replaced by the dialog's result.
		if ((bool)lExport)
		{
			returncode = c.Functions.LlPrintSetOption(hJob,(int)0,-32768);
			returncode = c.Functions.LlPrintSetOption(hJob,(int)1,-32768);
			c.Functions.LlSetOptionString(hJob,(int)18, "XLS;TXT;XML;HTML");
		}
		returncode = c.Functions.LlPrintOptionsDialog(hJob,oOwnerHandle,"Wählen Sie ein Ziel aus...");
		if (returncode != 0)
		{
			dlgMemoField oDlg = new dlgMemoField(new XSharp.__Usual(oOwner), getFehlerText(returncode));
			oDlg.Show(3);
			c.Functions.LlJobClose(hJob );
			return XSharp.__Usual._NIL;
		}
		// A single LlPrint is issued before the first record. After that, each record is sent as a
		// table line through LlPrintFields, whereas DruckeLabel calls LlPrint once per record.
		returncode = c.Functions.LlPrint(hJob);
		server.GoTop();
		z = 1;
		#region Aktuelle Markierung - Übergabe einer Auswahl
		// Selection handling is the same as in DruckeLabel. In selection mode the GoTo to the
		// first selected record takes the place of the earlier GoTop.
		if(!XSharp.RT.Functions.IsNil(this.aSelection)  && XSharp.RT.Functions.ALen(this.aSelection)> 0)
		{
			lSelect = true;
			i = (int)(XSharp.RT.Functions.ALen(aSelection));
			server.GoTo(aSelection[z-1]);
		}
		else
		{
			lSelect = false;
			if(XSharp.RT.Functions.Empty(XSharp.RT.Functions.IVarGet(server, "Filter")))
			{
				i = (int)server.RecCount;
			}
			else
			{
				i = (int)server.RecCount;
			}
			server.GoTop();
		}
		#endregion
		// The outer loop exists to recover from -998. The inner loop stops on any nonzero code,
		// the -998 loop below resends, and when the resend returns 0 the outer loop resumes the
		// inner one at the current z.
		while(i > 0 && returncode == 0 && (bool)!server.EoF && z <= i)
		{
			while(i > 0 && returncode == 0 && (bool)!server.EoF && z <= i)
			{
				// Each pass defines the current record's columns as fields and sends them as one
				// table line.
				this.LlDefineData(hJob,new XSharp.__Usual(server),true, aFieldName, aFieldInfo, aFieldType, aFieldLen);
				returncode = c.Functions.LlPrintFields(hJob);
				// On -99 the print and job are ended and the method returns at once, without a
				// preview or an error dialog.
				if(returncode == (int)-99) 
				{
					c.Functions.LlPrintEnd(hJob, 0);
					c.Functions.LlJobClose(hJob );
					return XSharp.__Usual._NIL;
				}
				// z and the server advance even when LlPrintFields returned -998. The server is
				// already on the next record, but the record that did not fit is still the one
				// last defined by LlDefineData.
				z += 1;
				if(lSelect)
				{
					if(z<=i)
					{
						server.GoTo(aSelection[z-1]);
					}
				}
				else
				{
					server.Skip();
				}
				// The progress percentage works as in DruckeLabel. For example, z = 5 and i = 20
				// gives 100*5/20 = 25.
				c.Functions.LlPrintSetBoxText(hJob,"Drucke...",System.Convert.ToInt32((double)(100*z)/(double)i));
			}
			// Each retry calls LlPrint and then LlPrintFields. Because LlDefineData is not called
			// here, LlPrintFields resends the values of the record that returned -998. The loop
			// repeats while the result stays -998.
			while(returncode == (int)-998)
			{
				c.Functions.LlPrint(hJob);
				returncode = c.Functions.LlPrintFields(hJob);
			}
		}
		
		// Closes the table. -998 again means the remainder did not fit, so the call is repeated
		// until some other code comes back.
		returncode = c.Functions.LlPrintFieldsEnd(hJob);
		while(returncode == (int)-998)
		{
			returncode = c.Functions.LlPrintFieldsEnd(hJob);
		}
		
		c.Functions.LlPrintEnd(hJob, 0);
		// A final 0 shows the preview and deletes its files. Any other final code, including one
		// that ended the loops early, is shown through getFehlerText before the job is closed.
		if (returncode == 0)
		{
			c.Functions.LlPreviewDisplay(hJob,cName,"",oOwnerHandle);
			c.Functions.LlPreviewDeleteFiles(hJob,cName,"");
		}
		else if (returncode != 0)
		{
			dlgMemoField oDlg = new dlgMemoField(new XSharp.__Usual(oOwner), getFehlerText(returncode));
			oDlg.Show(3);
			c.Functions.LlJobClose(hJob );
			return XSharp.__Usual._NIL;
		}
		c.Functions.LlJobClose(hJob );
		return XSharp.__Usual._NIL;
	}
	public virtual XSharp.__Usual getFehlerText(int nFehlerNummer)
	{
		// The table below pairs each negative code with a German message. -998 is a notice rather
		// than an error, and the print loops rely on it.
		string cFehlerText = "";
		//http://www.combit.net/components/commercial/activex/devguide/help_array.asp
		XSharp.__Array errors = new XSharp.__Array(new XSharp.__Usual[]{ new XSharp.__Array(new XSharp.__Usual[]{(int)-1,"Es wurde eine Funktion mit einem Jobhandle als PARAMETER aufgerufen, das nicht mit LlJob- Open() erzeugt wurde."}),
			new XSharp.__Array(new XSharp.__Usual[]{(int)-2,"Pro Applikation darf nur ein Designerfenster geöffnet sein, Sie haben versucht, ein zweites zu öffnen"}),
			new XSharp.__Array(new XSharp.__Usual[]{(int)-3,"Einer Funktion, die den Objekttyp als PARAMETER benötigt, wurde ein ungültiger Typ übergeben. Gültige Typen: LL_PROJECT_LABEL, LL_PROJECT_LIST, LL_PROJECT_CARD"}),
			new XSharp.__Array(new XSharp.__Usual[]{(int)-4,"Es wurde eine Druckfunktion aufgerufen, obwohl noch kein Druckjob gestartet wurde."}),
			new XSharp.__Array(new XSharp.__Usual[]{(int)-5,"LlPrintSetBoxText() wurde aufgerufen, obwohl der Druckjob nicht mit LlPrintWithBoxStart() geöffnet wurde."}),
			new XSharp.__Array(new XSharp.__Usual[]{(int)-6,"LlPrintWithBoxStart() ist nicht multitaskingbzw. mutlithreadingfähig (macht auch kaum Sinn, mehrere Druckjobs parallel laufen zu lassen, da Windows die ABORTPROC im Druckertreiber nicht multitaskingfähig unterstützt)."}),
			new XSharp.__Array(new XSharp.__Usual[]{(int)-7,"LlPrint[G|S]etOption[String](), LlPrintReset- ProjectState(). Der Druckjob ist noch nicht gestartet"}),
			new XSharp.__Array(new XSharp.__Usual[]{(int)-10,"LlPrint[WithBox]Start(): Es existiert kein Objekt mit dem angegebenen Dateinamen. Identisch mit LL_ERR_NO_OBJECT"}),
			new XSharp.__Array(new XSharp.__Usual[]{(int)-11,"LlPrint[WithBox]Start(): Druckerjob konnte nicht gestartet werden, da kein Drucker-Device geöffnet werden konnte."}),
			new XSharp.__Array(new XSharp.__Usual[]{(int)-12,"Während des Druckens trat ein Fehler auf. Häufigste Ursache: Druckspooler voll, bzw. der vom Druckspooler benötigte Platz ist auf dem Laufwerk auf das TEMP zeigt nicht mehr vorhanden (Pro Seite kann je nach Druckauflösung und verwendeter Grafik ein Platzbedarf von einigen MB entstehen. Abhilfe schafft meist auch die Einstellung des Direktdrucks ohne Spooler). Mögliche Ursache bei Direktdruck: allg. Druckerfehler, Papierstau, etc."}),
			new XSharp.__Array(new XSharp.__Usual[]{(int)-13,"Eine Applikation kann nur einen Job öffnen."}),
			new XSharp.__Array(new XSharp.__Usual[]{(int)-14,"Diese DLL-Version benötigt Visual Basic."}),
			new XSharp.__Array(new XSharp.__Usual[]{(int)-15,"Bei Druckoptionen: kein Drucker verfügbar."}),
			new XSharp.__Array(new XSharp.__Usual[]{(int)-16,"Preview-Funktionen: bei LlPrint[WithBox]Start() wurde kein Preview-Mode eingestellt."}),
			new XSharp.__Array(new XSharp.__Usual[]{(int)-17,"LlPreviewDisplay(): Keine Preview-Dateien gefunden."}),
			new XSharp.__Array(new XSharp.__Usual[]{(int)-18,"NULL Zeiger als Parameter ist hier nicht gestattet, möglicherweise auch andere PARAMETER- Fehler. Bitte benutzen Sie den Debug- Modus zur Bestimmung des Fehlers."}),
			new XSharp.__Array(new XSharp.__Usual[]{(int)-19,"Neuer Expression-Modus: Ein Ausdruck in LlExprEvaluate() konnte nicht interpretiert werden."}),
			new XSharp.__Array(new XSharp.__Usual[]{(int)-20,"Unbekannter Ausdrucks-Modus in LlSetOption()."}),
			new XSharp.__Array(new XSharp.__Usual[]{(int)-22,"Die Projektdatei wurde nicht gefunden."}),
			new XSharp.__Array(new XSharp.__Usual[]{(int)-23,"In Ihrer Druckvorlage ist ein Fehler. Überprüfen Sie bitte im Designer, ob alle Feld- und Variablennamen und alle Ausdrücke korrekt sind. Der Designer zeigt Ihnen in aller Regel an, wenn ein Fehler in einem Ausdruck vorkommt."}),
			new XSharp.__Array(new XSharp.__Usual[]{(int)-24,"LlPrint[WithBox]Start(): Projektdatei hat falsches Format oder ist defekt."}),
			new XSharp.__Array(new XSharp.__Usual[]{(int)-25,"LlPrintEnableObject(): Der Objektname ist nicht korrekt."}),
			new XSharp.__Array(new XSharp.__Usual[]{(int)-27,"LlPrintEnableObject(): Es existiert kein Objekt mit diesem Objektnamen."}),
			new XSharp.__Array(new XSharp.__Usual[]{(int)-28,"wird von LlPrintStart() und LlPrintWithBoxStart() zurückgegeben, wenn ein Listen-Projekt gestartet werden soll, das kein Listenobjekt enthält. Wird nur im neuen Expression-Modus zurückgegeben." }),
			new XSharp.__Array(new XSharp.__Usual[]{(int)-29,"LlPrint[WithBox]Start(): Das Projekt besitzt keine Objekte, und leere Seiten kann man auch anders drucken!"}),
			new XSharp.__Array(new XSharp.__Usual[]{(int)-30,"LlPrintGetTextCharsPrinted(): Kein Textobjekt in diesem Projekt."}),
			new XSharp.__Array(new XSharp.__Usual[]{(int)-31,"LlPrintIsVariableUsed(), LlPrintIsFieldUsed(): Die angegebene Variable gibt es nicht." }),
			new XSharp.__Array(new XSharp.__Usual[]{(int)-32,"Feld-Funktionen wurden benutzt, obgleich das Projekt kein Tabellenprojekt ist." }),
			new XSharp.__Array(new XSharp.__Usual[]{(int)-33,"LlPrint[WithBox]Start(), LlDefineLayout(): Der Ausdruck-Modus der Projektdatei ist der neue Modus, eingestellt ist jedoch der alte Modus (siehe LlSetOption())." }),
			new XSharp.__Array(new XSharp.__Usual[]{(int)-34,"Funktion ist nur anwendbar, wenn der One- Table-Modus gewählt wurde (LL_OPTION_ ONLYONETABLE) (siehe LlSetOption())." }),
			new XSharp.__Array(new XSharp.__Usual[]{(int)-35,"Die bei LlGetVariableType() oder LlGetVariable- Contents() angegebene Variable wurde nicht definiert." }),
			new XSharp.__Array(new XSharp.__Usual[]{(int)-36,"Das bei LlGetFieldType() oder LlGetField- Contents() angegebene Feld wurde nicht definiert. " }),
			new XSharp.__Array(new XSharp.__Usual[]{(int)-37,"Die über die ID bei den Gruppierungs-Funktionen angegebene Sortierreihenfolge wurde nicht definiert." }),
			new XSharp.__Array(new XSharp.__Usual[]{(int)-38,"NOPRINTERCFG (-38) LlPrintCopyPrinterConfiguration(): Datei wurde nicht gefunden oder hat falsches Format" }),
			new XSharp.__Array(new XSharp.__Usual[]{(int)-39,"SAVEPRINTERCFG (-39) LlPrintCopyPrinterConfiguration(): Datei konnte nicht geschrieben werden: Problem mit Festplattenplatz oder Zugriffsrechten" }),
			new XSharp.__Array(new XSharp.__Usual[]{(int)-40,"RESERVED (-40) Reserviert" }),
			new XSharp.__Array(new XSharp.__Usual[]{(int)-41,"NOVALIDPAGES (-41) Die Storage-Datei enthält keine gültigen Seiten" }),
			new XSharp.__Array(new XSharp.__Usual[]{(int)-42,"NOTINHOSTPRINTERMODE (-42) Dieser Befehl kann nicht im HOSTPRINTERModus aufgerufen werden (z.B. LlSetPrinterIn- PrinterFile())" }),
			new XSharp.__Array(new XSharp.__Usual[]{(int)-43,"NOTFINISHED(-43) Ein oder mehrere Objekte sind noch nicht fertig gedruckt" }),
			new XSharp.__Array(new XSharp.__Usual[]{(int)-44,"BUFFERTOOSMALL(-44) Ll[G|S]etOptionString(), LlPrint[G|S]etOptionString(), ...: Ein übergebener Puffer ist nicht groß genug für die darin zu speichernden Daten." }),
			new XSharp.__Array(new XSharp.__Usual[]{(int)-45,"BADCODEPAGE (-45) LL_OPTION_CODEPAGE: Die Codepage ist nicht gültig (NLS nicht auf dem System installiert)."}),
			new XSharp.__Array(new XSharp.__Usual[]{(int)-46,"CANNOTCREATETEMPFILE(-46) Eine Temporärdatei konnte nicht erzeugt werden (falscher Temp-Pfad!)" }),
			new XSharp.__Array(new XSharp.__Usual[]{(int)-47,"NODESTINATION(-47) List & Label hat kein gültiges Ausgabemedium beim Start des Drucks (siehe LL_OPTIONSTRING_ EXPORTS_ALLOWED)" }),
			new XSharp.__Array(new XSharp.__Usual[]{(int)-99,"USER_ABORTED (-99) Der Benutzer unterbrach den Ausdruck." }),
			new XSharp.__Array(new XSharp.__Usual[]{(int)-100,"BAD_DLLS (-100) Die von List & Label benötigten DLLs sind nicht auf dem benötigten Stand." }),
			new XSharp.__Array(new XSharp.__Usual[]{(int)-101,"NO_LANG_DLL (-101) Die benötigte Sprach-DLL wurde nicht gefunden, und auch CM32L8@@.LNG ist nicht vorhanden." }),
			new XSharp.__Array(new XSharp.__Usual[]{(int)-102,"NO_MEMORY (-102) Zu wenig freier Speicher EXCEPTION (-104) Ein GPF ist innerhalb der Funktion aufgetreten. List & Label könnte bei der weiteren Ausführungen instabil sein.." }),
			new XSharp.__Array(new XSharp.__Usual[]{(int)-998,"LL_WRN_REPEAT_DATA (-998) Dies ist 'nur' ein Hinweis: momentaner Datensatz passte nicht mehr auf die Seite. Dieser Rückgabewert wird benötigt, um zu melden, dass die Seitenzahl auf den neuesten Stand gebracht werden muss und der momentane Datensatz erneut geschickt werden muss." }),
			new XSharp.__Array(new XSharp.__Usual[]{(int)-1000,"STG_NOSTORAGE (-1000) Die Datei ist keine List & Label-Preview-Datei" }),
			new XSharp.__Array(new XSharp.__Usual[]{(int)-1001,"STG_BADVERSION (-1001) Die Preview-Datei hat eine inkompatible Versionsnummer" }),
			new XSharp.__Array(new XSharp.__Usual[]{(int)-1002,"STG_READ (-1002) Fehler beim Lesen der Preview-Datei" }),
			new XSharp.__Array(new XSharp.__Usual[]{(int)-1003,"STG_WRITE (-1003) Fehler beim Schreiben der Preview-Datei" }),
			new XSharp.__Array(new XSharp.__Usual[]{(int)-1004,"STG_UNKNOWNSYSTEM (-1004) Unbekanntes Dateiformat für das Storage System" }),
			new XSharp.__Array(new XSharp.__Usual[]{(int)-1005,"STG_BADHANDLE (-1005) Falscher Parameter (Metafile-Handle ist ungültig)" }),
			new XSharp.__Array(new XSharp.__Usual[]{(int)-1006,"STG_ENDOFLIST (-1006) LlStgsysGetFilename(): Seite nicht vorhanden" }),
			new XSharp.__Array(new XSharp.__Usual[]{(int)-1007,"STG_BADJOB (-1007) LlStgsysXxxx(): Ungültiger Job-Index" }),
			new XSharp.__Array(new XSharp.__Usual[]{(int)-1008,"STG_ACCESSDENIED (-1008) Storage ist mit ReadOnly-Flag geöffnet worden und kann keinen Schreibzugriff zulassen" }),
			new XSharp.__Array(new XSharp.__Usual[]{(int)-1009,"STG_BADSTORAGE (-1009) interner Fehler des Preview-Files bzw. leeres File" }),
			new XSharp.__Array(new XSharp.__Usual[]{(int)-1010,"STG_CANNOTGETMETAFILE (-1010) LlStgsysDrawPage(): Metafile konnte nicht erzeugt werden (z.B. fehlerhafte Datei)" }) });
		cFehlerText = "";
		// The search is linear over every entry with no early exit, so for a duplicated code the
		// last match wins. A code that is not in the table leaves the message empty.
		for (int i = 1; i <= XSharp.RT.Functions.ALen(errors); i++)
		{
			XSharp.__Array aEl = (XSharp.__Array)errors[i-1];
			if (aEl[0] == (XSharp.__Usual)nFehlerNummer)
			{
				cFehlerText = (string)aEl[1];
			}
		}
		// The heading shows the code with its sign flipped. -998 gives "Fehler Nr.998", two CRLFs,
		// then the table text. -9, which is not in the table, gives "Fehler Nr.9" with an empty
		// body.
		cFehlerText = "Fehler Nr."+XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str((nFehlerNummer*-1)))+"\r\n\r\n"+cFehlerText;
		return cFehlerText;
	}
	[XSharp.Internal.ClipperCallingConvention(new string[] { "cDruckvorlagenFileNameAndPath" })]
	public virtual XSharp.__Usual getPreviewFileName([System.Runtime.CompilerServices.CompilerGenerated] params XSharp.__Usual[] args)
	{
	// Builds the path of the preview file for a layout file, in the temp folder held by a global.
	XSharp.__Usual cDruckvorlagenFileNameAndPath = (args != null? args.Length: 0) < 1? XSharp.__Usual._NIL: args[0];
		string cTempDir="", d="";
		// The folder value is used exactly as stored. The file part below keeps its leading
		// backslash, so no separator is added here.
		cTempDir = (string)brirevex.Functions.GetGlobal( m._dir_temp );
		// RAt returns the position of the last backslash, and SubStr starts there, so the
		// backslash is kept. For X:\a\liste.lst, d becomes \liste.lst.
		d = XSharp.RT.Functions.SubStr( cDruckvorlagenFileNameAndPath, XSharp.Core.Functions.RAt("\\",(string)cDruckvorlagenFileNameAndPath),XSharp.RT.Functions.Len(cDruckvorlagenFileNameAndPath) );
		// Everything up to and including the last dot is kept, and "LL" is appended: \liste.lst
		// becomes \liste.LL, placed after the temp folder. If there is no dot, RAt returns 0,
		// SubStr takes no characters, and only "LL" follows the folder.
		d = cTempDir+XSharp.RT.Functions.SubStr( d,1,XSharp.Core.Functions.RAt(".",d) )+"LL";
		// The computed path is written to the log before it is returned.
		c.Functions.logWrite( "Preview File: "+d );
		return d;
	}
	[XSharp.Internal.ClipperCallingConvention(new string[] { "oOwner", "oServer" })]
	public unsafe llDrucken([System.Runtime.CompilerServices.CompilerGenerated] params XSharp.__Usual[] args)
	{
	// oOwner must answer the Handle message; oServer may be left out.
	int argCount = args != null ? args.Length : 0;
	XSharp.__Usual oOwner = argCount >= 1? args[0] : XSharp.__Usual._NIL;
	XSharp.__Usual oServer = argCount >= 2? args[1] : XSharp.__Usual._NIL;
		// The dialog mode is set here once, and again before each design and print start in this
		// class.
		c.Functions.LlSetDlgboxMode(10250 );
		this.oOwnerHandle = (void*)XSharp.RT.Functions.__InternalSend(oOwner, "Handle", new XSharp.__Usual[0]);
		this.oOwner = XSharp.__Usual.ToObject(oOwner);
		// Without oServer, server and aSelection stay unset. DruckeLabel and DruckeListe need the
		// server assigned here, while the Design methods and LlInitJob receive their servers as
		// arguments.
		if(!XSharp.__Usual.__InexactEquals((XSharp.__Usual)(oServer), XSharp.__Usual._NIL))
		{
			server = (VO.DataServer) XSharp.__Usual.ToObject(oServer);
			// The server must expose an aSelection ivar. Its array reference is read once, so if
			// the server later assigns a different array, this object does not see it.
			aSelection = (XSharp.__Array)XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oServer), "aSelection");
		}
	}
	[XSharp.Internal.ClipperCallingConvention(new string[] { "hJob" })]
	public virtual XSharp.__Usual LlDefineAdditionalFields([System.Runtime.CompilerServices.CompilerGenerated] params XSharp.__Usual[] args)
	{
	XSharp.__Usual hJob = (args != null? args.Length: 0) < 1? XSharp.__Usual._NIL: args[0];
		// Defines a single field named "Datenpfad" whose content is the global read with
		// m._datadir, cast to string.
		c.Functions.LlDefineField((int)hJob,"Datenpfad", (string)brirevex.Functions.GetGlobal( m._datadir ) );
		return XSharp.__Usual._NIL;
	}
	[XSharp.Internal.ClipperCallingConvention(new string[] { "hJob", "oServer", "bAsField", "aField", "aType", "aLen", "aDec", "lChart", "oCXControl" })]
	public virtual XSharp.__Usual LlDefineChartData([System.Runtime.CompilerServices.CompilerGenerated] params XSharp.__Usual[] args)
	{
	int argCount = args != null ? args.Length : 0;
	XSharp.__Usual hJob = argCount >= 1? args[0] : XSharp.__Usual._NIL;
	XSharp.__Usual oServer = argCount >= 2? args[1] : XSharp.__Usual._NIL;
	XSharp.__Usual bAsField = argCount >= 3? args[2] : XSharp.__Usual._NIL;
	XSharp.__Usual aField = argCount >= 4? args[3] : XSharp.__Usual._NIL;
	XSharp.__Usual aType = argCount >= 5? args[4] : XSharp.__Usual._NIL;
	XSharp.__Usual aLen = (argCount < 6? XSharp.__Usual._NIL: args[5]);
	XSharp.__Usual aDec = (argCount < 7? XSharp.__Usual._NIL: args[6]);
	XSharp.__Usual lChart = argCount >= 8? args[7] : XSharp.__Usual._NIL;
	XSharp.__Usual oCXControl = argCount >= 9? args[8] : XSharp.__Usual._NIL;
		// Buffers created by String2Psz for variable names and contents are collected here. They
		// are released in finally, only after every definition in this call has been made.
		System.Collections.Generic.List<System.IntPtr> a = new System.Collections.Generic.List<System.IntPtr>();
		XSharp.__Usual type = default(XSharp.__Usual), content = default(XSharp.__Usual);
		try
		{
			// This variant is late-bound: each definition is sent by name to oCXControl instead of
			// being called directly. The loop counter is a usual and is passed straight to
			// FIELDGET.
			for (XSharp.__Usual i = (XSharp.__Usual)1; i <= XSharp.RT.Functions.ALen((XSharp.__Array)aField); i += (XSharp.__Usual)1)
			{
				if (XSharp.__Usual.__InexactEquals(aType[(int)i - 1], (XSharp.__Usual)"N"))
				{
					// Numeric values are sent as their Str text, with type code 134217728.
					type = (XSharp.__Usual)134217728;
					content = (XSharp.__Usual)XSharp.RT.Functions.Str(XSharp.RT.Functions.__InternalSend(oServer, "FIELDGET", new XSharp.__Usual[]{i}));
				}
				else if (XSharp.__Usual.__InexactEquals(aType[(int)i - 1], (XSharp.__Usual)"D"))
				{
					//Deklariert als äquivalente LL Datum, da cavo den 1.1.0001 nicht als DotNet-Datum darstellen kann
					type = (XSharp.__Usual)67108864;
					// Dates are sent as a number: the day difference from CToD("11.12.98"), plus
					// 2451158, formatted by Str. A date ten days after that reference gives
					// 2451168. The reference date is parsed by CToD, so it follows the current
					// date format setting.
					content = (XSharp.__Usual)XSharp.RT.Functions.Str((XSharp.__Usual)2451158 + (XSharp.RT.Functions.__InternalSend(oServer, "FIELDGET", new XSharp.__Usual[]{i}) - (XSharp.__Usual)XSharp.RT.Functions.CToD("11.12.98")));
				}
				else if (XSharp.__Usual.__InexactEquals(aType[(int)i - 1], (XSharp.__Usual)"L"))
				{
					type = (XSharp.__Usual)33554432;
					// Logical values become the text "FALSE" when the value equals false, and
					// "TRUE" for anything else.
					if (XSharp.__Usual.__InexactEquals(XSharp.RT.Functions.__InternalSend(oServer, "FIELDGET", new XSharp.__Usual[]{i}), (XSharp.__Usual)false))
					{
						content = (XSharp.__Usual)"FALSE";
					}
					else
					{
						content = (XSharp.__Usual)"TRUE";
					}
				}
				else if (XSharp.__Usual.__InexactEquals(aType[(int)i - 1], (XSharp.__Usual)"C"))
				{
					type = (XSharp.__Usual)268435456;
					content = (XSharp.__Usual)XSharp.Core.Functions.Trim((string)XSharp.RT.Functions.__InternalSend(oServer, "FIELDGET", new XSharp.__Usual[]{i}));
					// Only a character value in the first column also defines BARCODE_CODE39. Here
					// the trimmed value is sent without surrounding asterisks, into the variable
					// or field block according to bAsField.
					if (XSharp.__Usual.__InexactEquals(i, (XSharp.__Usual)1))
					{
						if (XSharp.__Usual.__InexactEquals(bAsField, (XSharp.__Usual)false))
						{
							XSharp.RT.Functions.__InternalSend(oCXControl, "LlDefineVariableExt", new XSharp.__Usual[]{hJob, "BARCODE_CODE39", (XSharp.__Usual)XSharp.Core.Functions.Trim((string)XSharp.RT.Functions.__InternalSend(oServer, "FIELDGET", new XSharp.__Usual[]{i})), (XSharp.__Usual)1073741828, (XSharp.__Usual)0});
						}
						else if (XSharp.__Usual.__InexactEquals(bAsField, (XSharp.__Usual)true))
						{
							XSharp.RT.Functions.__InternalSend(oCXControl, "LlDefineFieldExt", new XSharp.__Usual[]{hJob, "BARCODE_CODE39", (XSharp.__Usual)XSharp.Core.Functions.Trim((string)XSharp.RT.Functions.__InternalSend(oServer, "FIELDGET", new XSharp.__Usual[]{i})), (XSharp.__Usual)1073741828, (XSharp.__Usual)0});
						}
					}
				}
				else if (XSharp.__Usual.__InexactEquals(aType[(int)i - 1], (XSharp.__Usual)"M"))
				{
					type = (XSharp.__Usual)268435456;
					content = XSharp.RT.Functions.__InternalSend(oServer, "FIELDGET", new XSharp.__Usual[]{i});
				}
				// With bAsField false, the name and content are copied to PSZ buffers and defined
				// as a variable. With true, they are defined as a field, or as a chart field when
				// lChart is true.
				if (XSharp.__Usual.__InexactEquals(bAsField, (XSharp.__Usual)false))
				{
					XSharp.RT.Functions.__InternalSend(oCXControl, "LlDefineVariableExt", new XSharp.__Usual[]{hJob, (XSharp.__Usual)new XSharp.__Psz(XSharp.Internal.CompilerServices.String2Psz((string)aField[(int)i - 1], a)), (XSharp.__Usual)new XSharp.__Psz(XSharp.Internal.CompilerServices.String2Psz((string)content, a)), type, (XSharp.__Usual)0});
				}
				else if (XSharp.__Usual.__InexactEquals(bAsField, (XSharp.__Usual)true))
				{
					if (lChart == (XSharp.__Usual)true)
					{
						XSharp.RT.Functions.__InternalSend(oCXControl, "LlDefineChartFieldExt", new XSharp.__Usual[]{hJob, aField[(int)i - 1], content, type, (XSharp.__Usual)0});
					}
					else
					{
						XSharp.RT.Functions.__InternalSend(oCXControl, "LlDefineFieldExt", new XSharp.__Usual[]{hJob, aField[(int)i - 1], content, type, (XSharp.__Usual)0});
					}
				}
			}
			return XSharp.__Usual._NIL;
		}
		finally
		{
			// Frees every PSZ buffer created in the loop, whether the method returns normally or
			// throws.
			XSharp.Internal.CompilerServices.String2PszRelease(a);
		}
	}
	[XSharp.Internal.ClipperCallingConvention(new string[] { "hJob", "oServer", "bAsField", "aField", "aType", "aLen", "aDec", "lChart" })]
	public virtual unsafe XSharp.__Usual LlDefineData([System.Runtime.CompilerServices.CompilerGenerated] params XSharp.__Usual[] args)
	{
	int argCount = args != null ? args.Length : 0;
	XSharp.__Usual hJob = argCount >= 1? args[0] : XSharp.__Usual._NIL;
	XSharp.__Usual oServer = argCount >= 2? args[1] : XSharp.__Usual._NIL;
	XSharp.__Usual bAsField = argCount >= 3? args[2] : XSharp.__Usual._NIL;
	XSharp.__Usual aField = argCount >= 4? args[3] : XSharp.__Usual._NIL;
	XSharp.__Usual aType = argCount >= 5? args[4] : XSharp.__Usual._NIL;
	XSharp.__Usual aLen = (argCount < 6? XSharp.__Usual._NIL: args[5]);
	XSharp.__Usual aDec = (argCount < 7? XSharp.__Usual._NIL: args[6]);
	XSharp.__Usual lChart = argCount >= 8? args[7] : XSharp.__Usual._NIL;
		System.Collections.Generic.List<System.IntPtr> a = new System.Collections.Generic.List<System.IntPtr>();
		int type = 0;
		int i;
		int returncode = 0;
		string content;
		try
		{
			content="";
			// There is one definition per entry of aField. aType[i-1] picks the content format and
			// the type code, and aField[i-1] gives the name.
			for (i= 1; i <= XSharp.RT.Functions.ALen((XSharp.__Array)aField); i++)
			{
				if (XSharp.__Usual.__InexactEquals((XSharp.__Usual)(aType[i-1]), (XSharp.__Usual)("N")))
				{
					type = 134217728;
					// Numeric content is formatted by LlZahl, and dates below by LlDatum. The type
					// codes are 134217728 for N, 67108864 for D, 33554432 for L, and 268435456 for
					// C, M and any other letter.
					content = LlZahl(XSharp.RT.Functions.__InternalSend(oServer, "FIELDGET", new XSharp.__Usual[]{i}));
				}
				else if (XSharp.__Usual.__InexactEquals((XSharp.__Usual)(aType[i-1]), (XSharp.__Usual)("D")))
				{
					type = 67108864;
					content = LlDatum(XSharp.RT.Functions.__InternalSend(oServer, "FIELDGET", new XSharp.__Usual[]{i}));
				}
				else if (XSharp.__Usual.__InexactEquals((XSharp.__Usual)(aType[i-1]), (XSharp.__Usual)("L")))
				{
					type = 33554432;
					// Only a value equal to false gives "FALSE"; every other value is declared
					// "TRUE".
					if (XSharp.__Usual.__InexactEquals(XSharp.RT.Functions.__InternalSend(oServer, "FIELDGET", new XSharp.__Usual[]{i}), (XSharp.__Usual)false))
					{
						content = "FALSE";
					}
					else
					{
						content = "TRUE";
					}
				}
				else if (XSharp.__Usual.__InexactEquals((XSharp.__Usual)(aType[i-1]), (XSharp.__Usual)("C")))
				{
					type = 268435456;
					content = XSharp.Core.Functions.Trim((string)XSharp.RT.Functions.__InternalSend(oServer, "FIELDGET", new XSharp.__Usual[]{i}));
					// A character first column also defines BARCODE_CODE39, using the value with
					// trailing blanks trimmed and wrapped in asterisks: "4711   " becomes
					// "*4711*". It goes to the variable or field block according to bAsField.
					if (i == 1)
					{
						if (XSharp.__Usual.__InexactEquals((XSharp.__Usual)(bAsField), (XSharp.__Usual)(false)))
						{
							c.Functions.LlDefineVariableExt((int)hJob, "BARCODE_CODE39", "*" + XSharp.Core.Functions.Trim((string)XSharp.RT.Functions.__InternalSend(oServer, "FIELDGET", new XSharp.__Usual[]{i}))+"*", 1073741828, null);
						}
						else if (XSharp.__Usual.__InexactEquals((XSharp.__Usual)(bAsField), (XSharp.__Usual)(true)))
						{
							c.Functions.LlDefineFieldExt((int)hJob, "BARCODE_CODE39", "*" + XSharp.Core.Functions.Trim((string)XSharp.RT.Functions.__InternalSend(oServer, "FIELDGET", new XSharp.__Usual[]{i}))+"*", 1073741828, null);
						}
					}
				}
				else if (XSharp.__Usual.__InexactEquals((XSharp.__Usual)(aType[i-1]), (XSharp.__Usual)("M")))
				{
					type = 268435456;
					content = (string)XSharp.RT.Functions.__InternalSend(oServer, "FIELDGET", new XSharp.__Usual[]{i});
				}
				else
				{
					// A type letter other than N, D, L, C or M is sent as text made by AsString.
					type = 268435456;
					content = XSharp.RT.Functions.AsString(XSharp.RT.Functions.__InternalSend(oServer, "FIELDGET", new XSharp.__Usual[]{i}));
				}
				if (XSharp.__Usual.__InexactEquals((XSharp.__Usual)(bAsField), (XSharp.__Usual)(false)))
				{
					// returncode keeps only the result of the latest definition, and that value is
					// what the method returns.
					returncode = c.Functions.LlDefineVariableExt((int)hJob, (string)new XSharp.__Psz(XSharp.Internal.CompilerServices.String2Psz((string)aField[i-1], a)), (string)new XSharp.__Psz(XSharp.Internal.CompilerServices.String2Psz(content, a)), (int)type, null);
				}
				else if (XSharp.__Usual.__InexactEquals((XSharp.__Usual)(bAsField), (XSharp.__Usual)(true)))
				{
					// Chart fields are logged through LlDebugOutput each time one is defined.
					if (lChart == (XSharp.__Usual)(true))
					{
						returncode = c.Functions.LlDefineChartFieldExt((int)hJob, (string)aField[i - 1], content, (int)type, null);
						c.Functions.LlDebugOutput((int)0,"DefineChartFields" );
					}
					else
					{
						returncode = c.Functions.LlDefineFieldExt((int)hJob, (string)aField[i - 1], content, (int)type, null);
					}
				}
			}
			//jetzt noch medien definieren
			if (XSharp.RT.Functions.IsInstanceOf(XSharp.__Usual.ToObject(oServer), (string)m._dbmedien))
			{
				// For a server that is an instance of the class named by m._dbmedien, two extra
				// fields, INHALT and KURZBESCHR, are defined. Their values come from GetInhalt and
				// GetKurzbeschreibung, each given the value of the field named by m._mnummer. They
				// are defined as fields even when bAsField is false.
				type = 268435456;
				content = (string)XSharp.RT.Functions.__InternalSend(oServer, "GetInhalt", new XSharp.__Usual[]{XSharp.RT.Functions.__InternalSend(oServer, "FIELDGET", new XSharp.__Usual[]{(XSharp.__Usual)m._mnummer})});
				returncode = c.Functions.LlDefineFieldExt((int)hJob, "INHALT", content, (int)type, null);
				content = (string)XSharp.RT.Functions.__InternalSend(oServer, "GetKurzbeschreibung", new XSharp.__Usual[]{XSharp.RT.Functions.__InternalSend(oServer, "FIELDGET", new XSharp.__Usual[]{(XSharp.__Usual)m._mnummer})});
				returncode = c.Functions.LlDefineFieldExt((int)hJob, "KURZBESCHR", content, (int)type, null);
			}
			// Returns the result of the last definition call made, or 0 when aField is empty and
			// no extra fields apply.
			return (XSharp.__Usual)(returncode);
		}
		finally
		{
			XSharp.Internal.CompilerServices.String2PszRelease(a);
		}
	}
	[XSharp.Internal.ClipperCallingConvention(new string[] { "hJob", "oRecordSet", "bAsField", "lChart" })]
	public virtual unsafe XSharp.__Usual LlDefineDataADO([System.Runtime.CompilerServices.CompilerGenerated] params XSharp.__Usual[] args)
	{
	int argCount = args != null ? args.Length : 0;
	XSharp.__Usual hJob = argCount >= 1? args[0] : XSharp.__Usual._NIL;
	XSharp.__Usual oRecordSet = argCount >= 2? args[1] : XSharp.__Usual._NIL;
	XSharp.__Usual bAsField = argCount >= 3? args[2] : XSharp.__Usual._NIL;
	XSharp.__Usual lChart = argCount >= 4? args[3] : XSharp.__Usual._NIL;
		System.Collections.Generic.List<System.IntPtr> a = new System.Collections.Generic.List<System.IntPtr>();
		int type = 0;
		int i;
		int returncode = 0;
		string content;
		string cType;
		string cFieldname;
		try
		{
			content="";
			cType="";
			cFieldname="";
			// Before the recordset is read, the codeblock held in the global read with
			// m._errorblock is installed as the runtime error block.
			XSharp.RT.Functions.ErrorBlock((XSharp.Codeblock)brirevex.Functions.GetGlobal(m._errorblock));
			// The recordset's field collection is converted to an array. Each element supplies
			// Name, Type and DefinedSize for one column, in the same order FIELDGET uses by index.
			XSharp.__Array aFields = ((Xs2Ado.AdoFields)XSharp.__Usual.ToObject(XSharp.RT.Functions.__InternalSend(oRecordSet, "getFields", new XSharp.__Usual[0]))).AsArray();
			for (i= 1; i <= XSharp.RT.Functions.ALen(aFields); i++)
			{
				cType="";
				cFieldname = (string)XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(aFields[i-1]),"Name");
				uint nType = (uint)XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(aFields[i-1]),"Type");
				uint nLen = (uint)XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(aFields[i-1]),"DefinedSize");
				// ADO type numbers are mapped to the same letters LlDefineData uses, so the switch
				// below can format them the same way. Character types with DefinedSize over 255
				// become M: adVarWChar of size 300 gives M, while size 255 stays C.
				if (XSharp.RT.Functions.InList((XSharp.__Usual)(nType), 129, 202, 200, 130, 201, 203, 8))
				{
					// adBSTR, adVarChar, adChar, adVarWChar, adWChar,adLongVarWChar
					cType="C";
					if (nLen > 255)
					{
						cType="M";
					}
				}
				else if (XSharp.RT.Functions.InList((XSharp.__Usual)(nType), 16, 2, 3, 17, 18, 19, 20, 21))
				{
					//adTinyInt, adSmallInt, adInteger, adUnsignedTinyInt, adUnsignedSmallInt, adUnsignedInt,ADBIGINT,ADUNSIGNEDBIGINT
					cType="N";
				}
				else if (XSharp.RT.Functions.InList((XSharp.__Usual)(nType), 5, 4, 6, 14, 131, 139))
				{
					// adDouble, adSingle, adCurrency, adDecimal, adNumeric, adVarNumeric
					cType="N";
				}
				else if (XSharp.RT.Functions.InList((XSharp.__Usual)(nType), 7, 133))
				{
					// adDate, adDBDate
					cType="D";
				}
				else if (nType == 11)
				{
					//adBoolean
					cType="L";
				}
				else if (nType == 135)
				{
					//adDBTimeStamp
					cType="D";
				}
				else if (nType == 72)
				{
					//adGUID
					cType="C";
				}
				else if (XSharp.RT.Functions.InList((XSharp.__Usual)(nType), 128, 204, 205, 132))
				{
					//adBinary, adVarBinary, adLongVarBinary, adUserDefined
					cType="C";
					// Binary and user-defined types stay C below 255 and become M at 255 or more.
					// A size of exactly 255 is therefore M here, though character types of size
					// 255 stay C.
					if (nLen < 255)
					{
						cType="C";
					}
					else
					{
						cType="M";
					}
				}
				else if (nType == 134)
				{
					//adDBTime
					cType="C";
				}
				// A type matched by none of the lists leaves cType empty, so it falls to default
				// and is sent as AsString text with the text type code.
				switch (cType)
				{
					case "N":
					{
						type = 134217728;
						content = LlZahl(XSharp.RT.Functions.__InternalSend(oRecordSet, "FIELDGET", new XSharp.__Usual[]{i}));
						break;
					}
					case "D":
					{
						type = 67108864;
						content = LlDatum(XSharp.RT.Functions.__InternalSend(oRecordSet, "FIELDGET", new XSharp.__Usual[]{i}));
						break;
					}
					case "L":
					{
						type = 33554432;
						if (XSharp.__Usual.__InexactEquals(XSharp.RT.Functions.__InternalSend(oRecordSet, "FIELDGET", new XSharp.__Usual[]{i}), (XSharp.__Usual)false))
						{
							content = "FALSE";
						}
						else
						{
							content = "TRUE";
						}
						break;
					}
					case "C":
					{
						type = 268435456;
						content = XSharp.Core.Functions.Trim((string)XSharp.RT.Functions.__InternalSend(oRecordSet, "FIELDGET", new XSharp.__Usual[]{i}));
						// For a first column of type C, BARCODE_CODE39 is defined with the value
						// wrapped in asterisks, as in LlDefineData. In field mode, a forced
						// collection runs first.
						if (i == 1)
						{
							if (XSharp.__Usual.__InexactEquals(bAsField, (XSharp.__Usual)false))
							{
								c.Functions.LlDefineVariableExt((int)hJob, "BARCODE_CODE39", "*" + XSharp.Core.Functions.Trim((string)XSharp.RT.Functions.__InternalSend(oRecordSet, "FIELDGET", new XSharp.__Usual[]{i}))+"*", 1073741828, null);
							}
							else if (XSharp.__Usual.__InexactEquals(bAsField, (XSharp.__Usual)true))
							{
								XSharp.RT.Functions.CollectForced();
								c.Functions.LlDefineFieldExt((int)hJob, "BARCODE_CODE39", "*" + XSharp.Core.Functions.Trim((string)XSharp.RT.Functions.__InternalSend(oRecordSet, "FIELDGET", new XSharp.__Usual[]{i}))+"*", 1073741828, null);
							}
						}
						break;
					}
					case "M":
					{
						type = 268435456;
						content = (string)XSharp.RT.Functions.__InternalSend(oRecordSet, "FIELDGET", new XSharp.__Usual[]{i});
						break;
					}
					default:
					{
						type = 268435456;
						content = XSharp.RT.Functions.AsString(XSharp.RT.Functions.__InternalSend(oRecordSet, "FIELDGET", new XSharp.__Usual[]{i}));
						break;
					}
				}
				// Names come from the recordset field's Name, not from a passed array. Variables
				// go through PSZ buffers, while fields and chart fields take the string directly.
				if (XSharp.__Usual.__InexactEquals(bAsField, (XSharp.__Usual)false))
				{
					returncode = c.Functions.LlDefineVariableExt((int)hJob, (string)new XSharp.__Psz(XSharp.Internal.CompilerServices.String2Psz(cFieldname, a)), (string)new XSharp.__Psz(XSharp.Internal.CompilerServices.String2Psz(content, a)), (int)type, null);
				}
				else if (XSharp.__Usual.__InexactEquals(bAsField, (XSharp.__Usual)true))
				{
					if (lChart == (XSharp.__Usual)(true))
					{
						returncode = c.Functions.LlDefineChartFieldExt((int)hJob, cFieldname, content, (int)type, null);
						c.Functions.LlDebugOutput((int)0,"DefineChartFields" );
					}
					else
					{
						returncode = c.Functions.LlDefineFieldExt((int)hJob, cFieldname, content, (int)type, null);
					}
				}
			}
			// As in LlDefineData, only the result of the last definition is returned.
			return (XSharp.__Usual)(returncode);
		}
		finally
		{
			XSharp.Internal.CompilerServices.String2PszRelease(a);
		}
	}
	[XSharp.Internal.ClipperCallingConvention(new string[] { "cVorlagenFile", "aVariableServer", "aFieldServer", "lDesign" })]
	public virtual unsafe XSharp.__Usual LlInitJob([System.Runtime.CompilerServices.CompilerGenerated] params XSharp.__Usual[] args)
	{
	int argCount = args != null ? args.Length : 0;
	XSharp.__Usual cVorlagenFile = argCount >= 1? args[0] : XSharp.__Usual._NIL;
	XSharp.__Usual aVariableServer = argCount >= 2? args[1] : XSharp.__Usual._NIL;
	XSharp.__Usual aFieldServer = argCount >= 3? args[2] : XSharp.__Usual._NIL;
	XSharp.__Usual lDesign = argCount >= 4? args[3] : XSharp.__Usual._NIL;
		int returncode = 0;
		int hJob;
		// The job is opened and the variable block started before any server is registered, so the
		// first loop's definitions land in that block.
		hJob = (int)openJob();
		c.Functions.LlDefineVariableStart(hJob);
		// Each row is {server, aField, aType, aLen, aDec}. RegisterServer replaces elements 1 to 4
		// with arrays built from the server's DbStruct, so the server in element 0 decides what
		// gets defined.
		for (int i = 1; i <= XSharp.RT.Functions.ALen((XSharp.__Array)aVariableServer); i++)
		{
			// false here, and true for the field servers below, reaches LlDefineData as bAsField:
			// variable servers become variables and field servers become table fields.
			this.RegisterServer(hJob,new XSharp.__Usual(this),aVariableServer[i-1][0],false,aVariableServer[i-1][1],aVariableServer[i-1][2],aVariableServer[i-1][3],aVariableServer[i-1][4]);
		}
		c.Functions.LlDefineFieldStart(hJob);
		for (int i = 1; i <= XSharp.RT.Functions.ALen((XSharp.__Array)aFieldServer); i++)
		{
			this.RegisterServer(hJob,new XSharp.__Usual(this),aFieldServer[i-1][0],true,aFieldServer[i-1][1],aFieldServer[i-1][2],aFieldServer[i-1][3],aFieldServer[i-1][4]);
		}
		// With lDesign true, the layout editor opens with type value 2 and the job is closed right
		// afterwards.
		if ((bool)lDesign)
		{
			c.Functions.LlDefineLayout(hJob, oOwnerHandle, "Vorlage bearbeiten", 2, (string)cVorlagenFile );
			c.Functions.LlJobClose(hJob );
		}
		else
		{
			// Otherwise the print is started with type value 2 and flag 0x0200, but nothing is
			// printed here. The open handle is returned so the caller can print and close it.
			returncode = c.Functions.LlPrintStart(hJob,(uint)2 , (string)cVorlagenFile , 0x0200,0);
			if (returncode != 0)
			{
				// When the start fails, the error text is shown with the raw owner handle as
				// owner, the job is closed, and -1 is returned instead of a handle.
				dlgMemoField oDlg = new dlgMemoField((XSharp.__Usual)oOwnerHandle, getFehlerText(returncode));
				oDlg.Show(3);
				c.Functions.LlJobClose(hJob );
				return (int)-1;
			}
		}
		if (returncode < 0)
		{
			return returncode;
		}
		return hJob;
	}
	[XSharp.Internal.ClipperCallingConvention(new string[]{})]
	public virtual XSharp.__Usual openJob([System.Runtime.CompilerServices.CompilerGenerated] params XSharp.__Usual[] args)
	{
		// Every method that works with a job gets its handle here. Option 99 is set to 0 on each
		// new job before any definition is made.
		int hJob = (int)c.Functions.ps_LlJobOpen(0);
		//las mal im Quelltext übergeben und nicht aus Sys_INI lesen...
		c.Functions.LlSetOption((int)hJob, (int)99,0);
		return hJob;
	}
	[XSharp.Internal.ClipperCallingConvention(new string[] { "hJob", "oLL", "oServer", "lAsVariable", "aField", "aType", "aLen", "aDec" })]
	public virtual XSharp.__Usual RegisterServer([System.Runtime.CompilerServices.CompilerGenerated] params XSharp.__Usual[] args)
	{
	int argCount = args != null ? args.Length : 0;
	XSharp.__Usual hJob = argCount >= 1? args[0] : XSharp.__Usual._NIL;
	XSharp.__Usual oLL = argCount >= 2? args[1] : XSharp.__Usual._NIL;
	XSharp.__Usual oServer = argCount >= 3? args[2] : XSharp.__Usual._NIL;
	XSharp.__Usual lAsVariable = argCount >= 4? args[3] : XSharp.__Usual._NIL;
	XSharp.__Usual aField = argCount >= 5? args[4] : XSharp.__Usual._NIL;
	XSharp.__Usual aType = argCount >= 6? args[5] : XSharp.__Usual._NIL;
	XSharp.__Usual aLen = argCount >= 7? args[6] : XSharp.__Usual._NIL;
	XSharp.__Usual aDec = argCount >= 8? args[7] : XSharp.__Usual._NIL;
		try
		{
			// The arguments passed in are discarded. All four arrays are rebuilt with FCount slots
			// and filled from DbStruct columns 0 to 3 in order.
			aField = XSharp.RT.Functions.Array(XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oServer), "FCount"));
			aType = XSharp.RT.Functions.Array(XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oServer), "FCount"));
			aLen = XSharp.RT.Functions.Array(XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oServer), "FCount"));
			aDec = XSharp.RT.Functions.Array(XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oServer), "FCount"));
			XSharp.__Array aDBStruct = (XSharp.__Array)XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oServer), "DbStruct");
			for (int i = 1; i <= XSharp.RT.Functions.ALen(aDBStruct); i++)
			{
				aField[i-1] = aDBStruct[i-1][0];
				aType[i-1] = aDBStruct[i-1][1];
				aLen[i-1] = aDBStruct[i-1][2];
				aDec[i-1] = aDBStruct[i-1][3];
			}
			// LlDefineData is called late-bound on oLL, which LlInitJob passes as this object.
			// lAsVariable fills the bAsField slot and aDec fills aDec, and lChart is left out.
			XSharp.RT.Functions.__InternalSend(oLL, "LlDefineData", new XSharp.__Usual[]{hJob, oServer, lAsVariable, aField, aType, aLen, aDec});
		}
		finally
		{
			// The rebuilt arrays are copied back into the argument array, but only into slots the
			// caller actually passed; slots that were not passed stay untouched.
			if (argCount >= 5)
				args[4] = aField;
			if (argCount >= 6)
				args[5] = aType;
			if (argCount >= 7)
				args[6] = aLen;
			if (argCount >= 8)
				args[7] = aDec;
		}
		return XSharp.__Usual._NIL;
	}
}
