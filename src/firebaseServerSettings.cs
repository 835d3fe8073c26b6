/*
 * A Windows Forms dialog for editing four Firebase connection settings: database name, web API
 * token, email and password. On Load it fills its text boxes by Base64-decoding the config held on
 * HOME.home.user. Save copies the boxes into the static fields, rejects any empty value, and then
 * saveToServer posts the values Base64-encoded, together with the HOME.home account details, as
 * JSON to UrlData.updateUserSettingUrl. Test Connection signs in to Firebase Auth with the typed
 * values and, if that succeeds, runs the same save path. saveToServer reads only the static
 * fields, so saveJson must fill them before it is called.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Firebase.Auth;
using Firebase.Storage;
using System.IO;

namespace sync

{
    public class firebaseServerSettings : Form
    {
        /// <summary>
        /// Holds the same four settings as instance fields.
        /// </summary>
        public class data
        {
            public string fbdatabase;

            public string fbtoken;

            public string fbemail;

            public string fbpassword;

            public data() {}
        }

        /// <summary>
        /// Shared across every instance of this form. They stay null until saveJson runs, and
        /// afterwards hold the last values typed, even when validation then fails.
        /// </summary>
        static public string fbdatabase;
        static public string fbtoken;
        static public string fbemail;
        static public string fbpassword;

        private System.ComponentModel.IContainer components = null;
        private TextBox txt_fbdatabaseName;
        private Label label1;
        private Label label2;
        private TextBox txt_fbToken;
        private Label label3;
        private TextBox txt_fbEmail;
        private Label label4;
        private TextBox txt_Password;
        private Button BTN_SAVE;
        private Button BTN_CLOSE;
        private Button BTN_TEST_CONN;
        private Button btn_fbSetup;

        public firebaseServerSettings()
        {
            InitializeComponent();
        }

        private void BTN_CLOSE_Click(object sender, EventArgs e)
        {
            // Hiding instead of closing keeps this instance and its typed values for a later Show.
            // Load does not fire again on that Show.
            this.Hide();
        }

        private void BTN_SAVE_Click(object sender, EventArgs e)
        {
            saveJson();
        }
        /// <summary>
        /// TextBox.Text is never null, so the Length checks cover the empty case. For example, an
        /// empty password shows the prompt and sends nothing, but the static fields have already
        /// been overwritten.
        /// </summary>
        public  void saveJson()
        {
          
            firebaseServerSettings.fbdatabase = this.txt_fbdatabaseName.Text;
            firebaseServerSettings.fbtoken = this.txt_fbToken.Text;
            firebaseServerSettings.fbemail = this.txt_fbEmail.Text;
            firebaseServerSettings.fbpassword = this.txt_Password.Text;
            if (firebaseServerSettings.fbdatabase.Length == 0 || firebaseServerSettings.fbtoken.Length == 0 || firebaseServerSettings.fbemail.Length == 0 || firebaseServerSettings.fbpassword.Length == 0)
            {
                MessageBox.Show("Please fill all Details");
                return;
            }
            // The returned Task is not awaited, so saveJson returns before the post completes and
            // the result message appears later.
            saveToServer();
        }

        public static async Task saveToServer()
        {
 



            // Read before the try block so the catch can log it.
            string httpPath = UrlData.updateUserSettingUrl;
            try
            {
                // Encoded with Myf.Base64Encode to match the Myf.Base64Decode calls in
                // readjsonFirebase.
                var firebaseDetails = new
                {
                    fbdatabase = Myf.Base64Encode(fbdatabase),
                    fbtoken = Myf.Base64Encode(fbtoken),
                    fbemail = Myf.Base64Encode(fbemail),
                    fbpassword = Myf.Base64Encode(fbpassword)
                };



                // The body carries the account's email, MobileNo under the "password" key, encOT,
                // and the nested firebaseConfig object.
                var user = new
                {
                    email = HOME.home.email,
                    password = HOME.home.MobileNo,
                    encOT = HOME.home.encOT,                   
                    firebaseConfig = firebaseDetails
                };


                HttpContent content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(user), Encoding.UTF8, "application/json");


                using (HttpClient client = new HttpClient())
                {




                    // A network failure makes PostAsync throw, which lands in the catch below.
                    HttpResponseMessage response = await client.PostAsync(httpPath, content);
                    if (response.Content != null)
                    {


                        // Reads the whole body and parses it as one JSON object. A non-object body
                        // throws, as does a missing "user" or "update" key through the ToString
                        // calls below.
                        var jsonObj = Newtonsoft.Json.Linq.JObject.Parse(
                           new StreamReader(

                             await response.Content.ReadAsStreamAsync()).ReadToEnd());


                        // "Saved" needs both checks to pass: "user" must contain "valid" and
                        // "update" must contain "true". Anything else shows "Invalid user".
                        if (jsonObj["user"].ToString().Contains("valid") && jsonObj["update"].ToString().Contains("true"))
                        {
                            MessageBox.Show("Saved");
                        }

                        else
                        {
                            MessageBox.Show("Invalid user");
                        }



                    }
                }
            }
            catch (Exception e)
            {
                // Writes the URL to the console and shows the full exception text to the user.
                Console.WriteLine(httpPath);
                MessageBox.Show("===updating firebase" + e.ToString());
            }



           
        }

        private void firebaseServerSettings_Load(object sender, EventArgs e)
        {
            readjsonFirebase();
        }

        private void BTN_TEST_CONN_Click(object sender, EventArgs e)
        {
            testConnection();
        }
        public async void testConnection()
        {
            // These settings are process-wide and apply to every later connection, not just this
            // sign-in.
            System.Net.ServicePointManager.Expect100Continue = true;
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

            string fbEmail = this.txt_fbEmail.Text;
            string fbPassword = this.txt_Password.Text;
            
            // Signs in with the text box values, treating the token as the API key.
            var auth = new FirebaseAuthProvider(new FirebaseConfig(this.txt_fbToken.Text));
            FirebaseAuthLink authLink;
            try
            {
                // A bad key, wrong credentials and a network failure all end in the same message.
                authLink = await auth.SignInWithEmailAndPasswordAsync(fbEmail, fbPassword);
            }
            catch (Exception)
            {
                MessageBox.Show("Error in connection please check");
                return;
            }
            if (authLink.FirebaseToken != null)
            {
                MessageBox.Show("Connected successfully");
                // On success this re-validates and saves, which repeats the empty-field check.
                saveJson();
            }
            else
            {
                MessageBox.Show("Error in connection please check");
            }
        }
        private void readjsonFirebase()
        {
            try
            {
                // The config's fields are converted with ToString and then decoded. Any exception,
                // such as a missing field or invalid Base64, is swallowed. Since the boxes are
                // assigned in order, the earlier ones may already be filled when it happens.
                var fbConfig=HOME.home.user.firebaseConfig;
                if(fbConfig!=null)
                {
                    txt_fbdatabaseName.Text = Myf.Base64Decode(fbConfig.fbdatabase.ToString());
                    txt_fbToken.Text = Myf.Base64Decode(fbConfig.fbtoken.ToString());
                    txt_fbEmail.Text = Myf.Base64Decode(fbConfig.fbemail.ToString());
                    txt_Password.Text = Myf.Base64Decode(fbConfig.fbpassword.ToString());
                }
            }
            catch(System.Exception)
            {
            }
            

        }

       
        private void btn_fbSetup_Click(object sender, EventArgs e)
        {
            string loc = "https://console.firebase.google.com/u/0/";
            // Starts an external browser executable with the Firebase console address.
            System.Diagnostics.Process.Start("chrome.exe", loc);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls, masks the password box, and wires the four Click handlers and the
        /// Load handler while layout is suspended.
        /// </summary>
        private void InitializeComponent()
        {
            this.txt_fbdatabaseName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txt_fbToken = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txt_fbEmail = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txt_Password = new System.Windows.Forms.TextBox();
            this.BTN_SAVE = new System.Windows.Forms.Button();
            this.BTN_CLOSE = new System.Windows.Forms.Button();
            this.BTN_TEST_CONN = new System.Windows.Forms.Button();
            this.btn_fbSetup = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txt_fbdatabaseName
            // 
            this.txt_fbdatabaseName.Location = new System.Drawing.Point(275, 55);
            this.txt_fbdatabaseName.Name = "txt_fbdatabaseName";
            this.txt_fbdatabaseName.Size = new System.Drawing.Size(336, 26);
            this.txt_fbdatabaseName.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(28, 55);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(232, 20);
            this.label1.TabIndex = 1;
            this.label1.Text = "FIREBASE DATABASE NAME";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(28, 97);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(133, 20);
            this.label2.TabIndex = 3;
            this.label2.Text = "WEB API TOKEN";
            // 
            // txt_fbToken
            // 
            this.txt_fbToken.Location = new System.Drawing.Point(275, 97);
            this.txt_fbToken.Name = "txt_fbToken";
            this.txt_fbToken.Size = new System.Drawing.Size(336, 26);
            this.txt_fbToken.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(28, 143);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(58, 20);
            this.label3.TabIndex = 5;
            this.label3.Text = "EMAIL";
            // 
            // txt_fbEmail
            // 
            this.txt_fbEmail.Location = new System.Drawing.Point(275, 143);
            this.txt_fbEmail.Name = "txt_fbEmail";
            this.txt_fbEmail.Size = new System.Drawing.Size(336, 26);
            this.txt_fbEmail.TabIndex = 4;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(28, 190);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(103, 20);
            this.label4.TabIndex = 7;
            this.label4.Text = "PASSWORD";
            // 
            // txt_Password
            // 
            this.txt_Password.Location = new System.Drawing.Point(275, 190);
            this.txt_Password.Name = "txt_Password";
            this.txt_Password.PasswordChar = '*';
            this.txt_Password.Size = new System.Drawing.Size(336, 26);
            this.txt_Password.TabIndex = 6;
            // 
            // BTN_SAVE
            // 
            this.BTN_SAVE.Location = new System.Drawing.Point(313, 261);
            this.BTN_SAVE.Name = "BTN_SAVE";
            this.BTN_SAVE.Size = new System.Drawing.Size(146, 62);
            this.BTN_SAVE.TabIndex = 8;
            this.BTN_SAVE.Text = "&SAVE";
            this.BTN_SAVE.UseVisualStyleBackColor = true;
            this.BTN_SAVE.Click += new System.EventHandler(this.BTN_SAVE_Click);
            // 
            // BTN_CLOSE
            // 
            this.BTN_CLOSE.Location = new System.Drawing.Point(465, 261);
            this.BTN_CLOSE.Name = "BTN_CLOSE";
            this.BTN_CLOSE.Size = new System.Drawing.Size(146, 62);
            this.BTN_CLOSE.TabIndex = 9;
            this.BTN_CLOSE.Text = "&CLOSE";
            this.BTN_CLOSE.UseVisualStyleBackColor = true;
            this.BTN_CLOSE.Click += new System.EventHandler(this.BTN_CLOSE_Click);
            // 
            // BTN_TEST_CONN
            // 
            this.BTN_TEST_CONN.Location = new System.Drawing.Point(155, 261);
            this.BTN_TEST_CONN.Name = "BTN_TEST_CONN";
            this.BTN_TEST_CONN.Size = new System.Drawing.Size(146, 62);
            this.BTN_TEST_CONN.TabIndex = 10;
            this.BTN_TEST_CONN.Text = "&TEST CONNECTION";
            this.BTN_TEST_CONN.UseVisualStyleBackColor = true;
            this.BTN_TEST_CONN.Click += new System.EventHandler(this.BTN_TEST_CONN_Click);
            // 
            // btn_fbSetup
            // 
            this.btn_fbSetup.Location = new System.Drawing.Point(3, 261);
            this.btn_fbSetup.Name = "btn_fbSetup";
            this.btn_fbSetup.Size = new System.Drawing.Size(146, 62);
            this.btn_fbSetup.TabIndex = 11;
            this.btn_fbSetup.Text = "&SETUP";
            this.btn_fbSetup.UseVisualStyleBackColor = true;
            this.btn_fbSetup.Click += new System.EventHandler(this.btn_fbSetup_Click);
            // 
            // firebaseServerSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(658, 353);
            this.Controls.Add(this.btn_fbSetup);
            this.Controls.Add(this.BTN_TEST_CONN);
            this.Controls.Add(this.BTN_CLOSE);
            this.Controls.Add(this.BTN_SAVE);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txt_Password);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txt_fbEmail);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txt_fbToken);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txt_fbdatabaseName);
            this.Name = "firebaseServerSettings";
            this.Text = "FIREBASE CONNECTION SETUP";
            this.Load += new System.EventHandler(this.firebaseServerSettings_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
