/*
 * Downloads the updater zip into the executable's folder and extracts it there, replacing existing
 * files. If a first command-line argument is given, it replaces the built-in download address.
 * Download and extraction errors are logged rather than thrown, and the WebClient is disposed in
 * every case.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Net;

namespace sync
{
    class autoUpdate
    {

        public static void start()
        {
            WebClient webClient = new WebClient();

            webClient.DownloadProgressChanged += (_sender, _e) =>
            {
                double bytesIn = _e.BytesReceived;
                double totalBytes = _e.TotalBytesToReceive;
                double percentage = bytesIn / totalBytes;


            };
            string local_app_folder = HOME.home.exePath;
            try
            {

                string file_name = "syncUpdater.zip";

                string up_link = "https://updates.example/ApplicationUpdate/exeUpdate/v1/syncUpdater.zip";


                string[] args = Environment.GetCommandLineArgs();

                // args[0] is the program itself, so args[1] is the first argument the user
                // supplied.
                if (args.Length > 1)
                {
                    up_link = args[1];
                }


                // Removes a zip left from an earlier run; File.Delete does nothing when the file
                // does not exist.
                File.Delete(local_app_folder + '/' + file_name);
                // DownloadFile blocks until the whole file has been written, or it throws.
                webClient.DownloadFile(up_link, local_app_folder + '/' + file_name);


                string source_path = local_app_folder + '/' + file_name;
                string destination_path = local_app_folder + '/';

                if (File.Exists(source_path))
                {
                    try
                    {
                        using (FileStream stream = File.OpenRead(source_path))
                        using (ZipArchive zip = new ZipArchive(stream))
                        {
                            // The true argument lets extraction replace files that already exist
                            // in the folder.
                            zip.ExtractToDirectory(destination_path, true);
                        }
                    }
                    catch (Exception extra_e)
                    {
                        // An extraction failure is logged here and does not reach the outer catch.
                        Myf.writeError(extra_e.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                Myf.writeError(ex.ToString());
            }
            finally
            {
                webClient.Dispose();
            }
        }
        private static void deleteFilesBeforeUpdate()
        {
            // Deletes syncUpdater.exe in the executable's folder through Myf.deleteFile.
            Myf.deleteFile(HOME.home.exePath + "\\syncUpdater.exe");
        }

    }
}
