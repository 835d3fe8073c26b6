/*
 * Moves an installation's files into the Auser folder layout and updates connection settings for a
 * new year. start runs five steps in a fixed order: it deletes three files from the exe folder,
 * swaps the year text in the EMPIRE connection file, copies the Access path file, builds
 * sqlConn.json from userpath.php and rewrites the Apache service batch files. The copy and the SQL
 * conversion return early when their target file already exists, so repeated runs leave those
 * files alone.
 */
using System;
using System.Data.Odbc;
using System.IO;
using System.Windows.Forms;
using sync.HOME;
using static sync.Myf;
using System.Diagnostics;
using Newtonsoft.Json;

namespace sync
{
    class oldToNewFunction
    {
        public class data
        {
            public string serverName;
            public string databaseName;
            public string userName;
            public string Password;
            public string authenticationType;
        }

        public static void start()
        {
            deleteFileBatch();

            yearChange();

            accessPathToAuser();

            sqlPathToAuser();

            createBatchFile();
        }

        static void deleteFileBatch()
        {
            deleteFile(home.exePath + "\\Home.exe");
            deleteFile(home.exePath + "\\exeUpdater.exe");
            deleteFile(home.exePath + "\\cldf.json");
        }


        /// <summary>
        /// Creates the bat folder when it is missing and rewrites all five scripts on every call.
        /// Four of them run httpd.exe at a fixed XAMPP path with install, start, stop or restart,
        /// and the last removes the Apache2.4 service with sc delete.
        /// </summary>
        static void createBatchFile()
        {
            string filePath = home.exePath + "\\bat\\";

            if (!Directory.Exists(filePath))
            {
                Directory.CreateDirectory(filePath);
            }

            File.WriteAllText(filePath + "installService.bat", "\"C:\\xampp\\apache\\bin\\httpd.exe\" -k install");
            File.WriteAllText(filePath + "startService.bat", "\"C:\\xampp\\apache\\bin\\httpd.exe\" -k start");
            File.WriteAllText(filePath + "stopService.bat", "\"C:\\xampp\\apache\\bin\\httpd.exe\" -k stop");
            File.WriteAllText(filePath + "restartService.bat", "\"C:\\xampp\\apache\\bin\\httpd.exe\" -k restart");
            File.WriteAllText(filePath + "uninstallService.bat", "sc delete Apache2.4");
           
        }


        static void sqlPathToAuser()
        {
            string userpath = home.exePath + "\\Auser\\userpath.php";
            string sqlConnPath = home.exePath + "\\Auser\\sqlConn.json";
            // An existing sqlConn.json marks the conversion as done, so userpath.php is read only
            // while that file is absent.
            if (File.Exists(sqlConnPath))
            {
                return;
            }

            StreamReader file = null;
            try
            {
                file=new StreamReader(userpath);
                string line;
                int lineNumber = 0;
                string serverName="";
                string databaseName="";
                string userName="";
                string Password="";
                string authenticationType="";
                while ((line = file.ReadLine()) != null)
                {
                    lineNumber++;
                    switch (lineNumber)
                    {
                        case 2:
                            serverName=line.Trim();
                            break;
                        case 3:
                            databaseName=line;
                            databaseName = databaseName.Remove(databaseName.Length-4);
                            databaseName += home.year;
                            break;
                        case 4:
                            userName=line.Trim();
                            break;
                        case 5:
                            Password=line.Trim();
                            break;
                        case 6:
                            authenticationType=line.Trim();
                            break;
                            
                    }
                    

                }
                file.Close();
                var data = new oldToNewFunction.data
                {
                    serverName = serverName ?? "",
                    databaseName = databaseName ?? "",
                    userName = userName ?? "",
                    Password = Password ?? "",
                    authenticationType = authenticationType ?? ""
                };

                string json = JsonConvert.SerializeObject(data);

                File.WriteAllText(sqlConnPath, json);
            }
            catch (Exception)
            {
            }
            finally
            {
                // The null-conditional call handles a failed open, where file is still null.
                file?.Close();
            }


        }

        static void accessPathToAuser()
        {
            string userEpath = home.exePath + "\\userEpath.txt";
            string accessConnPath = home.exePath + "\\Auser\\accessConn.txt";
            if (File.Exists(accessConnPath))
            {
                return;
            }


            // Copies userEpath.txt into Auser\accessConn.txt only while the target is absent;
            // copyDataFromTo swallows any read or write failure.
            copyDataFromTo(userEpath, accessConnPath);
        }

        static void copyDataFromTo(string from, string to)
        {
            try
            {
                string allData = File.ReadAllText(from);
                File.WriteAllText(to, allData);
            }
            catch (Exception)
            {
            }
        }

        static void yearChange()
        {
            // Runs only when software_name contains EMPIRE. A home.user.SQL containing _SQL
            // selects the sqlConn.json branch, otherwise accessConn.txt is edited.
            if (home.user.software_name.Contains("EMPIRE") && !home.user.SQL.Contains("_SQL"))
            {
                string file = home.exePath + "\\Auser\\accessConn.txt"; 
                string contents = readFile(file);
                string CURRENT_year = readFile(home.exePath + "\\CURRENT_YEAR.txt");
                string LAST_year = readFile(home.exePath + "\\LAST_YEAR.txt");

                // Every occurrence of the LAST_YEAR.txt text is replaced with the CURRENT_YEAR.txt
                // text. When the file does not contain it, nothing is written and no restart is
                // requested.
                if (contents.Contains(LAST_year))
                {
                    contents = contents.Replace(LAST_year, CURRENT_year);
                    if (writeFile(file, contents))
                    {
                        // The Access connection is set up again from the edited file before the
                        // restart is requested through the progress control's Invoke.
                        editAccessPath.accessConnSetup(home.user);
                        home.persentProgress.Invoke(new UpdateUiError(home.restartApplication));
                    }
                }

            }
            else if (home.user.software_name.Contains("EMPIRE") && home.user.SQL.Contains("_SQL"))
            {
                string CURRENT_year = readFile(home.exePath + "\\CURRENT_YEAR.txt");
                string LAST_year = readFile(home.exePath + "\\LAST_YEAR.txt");

                string file = home.exePath + "\\Auser\\sqlConn.json";
                string contents = (readFile(file));
                if (contents.Contains(LAST_year))
                {
                    contents = contents.Replace(LAST_year, CURRENT_year);
                    if (writeFile(file, contents))
                    {
                        string newDBpath = home.exePath + home.user.filepathname + "_CURRENT_YEAR.MDB";
                        try
                        {
                            // Process.Start hands the .MDB path to the shell's default handler. A
                            // failure is ignored, and the restart is still requested.
                            Process.Start(newDBpath);
                        }
                        catch (Exception)
                        {
                        }
                        newDBpath = home.exePath + home.user.filepathname + "_LAST_YEAR.MDB";
                        try
                        {
                            Process.Start(newDBpath);
                        }
                        catch (Exception)
                        {
                        }
                        home.persentProgress.Invoke(new UpdateUiError(home.restartApplication));
                    }
                }


            }
        }
    }
}
