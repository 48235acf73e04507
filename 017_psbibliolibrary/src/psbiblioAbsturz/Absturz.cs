/*
 * Declares an empty class Absturz with only a no-argument constructor.
 */
using System.Windows.Forms;
using System.Timers;

namespace psbiblioAbsturz
{
    public class Absturz
    {
        public Absturz()
        {
        }
    }
}
