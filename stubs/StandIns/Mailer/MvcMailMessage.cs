// Stand-in for MvcMailer (namespace Mvc.Mailer): a MailMessage and its Send() extension,
// sent through SmtpClient with Web.config's system.net/mailSettings.
using System.Net.Mail;

namespace Mvc.Mailer
{
    public class MvcMailMessage : MailMessage
    {
    }

    public static class MailMessageExtensions
    {
        public static void Send(this MailMessage message)
        {
            using (var client = new SmtpClient())
                client.Send(message);
        }
    }
}
