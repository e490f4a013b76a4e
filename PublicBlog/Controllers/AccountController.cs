/*
 * Handles sign-up, sign-in, sign-out, email confirmation and mail opt-out, keeping the signed-in
 * profile in StateManager.UserProfile, which CustomAuthorizeAttribute reads. Register saves a
 * profile with an unconfirmed email and sends a welcome mail through UserMailer. Confirm and
 * MailBlackList take an id that is Base64 text holding an AES-encrypted email, decoded here and
 * decrypted by Helpers.Crypto.Crypto. Each action opens its own PublicDBContext and disposes it.
 */
using Mvc.Mailer;
using PublicBlog.Mailers;
using PublicBlog.Models;
using System;
using System.Data.Entity;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Helpers;
using System.Web.Mvc;
using UserLoginModel = Veldavel.Data.Models.UserLoginModel;
using UserRegisterModel = Veldavel.Data.Models.UserRegisterModel;

namespace PublicBlog.Controllers
{
    public class AccountController : Controller
    {
        private IUserMailer _userMailer = new UserMailer();
        /// <summary>
        /// Settable, so another IUserMailer can replace the UserMailer created with the controller.
        /// </summary>
        public IUserMailer UserMailer
        {
            get { return _userMailer; }
            set { _userMailer = value; }
        }

        public ActionResult Register()
        {
            return View();
        }

