// Stand-in for the Sitemaps package: a marker on actions; nothing serves a sitemap.
using System;

namespace Sitemaps
{
    public enum SitemapFrequency
    {
        Always
    }

    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Class)]
    public class SitemapAttribute : Attribute
    {
        public SitemapFrequency Frequency { get; set; }

        public double Priority { get; set; }
    }
}
