using System;
using System.Linq;

namespace Host
{
	/// <summary>
	/// The field program's external GPS provider (017): GalleTraExternalGpsProvider.GalleTraExternalGpsProvider.
	/// Sends each JSON request (arguments, then stdin lines) and prints each answer that is not empty.
	/// </summary>
	class GpsCommand : ICommand
	{
		public string Name => "gps";
		public string Usage => "[request.json ...]  (then one request a line on stdin)";

		public int Run(string[] args)
		{
			var provider = new GalleTraExternalGpsProvider.GalleTraExternalGpsProvider();
			foreach (var request in args.Select(ManagedUiHost.Json).Concat(Lines()))
			{
				var answer = provider.Invoke(request);
				if (answer.Length > 0)
					Console.WriteLine(answer);
			}
			return 0;
		}

		private static System.Collections.Generic.IEnumerable<string> Lines()
		{
			string line;
			while ((line = Console.In.ReadLine()) != null)
				yield return line;
		}
	}
}