        /// <summary>
        /// Resends the confirmation mail to the current profile, if there is one, then goes to
        /// Home/Index with the id SuccessSendConfirmEmail as a marker.
        /// </summary>
        public ActionResult SendConfirmEmail()
        {
            if (PublicBlog.Helpers.StateManagement.StateManager.UserProfile != null)
                UserMailer.Welcome(PublicBlog.Helpers.StateManagement.StateManager.UserProfile.Email, "E-Posta Onayı", "").Send();
            return RedirectToAction("Index", "Home", new
            {
                action = "Index",
                controller = "Home", id = "SuccessSendConfirmEmail"
            });
            
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Register(UserRegisterModel Model)
        {
            

            if (ModelState.IsValid)
            {
                var dbContext = new PublicDBContext();

                try
                {
                    //Bu kullanıcı adıyla başka kayıt var mı?
                    if (dbContext.UserProfile.Any(p => p.UserName == Model.UserName))
                    {
                        ModelState.AddModelError(string.Empty, "Kullanıcı adı daha önce alınmış. Lütfen farklı bir tane deneyiniz.");
                    }
                    else if (dbContext.UserProfile.Any(p => p.Email == Model.Email))
                    {
                        ModelState.AddModelError(string.Empty, "Email daha önce kullanılmış. Lütfen farklı bir tane deneyiniz.");
                    }
                    else
                    {
                        // The password is stored as a salted hash from Crypto.HashPassword, which
                        // Login checks with VerifyHashedPassword.
                        var userProfile = new UserProfile()
                        {
                            Email = Model.Email,
                            IsDeleted = false,
                            Password = Crypto.HashPassword(Model.Password),
                            Phone = Model.Phone,
                            UserName = Model.UserName,
                            CreateDate = DateTime.Now,
                            IsEmailApproved = false
                        };
                        dbContext.UserProfile.Add(userProfile);
                        dbContext.SaveChanges();

                        // Signs the new user in at once. They still fail CustomAuthorize until
                        // Confirm sets IsEmailApproved.
                        Helpers.StateManagement.StateManager.UserProfile = userProfile;

                        if (!PublicBlog.Helpers.StateManagement.StateManager.UserProfile.IsEmailApproved)
                            UserMailer.Welcome(PublicBlog.Helpers.StateManagement.StateManager.UserProfile.Email,"E-Posta Onayı", "").Send();

                        return RedirectToAction("Index", "Home");
                    }
                }
                finally
                {
                    if (dbContext != null)
                        dbContext.Dispose();
                }
            }

            return View();
        }

        [AllowAnonymous]
        public ActionResult Login(string returnUrl)
        {
            ViewBag.ReturnUrl = returnUrl;
            return View();
        }

        /// <summary>
        /// A password may hold any character, '<' too (the seeded one does): not request-validated.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [ValidateInput(false)]
        public ActionResult Login(UserLoginModel Model, string returnUrl)
        {
            if (ModelState.IsValid)
            {
                var dbContext = new PublicDBContext();

                var sha1Password = Crypto.SHA1(Model.Password);
                // UserRole.Role is loaded eagerly so role checks can run on this profile after the
                // context is disposed on the next line. Deleted profiles never match.
                var userProfile = dbContext.UserProfile.Include("UserRole.Role").FirstOrDefault(p => p.UserName == Model.UserName && p.IsDeleted == false);
                dbContext.Dispose();
                // Salted hashes; a profile stored before them still holds its SHA1 hash
                if (userProfile != null && (Crypto.VerifyHashedPassword(userProfile.Password, Model.Password) || userProfile.Password == sha1Password))
                {
                    Helpers.StateManagement.StateManager.UserProfile = userProfile;
                    if (returnUrl != null)
                    {
                        // Leading slashes and backslashes are trimmed and "~/" is prefixed, so the
                        // redirect stays under the application root. Both "/Post/5" and "//Post/5"
                        // become the app path plus "Post/5".
                        var url = VirtualPathUtility.ToAbsolute("~/" + returnUrl.TrimStart('/', '\\'));
                        return Redirect(url);
                    } 

                    return RedirectToAction("Index", "Home");
                }
                // One message covers both an unknown username and a wrong password.
                ModelState.AddModelError(string.Empty, "Sistemde kayıtlı kullanıcı bulunamadı. Lütfen bilgilerinizi kontrol ediniz.");
            }
            return View();
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult LogOff()
        {
            // Clearing the stored profile is the whole sign-out; CustomAuthorize then treats the
            // visitor as anonymous.
            PublicBlog.Helpers.StateManagement.StateManager.UserProfile = null;
            return RedirectToAction("Index", "Home");
            
        }

        public ActionResult Confirm(string id)
        {
            var email = string.Empty;
           
            if(!String.IsNullOrEmpty(id))
            {
                var mailBase64 = Encoding.ASCII.GetString(Convert.FromBase64String(id));
                email = Helpers.Crypto.Crypto.DecryptStringAES(mailBase64);

                var dbContext = new PublicDBContext();
               
                var userProfile = dbContext.UserProfile.Include("UserRole.Role").FirstOrDefault(p => p.Email == email);

                if (userProfile != null)
                {
                    userProfile.IsEmailApproved = true;
                    dbContext.SaveChanges();

                    // The session profile is replaced only when it belongs to the confirmed email.
                    // The approved flag then takes effect without a new sign-in, and a different
                    // signed-in user is left as is.
                    if (PublicBlog.Helpers.StateManagement.StateManager.UserProfile != null)
                    {
                        if (PublicBlog.Helpers.StateManagement.StateManager.UserProfile.Email == email)
                        {
                            PublicBlog.Helpers.StateManagement.StateManager.UserProfile = userProfile;       
                        }
                    }
                    
                }
                dbContext.Dispose();
            }

            return View();
        }

        public ActionResult MailBlackList(string id)
        {
            var email = string.Empty;

            if (!String.IsNullOrEmpty(id))
            {
                try
                {
                    var mailBase64 = Encoding.ASCII.GetString(Convert.FromBase64String(id));
                    email = Helpers.Crypto.Crypto.DecryptStringAES(mailBase64);

                    if (!string.IsNullOrEmpty(email))
                    {
                        var dbContext = new PublicDBContext();

                        try
                        {
                            
                            // An address already on the list is not added again, so repeated
                            // requests with the same id change nothing.
                            if (!dbContext.MailBlackList.Any(p => p.Email == email))
                            {
                                var m = new Models.MailBlackList()
                                {
                                    Email = email,
                                    IsDeleted = false,
                                    CreateDate=DateTime.Now
                                };

                                dbContext.MailBlackList.Add(m);
                                dbContext.SaveChanges();
                            }
                        }
                        finally
                        {
                            if (dbContext != null)
                                dbContext.Dispose();
                        }
                    }
                   
                }
                catch
                {
                    // Any failure while decoding, decrypting or saving sets IsSuccess to false. On
                    // success, ViewBag.IsSuccess is left unset.
                    ViewBag.IsSuccess = false;
                }
            }

            return View();
        }


        

    }
}
