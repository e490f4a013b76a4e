using System.Web;

namespace PublicBlog.Models
{
    /// <summary>
    /// View model for the home page.
    /// </summary>
    public class HomeIndexViewModel
    {
        /// <summary>
        /// Holds a UserType value despite the property name.
        /// </summary>
        public UserType BankBalanceState { get; set; }
    }
}
