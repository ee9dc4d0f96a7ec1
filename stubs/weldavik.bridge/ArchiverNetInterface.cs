// Stand-in for the CAD host's bridge API: the archiver's calls back into the host.
namespace weldavik.bridge.csharp
{
	/// <summary>
	/// What the archiver asks of the host while its settings dialog is open.
	/// </summary>
	public interface ArchiverNetInterface
	{
		void openHelp();
		void closeProject();
		void openProject();
		void saveFiles();
	}
}
