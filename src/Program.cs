using System;
using System.Windows.Forms;

namespace PTD {
	/// <summary>
	/// Entry point class; starts the main window on an STA thread.
	/// </summary>
	static class Program {
		/// <summary>
		/// Der Haupteinstiegspunkt für die Anwendung.
		/// </summary>
		[STAThread]
		static void Main() {
			// Reads the log4net section of PTD.exe.config, so that AppManager.Debug reaches the log file.
			log4net.Config.XmlConfigurator.Configure();
			// Visual styles must be enabled before any form is created.
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new FrmLite());
		}
	}
}
