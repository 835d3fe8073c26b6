/*
 * Shows the user record from home.gettingUserJson and lets six of its settings be edited, then
 * saves them back into user.json beside the exe. Load copies the record into the boxes. Save
 * checks them, patches the matching keys of the parsed JSON and reloads the record into home.user,
 * so the rest of the program sees the new values.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using sync.HOME;

namespace sync.USER
{
    public class userSettings : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label lbl_user;
        private Label lbl_interval;
        private TextBox txt_interval;
        private Label lbl_StorageInterval;
        private TextBox txt_StorageInterval;
        private Label lbl_phpAutoUpdate;
        private TextBox txt_phpAutoUpdate;
        private Label lbl_autoBackupPermission;
        private TextBox txt_autoBackupPermission;
        private Label lbl_port;
        private TextBox txt_port;
        private Label lbl_zipPassword;
        private TextBox txt_zipPassword;
        private Button BTN_SAVE;
        private Button BTN_CLOSE;

        public userSettings()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Load is raised only before the form is first shown; after Close hides it and it is shown
        /// again, the boxes keep their last text instead of being refilled from the record.
        /// </summary>
        private void userSettings_Load(object sender, EventArgs e)
        {
            home.User user = home.gettingUserJson();
            lbl_user.Text = user.shopname + "   GSTIN :" + user.GSTIN + "   MOBILE :" + user.MobileNo + "   " + user.software_name;
            txt_interval.Text = user.interval;
            txt_StorageInterval.Text = user.StorageInterval;
            txt_phpAutoUpdate.Text = user.phpAutoUpdate;
            txt_autoBackupPermission.Text = user.autoBackupPermission;
            txt_port.Text = user.port;
            txt_zipPassword.Text = user.zipPassword;
        }

        /// <summary>
        /// Writes the edited values into user.json, keeping every other field as it is; only the zip
        /// password may be blank.
        /// </summary>
        private void BTN_SAVE_Click(object sender, EventArgs e)
        {
            TextBox[] fields = { txt_interval, txt_StorageInterval, txt_phpAutoUpdate, txt_autoBackupPermission, txt_port, txt_zipPassword };
            if (fields.Any(t => t != txt_zipPassword && t.Text.Trim().Length == 0))
            {
                MessageBox.Show("Please fill all Details");
                return;
            }
            try
            {
                JObject json = JObject.Parse(Myf.readFile(home.exePath + "user.json"));
                foreach (TextBox t in fields)
                {
                    // The key is the control name without its four-character "txt_" prefix, so
                    // txt_StorageInterval writes "StorageInterval". Renaming a box changes the key
                    // written, and every value is stored as a JSON string, port included.
                    json[t.Name.Substring(4)] = t.Text.Trim();
                }
                // If the write reports failure, home.user keeps the old values and no message
                // appears.
                if (Myf.writeFile(home.exePath + "user.json", json.ToString()))
                {
                    home.user = home.gettingUserJson();
                    MessageBox.Show("Saved");
                }
            }
            catch (Exception ex)
            {
                // Content of user.json that JObject.Parse cannot read ends up here, and the file
                // is left unchanged.
                Myf.writeError(ex.ToString());
            }
        }

        private void BTN_CLOSE_Click(object sender, EventArgs e)
        {
            this.Hide();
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
            this.lbl_user = new System.Windows.Forms.Label();
            this.lbl_interval = new System.Windows.Forms.Label();
            this.txt_interval = new System.Windows.Forms.TextBox();
            this.lbl_StorageInterval = new System.Windows.Forms.Label();
            this.txt_StorageInterval = new System.Windows.Forms.TextBox();
            this.lbl_phpAutoUpdate = new System.Windows.Forms.Label();
            this.txt_phpAutoUpdate = new System.Windows.Forms.TextBox();
            this.lbl_autoBackupPermission = new System.Windows.Forms.Label();
            this.txt_autoBackupPermission = new System.Windows.Forms.TextBox();
            this.lbl_port = new System.Windows.Forms.Label();
            this.txt_port = new System.Windows.Forms.TextBox();
            this.lbl_zipPassword = new System.Windows.Forms.Label();
            this.txt_zipPassword = new System.Windows.Forms.TextBox();
            this.BTN_SAVE = new System.Windows.Forms.Button();
            this.BTN_CLOSE = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbl_user
            // 
            this.lbl_user.AutoSize = true;
            this.lbl_user.Location = new System.Drawing.Point(28, 25);
            this.lbl_user.Name = "lbl_user";
            this.lbl_user.TabIndex = 0;
            // 
            // lbl_interval
            // 
            this.lbl_interval.AutoSize = true;
            this.lbl_interval.Location = new System.Drawing.Point(28, 75);
            this.lbl_interval.Name = "lbl_interval";
            this.lbl_interval.TabIndex = 1;
            this.lbl_interval.Text = "LOCAL SYNC INTERVAL (MIN.)";
            // 
            // txt_interval
            // 
            this.txt_interval.Location = new System.Drawing.Point(315, 75);
            this.txt_interval.Name = "txt_interval";
            this.txt_interval.Size = new System.Drawing.Size(296, 26);
            this.txt_interval.TabIndex = 2;
            // 
            // lbl_StorageInterval
            // 
            this.lbl_StorageInterval.AutoSize = true;
            this.lbl_StorageInterval.Location = new System.Drawing.Point(28, 120);
            this.lbl_StorageInterval.Name = "lbl_StorageInterval";
            this.lbl_StorageInterval.TabIndex = 3;
            this.lbl_StorageInterval.Text = "SERVER SYNC INTERVAL (MIN.)";
            // 
            // txt_StorageInterval
            // 
            this.txt_StorageInterval.Location = new System.Drawing.Point(315, 120);
            this.txt_StorageInterval.Name = "txt_StorageInterval";
            this.txt_StorageInterval.Size = new System.Drawing.Size(296, 26);
            this.txt_StorageInterval.TabIndex = 4;
            // 
            // lbl_phpAutoUpdate
            // 
            this.lbl_phpAutoUpdate.AutoSize = true;
            this.lbl_phpAutoUpdate.Location = new System.Drawing.Point(28, 165);
            this.lbl_phpAutoUpdate.Name = "lbl_phpAutoUpdate";
            this.lbl_phpAutoUpdate.TabIndex = 5;
            this.lbl_phpAutoUpdate.Text = "AUTO UPDATE INTERVAL (MIN.)";
            // 
            // txt_phpAutoUpdate
            // 
            this.txt_phpAutoUpdate.Location = new System.Drawing.Point(315, 165);
            this.txt_phpAutoUpdate.Name = "txt_phpAutoUpdate";
            this.txt_phpAutoUpdate.Size = new System.Drawing.Size(296, 26);
            this.txt_phpAutoUpdate.TabIndex = 6;
            // 
            // lbl_autoBackupPermission
            // 
            this.lbl_autoBackupPermission.AutoSize = true;
            this.lbl_autoBackupPermission.Location = new System.Drawing.Point(28, 210);
            this.lbl_autoBackupPermission.Name = "lbl_autoBackupPermission";
            this.lbl_autoBackupPermission.TabIndex = 7;
            this.lbl_autoBackupPermission.Text = "AUTO DATABASE BACKUP";
            // 
            // txt_autoBackupPermission
            // 
            this.txt_autoBackupPermission.Location = new System.Drawing.Point(315, 210);
            this.txt_autoBackupPermission.Name = "txt_autoBackupPermission";
            this.txt_autoBackupPermission.Size = new System.Drawing.Size(296, 26);
            this.txt_autoBackupPermission.TabIndex = 8;
            // 
            // lbl_port
            // 
            this.lbl_port.AutoSize = true;
            this.lbl_port.Location = new System.Drawing.Point(28, 255);
            this.lbl_port.Name = "lbl_port";
            this.lbl_port.TabIndex = 9;
            this.lbl_port.Text = "PORT";
            // 
            // txt_port
            // 
            this.txt_port.Location = new System.Drawing.Point(315, 255);
            this.txt_port.Name = "txt_port";
            this.txt_port.Size = new System.Drawing.Size(296, 26);
            this.txt_port.TabIndex = 10;
            // 
            // lbl_zipPassword
            // 
            this.lbl_zipPassword.AutoSize = true;
            this.lbl_zipPassword.Location = new System.Drawing.Point(28, 300);
            this.lbl_zipPassword.Name = "lbl_zipPassword";
            this.lbl_zipPassword.TabIndex = 11;
            this.lbl_zipPassword.Text = "ZIP PASSWORD";
            // 
            // txt_zipPassword
            // 
            this.txt_zipPassword.Location = new System.Drawing.Point(315, 300);
            this.txt_zipPassword.Name = "txt_zipPassword";
            this.txt_zipPassword.Size = new System.Drawing.Size(296, 26);
            this.txt_zipPassword.TabIndex = 12;
            // 
            // BTN_SAVE
            // 
            this.BTN_SAVE.Location = new System.Drawing.Point(313, 355);
            this.BTN_SAVE.Name = "BTN_SAVE";
            this.BTN_SAVE.Size = new System.Drawing.Size(146, 62);
            this.BTN_SAVE.TabIndex = 13;
            this.BTN_SAVE.Text = "&SAVE";
            this.BTN_SAVE.UseVisualStyleBackColor = true;
            this.BTN_SAVE.Click += new System.EventHandler(this.BTN_SAVE_Click);
            // 
            // BTN_CLOSE
            // 
            this.BTN_CLOSE.Location = new System.Drawing.Point(465, 355);
            this.BTN_CLOSE.Name = "BTN_CLOSE";
            this.BTN_CLOSE.Size = new System.Drawing.Size(146, 62);
            this.BTN_CLOSE.TabIndex = 14;
            this.BTN_CLOSE.Text = "&CLOSE";
            this.BTN_CLOSE.UseVisualStyleBackColor = true;
            this.BTN_CLOSE.Click += new System.EventHandler(this.BTN_CLOSE_Click);
            // 
            // userSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(658, 445);
            this.Controls.Add(this.BTN_CLOSE);
            this.Controls.Add(this.BTN_SAVE);
            this.Controls.Add(this.txt_interval);
            this.Controls.Add(this.lbl_interval);
            this.Controls.Add(this.txt_StorageInterval);
            this.Controls.Add(this.lbl_StorageInterval);
            this.Controls.Add(this.txt_phpAutoUpdate);
            this.Controls.Add(this.lbl_phpAutoUpdate);
            this.Controls.Add(this.txt_autoBackupPermission);
            this.Controls.Add(this.lbl_autoBackupPermission);
            this.Controls.Add(this.txt_port);
            this.Controls.Add(this.lbl_port);
            this.Controls.Add(this.txt_zipPassword);
            this.Controls.Add(this.lbl_zipPassword);
            this.Controls.Add(this.lbl_user);
            this.Name = "userSettings";
            this.Text = "USER";
            this.Load += new System.EventHandler(this.userSettings_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
