// Stand-in for Microsoft.AspNet.Web.Optimization (namespace System.Web.Optimization):
// Scripts.Render and Styles.Render write one tag per file on disk that a bundle's include patterns match.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.Hosting;

namespace System.Web.Optimization
{
    public static class Scripts
    {
        public static IHtmlString Render(params string[] paths)
        {
            return BundleFiles.Render(paths, "<script src=\"{0}\"></script>");
        }
    }

    public static class Styles
    {
        public static IHtmlString Render(params string[] paths)
        {
            return BundleFiles.Render(paths, "<link rel=\"stylesheet\" href=\"{0}\" />");
        }
    }

    internal static class BundleFiles
    {
        public static IHtmlString Render(string[] paths, string tagFormat)
        {
            var html = new StringBuilder();
            foreach (var path in paths)
            {
                var bundle = BundleTable.Bundles.GetBundleFor(path);
                // A path with no registered bundle is skipped and renders nothing, whereas the
                // library writes a tag for that path as given.
                if (bundle == null)
                    continue;
                foreach (var pattern in bundle.Includes)
                    foreach (var file in Match(pattern))
                        html.AppendLine(string.Format(tagFormat, HttpUtility.HtmlAttributeEncode(VirtualPathUtility.ToAbsolute(file))));
            }
            return new HtmlString(html.ToString());
        }

        // The virtual paths of the files matching a pattern such as "~/Scripts/jquery-{version}.js" or "~/Scripts/jquery.validate*".
        private static IEnumerable<string> Match(string pattern)
        {
            int slash = pattern.LastIndexOf('/');
            string folder = pattern.Substring(0, slash);
            string name = pattern.Substring(slash + 1);
            string physical = MapPath(folder);
            if (physical == null || !Directory.Exists(physical))
                return Enumerable.Empty<string>();
            var regex = new Regex("^" + Regex.Escape(name).Replace(@"\{version}", @"\d+(\.\d+)*").Replace(@"\*", ".*") + "$");
            return Directory.GetFiles(physical)
                .Select(Path.GetFileName)
                .Where(f => regex.IsMatch(f))
                .OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => folder + "/" + f);
        }

        private static string MapPath(string virtualPath)
        {
            if (HttpContext.Current != null)
                return HttpContext.Current.Server.MapPath(virtualPath);
            return HostingEnvironment.MapPath(virtualPath);
        }
    }
}
