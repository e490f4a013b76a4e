/*
 * Turns unhandled controller exceptions that map to status 500 into a JSON body for AJAX requests
 * or into the configured error view otherwise. It then logs them with log4net and keeps IIS from
 * replacing the response.
 */
using System;
using System.Reflection;
using System.Web;
using System.Web.Mvc;
using log4net;


namespace PublicBlog.Filters
{
    public class CustomExceptionHandler : HandleErrorAttribute
    {
        private readonly ILog _logger;

        public CustomExceptionHandler()
        {
            _logger = LogManager.GetLogger(
                MethodBase.GetCurrentMethod().DeclaringType);
        }

        public override void OnException(ExceptionContext filterContext)
        {
            // Wrapping the exception in an HttpException yields its status. An inner HttpException
            // keeps its own code, such as 404, and returns early below, while any other exception
            // maps to 500.
            var httpException = new HttpException(null, filterContext.Exception);

            var errorCode = httpException.GetHttpCode();

            if (errorCode != 500)
                return;

            // ExceptionType comes from HandleErrorAttribute and limits which exception types this
            // filter takes over.
            if (!ExceptionType.IsInstanceOfType(
                filterContext.Exception))
            {
                return;
            }

            // jQuery JSON error fix code:
            if (filterContext.HttpContext.Request.Headers["X-Requested-With"] == "XMLHttpRequest")
            {
                filterContext.Result = new JsonResult
                {
                    JsonRequestBehavior = JsonRequestBehavior.AllowGet,
                    Data = new
                    {
                        error = true,
                        message = filterContext.Exception.Message
                    }
                };
            }
            else
            {
                var controllerName = (string)filterContext.RouteData.Values["controller"];
                var actionName = (string)filterContext.RouteData.Values["action"];
                var model = new HandleErrorInfo(filterContext.Exception, controllerName, actionName);
                // View and Master are HandleErrorAttribute properties. The view receives a
                // HandleErrorInfo that carries the exception and the controller and action names.
                filterContext.Result = new ViewResult
                {
                    ViewName = View,
                    MasterName = Master,
                    ViewData = new ViewDataDictionary<HandleErrorInfo>(model),
                    TempData = filterContext.Controller.TempData
                };
            }

            _logger.Error(filterContext.Exception.Message, filterContext.Exception);

            // Marking the exception handled and clearing anything already written makes the result
            // set above the only response body.
            filterContext.ExceptionHandled = true;
            filterContext.HttpContext.Response.Clear();
            filterContext.HttpContext.Response.StatusCode = 500;

            // Without this, IIS may put its own error page in place of the 500 response, dropping
            // the JSON or view.
            filterContext.HttpContext.Response.TrySkipIisCustomErrors = true;
        }
    }
}
