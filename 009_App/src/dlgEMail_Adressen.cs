/*
 * Shows mail recipients in a list view and lets the user mark them. The recipients come from the
 * owner's owner, which supplies EmailCount and GetEmail(i). Each row stores its recipient number
 * in the _pos column and uses state image 2 for marked and 1 for unmarked. FillListView writes
 * both, and ChangeItems, MarkedItems and GetMarkedItems read them. CreateListView must run before
 * the first fill, because it defines the column symbols that SetValue uses and the image list
 * whose image and overlay indexes FillListView assigns.
 */
using System;
using System.Data;
using System.Windows.Forms;
using XSharp;
using VO;

public partial class dlgEMail_Adressen : dlgEMail_Adressen_vo
{
    /// <summary>
    /// Walks rows 1 to ItemCount, using 1-based indexes, and returns the row items whose _pos value
    /// is above 0. Rows added by FillListView get a position of at least 1, so each of them is
    /// included. With no rows the loop does not run and the result is an empty array.
    /// </summary>
    public virtual __Array AllItems
    {
        get
        {
            uint a;
            uint o;
            __Array aAdressen;
            VO.ListViewItem oItem;
            aAdressen = new __Array(new __Usual[0]);
            o = (uint)((VO.ListView)oDClivItems).ItemCount;
            for (a = 1; a <= o; a++)
            {
                oItem = (VO.ListViewItem)__Usual.ToObject(((VO.ListView)oDClivItems).GetItemAttributes((__Usual)a));
                if (oItem != null && oItem.GetValue((__Usual)ResourceSymbols._pos) > (__Usual)0)
                {
                    XSharp.RT.Functions.AAdd(aAdressen, new __Usual((object)oItem));
                }
            }

            return aAdressen;
        }
    }

    #region Properties
    /// <summary>
    /// True when the body checkbox is checked.
    /// </summary>
    public virtual bool Body
    {
        get
        {
            return (bool)((VO.CheckBox)oDCchkBody).Checked;
        }
    }
    #endregion

    #region Access
    /// <summary>
    /// Returns the row items that are either selected in the list or marked (state image 2). The
    /// single OR test adds a row that is both selected and marked only once. Rows without a
    /// positive _pos value are skipped.
    /// </summary>
    public virtual __Array MarkedItems
    {
        get
        {
            uint a;
            uint o;
            __Array aMarked;
            VO.ListViewItem oItem;
            aMarked = new __Array(new __Usual[0]);
            o = (uint)((VO.ListView)oDClivItems).ItemCount;

            for (a = 1; a <= o; a++)
            {
                oItem = (VO.ListViewItem)__Usual.ToObject(((VO.ListView)oDClivItems).GetItemAttributes((__Usual)a));
                if (oItem != null && oItem.GetValue((__Usual)ResourceSymbols._pos) > (__Usual)0)
                {
                    if ((bool)oItem.Selected || oItem.StateImageIndex == (__Usual)2)
                    {
                        XSharp.RT.Functions.AAdd(aMarked, new __Usual((object)oItem));
                    }
                }
            }

            return aMarked;
        }
    }
    #endregion

    #region Methods
    /// <summary>
    /// Applies one marking mode to every row: _markall sets state 2, _marknone sets state 1 and
    /// _invertmark toggles the state. Any other symbol leaves the rows unchanged.
    /// </summary>
    public virtual void ChangeItems(__Symbol symMode)
    {
        uint a;
        uint o;
        VO.ListViewItem oItem;
        o = (uint)((VO.ListView)oDClivItems).ItemCount;
        for (a = 1; a <= o; a++)
        {
            oItem = (VO.ListViewItem)__Usual.ToObject(((VO.ListView)oDClivItems).GetItemAttributes((__Usual)a));
            if (symMode == ResourceSymbols._markall)
            {
                // Only rows whose state actually changes are redrawn; rows that already have the
                // target state are left alone.
                if (oItem.StateImageIndex != (__Usual)2)
                {
                    oItem.StateImageIndex = (__Usual)2;
                    oDClivItems.UpdateStateImage(new __Usual((object)oItem));
                }
            }
            else if (symMode == ResourceSymbols._marknone)
            {
                if (oItem.StateImageIndex != (__Usual)1)
                {
                    oItem.StateImageIndex = (__Usual)1;
                    oDClivItems.UpdateStateImage(new __Usual((object)oItem));
                }
            }
            else if (symMode == ResourceSymbols._invertmark)
            {
                // Toggle rule: state 1 becomes 2, and any other state (2, or an unset one) becomes
                // 1.
                oItem.StateImageIndex = (__Usual)(oItem.StateImageIndex == (__Usual)1 ? 2 : 1);
                oDClivItems.UpdateStateImage(new __Usual((object)oItem));
            }
        }

        return;
    }

