/*
 * Records upload results in Firestore or through HTTP endpoints. startUpdateDate writes the
 * uploaded file's URL and timestamps into the client's database document. apiCallForUpdateAsync
 * posts the same values as JSON to UrlData.firebaseUpdateUrl. updateBackUpobj and
 * updateBackUpobjtest record a backup entry, one over HTTP and one in Firestore. All four methods
 * read shared state from HOME.home and log errors with Myf.writeError instead of throwing; the
 * Firestore methods block with Wait, while the HTTP methods are async.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace sync
{
    class firebaseUploadFirestoreUpdate
    {
        public static void startUpdateDate()
        {

            try
            {
                // The local IP address and the user's port are joined with a colon.
                string ipPort = Myf.GetLocalIPAddress() + ":" + HOME.home.user.port;
                string extra_path = HOME.home.extraPath;
                extra_path = (extra_path == null || extra_path == "") ? "1" : extra_path;

                // The document path is supuser/{CLNT}/database/{extra_path}; extra_path defaults
                // to "1", as in the storage upload.
                var firestatusref = HOME.home.fbdatabase.Collection("supuser")
               .Document(HOME.home.CLNT).Collection("database").Document(extra_path);

                // Field names are prefixed with FILE_NAME, so FILE_NAME "SALES" gives the keys
                // SALES_URL, SALES_CREATETIME_MILLI and SALES_CREATETIME. Several files can
                // therefore keep their entries in one document.
                var data = new Dictionary<string, object>
                {
                        { HOME.home.FILE_NAME+"_URL", HOME.home.firebaseUrl },
                        { HOME.home.FILE_NAME+"_CREATETIME_MILLI", HOME.home.TIME_FOR_UPDATE_IN_MILI },
                        { HOME.home.FILE_NAME+"_CREATETIME", HOME.home.TIME_FOR_UPDATE },
                        { "ID", extra_path },
                        { "privateNetworkIp", ipPort}
                };


                var snapshotTask = firestatusref.GetSnapshotAsync();
                snapshotTask.Wait();
                // UpdateAsync fails on a missing document, so existence is checked first. SetAsync
                // creates the document, while UpdateAsync changes only the listed fields and keeps
                // other files' fields.
                if (!snapshotTask.Result.Exists)
                {
                    firestatusref.SetAsync(data).Wait();
                }
                else
                {
                    firestatusref.UpdateAsync(data).Wait();
                }
            }
            catch (Exception e)
            {
                // Wait wraps Firestore failures in an AggregateException, which is logged here, so
                // callers never see the error.
                Myf.writeError(e.ToString());
            }
        }

        public static async Task apiCallForUpdateAsync()
        {
            ServicePointManager.Expect100Continue = true;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            try
            {
                string ipPort = Myf.GetLocalIPAddress() + ":" + HOME.home.user.port;
                string extra_path = HOME.home.extraPath;
                extra_path = (extra_path == null || extra_path == "") ? "1" : extra_path;

                string link = UrlData.firebaseUpdateUrl;
                var body = new
                {
                    CLNT = HOME.home.CLNT,
                    FILE_NAME = HOME.home.FILE_NAME,
                    URL = HOME.home.firebaseUrl,
                    CREATETIME_MILLI = HOME.home.TIME_FOR_UPDATE_IN_MILI,
                    CREATETIME = HOME.home.TIME_FOR_UPDATE,
                    privateNetworkIp = ipPort,
                    ID = extra_path
                };
                // The request body is logged through writeError before it is sent.
                string json = JsonConvert.SerializeObject(body);

                Myf.writeError(json);

                var content = new StringContent(json, Encoding.UTF8, "application/json");
                using (System.Net.Http.HttpClient client = new System.Net.Http.HttpClient())
                using (var response = await client.PostAsync(link, content))
                {


                    if (response.Content != null)
                    {
                        var responseString = new System.IO.StreamReader(await response.Content.ReadAsStreamAsync()).ReadToEnd();
                        Myf.writeError(responseString);
                        // The response must be a JSON object containing updateStatus. Otherwise
                        // Parse or the indexer throws, and the catch logs the error.
                        var response_json = Newtonsoft.Json.Linq.JObject.Parse(responseString);
                        if (response_json["updateStatus"].ToString().Contains("true"))
                        {
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Myf.writeError(e.ToString());
            }
        }

        public static async Task updateBackUpobj(string folderName, string firebaseUrl, string fileName)
        {
            ServicePointManager.Expect100Continue = true;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            try
            {
                string ipPort = Myf.GetLocalIPAddress() + ":" + HOME.home.user.port;

                string link = UrlData.firebaseDatabaseUpdateUrl;



                // Local time to the second, in 12-hour form with AM/PM, serves as both ID and
                // time. Two calls within the same second therefore get the same ID.
                string currentDateTime = DateTime.Now.ToString("dd-MM-yyyy hh:mm:ss tt");


                var body = new
                {
                    NAME = fileName,
                    folder = folderName,
                    ID = currentDateTime,
                    CLNT = HOME.home.CLNT,
                    URL = firebaseUrl,
                    time = currentDateTime
                };
                string json = JsonConvert.SerializeObject(body);
                Myf.writeError(json);

                var content = new StringContent(json, Encoding.UTF8, "application/json");
                using (System.Net.Http.HttpClient client = new System.Net.Http.HttpClient())
                using (var response = await client.PostAsync(link, content))
                {

                    if (response.Content != null)
                    {
                        var responseString = new System.IO.StreamReader(await response.Content.ReadAsStreamAsync()).ReadToEnd();
                        var response_json = Newtonsoft.Json.Linq.JObject.Parse(responseString);
                        if (response_json["updateStatus"].ToString().Contains("true"))
                        {
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Myf.writeError(e.ToString());
            }
        }

        public static void updateBackUpobjtest(string folderName, string firebaseUrl, string fileName)
        {
            string currentDateTime = DateTime.Now.ToString("dd-MM-yyyy hh:mm:ss tt");

            // Each backup gets its own document under
            // supuser/{CLNT}/autoBackUpDataBase/{folderName}/backup, named by the timestamp. A
            // second write within the same second targets the same document, and SetAsync replaces
            // it.
            var firestatusref = HOME.home.fbdatabase.Collection("supuser")
           .Document(HOME.home.CLNT).Collection("autoBackUpDataBase").Document(folderName).Collection("backup").Document(currentDateTime);

            var data = new Dictionary<string, object>
            {
                    { "URL", firebaseUrl },
                    { "NAME", fileName },
                    { "folder", folderName },
                    { "ID", currentDateTime }
            };

            try
            {
                var setTask = firestatusref.SetAsync(data);
                // Blocks until the write completes; a failure surfaces here and is logged.
                setTask.Wait();
            }
            catch (Exception ex)
            {
                Myf.writeError(ex.ToString());
            }


        }
    }
}
