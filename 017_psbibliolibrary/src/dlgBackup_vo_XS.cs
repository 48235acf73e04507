/*
 * Zips a list of files into a temporary archive and then copies that archive in chunks onto a
 * target drive, asking for a new medium whenever one fills up. Show fills Files, checks free space
 * on the temp drive, hands the paths to the zip control and shows the form. The Shown event then
 * runs DoBackup once. The Cancel button, the copy loop and the zip progress callback share
 * lNeedCancel, lCompressing and lCopying. While work runs, a click only sets lNeedCancel, which
 * the copy loop reads and OnFabZipProgress returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using XSharp;
using XSharp.RT;
using XSharp.Internal;
using static XSharp.Internal.CompilerServices;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;
using static VOGUIClasses.Functions;
using static FabTools.Functions;
using static brirevex.Functions;
using static VOWin32APILibrary.Functions;
using static c.Functions;
using System.Drawing;
using VO;
using VOWin32APILibrary;
using FabTools;
using FabPaintLib;
using FabZip.WinForms;
using FabZip;
using System.Windows.Forms.VisualStyles;

public class dlgBackup_vo_XS : Form
{// declarations 
    protected Label oWork;

    protected Label oFileText;

    protected FabZipFileCtrl ofabZipCtrl;

    protected Button opshAbbrechen;

    protected ProgressBar oProgressBar1;

    /// <summary>
    /// Holds either a string or an array of paths; Show swaps a string for a one-element array
    /// before it sums the file sizes.
    /// </summary>
    public __Usual Files = __Usual._NIL;

    public string Drive = "";

    public string Target = "";

    public string TempFile = "";

    protected bool lNeedCancel;

    /// <summary>
    /// String flag rather than bool: "F" until DoBackup starts, then "T".
    /// </summary>
    protected string lAlreadyExposed = "";

    protected bool lCompressing;

    protected bool lCopying;

    public bool Debug;

    public bool lDeleteFiles;

    public string TargetPath = "";
	// constructor code 


	[ClipperCallingConvention(new string[] { })]
public dlgBackup_vo_XS(params __Usual[] args) : base()
        { 
            

    this.InitializeForm();
			// "F" lets the first Shown event start DoBackup; DoBackup sets it to "T" so later
			// Shown events do nothing.
			this.lAlreadyExposed = "F"; 
	return; }


	[ClipperCallingConvention(new string[] { })]
public virtual void InitializeForm(params __Usual[] args)
        { 
			this.oWork = new System.Windows.Forms.Label();
			this.oFileText = new System.Windows.Forms.Label();
			this.ofabZipCtrl = new FabZip.WinForms.FabZipFileCtrl();
			this.opshAbbrechen = new System.Windows.Forms.Button();
			this.oProgressBar1 = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// dlgBackup_vo_XS
			// 
			this.ClientSize = new System.Drawing.Size(520, 144);
			this.Location = new System.Drawing.Point(100, 100);
			this.Name = "dlgBackup_vo_XS";
			this.Shown += new System.EventHandler(this.dlgBackup_vo_XSShown);
			this.Text = "Sicherung";
			// 
			// Work
			// 
			this.oWork.Location = new System.Drawing.Point(16, 32);
			this.oWork.Name = "Work";
			this.oWork.Size = new System.Drawing.Size(384, 23);
			this.oWork.TabIndex = 4;
			this.oWork.Text = "Label";
			this.Controls.Add(this.oWork);
			// 
			// FileText
			// 
			this.oFileText.Location = new System.Drawing.Point(16, 56);
			this.oFileText.Name = "FileText";
			this.oFileText.Size = new System.Drawing.Size(100, 23);
			this.oFileText.TabIndex = 3;
			this.oFileText.Text = "Label";
			this.Controls.Add(this.oFileText);
			// 
			// fabZipCtrl
			// 
			this.ofabZipCtrl.Location = new System.Drawing.Point(16, 0);
			this.ofabZipCtrl.Name = "fabZipCtrl";
			this.ofabZipCtrl.Size = new System.Drawing.Size(100, 23);
			this.ofabZipCtrl.TabIndex = 2;
			this.ofabZipCtrl.Text = "Label";
			this.Controls.Add(this.ofabZipCtrl);
			// 
			// pshAbbrechen
			// 
			this.opshAbbrechen.Location = new System.Drawing.Point(208, 112);
			this.opshAbbrechen.Name = "pshAbbrechen";
			this.opshAbbrechen.Size = new System.Drawing.Size(75, 23);
			this.opshAbbrechen.TabIndex = 1;
			this.opshAbbrechen.Text = "Button";
			// A lambda is used because pshAbbrechen takes params arguments and does not match the
			// EventHandler signature.
			this.opshAbbrechen.Click += (s, ev) => this.pshAbbrechen();
			this.Controls.Add(this.opshAbbrechen);
			// 
			// ProgressBar1
			// 
			this.oProgressBar1.Location = new System.Drawing.Point(24, 72);
			this.oProgressBar1.Name = "ProgressBar1";
			this.oProgressBar1.Size = new System.Drawing.Size(352, 23);
			this.oProgressBar1.TabIndex = 0;
			this.Controls.Add(this.oProgressBar1);
			this.ResumeLayout();
 return; }




	[ClipperCallingConvention(new string[] { })]
public virtual __Usual DoBackup(params __Usual[] args)
        { 
	  // Collects the unmanaged strings allocated by String2Psz so that the finally block can
	  // release all of them.
	  System.Collections.Generic.List<IntPtr> _GCSLp0=new System.Collections.Generic.List<IntPtr>();
	  try {
		int e;
		string t;
		uint r;
		IntPtr i;
		IntPtr l;
		__Float x;
		uint y;
		uint o;
		uint @as;
		uint by;
		IntPtr cx;
		int cy;
		FabArray @do;
		int el;
		t = "";
		e = 0;
		// Win32 drive type of Drive; it is compared with 2 (removable) before target files are
		// deleted.
		cy = (int)VOWin32APILibrary.Functions.GetDriveType(new __Psz(String2Psz(this.Drive,_GCSLp0)));
		r = 0u;
		ofabZipCtrl.ZipFile.AddOptions.DirNames = true;
		// Set before any work, so a repeated Shown event cannot start a second backup.
		this.lAlreadyExposed = "T";
		lCompressing = true;
		this.oWork.Text = "Komprimiere";
		// A leftover temp file is erased first; if it cannot be erased, the dialog closes and
		// nothing is copied.
		if (File(this.TempFile))
		{
			//Wenn temporäre Datei schon existiert, lösche sie
			logWrite("Backup: Alte Temp-Datei existiert - " + this.TempFile);
			if (!(FErase((string)new __Psz( String2Psz(this.TempFile,_GCSLp0)))))
			{
				this.Close();
				logWrite("Konnte Datei nicht löschen!!");
				return __Usual._NIL;
			}
		}
		// FabArray is 1-based, hence el runs from 1 to Len inclusive.
		@do = ofabZipCtrl.ZipFile.Contents;
		for (el = 1; el <= @do.Len; el = checked(el + 1))
		{
			ofabZipCtrl.ZipFile.FilesArg.Add((string)@do.Get((uint)el));
		}
		FehlerBox("§§§!Hier nochmal checken!");
		lCompressing = false;
		if (lNeedCancel)
		{
			logWrite("Cancel aufgerufen");
			this.Close();
		}
		lCopying = true;
		this.oWork.Text = "Kopiere auf Datenträger";
		this.oFileText.Text = (string)this.Target;
		this.oProgressBar1.Maximum = 100;
		this.oProgressBar1.Minimum = 0;
		this.oProgressBar1.Step = 1;
		this.oProgressBar1.Value = 1;
		logWrite("Kopiere auf Datenträger");
		logWrite("Target: " + this.oFileText.Text);
		// o is the total zip size and by the bytes still to copy; by only falls as chunks are
		// written.
		o = (uint)new FileSpec((__Usual)ofabZipCtrl.ZipFile.FileName).Size;
		logWrite("Zip ist: " + ofabZipCtrl.ZipFile.FileName);
		logWrite("Größe: " + Str((__Usual)o));
		l = FOpen((string)ofabZipCtrl.ZipFile.FileName);
		if (l == F_ERROR)
		{
			this.Close();
			logWrite("BACKUP_ERROR_OPENTEMP");
			return __Usual._NIL;
		}
		// 32000-byte buffer, matching the largest chunk size below; freed after the copy loop.
		cx = MemAlloc(32000u);
		by = o;
		// One pass per target medium; a pass ends when the medium is full, the source is done or
		// an error or cancel occurs.
		while (by > 0u)
		{
			// Exec(1) processes pending window messages so the Cancel button stays responsive
			// during the copy.
			GetAppObject().Exec(1);
			if (!FabIsDiskReady((string)this.Drive))
			{
				logWrite("Disk nicht 'ready'");
				// Error 31 is reported as an unformatted medium; any other failure gets the
				// generic not-ready message.
				if (GetLastError() == 31u)
				{
					c.Functions.FabMessageStop("Datenträger ist nicht formatiert.");
					this.lNeedCancel = true;
					break;
				}
				FabMessageAlert("Fehler", "Datenträger ist nicht zum schreiben bereit.");
				logWrite("Datenträger nicht zum Schreiben bereit");
				this.lNeedCancel = true;
				break;
			}
			if (cy == 2 && this.lDeleteFiles)
			{
				FabDeleteFiles(this.Target,(__Usual)"*.*");
				logWrite("Lösche Files auf " + this.Target);
			}
			// The hour and minute come from Time24, e.g. "14:05:33" gives "14" and "05", so the
			// name ends in "14.05 Uhr.zip".
			t = PathCorrect((__Usual)this.TargetPath)+"\\Sicherung vom "+DToC(Today())+" "+SubStr3(Time24(),(uint)1,(uint)2)+"."+SubStr3(Time24(),(uint)4,(uint)2)+" Uhr.zip";
			logWrite("cFile: " + t);
			if (File(t))
			{
				logWrite(t + " existiert");
				if (! c.Functions.FabMessageYesNo((__Usual)"Im Zielverzeichnis besteht bereits eine Sicherung von heute mit genau dieser Uhrzeit. Soll diese überschrieben werden?",(__Usual)"Überschreiben?",(__Usual)2))
				{
					lNeedCancel = true;
					break;
				}
			}
			// The file actually created is Target with ".zip" appended, replacing the name built
			// above.
			t = this.Target + ".zip";
			logWrite("cFile ist jetzt " + t);
			i = FCreate((string)t);
			if (i != F_ERROR)
			{
				// x counts the free bytes on the medium and is reduced by every chunk written.
				x = (__Float)DiskFree((string)this.Drive);
				uint cb;
				cb = by;
				while (x > 0 && by > 0u && ! this.lNeedCancel)
				{
					// Only a source remainder smaller than the free space is copied; otherwise the
					// user is asked to change the medium, and Cancel sets lNeedCancel.
					if ((__Float)by >= x)
					{
						if (! c.Functions.FabMessageOkCancel((__Usual)"Datenträger voll",(__Usual)"Der Speicherplatz auf dem Datenträger reicht nicht aus. Bitte wechseln...",(__Usual)1))
						{
							this.lNeedCancel = true;
						}
						break; // exit from while
					}
					else
					{
						// Chunk = min(32000, by, x); e.g. by=40000 with ample space copies 32000,
						// then 8000, leaving by=0.
						@as = (uint)Min((__Usual)32000, Min((__Usual)by,(__Usual)x));
						y = FRead3(l, cx, @as);
						if (FError() != 0u)
						{
							FabMessageAlert("Kann Quelldatei nicht lesen.\r\nOperation abgebrochen.", "Fehler");
							e = -4;
							break; // exit from while
						}
						FWrite3(i, cx, y);
						if (FError() != 0u)
						{
							FabMessageAlert("Kann nicht auf den Datenträger schreiben.\r\nBitte wechseln Sie den Datenträger oder überprüfen Sie Ihre Schreibrechte.", "Fehler");
							logWrite("Kann nicht auf den Datenträger schreiben.");
							// Rewinds the source to where this medium's part began (o - cb) and
							// restores by, so the next pass rewrites that part from its start.
							FSeek3(l, (int)(o - cb), FS_SET);
							by = cb;
							break; // exit from while
						}
						by = checked(by-y);
						x -= (__Float)y;
						// Progress is the percentage of bytes written so far out of o.
						oProgressBar1.Value = (int)FabGetPercent(o-by,o);
						GetAppObject().Exec(1);
					}
				}
				FClose(i);
				// x reaches exactly 0 only when the last chunk filled the medium; r then counts
				// media, so the first prompt asks for medium #1.
				if (x == 0)
				{
					r = checked(r+1u);
					lNeedCancel = (! c.Functions.FabMessageOkCancel((__Usual)("Der Datenträger ist voll. Bitte Datenträger #"+NTrim((__Usual)r)+"\r\nin das Laufwerk "+this.Drive+" einlegen."),(__Usual)"Kopiere",(__Usual)1));
					logWrite("Voller Datenträger");
				}
			}
			else
			{
				logWrite("Fehler beim Erzeugen der Datei " + t);
				FabMessageAlert("Fehler beim Erzeugen der Datei.\r\nBitte entfernen Sie den Datenträger.", "Fehler");
				e = -3;
				break; // exit from while
			}
			if (lNeedCancel || e != 0)
			{
				break; // exit from while
			}
		}
		// Cleanup runs whatever the outcome: the source closes, the temp zip is erased and the
		// buffer is freed.
		FClose(l);
		lCopying = false;
		FErase((string)new __Psz( String2Psz(ofabZipCtrl.ZipFile.FileName,_GCSLp0)));
		MemFree(cx);
		// Every branch closes the dialog; only the log entry differs.
		if (lNeedCancel)
		{
			this.Close();
		}
		else
		{
			if (e != 0)
			{
				logWrite("Backup-Error");
				this.Close();
			}
			else
			{
				logWrite("Backup-Success");
				this.Close();
			}
		}
		return __Usual._NIL;
	  }
	  finally {
		// Frees the unmanaged strings even when a return or exception leaves the try block.
		String2PszRelease(_GCSLp0);
	  }
        }

/// <summary>
/// Handles NEW, UPDATE and END progress events from the zip control for one file and returns the
/// shared cancel flag.
/// </summary>
virtual public __Usual OnFabZipProgress(object oCtrl,__Symbol symEvent,string cFile,long nSize) 
{
		if (symEvent == new __Symbol("NEW"))
		{
			// Forward slashes are turned into backslashes for display only.
			cFile = StrTran((__Usual)cFile,(__Usual)"/",(__Usual)"\\");
			this.oFileText.Text = cFile;
			this.oProgressBar1.Minimum = 1;
			this.oProgressBar1.Maximum = 10;
			this.oProgressBar1.Step = 1;
			this.oProgressBar1.Value = 1;
			// One bar step per 32768 bytes: nSize=100000 gives 3 steps, while nSize=20000 gives 0,
			// so Maximum becomes 1.
			if ((int)Integer((__Usual)((__Float)nSize/(__Float)32768)) > 1)
			{
				this.oProgressBar1.Maximum = (int)Integer((__Usual)((__Float)nSize/(__Float)32768));
			}
			else
			{
				this.oProgressBar1.Maximum = 1;
			}
			// Files under 32768 bytes get their single step at once.
			if (nSize<32768L)
			{
				this.oProgressBar1.PerformStep();
			}
		}
		else
		{
			if (symEvent == new __Symbol("UPDATE"))
			{
				// Steps stop at Maximum, so more UPDATE events than estimated do not overflow the
				// bar.
				if (this.oProgressBar1.Value < this.oProgressBar1.Maximum)
				{
					this.oProgressBar1.PerformStep();
				}
			}
			else
			{
				if (symEvent == new __Symbol("END"))
				{
					this.oFileText.Text = "";
					this.oProgressBar1.Minimum = 1;
					this.oProgressBar1.Maximum = 10;
					this.oProgressBar1.Step = 1;
					this.oProgressBar1.Value = 1;
				}
			}
		}
		// Processes pending messages, so a Cancel click can be seen in the return value.
		GetAppObject().Exec(1);
		return this.lNeedCancel;
	}

	[ClipperCallingConvention(new string[] { })]
public virtual __Usual pshAbbrechen(params __Usual[] args)
        { 
		// While compressing or copying, Cancel only raises the flag, so the running loop can clean
		// up itself; otherwise the dialog closes at once.
		if (lCompressing || lCopying)
		{
			lNeedCancel = true;
		}
		else
		{
			this.Close();
		}
		return __Usual._NIL;
        }

	[ClipperCallingConvention(new string[] { })]
public virtual void Show(params __Usual[] args)
	  { 
		string e;
		e = "";
		logWrite("Starte dlgBackup:Show()");
		if (Empty((__Usual)this.TempFile))
		{
				string lcString = (string)GetGlobal(new __Symbol("DIR_TEMP"));
				// GetTempFileName creates an empty file, so DoBackup finds it existing and erases
				// it before use.
				e = System.IO.Path.GetTempFileName();
				this.TempFile = e;
				logWrite("self:TempFile=" + e);
		}
		VO.FileSpec loFile;
		uint l;
		uint i;
		int o;
		if (!Empty((__Usual)this.TempFile))
		{
			logWrite("self:tempfile nicht leer");
			ofabZipCtrl.ZipFile.FileName = this.TempFile;
			// A string in Files is replaced by an array holding only the medien folder under
			// DATADIR.
			if (IsString((__Usual)this.Files))
			{
				logWrite((__Usual)"self:Files=" + this.Files);
				this.Files = new __Array();
				AAdd((__Array)this.Files,(__Usual)(PathCorrect((__Usual) GetGlobal(new __Symbol("DATADIR")))+"\\datenbanken\\medien"));
				logWrite("Array1 ist: "+Array2String((__Usual)this.Files,(__Usual)"; "));
			}
			l = 0u;
			for (i = 1u; i <= ALen((__Array)this.Files); i = checked(i+1u))
			{
				loFile = new VO.FileSpec(((IIndexer)this.Files)[(int)i-1]);
				// l sums the sizes of all Files entries.
				l = (uint)((__Usual)l+loFile.Size);
			}
			VO.FileSpec tmpFile=new VO.FileSpec((__Usual)this.TempFile);
			// Needs the total plus 60000 bytes free on the temp drive, e.g. 1,000,000 bytes of
			// files require 1,060,000.
			if (DiskFree((string)((string)tmpFile.Drive)) >= (long)(ulong)checked(l+60000u))
			{
				logWrite("Übergebe Dateiliste an FabZipCtrl");
				for (int index = 1, upper = (int)ALen((__Array)this.Files);index<=(long)(ulong)upper;index= (int)(long)((long)(ulong)index+1))
				{
					ofabZipCtrl.ZipFile.FilesArg.Add((string)((IIndexer)this.Files)[index - 1]);
				}
				logWrite("Array2 ist: "+Array2String((__Usual)this.Files,(__Usual)"; "));
				// The form is shown only when space suffices; if not, Shown never fires and
				// DoBackup never runs.
				base.Show();
				o = 0;
			}
			else
			{
				logWrite("Nicht genügend Speicherplatz für die temporäre Datei");
				FabMessageAlert("Nicht genügend Speicherplatz für die temporäre Datei.", "Fehler");
				o = -1;
			}
		}
		else
		{
			o = -1;
		}
	  }

	public virtual void dlgBackup_vo_XSShown(object sender, EventArgs e)
	{
		// Runs the backup only on the first Shown event.
		if (lAlreadyExposed == "F")
			DoBackup();
	}
}
