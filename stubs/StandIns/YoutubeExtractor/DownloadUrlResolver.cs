// Stand-in for YoutubeExtractor (namespace YoutubeExtractor): the link is the media file's own address;
// the video is named after the file.
using System;
using System.Collections.Generic;
using System.IO;

namespace YoutubeExtractor
{
    public static class DownloadUrlResolver
    {
        public static IEnumerable<VideoInfo> GetDownloadUrls(string videoUrl)
        {
            var uri = new Uri(videoUrl);
            string fileName = Path.GetFileName(Uri.UnescapeDataString(uri.AbsolutePath));
            var video = new VideoInfo
            {
                DownloadUrl = uri.AbsoluteUri,
                Title = Path.GetFileNameWithoutExtension(fileName),
                AudioExtension = Path.GetExtension(fileName),
                CanExtractAudio = true,
                AudioBitrate = 0,
                RequiresDecryption = false
            };
            return new[] { video };
        }

        // Direct addresses need no decryption.
        public static void DecryptDownloadUrl(VideoInfo videoInfo)
        {
        }
    }
}
