using System;
using System.Windows.Forms;

namespace WibukeyCPL
{
    static class Program
    {
        /// <summary>
        /// Starts the Software Key Settings launcher.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new LauncherForm());
        }
    }
}
