// Stand-in for YoutubeExtractor (namespace YoutubeExtractor): copies the media file's bytes to savePath
// as they are; nothing is extracted or converted.
using System;
using System.IO;
using System.Net;

namespace YoutubeExtractor
{
    public class AudioDownloader
    {
        private readonly VideoInfo video;
        private readonly string savePath;

        public AudioDownloader(VideoInfo video, string savePath)
        {
            this.video = video;
            this.savePath = savePath;
        }

        public void Execute()
        {
            var uri = new Uri(video.DownloadUrl);
            if (uri.IsFile)
            {
                File.Copy(uri.LocalPath, savePath, true);
                return;
            }
            using (var client = new WebClient())
                client.DownloadFile(uri, savePath);
        }
    }
}
