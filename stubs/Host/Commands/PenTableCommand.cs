using System;
using weldavik.bridge;

namespace Host
{
	/// <summary>
	/// The host's part for 011_PenTableAdmin: opens the pen table editor on the host's folders below the given root
	/// (tables in its project, user and sys folders) and prints how the dialog closed.
	/// </summary>
	class PenTableCommand : ICommand
	{
		public string Name => "pentable";
		public string Usage => "<folder>   (the host's root folder: tables read from project/, user/, sys/; saved to project/)";

		public int Run(string[] args)
		{
			var directories = new Directories(args[0]);
			using (var panel = new PenTableAdmin.PenTablePanel(directories, new weldavik.bridge.classification.Admin(),
				new weldavik.bridge.definition.Admin(), null, directories.projectDirectory(),
				"PenTable", "ColourTable", "AlphaTable", "LineWidthTable", "LineTypeTable"))
			{
				Console.WriteLine("DialogResult: " + panel.ShowDialog());
				Console.WriteLine("m_boNeedRepaint: " + panel.m_boNeedRepaint);
			}
			return 0;
		}
	}
}
