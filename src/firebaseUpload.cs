/*
 * Uploads a zip archive to Firebase Storage and reports its progress on the main form. startUpload
 * resets the once-only flag, shows the progress bar, loads the connection settings and starts
 * UploadFiles. UploadFiles is async void and returns at its first await, so startUpload finishes
 * before the upload does. UploadFiles signs in with the decoded credentials and puts the file
 * under a path built from shared HOME.home values. Each progress event goes through
 * updateProgress, which runs UPDATE_DATE.startUpdate once when the upload reaches 100 percent. The
 * download URL is kept in HOME.home.firebaseUrl, which the Firestore update code reads.
 */
using Firebase.Auth;
using Firebase.Storage;
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace sync
{
    class firebaseUpload
    {
        public static HOME.home.firebase firebaseconn = new HOME.home.firebase();
        /// <summary>
        /// Guards UPDATE_DATE.startUpdate so that several progress events at or above 100 run it
        /// only once per upload; startUpload clears it.
        /// </summary>
        public static bool updateDateCall = false;
        public static void startUpload()
        {
            updateDateCall = false;
            HOME.home.persentProgress.Invoke(new UpdateUi(UiDofirebasevisibleTrue));

            // The archive is read from exePath\ZIP\FILE_NAME.zip.
            string path = HOME.home.exePath + @"\ZIP\" + HOME.home.FILE_NAME + ".zip";
            firebaseconn = gettingFirebaseJson();
            UploadFiles(path);
        }
        static void UiDofirebasevisibleTrue()
        {
            HOME.home.progressBar_firebaseMain.Visible = true;
            HOME.home.lbl_persentfirebaseMain.Visible = true;
            HOME.home.progressBar_firebaseMain.Value = 0;
            HOME.home.lbl_persentfirebaseMain.Text = "0 %";
        }
        /// <summary>
        /// Stores the percentage in the shared HOME.home.firebaseProgress before
        /// Myf.UiDofirebaseprogress runs on the UI thread.
        /// </summary>
        public static async Task updateProgress(FirebaseStorageProgress e)
        {
            int percentage = e.Percentage;

            HOME.home.firebaseProgress = percentage;
            HOME.home.persentProgress.Invoke(new UpdateUi(Myf.UiDofirebaseprogress));


            if (percentage >= 100 && !updateDateCall )
            {
                updateDateCall = true;
                await UPDATE_DATE.startUpdate();
            }

        }

        public static async void UploadFiles(string path)
        {
            // These settings apply to every later ServicePointManager connection in the process,
            // not only to this upload.
            ServicePointManager.Expect100Continue = true;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            HOME.home.persentProgress.Invoke(new UpdateUi(firebaseConnecting));

            Stream stream = null;
            try
            {
                String databaseName = Myf.Base64Decode(firebaseconn.fbdatabase).Replace("gs://", "");
                string email = Myf.Base64Decode(firebaseconn.fbemail) ;
                string password = Myf.Base64Decode(firebaseconn.fbpassword) ;
                string api = Myf.Base64Decode(firebaseconn.fbtoken) ;
                string firebaseTime = DateTime.Now.ToString("dd-MM-yyyy HH:mm");
                // FileMode.Open requires the zip to exist; a missing file throws and is reported
                // through errorReport.
                stream = System.IO.File.Open(path, FileMode.Open);
                var auth = new FirebaseAuthProvider(new FirebaseConfig(api));
                var signin = await auth.SignInWithEmailAndPasswordAsync(email, password);

                HOME.home.persentProgress.Invoke(new UpdateUi(uploading));

                var cancellationSource = new CancellationTokenSource();
                string extra_path = HOME.home.extraPath;
                // A null or empty extra path falls back to folder "1", the same default the
                // Firestore code uses.
                extra_path = (extra_path == null || extra_path == "") ? "1" : extra_path;

                // The object path is software_name/CLNT/CLDB/extra_path/, followed by CLNT joined
                // with FILE_NAME and ".zip".
                var task = new FirebaseStorage(
                        databaseName,
                        new FirebaseStorageOptions
                        {
                            AuthTokenAsyncFactory = () => Task.FromResult(signin.FirebaseToken),
                            ThrowOnCancel = true
                        })
                        .Child(HOME.home.software_name).
                        Child(HOME.home.CLNT).
                        Child(HOME.home.CLDB).
                        Child(extra_path).
                        Child(HOME.home.CLNT+HOME.home.FILE_NAME+".zip").
                        PutAsync(stream, cancellationSource.Token);


                task.Progress.ProgressChanged += (s, e) =>
                {

                    updateProgress(e);

                  
                };

                var downloadUrl = await task;
                // If the upload returns no URL, firebaseUrl keeps its previous value, and that
                // value is still logged below.
                if (downloadUrl != "" && downloadUrl != null)
                {
                    HOME.home.firebaseUrl = downloadUrl;
                }

                Myf.writeError(HOME.home.firebaseUrl);

            }
            
            catch (Exception)
            {
                HOME.home.persentProgress.Invoke(new UpdateUi(errorReport));
            }
            finally
            {
                // The stream is released whether the upload succeeded or failed.
                stream?.Dispose();
            }

        }

        private static void uploading()
        {
            HOME.home.persentProgress.Text = "Uploading";
        }
        private static void errorReport()
        {
            HOME.home.persentProgress.Text = "Error";
        }

        private static void firebaseConnecting()
        {
            HOME.home.persentProgress.Text = "connecting firebase";
        }



        /// <summary>
        /// Returns the user's stored Firebase config. If the read inside the try throws, the error
        /// is logged with a "---" prefix and the value read before the try is returned.
        /// </summary>
        public static HOME.home.firebase gettingFirebaseJson()
        {
            HOME.home.firebase conn = HOME.home.user.firebaseConfig;
            try
            {
               
                conn = HOME.home.user.firebaseConfig;
            }
            catch (Exception e)
            {
                Myf.writeError("---"+e.ToString());
            }

            return conn;
        }



    }
}