    /// <summary>
    /// Builds the five columns keyed by symbol. The position column is 3 wide and the others 10.
    /// The symbols must match the ones FillListView, ListViewColumnClick and the _pos readers use.
    /// </summary>
    public virtual void CreateListView()
    {
        ((VO.ListView)oDClivItems).AddColumn(new __Usual((object)new VO.ListViewColumn((__Usual)3, new __Usual((object)new VO.HyperLabel((__Usual)ResourceSymbols._pos, (__Usual)"Pos.")))));
        ((VO.ListView)oDClivItems).AddColumn(new __Usual((object)new VO.ListViewColumn((__Usual)10, new __Usual((object)new VO.HyperLabel((__Usual)ResourceSymbols._name, (__Usual)"Name")))));
        ((VO.ListView)oDClivItems).AddColumn(new __Usual((object)new VO.ListViewColumn((__Usual)10, new __Usual((object)new VO.HyperLabel((__Usual)ResourceSymbols._adresse, (__Usual)"Adresse")))));
        ((VO.ListView)oDClivItems).AddColumn(new __Usual((object)new VO.ListViewColumn((__Usual)10, new __Usual((object)new VO.HyperLabel((__Usual)ResourceSymbols._gesendet, (__Usual)"Gesendet")))));
        ((VO.ListView)oDClivItems).AddColumn(new __Usual((object)new VO.ListViewColumn((__Usual)10, new __Usual((object)new VO.HyperLabel((__Usual)ResourceSymbols._emails, (__Usual)"E-Mails")))));

        __Usual oOwner;
        // The owner must answer GetImageList and GetIcon; these sends are resolved at runtime.
        oOwner = this.Owner;

        ((VO.ListView)oDClivItems).SmallImageList = XSharp.RT.Functions.__InternalSend(oOwner, "GetImageList", new __Usual[] { __Usual._NIL, new __Usual((object)new VO.Range((__Usual)133, (__Usual)139)) });

        // Appends one extra icon from the owner to the image list the owner returned.
        XSharp.RT.Functions.__InternalSend(((VO.ListView)oDClivItems).SmallImageList, "add", new __Usual[] { XSharp.RT.Functions.__InternalSend(this.Owner, "GetIcon", new __Usual[] { (__Usual)126 }) });

        // FillListView later sets OverlayImageIndex 1 or 2 on rows, so these overlay images must
        // exist before the list is filled.
        XSharp.RT.Functions.__InternalSend(((VO.ListView)oDClivItems).SmallImageList, "createOverlayImage", new __Usual[] { (__Usual)6, (__Usual)1 });
        XSharp.RT.Functions.__InternalSend(((VO.ListView)oDClivItems).SmallImageList, "createOverlayImage", new __Usual[] { (__Usual)7, (__Usual)2 });

        return;
    }

    /// <summary>
    /// Clears all rows and the sort header indicator, but only when the list is not already empty.
    /// </summary>
    public virtual void DeleteListView()
    {
        if (((VO.ListView)oDClivItems).ItemCount > (__Usual)0)
        {
            ((VO.ListView)oDClivItems).DeleteAll();
            oDClivItems.RemoveSortHeader();
        }

        return;
    }

