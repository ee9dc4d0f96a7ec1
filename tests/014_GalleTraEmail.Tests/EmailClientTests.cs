/*
 * Sends two mails through EmailClient, with MAPI_DRAFTS set to a temporary drafts folder, and
 * reads back the draft files written there. The first draft must hold To, Subject, one Attachment
 * header per existing file, a blank line and the body, with the missing gone.txt dropped. The
 * second has null subject, body and attachments, and holds only an empty Subject header, a blank
 * line and an empty body.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GalleTraEmail;
using Xunit;

public class EmailClientTests
{
    [Fact]
    public void SendMailWritesTheDraftWithTheExistingAttachments()
    {
        var folder = Path.Combine(Path.GetTempPath(), "mail-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        Environment.SetEnvironmentVariable("MAPI_DRAFTS", Path.Combine(folder, "drafts"));
        try
        {
            var photo = Path.Combine(folder, "photo.jpg");
            var report = Path.Combine(folder, "report.pdf");
            File.WriteAllText(photo, "x");
            File.WriteAllText(report, "y");

            new EmailClient().SendMail("anna@example.org", "Site visit", "Two files", new List<string> { photo, Path.Combine(folder, "gone.txt"), report });
            // A recipient with a display name is not an exact address and is left out.
            new EmailClient().SendMail("Anna <anna@example.org>", null, null, null);

            // The assertions assume the first call's draft sorts before the second's by file name.
            var drafts = Directory.GetFiles(Path.Combine(folder, "drafts"));
            Array.Sort(drafts);
            Assert.Equal(new[] { "To: anna@example.org", "Subject: Site visit", "Attachment: " + photo, "Attachment: " + report, "", "Two files" }, File.ReadAllLines(drafts[0]));
            Assert.Equal(new[] { "Subject: ", "", "" }, File.ReadAllLines(drafts[1]));
        }
        finally
        {
            Environment.SetEnvironmentVariable("MAPI_DRAFTS", null);
            Directory.Delete(folder, true);
        }
    }
}
