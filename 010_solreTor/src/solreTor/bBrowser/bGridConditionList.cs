/*
 * Scans a list of condition items in order and returns the bGrid chosen by the first item whose
 * Eval gives a non-empty result. During the scan the error block is replaced by one that breaks,
 * so a runtime error in any condition ends the scan with no grid instead of propagating. The
 * caller's previous error block is put back afterward.
 */
using System;
using XSharp;
using RT = XSharp.RT.Functions;

namespace solreTor.bBrowser
{
    public class bGridConditionList : bItemList
    {
        [XSharp.Internal.ClipperCallingConvention(new string[] { "iColumn", "uRowNo", "uRecNo" })]
        public virtual __Usual GetGridSpec(params __Usual[] args)
        {
            int count = args != null ? args.Length : 0;
            __Usual iColumn = count >= 1 ? args[0] : __Usual._NIL;
            __Usual uRowNo = count >= 2 ? args[1] : __Usual._NIL;
            __Usual uRecNo = count >= 3 ? args[2] : __Usual._NIL;

            bGrid oGrid = null;
            if (iItemCount > 0)
            {
                __Usual oldBlock = RT.ErrorBlock((Codeblock)new BreakCodeblock(new Producer<__Usual>(() => RT._Break(__Usual._NIL)), "{|| _Break(NIL)}"));
                try
                {
                    try
                    {
                        XSharp.Internal.CompilerServices.EnterBeginSequence();
                        for (int i = 1; i <= iItemCount; i = checked(i + 1))
                        {
                            __Usual uOK = RT.__InternalSend(aoItem[i - 1], "Eval", new __Usual[] { iColumn, uRowNo, uRecNo });
                            if (!RT.Empty(uOK))
                            {
                                // A condition may return a grid itself; otherwise the item's Grid
                                // property is used. For example, if item 1 returns .F. and item 2
                                // returns .T. with Grid G, item 1 is skipped and G is returned.
                                if (RT.IsInstanceOfUsual(uOK, (string)Symbols._bgrid))
                                {
                                    oGrid = (bGrid)__Usual.ToObject(uOK);
                                }
                                else if (!RT.Empty(RT.IVarGet(__Usual.ToObject(aoItem[i - 1]), "Grid")))
                                {
                                    oGrid = (bGrid)__Usual.ToObject(RT.IVarGet(__Usual.ToObject(aoItem[i - 1]), "Grid"));
                                }
                                // The first matching item always stops the scan, even when neither
                                // its result nor its Grid supplies a bGrid; in that case the
                                // result wraps null.
                                break;
                            }
                        }
                    }
                    finally
                    {
                        XSharp.Internal.CompilerServices.ExitBeginSequence();
                    }
                }
                catch (Exception)
                {
                    oGrid = null;
                }
                RT.ErrorBlock((Codeblock)__Usual.ToObject(oldBlock));
            }

            // Wraps null when the list is empty, no item matched, or a condition raised an error.
            return new __Usual(oGrid);
        }
    }
}
