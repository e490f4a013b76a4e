using System;
using System.Text;
using System.Web;
using Mvc.Mailer;

namespace PublicBlog.Mailers
{
    /// <summary>
    /// The welcome mail: the message, the confirmation link and the unsubscribe link, both made
    /// absolute on the current request's scheme and host.
    /// </summary>
    public class UserMailer : IUserMailer
    {
        public MvcMailMessage Welcome(string email, string subject, string message)
        {
            var token = HttpUtility.UrlEncode(Convert.ToBase64String(Encoding.ASCII.GetBytes(Helpers.Crypto.Crypto.EncryptStringAES(email))));
            var site = HttpContext.Current.Request.Url.GetLeftPart(UriPartial.Authority) + VirtualPathUtility.ToAbsolute("~/");
            var mail = new MvcMailMessage { Subject = subject, IsBodyHtml = true };
            mail.To.Add(email);
            mail.Body = string.Format(
                "<p>{0}</p><p>E-posta adresinizi onaylamak için: <a href=\"{1}Account/Confirm?id={2}\">{1}Account/Confirm?id={2}</a></p>" +
                "<p>E-posta almak istemiyorsanız: <a href=\"{1}Account/MailBlackList?id={2}\">{1}Account/MailBlackList?id={2}</a></p>",
                HttpUtility.HtmlEncode(message), site, token);
            return mail;
        }
    }
}
