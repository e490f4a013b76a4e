/*
 * Holds a static RegisterAuth whose empty body registers nothing.
 */
namespace PublicBlog
{
    public static class AuthConfig
    {
        public static void RegisterAuth()
        {
        }
    }
}
