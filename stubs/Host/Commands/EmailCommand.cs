using System;
using System.Linq;

namespace Host
{
	/// <summary>
	/// The field program's e-mail (014): GalleTraEmail.EmailClient.SendMail opens a draft (the MAPI stand-in
	/// writes it into $MAPI_DRAFTS).
	/// </summary>
	class EmailCommand : ICommand
	{
		public string Name => "email";
		public string Usage => "<address> <subject> <body> [attachment ...]";

		public int Run(string[] args)
		{
			if (args.Length < 3)
			{
				Console.Error.WriteLine("usage: " + Usage);
				return 2;
			}
			new GalleTraEmail.EmailClient().SendMail(args[0], args[1], args[2], args.Skip(3).ToList());
			Console.WriteLine("draft written to " + GalleTraEmail.MapiEmailImpl.DraftFolder);
			return 0;
		}
	}
}
