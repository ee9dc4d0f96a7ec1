/*
 * Contract for sending a mail with recipient, subject, body and attachment paths.
 */
using System.Collections.Generic;

namespace GalleTraEmail
{
    public interface ITerEmail
    {
        void SendMail(string address, string subject, string body, List<string> attachments);
    }
}
