/*
 * Extension that serializes any object to JSON with Json.NET's default settings.
 */
using Newtonsoft.Json;

namespace PublicBlog.Helpers.JavascriptHelper
{
    public static class JavaScriptHelper
    {
        public static string ToJSON(this object value)
        {
            return JsonConvert.SerializeObject(value);
        }
    }
}
