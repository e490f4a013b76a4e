/*
 * View model carrying a UserType value for the home index page.
 */
namespace Veldavel.Data.Models
{
    public class HomeIndexViewModel
    {
        public UserType UserType { get; set; }
    }
}
