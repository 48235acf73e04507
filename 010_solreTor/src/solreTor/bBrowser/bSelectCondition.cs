/*
 * Holds one condition plus a Selectable flag, and evaluates the condition against a server object
 * for a given column and row. The constructor macro-compiles a string condition into a codeblock.
 * Eval sends a symbol condition to the server as a method call when the server has such a method;
 * otherwise it evaluates the condition as a block, with the server as the first argument.
 */
using XSharp;
using RT = XSharp.RT.Functions;

namespace solreTor.bBrowser
{
    public class bSelectCondition
    {
        protected object oServer;
        /// <summary>
        /// Defaults to false; the constructor overwrites it only when the third argument is a
        /// logical value.
        /// </summary>
        protected bool lSelectable;

        public virtual bool Selectable
        {
            get
            {
                return lSelectable;
            }
            set
            {
                lSelectable = value;
            }
        }

        protected __Usual uCondition = __Usual._NIL;

        [XSharp.Internal.ClipperCallingConvention(new string[] { "uCondition", "oServer", "lSelectable" })]
        public bSelectCondition(params __Usual[] args)
        {
            int count = args != null ? args.Length : 0;
            __Usual uCondition = count >= 1 ? args[0] : __Usual._NIL;
            __Usual oServer = count >= 2 ? args[1] : __Usual._NIL;
            __Usual lSelectable = count >= 3 ? args[2] : __Usual._NIL;

            if (RT.IsString(uCondition))
            {
                // Unlike the grid condition, the compiled block takes no record number, so "Column
                // == 2" becomes {|Server, Column, Row| Column == 2}.
                this.uCondition = RT.Evaluate("{|Server, Column, Row| " + (string)uCondition + "}");
            }
            else
            {
                this.uCondition = uCondition;
            }
            if (RT.IsObject(oServer))
            {
                this.oServer = __Usual.ToObject(oServer);
            }
            if (RT.IsLogic(lSelectable))
            {
                this.lSelectable = (bool)lSelectable;
            }
        }

        [XSharp.Internal.ClipperCallingConvention(new string[] { "iColumn", "uRowNo" })]
        public virtual __Usual Eval(params __Usual[] args)
        {
            int count = args != null ? args.Length : 0;
            __Usual iColumn = count >= 1 ? args[0] : __Usual._NIL;
            __Usual uRowNo = count >= 2 ? args[1] : __Usual._NIL;

            if (RT.IsSymbol(uCondition) && RT.IsMethodUsual(new __Usual(oServer), (string)uCondition))
            {
                return RT.Send(new __Usual(oServer), uCondition, iColumn, uRowNo);
            }
            else
            {
                return RT.Eval(uCondition, new __Usual(oServer), iColumn, uRowNo);
            }
        }
    }
}
