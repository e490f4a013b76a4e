/*
 * View models for a paged, category-filtered product listing and for a page that shows source
 * text. The product list is an IPagedList from the helpers namespace, and the requested page
 * number arrives through SearchModel.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;
using PublicBlog.Helpers;


namespace PublicBlog.Models
{
    public class Product
    {
        public string Name { get; set; }
        public string Category { get; set; }
    }

    public class SearchModel
    {
        public SearchModel()
        {
            // The page starts at 1, so a request that supplies no page value gets the first page.
            page = 1;
        }
        public int? page { get; set; }
    }

    public class ViewByCategoriesViewModel
    {
        public IPagedList<Product> Products { get; set; }
        public string[] AvailableCategories { get; set; }
        public string[] Categories { get; set; }
    }

    public class ViewSourceViewModel
    {
        public string RazorCode { get; set; }
        public string ControllerCode { get; set; }
    }
}
