/*
 * Edits the SQL connection settings kept as JSON in Auser\sqlConn.json, using relink.data as the
 * shape of the file. Load deserializes the file into the five boxes. Save builds a new relink.data
 * from them, requires every field and serializes it over the file. Unlike the Access path form,
 * saving does not rerun any relinking.
 */
using System;
using System.Windows.Forms;
using Newtonsoft.Json;
using sync.HOME;

namespace sync
{
    public class editSqlConnPath : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label lbl_serverName;
        private TextBox txt_serverName;
        private Label lbl_databaseName;
        private TextBox txt_databaseName;
        private Label lbl_userName;
        private TextBox txt_userName;
        private Label lbl_Password;
        private TextBox txt_Password;
        private Label lbl_authenticationType;
        private TextBox txt_authenticationType;
        private Button BTN_SAVE;
        private Button BTN_CLOSE;

        public editSqlConnPath()
        {
            InitializeComponent();
        }

        private void editSqlConnPath_Load(object sender, EventArgs e)
        {
            try
            {
                // If deserializing gives null, a fresh relink.data is used so the boxes take its
                // default values. JSON that cannot be parsed throws before any box is set, is
                // logged, and leaves the boxes empty.
                relink.data d = JsonConvert.DeserializeObject<relink.data>(Myf.readFile(home.exePath + "Auser\\sqlConn.json")) ?? new relink.data();
                txt_serverName.Text = d.serverName;
                txt_databaseName.Text = d.databaseName;
                txt_userName.Text = d.userName;
                txt_Password.Text = d.Password;
                txt_authenticationType.Text = d.authenticationType;
            }
            catch (Exception ex)
            {
                Myf.writeError(ex.ToString());
            }
        }

