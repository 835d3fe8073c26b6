/*
 * Adds a ZipArchive.ExtractToDirectory overload that can overwrite existing files. With overwrite
 * false it defers to the framework's own extraction. Otherwise it creates the destination, checks
 * that each entry's resolved path lies under it, creates the needed folders, and writes each file
 * entry over any existing file.
 */
using System;
using System.IO;
using System.IO.Compression;

namespace sync
{
    public static class ZipArchiveExtensions
    {
        public static void ExtractToDirectory(this ZipArchive archive, string destinationDirectoryName, bool overwrite)
        {
            if (!overwrite)
            {
                archive.ExtractToDirectory(destinationDirectoryName);
                return;
            }

            DirectoryInfo di = System.IO.Directory.CreateDirectory(destinationDirectoryName);
            string destinationDirectoryFullPath = di.FullName;

            foreach (ZipArchiveEntry file in archive.Entries)
            {
                string completeFileName = System.IO.Path.GetFullPath(System.IO.Path.Combine(destinationDirectoryFullPath, file.FullName));

                // GetFullPath collapses .. segments, so an entry that resolves outside the
                // destination stops the whole extraction with an IOException. Entries written
                // before it remain on disk.
                if (!completeFileName.StartsWith(destinationDirectoryFullPath, StringComparison.OrdinalIgnoreCase))
                {
                    throw new IOException("Trying to extract file outside of destination directory. See this link for more info: https://snyk.io/research/zip-slip-vulnerability");
                }

                if (file.Name == "")
                {// Assuming Empty for Directory
                    System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(completeFileName));
                    continue;
                }
                // An archive may hold a file of a subfolder without an entry for that folder.
                System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(completeFileName));
                // The true argument replaces an existing file at that path.
                file.ExtractToFile(completeFileName, true);
            }
        }
    }
}
