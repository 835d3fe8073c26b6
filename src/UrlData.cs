using System;
using System.IO;

namespace sync
{
    /// <summary>
    /// Addresses of the vendor's API. The base address is read once from Auser\apiUrl.txt beside
    /// the exe, so an installation (or a run here) can point it at another server.
    /// </summary>
    public static class UrlData
    {
        public static string baseUrl = getBaseUrl();
        public static string loginUrl = baseUrl + "login";
        public static string loginVerifyUrl = baseUrl + "loginVerify";
        public static string updateUserSettingUrl = baseUrl + "updateUserSetting";
        public static string firebaseUpdateUrl = baseUrl + "firebaseUpdate";
        public static string firebaseDatabaseUpdateUrl = baseUrl + "firebaseDatabaseUpdate";
        public static string versionUrl = baseUrl + "ApplicationUpdate/exeUpdate/version.txt";
        public static string syncZipUrl = baseUrl + "ApplicationUpdate/exeUpdate/sync.zip";
        public static string syncUpdaterZipUrl = baseUrl + "ApplicationUpdate/exeUpdate/v1/syncUpdater.zip";

        static string getBaseUrl()
        {
            string url = "https://updates.example/";
            try
            {
                string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Auser\\apiUrl.txt");
                if (File.Exists(path) && File.ReadAllText(path).Trim() != "")
                {
                    url = File.ReadAllText(path).Trim();
                }
            }
            catch (Exception ex)
            {
                Myf.writeError(ex.ToString());
            }
            return url.EndsWith("/") ? url : url + "/";
        }
    }
}
