/*
 * Checks each folder listed in Auser\autoDataBaseBackUpPath.txt for its newest file. When that
 * file's text form contains ZIP or an extension from Auser\extension.txt, and its last-write time
 * differs from the one saved in the folder's History\BackUpHistory.txt, it opens the backup form
 * and saves the new time. CheckNewFile loops over extensions and folders, and
 * checkForNewFileAvailable handles one pair. LastSavedFile and saveNewFileHistory read and write
 * the per-folder record.
 */
using System;
using System.IO;
using System.Linq;
using sync.AUTO_DATABASE_BACKUP;

namespace sync
{
    class DatabaseBackupFunctionClass
    {
        public static string currentRunningBackUpPath;
        public static string currentDataBasePath;

        public static string getBackUpPath()
        {
            return Myf.readFile(HOME.home.exePath + "\\Auser\\autoDataBaseBackUpPath.txt");
        }

        public static void startChecking()
        {
            Console.WriteLine("========================checking");
            CheckNewFile(null, null);
        }

        public static void CheckNewFile(Object sender, EventArgs e)
        {
            string r_extension = "RAR";
            string exePath = HOME.home.exePath;
            // If the file doesn't exist, create it. 
            try
            {
                // Read only to test access; any failure, not just a missing file, resets the file
                // to the single line RAR.
                File.ReadAllLines(exePath+ "\\Auser\\extension.txt");
            }
            catch (Exception)
            {
                File.WriteAllText(exePath + "\\Auser\\extension.txt", r_extension + Environment.NewLine);

            }
            string[] AllExt = File.ReadAllLines(exePath + "\\Auser\\extension.txt");
            string Path = exePath + "\\Auser\\autoDataBaseBackUpPath.txt";

            try
            {
                // An unreadable folder list ends the check silently in the empty catch below; the
                // outer loop is extensions, so each folder is checked once per extension.
                String[] paths = File.ReadAllLines(Path);
                //extensions
                foreach (string ext in AllExt)
                {
                    //each database path
                    foreach (String path in paths)
                    {
                        // A folder that is empty or gone is written and the others are still checked.
                        try
                        {
                            checkForNewFileAvailable(path, ext);
                        }
                        catch (Exception ex)
                        {
                            Myf.writeError(ex.ToString());
                        }
                    }

                }
            }
            catch (Exception)
            {


            }

        }

        public static void checkForNewFileAvailable(string databasePath, string ext)
        {
            currentDataBasePath = databasePath;
            // GetFiles lists top-level files only; First throws on an empty folder and GetFiles
            // throws on a missing one, and the caller logs either.
            var dir = new DirectoryInfo(databasePath);
            // Greatest modified date in folder:
            dir.GetFiles().OrderByDescending(f => f.LastWriteTime).First();
            // Greatest modified file in folder
            FileInfo lastModified =
            dir.GetFiles()
            .OrderByDescending(f => f.LastWriteTime)
            .First();
            // Current-culture text, compared as text with the saved record, so a change of date
            // format alone counts as a new file.
            string LMD = lastModified.LastWriteTime.ToString();
            Console.WriteLine(lastModified);


            if (lastModified.ToString().ToUpper().IndexOf("ZIP") > -1 || lastModified.ToString().ToUpper().IndexOf(ext.ToUpper()) > -1)
            {
                string LSBT = LastSavedFile(databasePath);
                // First run: History is created and seeded with x, and LSBT is empty, so there is
                // no backup. Next run: x (trimmed of its newline) differs from any time, so the
                // newest file is backed up and its time saved. Later runs fire only when that time
                // changes.
                if (LSBT != "" && LMD != "" && LMD != LSBT.Trim())
                {
                    currentRunningBackUpPath = databasePath + "\\" + lastModified.Name;
                    backUpCall(databasePath);
                    saveNewFileHistory(LMD, databasePath);
                }
                else
                {
                    Console.WriteLine(LSBT);

                }
            }

        }
        public static void backUpCall(string databasePath)
        {
            // Invoke runs firebaseBackUpStart on the thread that owns persentProgress, so the form
            // is created there.
            HOME.home.persentProgress.Invoke(new UpdateUi(firebaseBackUpStart));
        }
        private static void firebaseBackUpStart()
        {

            DatabaseBackup db = new DatabaseBackup();
            db.Show();
        }

        public static string LastSavedFile(string databasePath)
        {
            // Empty when the record is absent or unreadable; the seed x is written only when the
            // History folder itself had to be created.
            string LastBackedUp = "";
            try
            {
                string path = databasePath + "\\History\\BackUpHistory.txt";
                Console.WriteLine(databasePath);
                if (File.Exists(path))
                {
                    LastBackedUp = File.ReadAllText(path);
                }
                else
                {
                    if (!Directory.Exists(databasePath + "\\History\\"))
                    {
                        Directory.CreateDirectory(databasePath + "\\History\\");
                        saveNewFileHistory("x", databasePath);
                    }
                }

            }
            catch (Exception)
            {

            }
            return LastBackedUp;
        }

        public static void saveNewFileHistory(string Text, string databasePath)
        {
            File.WriteAllText(databasePath + "\\History\\BackUpHistory.txt", Text + Environment.NewLine);

        }
    }
}
