/*
 * Builds a mail message with a subject and text for one address.
 */
using Mvc.Mailer;

namespace PublicBlog.Mailers
{
    public interface IUserMailer
    {
        MvcMailMessage Welcome(string email, string subject, string message);
    }
}
