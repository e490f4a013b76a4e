/*
 * Serves the blog home page, listing posts newest first in pages of ten, plus the about and
 * contact views. An in-memory product list is built in the constructor, so every new instance of
 * this controller rebuilds it.
 */
using PublicBlog.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Sitemaps;
using PublicBlog.Helpers;
using PublicBlog.Filters;

namespace PublicBlog.Controllers
{
    public class HomeController : Controller
    {
        private IList<Product> allProducts = new List<Product>();
        private readonly string[] allCategories = { "Shoes", "Electronics", "Food" };
        private readonly log4net.ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public HomeController() {
            InitializeProducts();
        }

        private void InitializeProducts() {
            //Generate 527 products, assigning them to 3 categories in turn
            for (int i = 0; i < 527; i++) {
                Product product = new Product();
                product.Name = "Product " + (i + 1);
                // i % 4 yields 0 to 3; a 3 is past the last category and is wrapped to 0, so i = 3
                // and i = 7 both get Shoes.
                int categoryIndex = i % 4;
                if (categoryIndex >= allCategories.Length) {
                    categoryIndex -= allCategories.Length;
                }
                product.Category = allCategories[categoryIndex];
                allProducts.Add(product);
            }
        }

        const int DefaultPageSize = 10;

        [Sitemap(Frequency = SitemapFrequency.Always , Priority = 1.0)]
        [OutputCache(Duration = 10)]
        [CustomExceptionHandler]
        public ActionResult Index(int? page,string txn)
        {
            ViewBag.txn = txn;

            // Converts the one-based page query value to a zero-based index: page=3 gives 2, while
            // a missing, zero or negative page gives 0.
            int pageNumber = (page.HasValue && page > 0) ? page.Value-1 : 0;
            PublicDBContext cn = new PublicDBContext();
            // All posts are loaded into an array before the context is disposed, so paging runs in
            // memory on that array.
            var allPosts = cn.Posts.OrderByDescending(p => p.ID).ToArray();
            cn.Dispose();
            var displayPosts = allPosts.ToPagedList(pageNumber, DefaultPageSize);
            
            return View(displayPosts);
        }

        public ActionResult About()
        {
            ViewBag.Message = "Your app description page.";

            return View();
        }

        [Sitemap]
        public ActionResult Contact()
        {
            ViewBag.Message = "Your contact page.";

            return View();
        }
    }
}
