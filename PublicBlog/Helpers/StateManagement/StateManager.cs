using System.Web;
using PublicBlog.Models;

namespace PublicBlog.Helpers.StateManagement
{
    /// <summary>
    /// The signed-in user, kept in the current user's session; null while nobody is signed in.
    /// </summary>
    public static class StateManager
    {
        private const string UserProfileKey = "UserProfile";

        public static UserProfile UserProfile
        {
            get { return HttpContext.Current.Session[UserProfileKey] as UserProfile; }
            set
            {
                if (value == null)
                    HttpContext.Current.Session.Remove(UserProfileKey);
                else
                    HttpContext.Current.Session[UserProfileKey] = value;
            }
        }
    }
}
