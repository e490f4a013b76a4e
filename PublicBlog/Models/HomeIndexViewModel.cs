/*
 * View model that passes a UserType value to the home index view.
 */
using System.Web;

namespace PublicBlog.Models
{
    public class HomeIndexViewModel
    {
        public UserType UserType { get; set; }
    }
}
