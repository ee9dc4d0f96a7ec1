using System;
using System.Windows.Forms;

namespace Host
{
	/// <summary>
	/// The host's part for 004_MellaVia: initializes crash reporting, then a WinForms window throws.
	/// </summary>
	class CrashCommand : ICommand
	{
		public string Name => "crash";
		public string Usage => "<database> <application> <version> <sessionId>   (reports go to $CRASHREPORTER_FOLDER)";

		public int Run(string[] args)
		{
			MellaVia.MellaVia.Initialize(args[0], args[1], args[2], args[3]);
			var form = new Form { Text = "crash" };
			form.Paint += (s, e) => throw new InvalidOperationException("Crash on the WinForms thread");
			Application.Run(form);
			return 0;
		}
	}
}
