using System;
using System.Threading.Tasks;

namespace sync
{
    class UPDATE_DATE
    {
        /// <summary>
        /// Stamps the finished upload with the current time and records its URL and time through the API.
        /// It is called at 100% progress, before the upload gives its URL, so it waits (up to 5 s) for
        /// home.firebaseUrl to change.
        /// </summary>
        public static async Task startUpdate()
        {
            try
            {
                string oldUrl = HOME.home.firebaseUrl;
                for (int i = 0; i < 50 && HOME.home.firebaseUrl == oldUrl; i++)
                {
                    await Task.Delay(100);
                }
                DateTime now = DateTime.Now;
                HOME.home.TIME_FOR_UPDATE = now.ToString("dd-MM-yyyy HH:mm");
                HOME.home.TIME_FOR_UPDATE_IN_MILI = Myf.GetUnixTimstamp(now).ToString();
                await firebaseUploadFirestoreUpdate.apiCallForUpdateAsync();
            }
            catch (Exception ex)
            {
                Myf.writeError(ex.ToString());
            }
        }
    }
}
