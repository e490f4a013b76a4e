// Stand-in for MediaToolkit (namespace MediaToolkit): Engine reads a duration with Debian's ffprobe
// and takes a thumbnail with Debian's ffmpeg.
using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading.Tasks;
using MediaToolkit.Model;
using MediaToolkit.Options;

namespace MediaToolkit
{
    public class Engine : IDisposable
    {
        public void GetMetadata(MediaFile inputFile)
        {
            // The library runs an ffmpeg executable it carries itself, while this stub calls the
            // system ffprobe and ffmpeg at fixed paths.
            string output = Run("/usr/bin/ffprobe", "-v error -show_entries format=duration -of default=noprint_wrappers=1:nokey=1 " + Quote(inputFile.Filename));
            double seconds = double.Parse(output.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
            // Only Duration is set, while the library's metadata also carries video and audio
            // details.
            inputFile.Metadata = new Metadata { Duration = TimeSpan.FromSeconds(seconds) };
        }

        public void GetThumbnail(MediaFile inputFile, MediaFile outputFile, ConversionOptions options)
        {
            TimeSpan seek = options != null && options.Seek.HasValue ? options.Seek.Value : TimeSpan.Zero;
            string at = seek.TotalSeconds.ToString("0.###", CultureInfo.InvariantCulture);
            Run("/usr/bin/ffmpeg", "-nostdin -v error -y -ss " + at + " -i " + Quote(inputFile.Filename) + " -frames:v 1 -c:v mjpeg -f image2 " + Quote(outputFile.Filename));
        }

        public void Dispose()
        {
        }

        private static string Quote(string path)
        {
            return "\"" + path.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }

        private static string Run(string program, string arguments)
        {
            var info = new ProcessStartInfo(program, arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using (var process = Process.Start(info))
            {
                Task<string> error = process.StandardError.ReadToEndAsync();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                    throw new InvalidOperationException(program + " failed (" + process.ExitCode + "): " + error.Result);
                return output;
            }
        }
    }
}
