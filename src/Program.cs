using System;
using System.Windows.Forms;

namespace TTMyKeyboard
{
	static class Program
	{
		/// <summary>
		/// The main entry point for the application. The uninstaller starts it with /uninstall,
		/// which shows only the Uninstall dialog.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			if (args.Length > 0 && args[0] == "/uninstall")
			{
				new Uninstall().ShowDialog();
				return;
			}
			KeyboardHook keyboardHook = new KeyboardHook();
			Application.Run(new form1(keyboardHook));
		}
	}
}
