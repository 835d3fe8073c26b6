/*
 * A Windows Forms login window: the button, or Enter through AcceptButton, runs loginCheck.
 * loginCheck posts the typed email and password, then either saves the reply and restarts the
 * program or shows a message in red below the button.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Windows.Forms;

namespace sync.LOGIN
{
    public class login : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private TextBox txt_email;
        private Label label2;
        private TextBox txt_password;
        private Button BTN_LOGIN;
        private Label lbl_message;

        public login()
        {
            InitializeComponent();
        }

        private void BTN_LOGIN_Click(object sender, EventArgs e)
        {
            loginCheck();
        }

        /// <summary>
        /// Posts the email and password (the account's mobile number) to the login URL; a valid
        /// answer is the account's settings, written as user.json before the restart that loads them.
        /// </summary>
        public async void loginCheck()
        {
            // Whitespace-only input counts as empty, and nothing is sent.
            if (txt_email.Text.Trim().Length == 0 || txt_password.Text.Trim().Length == 0)
            {
                lbl_message.Text = "Please fill all Details";
                return;
            }
            lbl_message.Text = "Please wait";
            try
            {
                var user = new
                {
                    email = txt_email.Text.Trim(),
                    password = txt_password.Text.Trim()
                };
                HttpContent content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(user), Encoding.UTF8, "application/json");
                // Started from the click handler, the awaits resume on the form's thread, so the
                // label can be set directly afterwards.
                HttpResponseMessage response = await new HttpClient().PostAsync(UrlData.loginUrl, content);
                string text = await response.Content.ReadAsStringAsync();
                var jsonObj = Newtonsoft.Json.Linq.JObject.Parse(text);
                if ((string)jsonObj["user"] == "valid")
                {
                    Myf.writeFile(HOME.home.exePath + "user.json", text);
                    // The restart makes the program read the user.json just written.
                    HOME.home.restartApplication();
                }
                else
                {
                    // Shows the server's message when the reply has one; a reply without it shows
                    // Invalid user.
                    lbl_message.Text = (string)jsonObj["message"] ?? "Invalid user";
                }
            }
            catch (Exception ex)
            {
                // Network errors and a reply that does not parse as a JSON object both land here.
                Myf.writeError(ex.ToString());
                lbl_message.Text = "Error in connection please check";
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.txt_email = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txt_password = new System.Windows.Forms.TextBox();
            this.BTN_LOGIN = new System.Windows.Forms.Button();
            this.lbl_message = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(28, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(58, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "EMAIL";
            // 
            // txt_email
            // 
            this.txt_email.Location = new System.Drawing.Point(220, 40);
            this.txt_email.Name = "txt_email";
            this.txt_email.Size = new System.Drawing.Size(336, 26);
            this.txt_email.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(28, 85);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(170, 20);
            this.label2.TabIndex = 2;
            this.label2.Text = "PASSWORD (MOBILE)";
            // 
            // txt_password
            // 
            this.txt_password.Location = new System.Drawing.Point(220, 85);
            this.txt_password.Name = "txt_password";
            this.txt_password.PasswordChar = '*';
            this.txt_password.Size = new System.Drawing.Size(336, 26);
            this.txt_password.TabIndex = 3;
            // 
            // BTN_LOGIN
            // 
            this.BTN_LOGIN.Location = new System.Drawing.Point(410, 130);
            this.BTN_LOGIN.Name = "BTN_LOGIN";
            this.BTN_LOGIN.Size = new System.Drawing.Size(146, 50);
            this.BTN_LOGIN.TabIndex = 4;
            this.BTN_LOGIN.Text = "&LOGIN";
            this.BTN_LOGIN.UseVisualStyleBackColor = true;
            this.BTN_LOGIN.Click += new System.EventHandler(this.BTN_LOGIN_Click);
            // 
            // lbl_message
            // 
            this.lbl_message.ForeColor = System.Drawing.Color.Red;
            this.lbl_message.Location = new System.Drawing.Point(28, 195);
            this.lbl_message.Name = "lbl_message";
            this.lbl_message.Size = new System.Drawing.Size(528, 26);
            this.lbl_message.TabIndex = 5;
            // 
            // login
            // 
            this.AcceptButton = this.BTN_LOGIN;
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(590, 240);
            this.Controls.Add(this.lbl_message);
            this.Controls.Add(this.BTN_LOGIN);
            this.Controls.Add(this.txt_password);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txt_email);
            this.Controls.Add(this.label1);
            this.Name = "login";
            this.Text = "LOGIN";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
