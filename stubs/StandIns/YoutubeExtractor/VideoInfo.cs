// Stand-in for YoutubeExtractor (namespace YoutubeExtractor): YouTube cannot be reached, so a link is taken
// as the direct address of a media file (http on 127.0.0.1, or file://).
namespace YoutubeExtractor
{
    public class VideoInfo
    {
        public string DownloadUrl { get; set; }

        public string Title { get; set; }

        // With its leading dot, e.g. ".mp3".
        public string AudioExtension { get; set; }

        public bool CanExtractAudio { get; set; }

        public int AudioBitrate { get; set; }

        public bool RequiresDecryption { get; set; }
    }
}
