/*
 * Entry point that only writes a fixed text to the debug output.
 */
using System.Windows.Forms;
using System.Diagnostics;

namespace RalreRio._GUI
{
    class main
    {
        static void Main()
        {
            Debug.Write("PASSOU PASSOU PASSOU PASSOU PASSOU PASSOU ");
        }
    }
}
