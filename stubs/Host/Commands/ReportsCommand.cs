// "reports": the report viewer's launcher (not shipped). Builds the start parameters from the arguments, hands the
// profession on, reads the language file ReportViewer.localize in the localize folder and runs the module.
using System;
using System.IO;
using System.Linq;
using ReportViewer;
using ReportViewer.Modules;
using ReportViewerUI.Services;

namespace Host
{
	public class ReportsCommand : ICommand
	{
		public string Name => "reports";

		public string Usage => "<purpose> <profession> <projectFolder> <userFolder;...> <configurationFolder> <resourcesFolder> <localizeFolder> <workingFolder>";

		public int Run(string[] args)
		{
			if (args.Length < 8)
			{
				Console.Error.WriteLine("usage: Host.exe reports " + Usage);
				return 2;
			}
			// The module's start parameters skip args[0], the launcher's own name.
			var parameters = new StartParameters(new[] { Name }.Concat(args).ToArray());
			ProfessionService.Profession = parameters.Profession;
			var localization = new LocalizationService(new LocalizationWrapper(Path.Combine(parameters.LocalizeFolder, "ReportViewer.localize")));
			using (var module = new ReportViewerModule(localization))
			{
				module.Initialize(parameters);
				return module.ShowReports() ? 0 : 1;
			}
		}
	}
}
