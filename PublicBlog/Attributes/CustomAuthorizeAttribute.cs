/*
 * Gates controllers and actions on the user held in StateManager.UserProfile, not on the request
 * principal. MVC first calls AuthorizeCore, and when it returns false, HandleUnauthorizedRequest
 * chooses the response. A missing user, an unconfirmed email and a failed Roles/Users match all
 * deny. The handler then tells these cases apart: AJAX calls get a JSON message, and other
 * requests get a view or a login redirect.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using PublicBlog.Helpers.StateManagement;
using PublicBlog.Mailers;
using PublicBlog.Models;
namespace PublicBlog.Attributes
{
    [AttributeUsageAttribute(AttributeTargets.Class | AttributeTargets.Method, Inherited = true, AllowMultiple = false)]
    public class CustomAuthorizeAttribute : AuthorizeAttribute
    {
        private IUserMailer _userMailer = new UserMailer();
        public IUserMailer UserMailer
        {
            get { return _userMailer; }
            set { _userMailer = value; }
        }

        protected override void HandleUnauthorizedRequest(AuthorizationContext filterContext)
        {
            var user = StateManager.UserProfile;
            if (filterContext.RequestContext.HttpContext.Request.IsAjaxRequest())
            {
                // The default message names the required Roles string. An unconfirmed email
                // replaces it, because AuthorizeCore denies such a user before roles are checked.
                string unAuth = string.Format("Yetkiniz Bulunmamaktadır. \n Şu yetki(lere) sahip olmalısınız : {0}", Roles);
                if (user!=null && !user.IsEmailApproved)
                {
                    unAuth = "Eposta adresiniz onaylanmamış. Lütfen gelen kutunuzu kontrol ediniz.";
                }
                // AllowGet is needed because JsonResult otherwise refuses to answer GET requests,
                // and an AJAX call may be a GET.
                filterContext.Result = new JsonResult
                {
                    JsonRequestBehavior = JsonRequestBehavior.AllowGet,
                    Data = new
                    {
                        message = unAuth
                    }
                };
            }
            else
            {
                if (user!=null)
                {
                    // A signed-in user is never sent to login. They see the Unauthorized view, or
                    // UnEmailApproved when their email is unconfirmed.
                    var url = "~/Views/Shared/Unauthorized.cshtml";
                    if (!user.IsEmailApproved)
                    {
                        url = "~/Views/Shared/UnEmailApproved.cshtml";
                    }
                    filterContext.Result = new ViewResult() { ViewName = url };
                }
                else
                {
                    if (filterContext.HttpContext.Request.Url != null)
                    {
                        var path = filterContext.HttpContext.Request.Url.PathAndQuery;
                        // Anonymous visitors go to login with the current path and query encoded.
                        // For example, /Post/Edit/5?tab=1 becomes
                        // returnUrl=%2fPost%2fEdit%2f5%3ftab%3d1, which Login turns back into an
                        // app-relative redirect.
                        filterContext.Result = new RedirectResult("/Account/Login?returnUrl=" + HttpUtility.UrlEncode(path));
                    }
                   
                }
              
            }
        }

        /// <summary>
        /// Denies when there is no user or the email is unconfirmed. Roles and Users are then read
        /// as comma-separated lists with spaces trimmed: when neither is set, any approved user
        /// passes; when one is set, it must match; when both are set, both must match. Matches are
        /// exact and case-sensitive.
        /// </summary>
        protected override bool AuthorizeCore(HttpContextBase httpContext)
        {

            var user = StateManager.UserProfile;

            //Eğer user null ise login sayfasına yönlendir
            if (user == null)
            {
                return false;
            }

            if (!user.IsEmailApproved)
            {
                return false;
            }

            //İki properti de doldurulmamış ise sadece üye olsa yeterli denmiş demektir

            #region 4 farklı yapı için switch (Sadece Roles, Sadece Users, Hem Roles Hem Users, Hiçbiri)
            if (String.IsNullOrEmpty(Roles) && String.IsNullOrEmpty(Users))
            {
                return true;
            }

            //Sadece Users doldurulmuş ise
            if (!String.IsNullOrEmpty(Users) && String.IsNullOrEmpty(Roles))
            {
                return Users.Split(',').Select(p => p.Trim()).Contains(user.UserName);
            }

            //Sadece Roles lardan hangisi varsa girebilsin, Role string array olduğu için "Contains" kullanılamıyor!
            //System.Linq.Enumerable.Any(userRoleActions) > Yanıt boolean türünde olacağından dolayı > if yerine doğrudan return edebiliyoruz
            if (!String.IsNullOrEmpty(Roles) && String.IsNullOrEmpty(Users))
            {
                // For example, Roles "Admin, Editor" splits into Admin and Editor, so a user with
                // an Editor role passes. Each UserRole needs its Role loaded, which Login's
                // Include("UserRole.Role") provides.
                return user.UserRole.Any(role => Roles.Split(',').Select(p => p.Trim()).Contains(role.Role.RoleName));
            }

            //Hem Users hemde Roles doldurulmuş ise yanı birbirleri içerisinden ayrıcalıklı bir rolleri varsa işlem yapabilsinlerdi
            if (!String.IsNullOrEmpty(Users) && !String.IsNullOrEmpty(Roles))
            {
                return user.UserRole.Any(role => Roles.Split(',').Select(p => p.Trim()).Contains(role.Role.RoleName)) && Users.Split(',').Select(p => p.Trim()).Contains(user.UserName);
            }

            #endregion


            return false;
        }
    }
}
