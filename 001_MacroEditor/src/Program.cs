using System;
using System.Windows.Forms;

namespace MacroEditor
{
	static class Program
	{
		/// <summary>
		/// Starts the editor that builds one keymap line from captured keys.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new frmMacroEditor());
		}
	}
}
