// Stand-in for MediaToolkit (namespace MediaToolkit.Options): where Engine.GetThumbnail takes its frame.
using System;

namespace MediaToolkit.Options
{
    public class ConversionOptions
    {
        public TimeSpan? Seek { get; set; }
    }
}