    /// <summary>
    /// With lDelete true the list is cleared first, so numbering restarts at 1. With false the
    /// existing rows stay and only recipients from ItemCount+1 up to EmailCount are appended. For
    /// example, 3 rows and EmailCount 5 add rows for GetEmail(4) and GetEmail(5). If EmailCount is
    /// not above ItemCount, nothing is added.
    /// </summary>
    public virtual void FillListView(bool lDelete)
    {
        if (lDelete)
        {
            ((VO.ListView)oDClivItems).DeleteAll();
        }
        Email_Empfaenger oEmail;
        uint wNr;

        // The recipient count is read by name from the owner's owner at each call.
        wNr = (uint)XSharp.RT.Functions.IVarGet(__Usual.ToObject(XSharp.RT.Functions.IVarGet(__Usual.ToObject(this.Owner), "owner")), "EmailCount");
        for (uint i = (uint)(((VO.ListView)oDClivItems).ItemCount + (__Usual)1); i <= wNr; i++)
        {
            VO.ListViewItem oItem;
            oItem = new VO.ListViewItem();

            oEmail = (Email_Empfaenger)__Usual.ToObject(XSharp.RT.Functions.__InternalSend(XSharp.RT.Functions.IVarGet(__Usual.ToObject(this.Owner), "owner"), "GetEmail", new __Usual[] { (__Usual)i }));

            // The number is stored both as the row value, which GetMarkedItems and AllItems read,
            // and as trimmed display text.
            oItem.SetValue((__Usual)i, (__Usual)ResourceSymbols._pos);
            oItem.SetText((__Usual)XSharp.RT.Functions.NTrim((__Usual)i), (__Usual)ResourceSymbols._pos);

            oItem.SetValue((__Usual)oEmail.Name, (__Usual)ResourceSymbols._name);
            oItem.SetValue((__Usual)oEmail.EMail, (__Usual)ResourceSymbols._adresse);

            // No mails gives a count of 0 with no overlay and no sent date. If any stored pair has
            // an empty timestamp, the row gets overlay 1 and no date. Otherwise it gets overlay 2
            // and the sent column shows the first pair's timestamp.
            if (!XSharp.RT.Functions.IsArray((__Usual)oEmail.Emails) || XSharp.RT.Functions.ALen(oEmail.Emails) == 0)
            {
                oItem.SetValue((__Usual)0, (__Usual)ResourceSymbols._emails);
            }
            else if (XSharp.RT.Functions.AScan(oEmail.Emails, new __Usual((object)new CodeBlock(new ParamResultFunc<__Usual, __Usual>(aMail => (__Usual)XSharp.RT.Functions.Empty(((IIndexer)aMail)[0])), " { | a | Empty (a [1]) }"))) > 0)
            {
                oItem.SetValue((__Usual)XSharp.RT.Functions.ALen(oEmail.Emails), (__Usual)ResourceSymbols._emails);
                oItem.OverlayImageIndex = (__Usual)1;
            }
            else
            {
                oItem.SetValue((__Usual)XSharp.RT.Functions.ALen(oEmail.Emails), (__Usual)ResourceSymbols._emails);
                // Two-dimensional 0-based access reads the timestamp of the first recorded mail.
                oItem.SetValue(oEmail.Emails[0, 0], (__Usual)ResourceSymbols._gesendet);
                oItem.OverlayImageIndex = (__Usual)2;
            }

            __Symbol oClass;
            // Picks the row icon from the runtime class name. Ansprechpartner maps to 1, Bewerber
            // to 2, Interessent to 3, Kunde to 4 and Mitarbeiter to 5. Any other class, including
            // a plain Email_Empfaenger, maps to 8.
            oClass = (__Symbol)XSharp.RT.Functions.ClassName((object)oEmail);

            if (oClass == ResourceSymbols._email_ansprechpartner)
            {
                oItem.ImageIndex = (__Usual)1;
            }
            else if (oClass == ResourceSymbols._email_bewerber)
            {
                oItem.ImageIndex = (__Usual)2;
            }
            else if (oClass == ResourceSymbols._email_interessent)
            {
                oItem.ImageIndex = (__Usual)3;
            }
            else if (oClass == ResourceSymbols._email_kunde)
            {
                oItem.ImageIndex = (__Usual)4;
            }
            else if (oClass == ResourceSymbols._email_mitarbeiter)
            {
                oItem.ImageIndex = (__Usual)5;
            }
            else
            {
                oItem.ImageIndex = (__Usual)8;
            }

            // New rows start out marked.
            oItem.StateImageIndex = (__Usual)2;

            ((VO.ListView)oDClivItems).AddItem(new __Usual((object)oItem));
        }

        // Column widths are fitted after all rows are added.
        oDClivItems.AutoSize();
        return;
    }

