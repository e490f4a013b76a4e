/*
 * Defines the script and style bundles that views request by virtual path; each bundle joins its
 * files in the order listed. "{version}" picks the versioned file on disk, and "*" includes every
 * match. Setting EnableOptimizations makes bundling and minification happen even when compilation
 * runs in debug mode.
 */
using System.Web;
using System.Web.Optimization;

namespace PublicBlog
{
    public class BundleConfig
    {
        public static void RegisterBundles(BundleCollection bundles)
        {
            // jQuery comes first because the form, select2, tr.js, masked input, sweetalert and
            // tipsy plugins and veldavel.js all build on it and need it loaded.
            bundles.Add(new ScriptBundle("~/bundles/jquery").Include("~/Scripts/jquery-{version}.js", "~/Scripts/jquery.form.js", "~/Content/Plugins/Select/select2.full.js", "~/Content/Plugins/Select/tr.js", "~/Content/gri_tema/js/jquery.maskedinput.js", "~/Content/Plugins/Sweetalert/sweetalert.min.js", "~/Content/Plugins/Tipsy/jquery.tipsy.js", "~/Content/gri_tema/js/veldavel.js"));

            bundles.Add(new ScriptBundle("~/bundles/jqueryui").Include("~/Scripts/jquery-ui-{version}.js"));

            bundles.Add(new ScriptBundle("~/bundles/jqueryval").Include("~/Scripts/jquery.unobtrusive*", "~/Scripts/jquery.validate*"));

            bundles.Add(new ScriptBundle("~/bundles/music-player/js").Include("~/Content/Plugins/music-player/jquery-jplayer/jquery.jplayer.js", "~/Content/Plugins/music-player/ttw-music-player.js"));

            // Use the development version of Modernizr to develop with and learn from. Then, when you're
            // ready for production, use the build tool at http://modernizr.com to pick only the tests you need.
            bundles.Add(new ScriptBundle("~/bundles/modernizr").Include("~/Scripts/modernizr-*"));

            bundles.Add(new StyleBundle("~/Content/Bundles/css").Include("~/ckeditor/contents.css", "~/Content/gri_tema/css/takip.css",  "~/Content/Plugins/Select/select2.css", "~/Content/Plugins/Sweetalert/sweetalert.css", "~/Content/Plugins/Tipsy/tipsy.css", "~/Content/gri_tema/css/style.css"));

            bundles.Add(new StyleBundle("~/bundles/music-player/css").Include("~/Content/Plugins/music-player/css/style.css"));

            // The bundle path lies in the same folder as its files, so relative url() references
            // inside the jQuery UI stylesheets resolve as if those files were served directly.
            bundles.Add(new StyleBundle("~/Content/themes/base/css").Include("~/Content/themes/base/jquery.ui.core.css", "~/Content/themes/base/jquery.ui.resizable.css", "~/Content/themes/base/jquery.ui.selectable.css", "~/Content/themes/base/jquery.ui.accordion.css", "~/Content/themes/base/jquery.ui.autocomplete.css", "~/Content/themes/base/jquery.ui.button.css", "~/Content/themes/base/jquery.ui.dialog.css", "~/Content/themes/base/jquery.ui.slider.css", "~/Content/themes/base/jquery.ui.tabs.css", "~/Content/themes/base/jquery.ui.datepicker.css", "~/Content/themes/base/jquery.ui.progressbar.css", "~/Content/themes/base/jquery.ui.theme.css"));

            BundleTable.EnableOptimizations = true;
        }
    }
}
