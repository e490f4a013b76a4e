using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;

namespace PublicBlog.Helpers
{
    /// <summary>
    /// Asks the translation server at the TranslatorUrl appSetting. When it cannot be reached or
    /// answers with an error, the text of that failure (an HTML page) is returned instead.
    /// </summary>
    public static class GoogleTranslator
    {
        public static string GetTranslate(string text, string to, string from)
        {
            var url = string.Format("{0}?text={1}&from={2}&to={3}", ConfigurationManager.AppSettings["TranslatorUrl"], Uri.EscapeDataString(text ?? string.Empty), from, to);
            try
            {
                using (var client = new WebClient { Encoding = Encoding.UTF8 })
                {
                    return client.DownloadString(url);
                }
            }
            catch (WebException ex)
            {
                if (ex.Response == null)
                    return "<html><body>" + WebUtility.HtmlEncode(ex.Message) + "</body></html>";
                using (var reader = new StreamReader(ex.Response.GetResponseStream(), Encoding.UTF8))
                {
                    return reader.ReadToEnd();
                }
            }
        }
    }
}
