// Stand-in for MapiEmailImpl (Windows Simple MAPI: a mail draft in the user's mail program). Instead of
// opening the mail program it writes the draft as a text file into the folder named by the environment
// setting MAPI_DRAFTS (default: <temp>/MapiDrafts): To, Subject and Attachment lines, a blank line, the body.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace GalleTraEmail
{
	public class MapiEmailImpl
	{
		private readonly List<string> recipients = new List<string>();
		private readonly List<string> attachments = new List<string>();
		private string lastError = "";

		public static string DraftFolder =>
			Environment.GetEnvironmentVariable("MAPI_DRAFTS") ?? Path.Combine(Path.GetTempPath(), "MapiDrafts");

		public void AddAttachment(string path) => attachments.Add(path);

		public void AddRecipientTo(string address) => recipients.Add(address);

		/// <summary>Returns 0 when the draft was written, 2 (a MAPI failure) with GetLastError set otherwise.</summary>
		public int SendMailPopup(string subject, string body)
		{
			try
			{
				Directory.CreateDirectory(DraftFolder);
				var lines = recipients.Select(r => "To: " + r)
					.Concat(new[] { "Subject: " + subject })
					.Concat(attachments.Select(a => "Attachment: " + a))
					.Concat(new[] { "", body });
				File.WriteAllLines(Path.Combine(DraftFolder, "draft-" + DateTime.Now.Ticks + ".txt"), lines);
				return 0;
			}
			catch (Exception e)
			{
				lastError = e.Message;
				return 2;
			}
		}

		public string GetLastError() => lastError;
	}
}
