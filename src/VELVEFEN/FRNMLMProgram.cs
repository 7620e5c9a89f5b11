using System;
using System.Windows.Forms;

namespace VELVEFEN
{
	public class FRNMLMProgram
	{
		/// <summary>
		/// The main entry point: the splash screen, then the main window, with an optional .mlm file.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			// Shown and painted before the main window is built, so it covers that construction.
			TALLALORSplashForm.ShowForm();
			Application.Run(new FRNMLMMainForm(args));
		}
	}
}
