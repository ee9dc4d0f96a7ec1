using System;

namespace Host
{
	/// <summary>
	/// The field program's zip archive (025): GalleTraZipArchive.TerZipArchive, called as the host calls it.
	/// </summary>
	class ZipCommand : ICommand
	{
		public string Name => "zip";
		public string Usage => "<archive> create <file> <entry> [<file> <entry> ...] | <archive> list | <archive> extract <entry> <destination> [overwrite]";

		public int Run(string[] args)
		{
			if (args.Length < 2)
			{
				Console.Error.WriteLine("usage: " + Usage);
				return 2;
			}
			var archive = new GalleTraZipArchive.TerZipArchive();
			// openMode 0 creates the archive; any other value opens it for reading.
			archive.Open(args[0], args[1] == "create" ? 0 : 1);
			try
			{
				switch (args[1])
				{
					case "create":
						for (int i = 2; i + 1 < args.Length; i += 2)
							archive.AddFile(args[i], args[i + 1]);
						break;
					case "list":
						Console.WriteLine(archive.GetEntries());
						break;
					case "extract":
						archive.ExtractEntryToFile(args[2], args[3], args.Length > 4 && args[4] == "overwrite");
						break;
				}
			}
			finally
			{
				archive.Close();
			}
			return 0;
		}
	}
}