        private void BTN_SAVE_Click(object sender, EventArgs e)
        {
            // Every value is trimmed, so spaces at either end of the password are dropped. The
            // file is rebuilt from this object alone, so members of relink.data not set here get
            // their default values.
            relink.data d = new relink.data
            {
                serverName = txt_serverName.Text.Trim(),
                databaseName = txt_databaseName.Text.Trim(),
                userName = txt_userName.Text.Trim(),
                Password = txt_Password.Text.Trim(),
                authenticationType = txt_authenticationType.Text.Trim(),
            };
            if (d.serverName.Length == 0 || d.databaseName.Length == 0 || d.userName.Length == 0 || d.Password.Length == 0 || d.authenticationType.Length == 0)
            {
                MessageBox.Show("Please fill all Details");
                return;
            }
            if (Myf.writeFile(home.exePath + "Auser\\sqlConn.json", JsonConvert.SerializeObject(d)))
            {
                MessageBox.Show("Saved");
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
            this.lbl_serverName = new System.Windows.Forms.Label();
            this.txt_serverName = new System.Windows.Forms.TextBox();
            this.lbl_databaseName = new System.Windows.Forms.Label();
            this.txt_databaseName = new System.Windows.Forms.TextBox();
            this.lbl_userName = new System.Windows.Forms.Label();
            this.txt_userName = new System.Windows.Forms.TextBox();
            this.lbl_Password = new System.Windows.Forms.Label();
            this.txt_Password = new System.Windows.Forms.TextBox();
            this.lbl_authenticationType = new System.Windows.Forms.Label();
            this.txt_authenticationType = new System.Windows.Forms.TextBox();
            this.BTN_SAVE = new System.Windows.Forms.Button();
            this.BTN_CLOSE = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbl_serverName
            // 
            this.lbl_serverName.AutoSize = true;
            this.lbl_serverName.Location = new System.Drawing.Point(28, 30);
            this.lbl_serverName.Name = "lbl_serverName";
            this.lbl_serverName.TabIndex = 0;
            this.lbl_serverName.Text = "SERVER NAME";
            // 
            // txt_serverName
            // 
            this.txt_serverName.Location = new System.Drawing.Point(275, 30);
            this.txt_serverName.Name = "txt_serverName";
            this.txt_serverName.Size = new System.Drawing.Size(336, 26);
            this.txt_serverName.TabIndex = 1;
            // 
            // lbl_databaseName
            // 
            this.lbl_databaseName.AutoSize = true;
            this.lbl_databaseName.Location = new System.Drawing.Point(28, 75);
            this.lbl_databaseName.Name = "lbl_databaseName";
            this.lbl_databaseName.TabIndex = 2;
            this.lbl_databaseName.Text = "DATABASE NAME";
            // 
            // txt_databaseName
            // 
            this.txt_databaseName.Location = new System.Drawing.Point(275, 75);
            this.txt_databaseName.Name = "txt_databaseName";
            this.txt_databaseName.Size = new System.Drawing.Size(336, 26);
            this.txt_databaseName.TabIndex = 3;
            // 
            // lbl_userName
            // 
            this.lbl_userName.AutoSize = true;
            this.lbl_userName.Location = new System.Drawing.Point(28, 120);
            this.lbl_userName.Name = "lbl_userName";
            this.lbl_userName.TabIndex = 4;
            this.lbl_userName.Text = "USER NAME";
            // 
            // txt_userName
            // 
            this.txt_userName.Location = new System.Drawing.Point(275, 120);
            this.txt_userName.Name = "txt_userName";
            this.txt_userName.Size = new System.Drawing.Size(336, 26);
            this.txt_userName.TabIndex = 5;
            // 
            // lbl_Password
            // 
            this.lbl_Password.AutoSize = true;
            this.lbl_Password.Location = new System.Drawing.Point(28, 165);
            this.lbl_Password.Name = "lbl_Password";
            this.lbl_Password.TabIndex = 6;
            this.lbl_Password.Text = "PASSWORD";
            // 
            // txt_Password
            // 
            this.txt_Password.Location = new System.Drawing.Point(275, 165);
            this.txt_Password.Name = "txt_Password";
            this.txt_Password.PasswordChar = '*';
            this.txt_Password.Size = new System.Drawing.Size(336, 26);
            this.txt_Password.TabIndex = 7;
            // 
            // lbl_authenticationType
            // 
            this.lbl_authenticationType.AutoSize = true;
            this.lbl_authenticationType.Location = new System.Drawing.Point(28, 210);
            this.lbl_authenticationType.Name = "lbl_authenticationType";
            this.lbl_authenticationType.TabIndex = 8;
            this.lbl_authenticationType.Text = "TRUSTED CONNECTION";
            // 
            // txt_authenticationType
            // 
            this.txt_authenticationType.Location = new System.Drawing.Point(275, 210);
            this.txt_authenticationType.Name = "txt_authenticationType";
            this.txt_authenticationType.Size = new System.Drawing.Size(336, 26);
            this.txt_authenticationType.TabIndex = 9;
            // 
            // BTN_SAVE
            // 
            this.BTN_SAVE.Location = new System.Drawing.Point(313, 260);
            this.BTN_SAVE.Name = "BTN_SAVE";
            this.BTN_SAVE.Size = new System.Drawing.Size(146, 62);
            this.BTN_SAVE.TabIndex = 10;
            this.BTN_SAVE.Text = "&SAVE";
            this.BTN_SAVE.UseVisualStyleBackColor = true;
            this.BTN_SAVE.Click += new System.EventHandler(this.BTN_SAVE_Click);
            // 
            // BTN_CLOSE
            // 
            this.BTN_CLOSE.Location = new System.Drawing.Point(465, 260);
            this.BTN_CLOSE.Name = "BTN_CLOSE";
            this.BTN_CLOSE.Size = new System.Drawing.Size(146, 62);
            this.BTN_CLOSE.TabIndex = 11;
            this.BTN_CLOSE.Text = "&CLOSE";
            this.BTN_CLOSE.UseVisualStyleBackColor = true;
            this.BTN_CLOSE.Click += new System.EventHandler(this.BTN_CLOSE_Click);
            // 
            // editSqlConnPath
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(658, 350);
            this.Controls.Add(this.BTN_CLOSE);
            this.Controls.Add(this.BTN_SAVE);
            this.Controls.Add(this.txt_serverName);
            this.Controls.Add(this.lbl_serverName);
            this.Controls.Add(this.txt_databaseName);
            this.Controls.Add(this.lbl_databaseName);
            this.Controls.Add(this.txt_userName);
            this.Controls.Add(this.lbl_userName);
            this.Controls.Add(this.txt_Password);
            this.Controls.Add(this.lbl_Password);
            this.Controls.Add(this.txt_authenticationType);
            this.Controls.Add(this.lbl_authenticationType);
            this.Name = "editSqlConnPath";
            this.Text = "EDIT PATH FOR SQL";
            this.Load += new System.EventHandler(this.editSqlConnPath_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