    /// <summary>
    /// Unlike MarkedItems, this returns the stored position numbers rather than the items, and it
    /// ignores selection. The numbers index back into the owner's GetEmail, and they stay valid
    /// after the rows are sorted.
    /// </summary>
    public virtual __Array GetMarkedItems()
    {
        uint a;
        uint o;
        __Array aMarked;
        VO.ListViewItem oItem;
        aMarked = new __Array(new __Usual[0]);
        o = (uint)((VO.ListView)oDClivItems).ItemCount;

        for (a = 1; a <= o; a++)
        {
            oItem = (VO.ListViewItem)__Usual.ToObject(((VO.ListView)oDClivItems).GetItemAttributes((__Usual)a));
            if (oItem.StateImageIndex == (__Usual)2)
            {
                XSharp.RT.Functions.AAdd(aMarked, oItem.GetValue((__Usual)ResourceSymbols._pos));
            }
        }

        return aMarked;
    }

    /// <summary>
    /// The base handler runs first. The clicked column then picks the sort methods: the sent-date
    /// column compares by value and every other column uses the default methods. SetSortColumn is
    /// called only after the methods are set, so the sort uses them.
    /// </summary>
    public override __Usual ListViewColumnClick(params __Usual[] args)
    {
        // A missing event argument becomes NIL.
        __Usual oEvent = (args != null ? args.Length : 0) >= 1 ? args[0] : __Usual._NIL;
        base.ListViewColumnClick(oEvent);

        __Usual oColumn = XSharp.RT.Functions.IVarGet(__Usual.ToObject(oEvent), "listViewColumn");
        __Usual oControl = XSharp.RT.Functions.IVarGet(__Usual.ToObject(oEvent), "control");

        if ((__Symbol)XSharp.RT.Functions.IVarGet(__Usual.ToObject(oColumn), "nameSym") == ResourceSymbols._gesendet)
        {
            XSharp.RT.Functions.IVarPut(__Usual.ToObject(oControl), "SortingDownMethod", (__Usual)ResourceSymbols._sortingdownvalue);
            XSharp.RT.Functions.IVarPut(__Usual.ToObject(oControl), "SortingUpMethod", (__Usual)ResourceSymbols._sortingupvalue);
        }
        else
        {
            XSharp.RT.Functions.IVarPut(__Usual.ToObject(oControl), "SortingDownMethod", (__Usual)ResourceSymbols._sortingdown);
            XSharp.RT.Functions.IVarPut(__Usual.ToObject(oControl), "SortingUpMethod", (__Usual)ResourceSymbols._sortingup);
        }

        XSharp.RT.Functions.__InternalSend(oControl, "SetSortColumn", new __Usual[] { XSharp.RT.Functions.IVarGet(__Usual.ToObject(oColumn), "nameSym") });

        return __Usual._NIL;
    }

    public virtual void MarkAllItems()
    {
        this.ChangeItems(ResourceSymbols._markall);
        return;
    }

    public virtual void UnmarkAllItems()
    {
        this.ChangeItems(ResourceSymbols._marknone);
        return;
    }

    public virtual void InvertMarks()
    {
        this.ChangeItems(ResourceSymbols._invertmark);
        return;
    }

    /// <summary>
    /// The base Show runs first so the dialog exists. The list is then filled in append mode, and
    /// only when the owner's owner reports at least one recipient.
    /// </summary>
    public override __Usual Show(params __Usual[] args)
    {
        base.Show();

        if (XSharp.RT.Functions.IVarGet(__Usual.ToObject(XSharp.RT.Functions.IVarGet(__Usual.ToObject(this.Owner), "owner")), "EmailCount") > (__Usual)0)
        {
            this.FillListView(false);
        }

        return __Usual._NIL;
    }
    #endregion
}
