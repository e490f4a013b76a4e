using System.Text;
using System.Text.RegularExpressions;

namespace PublicBlog.Helpers.Extentions
{
    public static class StringHelpers
    {
        /// <summary>
        /// Lower case, Turkish letters to their ASCII letters, every run of other characters to
        /// one hyphen, no hyphen at either end: a post's web address or a download's file name.
        /// </summary>
        public static string ToSeoUrl(this string value)
        {
            var text = new StringBuilder(value ?? string.Empty)
                .Replace('ç', 'c').Replace('Ç', 'c').Replace('ğ', 'g').Replace('Ğ', 'g')
                .Replace('ı', 'i').Replace('İ', 'i').Replace('ö', 'o').Replace('Ö', 'o')
                .Replace('ş', 's').Replace('Ş', 's').Replace('ü', 'u').Replace('Ü', 'u')
                .ToString().ToLowerInvariant();
            return Regex.Replace(text, "[^a-z0-9]+", "-").Trim('-');
        }
    }
}
