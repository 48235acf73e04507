/*
 * Holds one condition and an optional bGrid, and evaluates that condition against a server object
 * for a given column, row and record number. The constructor turns a string condition into a
 * codeblock and stores the server and grid only when they are objects. Eval sends a symbol
 * condition to the server as a method call when the server has such a method; otherwise it
 * evaluates the condition as a block, passing the server first.
 */
using XSharp;
using RT = XSharp.RT.Functions;

namespace solreTor.bBrowser
{
    public class bGridCondition
    {
        protected object oServer;
        protected bGrid oGrid;

        public virtual bGrid Grid
        {
            get
            {
                return oGrid;
            }
            set
            {
                oGrid = value;
            }
        }

        /// <summary>
        /// Either a compiled codeblock, a symbol naming a server method, or any other non-string
        /// value the caller passed; it stays NIL when no condition argument is given.
        /// </summary>
        protected __Usual uCondition = __Usual._NIL;

        [XSharp.Internal.ClipperCallingConvention(new string[] { "uCondition", "oServer", "oGrid" })]
        public bGridCondition(params __Usual[] args)
        {
            int count = args != null ? args.Length : 0;
            __Usual uCondition = count >= 1 ? args[0] : __Usual._NIL;
            __Usual oServer = count >= 2 ? args[1] : __Usual._NIL;
            __Usual oGrid = count >= 3 ? args[2] : __Usual._NIL;

            if (RT.IsString(uCondition))
            {
                // A string is macro-compiled into a codeblock whose parameters follow Eval's
                // argument order, so "Row > 5" becomes {|Server, Column, Row, RecNo| Row > 5}.
                this.uCondition = RT.Evaluate("{|Server, Column, Row, RecNo| " + (string)uCondition + "}");
            }
            else
            {
                this.uCondition = uCondition;
            }
            if (RT.IsObject(oServer))
            {
                this.oServer = __Usual.ToObject(oServer);
            }
            if (RT.IsObject(oGrid))
            {
                this.oGrid = (bGrid)__Usual.ToObject(oGrid);
            }
        }

        [XSharp.Internal.ClipperCallingConvention(new string[] { "iColumn", "uRowNo", "uRecNo" })]
        public virtual __Usual Eval(params __Usual[] args)
        {
            int count = args != null ? args.Length : 0;
            __Usual iColumn = count >= 1 ? args[0] : __Usual._NIL;
            __Usual uRowNo = count >= 2 ? args[1] : __Usual._NIL;
            __Usual uRecNo = count >= 3 ? args[2] : __Usual._NIL;

            // The method call is used only when the server really has a method with the symbol's
            // name; in every other case the condition is evaluated as a block.
            if (RT.IsSymbol(uCondition) && RT.IsMethodUsual(new __Usual(oServer), (string)uCondition))
            {
                return RT.Send(new __Usual(oServer), uCondition, iColumn, uRowNo, uRecNo);
            }
            else
            {
                return RT.Eval(uCondition, new __Usual(oServer), iColumn, uRowNo, uRecNo);
            }
        }
    }
}
