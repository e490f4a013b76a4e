/*
 * Registers two Web API routes, tried in order, and a JSON formatter that also answers browser
 * requests asking for text/html.
 */
using System;
using System.Web.Http;
using System.Net.Http.Formatting;
using System.Net.Http.Headers;
using Newtonsoft.Json.Serialization;

using Formatting = Newtonsoft.Json.Formatting;

namespace PublicBlog
{
    public static class WebApiConfig
    {
        /// <summary>
        /// "api/posts/latest/3" takes ControllerAndAction with action latest and id 3.
        /// "api/posts/5" fails that route's action constraint, so DefaultApi maps it with id 5.
        /// </summary>
        public static void Register(HttpConfiguration config)
        {
            // Web API routes
            config.Routes.MapHttpRoute(
                name: "ControllerAndAction",
                routeTemplate: "api/{controller}/{action}/{id}",
                defaults: new { action = RouteParameter.Optional, id = RouteParameter.Optional },
                // An action is a name: a segment of digits alone is an id, for DefaultApi
                constraints: new { action = @"[A-Za-z_]\w*" }
            );

            config.Routes.MapHttpRoute(
               name: "DefaultApi",
               routeTemplate: "api/{controller}/{id}",
               defaults: new { id = RouteParameter.Optional }
           );

            config.Formatters.Add(new BrowserJsonFormatter());
        }
    }

    /// <summary>
    /// Accepting text/html lets content negotiation choose JSON for a browser's Accept header; the
    /// output is indented for reading.
    /// </summary>
    public class BrowserJsonFormatter : JsonMediaTypeFormatter
    {
        public BrowserJsonFormatter()
        {
            this.SupportedMediaTypes.Add(new MediaTypeHeaderValue("text/html"));
            this.SerializerSettings.Formatting = Formatting.Indented;
        }

        /// <summary>
        /// The base sets Content-Type from the negotiated type, which may be text/html, so
        /// replacing it keeps the body labeled as JSON.
        /// </summary>
        public override void SetDefaultContentHeaders(Type type, HttpContentHeaders headers, MediaTypeHeaderValue mediaType)
        {            
            base.SetDefaultContentHeaders(type, headers, mediaType);
            headers.ContentType = new MediaTypeHeaderValue("application/json");
        }
    }
}
