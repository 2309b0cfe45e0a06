using System;
using System.Windows.Forms;

namespace GarriZa
{
	/// <summary>
	/// Class with program entry point.
	/// </summary>
	
		internal static class Program
	{
		/// <summary>
		/// Program entry point.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
		    Application.EnableVisualStyles();
		    Application.SetCompatibleTextRenderingDefault(false);
		
		    // The form does all the work and closes itself through its timer.
		    Application.Run(new MainForm(args));
		}
	}
	
}
