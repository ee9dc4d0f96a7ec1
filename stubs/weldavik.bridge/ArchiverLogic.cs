// Stand-in for the CAD host's bridge API: the host's side of the archiver's callbacks.
using System;
using weldavik.bridge.csharp;

namespace weldavik.bridge.ArchiverLogic
{
	/// <summary>
	/// The host has no drawing or help viewer here: it keeps whether the project is open and tells each
	/// call on the console.
	/// </summary>
	public class ArchiverBridge : ArchiverNetInterface
	{
		private readonly IDirectories m_directories;

		public ArchiverBridge(IDirectories directories)
		{
			m_directories = directories;
		}

		public bool ProjectOpen { get; private set; } = true;

		public void openHelp() => Tell("help opened");

		public void closeProject()
		{
			ProjectOpen = false;
			Tell("project closed: " + m_directories.projectDirectory());
		}

		public void openProject()
		{
			ProjectOpen = true;
			Tell("project opened: " + m_directories.projectDirectory());
		}

		public void saveFiles() => Tell("project files saved");

		private static void Tell(string what)
		{
			Console.WriteLine("host: " + what);
		}
	}
}
