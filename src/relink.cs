/*
 * Repoints the linked tables of an Access file either at a SQL Server described by a JSON settings
 * file or at a per-file backup.mdb, choosing by whether the SQL setting contains "SQL_". It also
 * maintains that backup.mdb: old zips in BACKUP_SAFE_LOCAL are pruned, the folder holding the
 * backup is zipped, and in Access mode a year-adjusted copy of the main database replaces it. The
 * DAO methods open the file, walk its TableDefs and log failures one table at a time, so one bad
 * table does not stop the rest.
 */
using Microsoft.Office.Interop.Access.Dao;
using Newtonsoft.Json;
using System;
using System.Data.Odbc;
using System.IO;
using System.Timers;
using System.Windows.Forms;
using Ionic.Zip;
using System.Net.Http;

namespace sync
{
    class relink
    {

  

        /// <summary>
        /// In Access mode the links point at DB\FILE_NAME\backup.mdb, the file
        /// copyMdbOrSqlConnDatabasePath puts there, so that copy has to exist for the links to
        /// resolve.
        /// </summary>
        public static void linkRefresh(string mdbPath)
        {
            if (HOME.home.SQL.Contains("SQL_"))
            {           
                performLinkTableMangerOperationForSQL(mdbPath);
            }
            else
            {
               performLinkTableMangerOperationForAccess(mdbPath,HOME.home.FILE_NAME);
            }

        }

        public static void performLinkTableMangerOperationForSQL(string mdbPath)
        {
          
            Microsoft.Office.Interop.Access.Dao.DBEngine dbe = new Microsoft.Office.Interop.Access.Dao.DBEngine();
            Microsoft.Office.Interop.Access.Dao.Database db = dbe.OpenDatabase(mdbPath, Type.Missing, Type.Missing, Type.Missing);
           Microsoft.Office.Interop.Access.Dao.TableDefs tabs = db.TableDefs;
            string DBCONN = connStringSql();
            foreach (Microsoft.Office.Interop.Access.Dao.TableDef tab in tabs)
            {
                try
                {
                  
                    // Every table gets the same string from connStringSql, which is empty when the
                    // settings file is absent.
                    tab.Connect = DBCONN;
           
                    // RefreshLink makes DAO apply the new Connect value and re-read the table's
                    // structure through it.
                    tab.RefreshLink();
                }
                catch (Exception es)
                {
                    Myf.writeError(es.ToString());
                
                }

            }
            db.Close();
        }

        public static void deleteAllAccessLinkedTable(string mdbPath)
        {
            Microsoft.Office.Interop.Access.Dao.DBEngine dbe = new Microsoft.Office.Interop.Access.Dao.DBEngine();
            Microsoft.Office.Interop.Access.Dao.Database db = dbe.OpenDatabase(mdbPath, Type.Missing, Type.Missing, Type.Missing);
            Microsoft.Office.Interop.Access.Dao.TableDefs tabs = db.TableDefs;

            string DBCONN = connStringSql();
            // The names are taken first: deleting from TableDefs while walking it shifts its indexes.
            System.Collections.Generic.List<string> tabNames = new System.Collections.Generic.List<string>();
            foreach (Microsoft.Office.Interop.Access.Dao.TableDef tab in tabs)
            {
                tabNames.Add(tab.Name);
            }
            foreach (string tabName in tabNames)
            {
                try
                {
                    // Each delete is tried on its own, so a failed one is logged and the remaining
                    // names are still deleted.
                    tabs.Delete(tabName);
                }
                catch (Exception es)
                {
                    Myf.writeError(es.ToString());
                }
            }
            db.Close();
        }
        public static void performLinkTableMangerOperationForAccess(string mdbPath,string FILE_NAME)
        {
            Microsoft.Office.Interop.Access.Dao.DBEngine dbe = new Microsoft.Office.Interop.Access.Dao.DBEngine();
            Microsoft.Office.Interop.Access.Dao.Database db = dbe.OpenDatabase(mdbPath, Type.Missing, Type.Missing, Type.Missing);
            Microsoft.Office.Interop.Access.Dao.TableDefs tabs = db.TableDefs;
            string DBCONN = HOME.home.exePath + "DB\\"+FILE_NAME+"\\backup.mdb";
            foreach (Microsoft.Office.Interop.Access.Dao.TableDef tab in tabs)
            {
                try
                {
                    
                    // The ";DATABASE=" form is the Access style of Connect string, pointing the
                    // link at an .mdb file rather than an ODBC source.
                    tab.Connect = ";DATABASE=" + DBCONN;
                    tab.RefreshLink();
                }
                catch (Exception es)
                {
                    Myf.writeError(es.ToString());
                }

            }
            db.Close();
        }
        /// <summary>
        /// Shape of Auser\sqlConn.json; Newtonsoft fills these public fields by matching key names
        /// and leaves null any key that is absent.
        /// </summary>
        public class data

        {
            public string serverName = null;
            public string databaseName = null;
            public string userName = null;
            public string Password = null;
            public string authenticationType = null;

        }

