// Stand-in for the CAD host's bridge API: the host's folders for a program started outside the host
// (the updater), found from the ini folder it is given.
namespace weldavik.bridge
{
	/// <summary>
	/// The folders are kept below the ini folder (see Directories).
	/// </summary>
	public class DirectoriesInstantiation
	{
		private readonly Directories m_directories;

		public DirectoriesInstantiation(string iniDirectory)
		{
			m_directories = new Directories(iniDirectory);
		}

		public Directories directories() => m_directories;
	}
}
