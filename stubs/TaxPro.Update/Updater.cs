// Stand-in for TaxPro.Update: Updater.Update(url), UpdatorLog (Event, Prefix) and LogEventArgs. 006 hands it the
// link of a new version's setup: the updater downloads the file at the link into the temp folder, starts it and
// answers true (a restart is pending); on any failure it logs the error and answers false. Every step is
// reported through UpdatorLog.Event, each message led by UpdatorLog.Prefix.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mime;

namespace TaxPro.Update
{
    public class LogEventArgs : EventArgs
    {
        public LogEventArgs(string message)
        {
            Message = message;
        }

        public string Message { get; }
    }

    /// <summary>Where the updater reports what it does.</summary>
    public static class UpdatorLog
    {
        public static event EventHandler<LogEventArgs> Event;

        /// <summary>Put before every message.</summary>
        public static string Prefix { get; set; } = "";

        internal static void Write(string message)
        {
            Event?.Invoke(null, new LogEventArgs(string.IsNullOrEmpty(Prefix) ? message : Prefix + " " + message));
        }
    }

    public static class Updater
    {
        /// <summary>Downloads the file at the link and starts it; true when it was started.</summary>
        public static bool Update(string url)
        {
            try
            {
                var uri = new Uri(url);
                var folder = Path.Combine(Path.GetTempPath(), "TaxPro.Update");
                Directory.CreateDirectory(folder);
                var download = Path.Combine(folder, Guid.NewGuid().ToString("N") + ".part");
                UpdatorLog.Write("Downloading " + uri);
                string fileName;
                using (var client = new WebClient())
                {
                    client.DownloadFile(uri, download);
                    fileName = FileName(client.ResponseHeaders?["Content-Disposition"], uri);
                }
                var path = Path.Combine(folder, fileName);
                if (File.Exists(path))
                    File.Delete(path);
                File.Move(download, path);
                UpdatorLog.Write("Downloaded " + path + " (" + new FileInfo(path).Length + " bytes)");

                UpdatorLog.Write("Starting " + path);
                Process.Start(new ProcessStartInfo(path) { UseShellExecute = true, WorkingDirectory = folder });
                UpdatorLog.Write("Update started; restart the program when it has finished.");
                return true;
            }
            catch (Exception ex)
            {
                UpdatorLog.Write("Update failed: " + ex.Message);
                return false;
            }
        }

        /// <summary>The file name the server gives, else the last part of the link's path.</summary>
        private static string FileName(string contentDisposition, Uri uri)
        {
            string name = null;
            if (!string.IsNullOrEmpty(contentDisposition))
            {
                try { name = new ContentDisposition(contentDisposition).FileName; }
                catch (FormatException) { }
            }
            if (string.IsNullOrEmpty(name))
                name = Uri.UnescapeDataString(uri.Segments.Last()).Trim('/');
            name = Path.GetFileName(name ?? "");
            if (string.IsNullOrEmpty(name) || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                name = "Setup.exe";
            return name;
        }
    }
}
