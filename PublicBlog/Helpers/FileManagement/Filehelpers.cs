using System;
using System.Collections.Generic;
using System.Linq;

namespace PublicBlog.Helpers.FileManagement
{
    public static class Filehelpers
    {
        private static readonly Dictionary<string, string> MimeTypes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { ".gif", "image/gif" },
            { ".jpg", "image/jpeg" },
            { ".jpeg", "image/jpeg" },
            { ".png", "image/png" },
            { ".mp3", "audio/mpeg" },
            { ".mp4", "video/mp4" },
            { ".zip", "application/x-zip-compressed" },
            { ".pdf", "application/pdf" },
            { ".bin", "application/octet-stream" },
            { ".torrent", "application/x-bittorrent" }
        };

        /// <summary>
        /// With reverse false, an extension such as ".pdf" to its MIME type
        /// (application/octet-stream when unknown); with reverse true, a MIME type to its
        /// extension (null when unknown).
        /// </summary>
        public static string GetMimeType(string value, bool reverse)
        {
            if (reverse)
                return MimeTypes.Where(p => string.Equals(p.Value, value, StringComparison.OrdinalIgnoreCase)).Select(p => p.Key).FirstOrDefault();
            string mimeType;
            return MimeTypes.TryGetValue(value ?? string.Empty, out mimeType) ? mimeType : "application/octet-stream";
        }
    }
}
