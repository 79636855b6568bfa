// Stand-in for NReco.VideoConverter (not served by NuGet). The video thumbnail is made by Debian's ffmpeg
// program (package ffmpeg): one frame at the given time, written to the stream as JPEG.
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;

namespace NReco.VideoConverter
{
    public class FFMpegConverter
    {
        private const string FFMpegExeName = "ffmpeg";

        public void GetVideoThumbnail(string inputFile, Stream outputJpegStream, float? frameTime)
        {
            if (Path.DirectorySeparatorChar == '/')
                inputFile = inputFile.Replace('\\', '/');
            string seek = frameTime.HasValue ? "-ss " + frameTime.Value.ToString(CultureInfo.InvariantCulture) + " " : "";
            var start = new ProcessStartInfo(FFMpegExeName,
                "-nostdin -loglevel error " + seek + "-i \"" + inputFile.Replace("\"", "\\\"") + "\" -frames:v 1 -f image2pipe -vcodec mjpeg -")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                CreateNoWindow = true
            };
            long begin = outputJpegStream.CanSeek ? outputJpegStream.Position : 0;
            using (var ffmpeg = Process.Start(start))
            {
                var errors = ffmpeg.StandardError.ReadToEndAsync();
                ffmpeg.StandardOutput.BaseStream.CopyTo(outputJpegStream);
                ffmpeg.WaitForExit();
                if (ffmpeg.ExitCode != 0)
                    throw new InvalidOperationException("ffmpeg failed (" + ffmpeg.ExitCode + "): " + errors.Result);
            }
            if (outputJpegStream.CanSeek)
                outputJpegStream.Position = begin;
        }
    }
}
