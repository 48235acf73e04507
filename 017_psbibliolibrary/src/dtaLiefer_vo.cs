/*
 * Declares the controls of a data-entry window on top of dtaGeneral: six sleSelnovio edit fields
 * with matching FixedText labels, five push buttons and a group box. The get overrides hand the
 * buttons and the tab control to dtaGeneral through its overridable properties.
 */
using System.Windows.Forms;
using XSharp;
using XSharp.RT;
using VO;
using VOWin32APILibrary;
using FabTools;
using XSharp.RDD;

public class dtaLiefer_vo : dtaGeneral
{
  public sleSelnovio oDCLIEFNAME;
  public sleSelnovio oDCZUSATZ;
  public sleSelnovio oDCSTRASSE;
  public sleSelnovio oDCPLZ;
  public sleSelnovio oDCORT;
  public sleSelnovio oDCEMAIL;
  public PushButton oCCpshBearbeiten;
  public PushButton oCCpshAbbrechen;
  public PushButton oCCpshNeu;
  public PushButton oCCpshLoeschen;
  public PushButton oCCpshSchliessen;
  public FixedText oDCSC_LIEFNAME;
  public FixedText oDCSC_PLZ;
  public FixedText oDCSC_STRASSE;
  public FixedText oDCSC_ORT;
  public FixedText oDCSC_ZUSATZ;
  public FixedText oDCSC_EMAIL;
  public VO.GroupBox oDCGroupBox1;
   override public PushButton getPshBearbeiten { get { return oCCpshBearbeiten; } }  
   override public PushButton getPshAbbrechen { get { return oCCpshAbbrechen; } }  
   override public PushButton getPshLoeschen { get { return oCCpshLoeschen; } }  
   override public PushButton getPshSchliessen { get { return oCCpshSchliessen; } }  
   override public PushButton getPshNeu { get { return oCCpshNeu; } }  
   /// <summary>
   /// oDCtabControl is inherited, not declared in this class.
   /// </summary>
   override public VO.TabControl getTabControl { get { return oDCtabControl; } }  
}
