// Stand-in for the CAD host's bridge API: the host's folders, all kept below one root folder.
using System.Collections.Generic;
using System.IO;

namespace weldavik.bridge
{
	public interface IDirectories
	{
		List<string> sysDirectories();
		List<string> userDirectories();
		List<string> iniDirectories();
		string projectDirectory();
		string localUserDirectory();
		string exeDirectory();
		string logDirectory();
		string logConfigurationDirectory();
		string configurationsLegacyProductDirectory();
	}

	/// <summary>
	/// root/sys, root/user, root/ini, root/project, root/localuser, root/exe, root/log, root/logconfig and
	/// root/configurations; each is created when it is asked for.
	/// </summary>
	public class Directories : IDirectories
	{
		private readonly string m_root;

		public Directories(string root)
		{
			m_root = Path.GetFullPath(root);
		}

		public List<string> sysDirectories() => new List<string> { Folder("sys") };
		public List<string> userDirectories() => new List<string> { Folder("user") };
		public List<string> iniDirectories() => new List<string> { Folder("ini") };
		public string projectDirectory() => Folder("project");
		public string localUserDirectory() => Folder("localuser");
		public string exeDirectory() => Folder("exe");
		public string logDirectory() => Folder("log");
		public string logConfigurationDirectory() => Folder("logconfig");
		public string configurationsLegacyProductDirectory() => Folder("configurations");

		private string Folder(string name)
		{
			return Directory.CreateDirectory(Path.Combine(m_root, name)).FullName;
		}
	}
}
