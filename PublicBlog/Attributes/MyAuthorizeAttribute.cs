/*
 * Role check that keeps the standard login redirect for anonymous users. A signed-in user who
 * holds none of the listed roles gets a JSON message on AJAX requests, or the shared Unauthorized
 * view otherwise.
 */
using System.Linq;
using System.Web.Mvc;
using PublicBlog.Helpers.StateManagement;

namespace PublicBlog.Attributes
{
    public class MyAuthorizeAttribute : AuthorizeAttribute
    {
        protected override void HandleUnauthorizedRequest(AuthorizationContext filterContext)
        {
            if (!filterContext.HttpContext.User.Identity.IsAuthenticated)
            {
                base.HandleUnauthorizedRequest(filterContext);
            }
            else
            {
                string[] userRoleAndDepartments = Roles.Split(',');
                // The user passes if they hold any one of the names in Roles, split at commas.
                bool isInRole = userRoleAndDepartments.Any(filterContext.HttpContext.User.IsInRole);
                if (!isInRole)
                {
                    if (filterContext.RequestContext.HttpContext.Request.IsAjaxRequest())                    
                        filterContext.Result = new JsonResult
                        {
                            Data = new { message = string.Format("Yetkiniz Bulunmamaktadır. \n Şu yetki(lere) sahip olmalısınız : {0}", Roles) }
                        };
                    else 
                        filterContext.Result = new ViewResult() { ViewName = "~/Views/Shared/Unauthorized.cshtml" };

                    return;

                }
                // This is reached when a role matched but authorization failed for another reason,
                // such as the Users list, so the base result applies.
                base.HandleUnauthorizedRequest(filterContext);
            }
        }
    }
}
