// Stand-in for the field program's side of a managed dialog (ITerManagedUI): starts the dialog with a JSON
// start message, prints each message the dialog sends, passes on update messages, and runs the message loop
// until the dialog's window closes.
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using GalleTraCommon;

namespace Host
{
	class PrintingCallback : ITerManagedUICallback
	{
		public void HandleEvent(string data)
		{
			Console.WriteLine(data);
			Console.Out.Flush();
		}
	}

	static class ManagedUiHost
	{
		public const string Usage = "<start.json> [update.json ...]  (JSON inline or in a file; further updates one per line on stdin, \"stop\" calls StopUI)";

		/// <summary>A JSON text given inline, or the name of a file that holds it.</summary>
		public static string Json(string arg) => File.Exists(arg) ? File.ReadAllText(arg) : arg;

		public static int Run(ITerManagedUI ui, string[] args, ITerCameraProvider camera = null)
		{
			if (args.Length == 0)
			{
				Console.Error.WriteLine("usage: " + Usage);
				return 2;
			}
			ui.StartUI(new PrintingCallback(), Json(args[0]), IntPtr.Zero, camera);
			var form = Application.OpenForms.Cast<Form>().FirstOrDefault();
			if (form == null)
			{
				Console.Error.WriteLine("the dialog opened no window");
				return 1;
			}
			foreach (var update in args.Skip(1))
				ui.UpdateUI(Json(update));
			new Thread(() =>
			{
				string line;
				while ((line = Console.In.ReadLine()) != null)
				{
					var message = line;
					try { form.BeginInvoke(new Action(() => { if (message.Trim() == "stop") ui.StopUI(); else ui.UpdateUI(Json(message)); })); }
					catch (InvalidOperationException) { return; }
				}
			}) { IsBackground = true }.Start();
			if (!form.IsDisposed)
				Application.Run(form);
			return 0;
		}
	}
}
