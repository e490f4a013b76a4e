// Stand-in for MediaToolkit (namespace MediaToolkit.Model): a media file and the metadata Engine reads.
using System;

namespace MediaToolkit.Model
{
    public class MediaFile
    {
        public string Filename { get; set; }

        public Metadata Metadata { get; set; }
    }

    public class Metadata
    {
        public TimeSpan Duration { get; set; }
    }
}
