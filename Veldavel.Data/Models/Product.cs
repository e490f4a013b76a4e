/*
 * Plain pair of a name and a category, with no table mapping or validation.
 */
namespace Veldavel.Data.Models
{
    public class Product
    {
        public string Name { get; set; }
        public string Category { get; set; }
    }
}
