// Stand-in for Microsoft.AspNet.Web.Optimization (namespace System.Web.Optimization):
// bundles are lists of include patterns; nothing is combined or minified.
using System.Collections.Generic;

namespace System.Web.Optimization
{
    public class Bundle
    {
        private readonly List<string> includes = new List<string>();

        public Bundle(string virtualPath)
        {
            Path = virtualPath;
        }

        public string Path { get; private set; }

        public IList<string> Includes
        {
            get { return includes; }
        }

        public Bundle Include(params string[] virtualPaths)
        {
            includes.AddRange(virtualPaths);
            return this;
        }
    }

    public class ScriptBundle : Bundle
    {
        public ScriptBundle(string virtualPath) : base(virtualPath) { }
    }

    public class StyleBundle : Bundle
    {
        public StyleBundle(string virtualPath) : base(virtualPath) { }
    }

    public class BundleCollection
    {
        private readonly Dictionary<string, Bundle> bundles = new Dictionary<string, Bundle>(StringComparer.OrdinalIgnoreCase);

        public void Add(Bundle bundle)
        {
            bundles[bundle.Path] = bundle;
        }

        public Bundle GetBundleFor(string virtualPath)
        {
            Bundle bundle;
            return bundles.TryGetValue(virtualPath, out bundle) ? bundle : null;
        }
    }

    public static class BundleTable
    {
        private static readonly BundleCollection bundles = new BundleCollection();

        public static BundleCollection Bundles
        {
            get { return bundles; }
        }

        /// <summary>
        /// In this stub the value is only stored and nothing reads it; in the library, true makes
        /// Render write one bundled URL for each bundle.
        /// </summary>
        public static bool EnableOptimizations { get; set; }
    }
}
