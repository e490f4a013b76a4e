/*
 * Pairs the full list of available categories with the chosen ones, both as string arrays.
 */
namespace Veldavel.Data.Models
{
    public class ViewByCategoriesViewModel
    {
        public string[] AvailableCategories { get; set; }

        public string[] Categories { get; set; }
    }
}
