using System;
using weldavik.bridge;

namespace Host
{
	/// <summary>
	/// The host's part for 024_BriroBex's system report: hands in the host's folders below a root
	/// and prints the path of the report it gets back.
	/// </summary>
	class SystemReportCommand : ICommand
	{
		public string Name => "systemreport";
		public string Usage => "<root>   (the host's folders below root: exe, sys, ini, user, log, ...)";

		public int Run(string[] args)
		{
			Console.WriteLine(new BriroBex.BriroBexPlugin().CreateAndReturnWeldavikSystemLog(new Directories(args[0])));
			return 0;
		}
	}
}
