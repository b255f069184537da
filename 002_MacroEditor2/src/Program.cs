using System;
using System.Windows.Forms;

namespace MacroEditor2
{
    static class Program
    {
        /// <summary>
        /// Starts the keymap editor.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmMain());
        }
    }
}
