using weldavik.bridge;

namespace Host
{
	/// <summary>
	/// The host's part for 024_BriroBex's system report that is opened for the user.
	/// </summary>
	class OpenSystemReportCommand : ICommand
	{
		public string Name => "systemreport-open";
		public string Usage => "<root>   (writes the report and hands it to the shell to open)";

		public int Run(string[] args)
		{
			new BriroBex.BriroBexPlugin().vCreateAndOpenWeldavikSystemLog(new Directories(args[0]));
			return 0;
		}
	}
}
