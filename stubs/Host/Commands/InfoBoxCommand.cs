using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TerProAdmModule;

namespace Host
{
	/// <summary>The field program's info box (006): GalleTraCommon.GalleTraInfoBoxManagedUI.</summary>
	class InfoBoxCommand : ICommand
	{
		public string Name => "infobox";
		public string Usage => "[--posts <the open project's contract posts and process nodes.json>] " + ManagedUiHost.Usage;

		public int Run(string[] args)
		{
			if (args.Length > 2 && args[0] == "--posts")
			{
				JsonConvert.PopulateObject(File.ReadAllText(args[1]), MemStorage.Instance.GetData((string)JObject.Parse(ManagedUiHost.Json(args[2]))["projectId"], true));
				args = args.Skip(2).ToArray();
			}
			return ManagedUiHost.Run(new GalleTraCommon.GalleTraInfoBoxManagedUI(), args);
		}
	}
}
