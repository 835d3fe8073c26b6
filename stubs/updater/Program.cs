// Stand-in for the vendor's updater syncUpdater.exe, which sync.exe unpacks beside itself from the
// update server's syncUpdater.zip and starts (Myf.downloadSyncZip) as: syncUpdater.exe "<exe folder>sync.zip".
// It waits for sync.exe (the process that started it) to quit, unpacks the zip into its own folder,
// overwriting, and starts sync.exe again there.
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Threading;

static class Program
{
    static void Main(string[] args)
    {
        string dir = AppDomain.CurrentDomain.BaseDirectory;
        string stat = File.ReadAllText("/proc/self/stat");
        string parent = "/proc/" + stat.Substring(stat.LastIndexOf(')') + 2).Split(' ')[1];
        while (Directory.Exists(parent))
        {
            Thread.Sleep(200);
        }
        using (ZipArchive zip = ZipFile.OpenRead(args[0]))
        {
            foreach (ZipArchiveEntry entry in zip.Entries)
            {
                string file = Path.Combine(dir, entry.FullName);
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                if (entry.Name != "")
                {
                    entry.ExtractToFile(file, true);
                }
            }
        }
        Process.Start(new ProcessStartInfo(Path.Combine(dir, "sync.exe")) { WorkingDirectory = dir });
    }
}
