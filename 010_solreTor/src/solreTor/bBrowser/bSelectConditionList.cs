/*
 * Walks a list of select condition items in order and returns the Selectable value of the first
 * item whose Eval gives a non-empty result. A break-raising error block guards the loop, so a
 * failing condition yields NIL, and the caller's error block is restored afterward.
 */
using System;
using XSharp;
using RT = XSharp.RT.Functions;

namespace solreTor.bBrowser
{
    public class bSelectConditionList : bItemList
    {
        [XSharp.Internal.ClipperCallingConvention(new string[] { "iColumn", "uRowNo" })]
        public virtual __Usual GetSelectSpec(params __Usual[] args)
        {
            int count = args != null ? args.Length : 0;
            __Usual iColumn = count >= 1 ? args[0] : __Usual._NIL;
            __Usual uRowNo = count >= 2 ? args[1] : __Usual._NIL;

            // Starts as NIL, which is also the result when the list is empty or no item matches.
            __Usual lSelectable = default(__Usual);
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
                            __Usual u = RT.__InternalSend(aoItem[i - 1], "Eval", new __Usual[] { iColumn, uRowNo });
                            if (!RT.Empty(u))
                            {
                                // The answer comes from the matching item's Selectable property,
                                // not from what its condition returned. For example, a condition
                                // returning .T. on an item whose Selectable is false yields false.
                                lSelectable = RT.IVarGet(__Usual.ToObject(aoItem[i - 1]), "Selectable");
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
                    lSelectable = __Usual._NIL;
                }
                RT.ErrorBlock((Codeblock)__Usual.ToObject(oldBlock));
            }
            return lSelectable;
        }
    }
}
