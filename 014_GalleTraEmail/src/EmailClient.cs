/*
 * Sends mail through MapiEmailImpl after turning null arguments into empty values. Attachment
 * files that exist are added by full path, the address becomes a recipient only when it parses as
 * a bare mail address, and a send status above 1 throws with the last error.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Mail;

namespace GalleTraEmail
{
    public class EmailClient : ITerEmail
    {
        public void SendMail(string address, string subject, string body, List<string> attachments)
        {
            SendEmailInternal(
                address ?? string.Empty,
                subject ?? string.Empty,
                body ?? string.Empty,
                attachments == null ? new List<string>(): attachments);
        }

        private void SendEmailInternal(string address, string subject, string body, List<string> attachments)
        {
            var mapi = new MapiEmailImpl();

            if (attachments.Any())
            {
                // Paths that don't exist are skipped without notice, and relative paths resolve
                // against the current directory.
                foreach (var filepath in attachments.Where(f => File.Exists(f)).Select(f => new FileInfo(f).FullName))
                {
                    mapi.AddAttachment(filepath);
                }
            }


            // if the recipient has an email, add them to the email list
            if(!string.IsNullOrWhiteSpace(address) 
                && IsValidEmail(address))
                mapi.AddRecipientTo(address);
                
            var status = mapi.SendMailPopup(subject, body);
            // Statuses 0 and 1 both count as success.
            if (status > 1)
                throw new Exception($"Unable to send email: {mapi.GetLastError()}");
        }

        private bool IsValidEmail(string email)
        {
            try
            {
                var addr = new MailAddress(email);
                return addr.Address == email;
            }
            catch
            {
                return false;
            }
        }
    }
}
