// Helper of the managed stand-ins in stubs/ (no stand-in itself): runs ffmpeg/ffprobe for them.
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;

namespace Stubs
{
    /// <summary>
    /// Helper of the managed stand-ins (stubs/MediaFoundation, stubs/ComLibraries): runs Debian's
    /// ffmpeg/ffprobe, which do the media work of the Windows engines they stand in for. A failed
    /// run is reported as a COMException, as the engines report their failures.
    /// </summary>
    internal static class Ffmpeg
    {
        /// <summary>Starts the tool with its standard output and error redirected.</summary>
        internal static Process Start(string tool, string arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo(tool, "-v error " + arguments);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            return Process.Start(info);
        }

        /// <summary>Runs the tool to its end and returns its standard output.</summary>
        internal static string Run(string tool, string arguments)
        {
            using (Process process = Start(tool, arguments))
            {
                var error = process.StandardError.ReadToEndAsync();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    throw new COMException(tool + ": " + error.Result.Trim());
                }
                return output;
            }
        }

        /// <summary>Length of a media file in milliseconds.</summary>
        internal static int GetDuration(string file)
        {
            string seconds = Run("ffprobe", "-show_entries format=duration -of csv=p=0 " + Quote(file));
            return (int)(double.Parse(seconds.Trim(), CultureInfo.InvariantCulture) * 1000);
        }

        /// <summary>Quotes a path for the command line; Windows separators become "/".</summary>
        internal static string Quote(string path)
        {
            return "\"" + path.Replace('\\', '/') + "\"";
        }
    }
}