        /// <summary>
        /// Returns an empty string when the settings file does not exist; otherwise builds an ODBC
        /// string for the "SQL Server" driver on port 1433, with the stored credentials and the
        /// database name adjusted by getDatabaseName.
        /// </summary>
        static public string connStringSql()
        {
            string sqlDBConn = "";

            if (File.Exists(HOME.home.exePath + "\\Auser\\sqlConn.json"))
            {
                string getContent = "";


                using (StreamReader r = new StreamReader(HOME.home.exePath + "\\Auser\\sqlConn.json"))
                {
                    getContent = r.ReadToEnd();



                    data connData = Newtonsoft.Json.JsonConvert.DeserializeObject<data>(getContent);


                    string databaseName = getDatabaseName(connData.databaseName);

                    string serverName = connData.serverName;
                    string userName = connData.userName;
                    string Password = connData.Password;
                    string authenticationType = connData.authenticationType;
                    sqlDBConn = "DRIVER={SQL Server};" + "SERVER=" + serverName + ";PORT=1433;" + "DATABASE=" + databaseName + ";" + "Uid=" + userName + ";" + "Pwd=" + Password + ";Trusted_Connection=" + authenticationType;
                }
            }

            return sqlDBConn;
        }
        static public string getDatabaseName(string databaseName)

        {
            string dbName = databaseName;
            // For EMPIRE software the last four characters are treated as a year and swapped for
            // HOME.home.year: with "SHOP2023" and year "2024" the name becomes "SHOP2024".
            if (HOME.home.software_name.Contains("EMPIRE"))
            {
                dbName = databaseName.Substring(0, databaseName.Length - 4) + HOME.home.year;

            }
            return dbName;
        }
        static public string connPathAccessMainDatabase()
        {
            string AccessMainDatabasePath = "";
            // ReadToEnd keeps any trailing newline, so the file has to hold the bare path for
            // File.Exists to find it; a path that is not found is only logged and is still
            // returned.
            using (StreamReader r = new StreamReader(HOME.home.exePath + "\\Auser\\accessConn.txt"))
            {
                AccessMainDatabasePath = r.ReadToEnd();
                if (!File.Exists(AccessMainDatabasePath))
                {
                    Myf.writeError("mdb path not found=" + AccessMainDatabasePath);
                }
            }


            return AccessMainDatabasePath;
        }


        private static void copyCurrentFileToAsBackupFile(string fileLocationToBackUp)
        {
            string BACKUP_SAFE_LOCAL = HOME.home.exePath + "\\BACKUP_SAFE_LOCAL";
            if (File.Exists(fileLocationToBackUp))
            {
                using (ZipFile zip = new ZipFile())
                {
                    // The whole directory containing the file is zipped, so sibling files are
                    // saved along with it.
                    zip.AddDirectory(Path.GetDirectoryName(fileLocationToBackUp));
                    zip.Comment = "This zip was created at " + System.DateTime.Now.ToString("G");

                    if (!Directory.Exists(BACKUP_SAFE_LOCAL))
                    {
                        Directory.CreateDirectory(BACKUP_SAFE_LOCAL);
                    }

                    string filename = BACKUP_SAFE_LOCAL + "\\" + string.Format("{0:dd-MM-yyyy HH mm}", DateTime.Now) + ".zip";
                    zip.Save(filename);

                    zip.Dispose();

                }
            }




        }



        public static void deleteAfterDaysBackUpFile(string folderloc)
        {
            if (Directory.Exists(folderloc))
            {
                foreach (String file in Directory.GetFiles(folderloc))
                {
                    FileInfo fi = new FileInfo(file);
                    // Age is measured from last access time, not creation, so only zips untouched
                    // for more than 15 days are deleted.
                    if (fi.LastAccessTime < DateTime.Now.AddDays(-15))
                        fi.Delete();
                }
            }
        }
        public static void copyMdbOrSqlConnDatabasePath(string mdbPath,string FILE_NAME)
        {
            string mainBackupPath = HOME.home.exePath+"DB/"+ FILE_NAME + "/backup.mdb";
            string accessConnPath = HOME.home.exePath + "Auser\\accessConn.txt";
            // Pruning and zipping run before the mode check, so they happen in SQL mode too, which
            // then returns without touching backup.mdb.
            deleteAfterDaysBackUpFile(HOME.home.exePath + "\\BACKUP_SAFE_LOCAL");
            copyCurrentFileToAsBackupFile(mainBackupPath);
            try
            {

                if (HOME.home.SQL.Contains("SQL_"))
                {

                    return;
                }

                if (File.Exists(mainBackupPath))
                {
                    // The previous copy is removed first because File.Copy below does not
                    // overwrite an existing file.
                    File.Delete(mainBackupPath);
                }
                string pathToCopyConnName = "";
                if (File.Exists(accessConnPath))
                {


                    pathToCopyConnName = File.ReadAllText(accessConnPath);
                    string CURRENT_YEAR = Myf.getYear("CURRENT_YEAR");//getting this value from access connection file
                    string newYearTosearchBackupPath = Myf.getYear(FILE_NAME);
                    ///getting result after replacing the yr in the connString path name
                    pathToCopyConnName = pathToCopyConnName.Replace(CURRENT_YEAR, newYearTosearchBackupPath);

                    if (File.Exists(pathToCopyConnName))
                    {
                        string backupFolder = HOME.home.exePath + "DB/" + FILE_NAME+"/";
                        if (!Directory.Exists(backupFolder))
                        {
                            Directory.CreateDirectory(backupFolder);
                        }

                        File.Copy(pathToCopyConnName, mainBackupPath);
                    }


                }
                else
                {
                    Myf.writeError("accessMdb DatabasePath not Found "+pathToCopyConnName);

                }


            }
            catch (Exception es)
            {
                // Any failure in the delete, read or copy steps is logged with a "---" prefix and
                // not rethrown.
                Myf.writeError("---" + es.ToString());

            }
        }

     
    }
}
