/*
 * Edits the single line in Auser\accessConn.txt beside the exe and, once it is saved, runs
 * accessConnSetup so the database copy and link refresh happen straight away. Load fills the box
 * from the file, Save rejects a blank path and writes the trimmed text, and Close only hides the
 * form.
 */
using System;
using System.Windows.Forms;
using sync.HOME;

namespace sync
{
    public class editAccessPath : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private TextBox txt_path;
        private Button BTN_SAVE;
        private Button BTN_CLOSE;

        public editAccessPath()
        {
            InitializeComponent();
        }

        private void editAccessPath_Load(object sender, EventArgs e)
        {
            txt_path.Text = Myf.readFile(home.exePath + "Auser\\accessConn.txt");
        }

        private void BTN_SAVE_Click(object sender, EventArgs e)
        {
            if (txt_path.Text.Trim().Length == 0)
            {
                MessageBox.Show("Please fill all Details");
                return;
            }
            if (Myf.writeFile(home.exePath + "Auser\\accessConn.txt", txt_path.Text.Trim()))
            {
                // Runs only when writeFile reports success. "Saved" appears even if setup fails,
                // because accessConnSetup logs its exceptions instead of throwing them.
                accessConnSetup(home.user);
                MessageBox.Show("Saved");
            }
        }

        private void BTN_CLOSE_Click(object sender, EventArgs e)
        {
            this.Hide();
        }

        /// <summary>
        /// Copies the company database named in Auser\accessConn.txt to backup.mdb and points the
        /// front-end MDB's linked tables at it.
        /// </summary>
        public static void accessConnSetup(home.User user)
        {
            try
            {
                // The copy comes first so that linkRefresh works against the database just copied.
                relink.copyMdbOrSqlConnDatabasePath(home.mdbPath, home.FILE_NAME);
                relink.linkRefresh(home.mdbPath);
            }
            catch (Exception ex)
            {
                Myf.writeError(ex.ToString());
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
            this.txt_path = new System.Windows.Forms.TextBox();
            this.BTN_SAVE = new System.Windows.Forms.Button();
            this.BTN_CLOSE = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(28, 30);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(232, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "ACCESS DATABASE PATH";
            // 
            // txt_path
            // 
            this.txt_path.Location = new System.Drawing.Point(28, 60);
            this.txt_path.Name = "txt_path";
            this.txt_path.Size = new System.Drawing.Size(583, 26);
            this.txt_path.TabIndex = 1;
            // 
            // BTN_SAVE
            // 
            this.BTN_SAVE.Location = new System.Drawing.Point(313, 110);
            this.BTN_SAVE.Name = "BTN_SAVE";
            this.BTN_SAVE.Size = new System.Drawing.Size(146, 62);
            this.BTN_SAVE.TabIndex = 2;
            this.BTN_SAVE.Text = "&SAVE";
            this.BTN_SAVE.UseVisualStyleBackColor = true;
            this.BTN_SAVE.Click += new System.EventHandler(this.BTN_SAVE_Click);
            // 
            // BTN_CLOSE
            // 
            this.BTN_CLOSE.Location = new System.Drawing.Point(465, 110);
            this.BTN_CLOSE.Name = "BTN_CLOSE";
            this.BTN_CLOSE.Size = new System.Drawing.Size(146, 62);
            this.BTN_CLOSE.TabIndex = 3;
            this.BTN_CLOSE.Text = "&CLOSE";
            this.BTN_CLOSE.UseVisualStyleBackColor = true;
            this.BTN_CLOSE.Click += new System.EventHandler(this.BTN_CLOSE_Click);
            // 
            // editAccessPath
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(658, 200);
            this.Controls.Add(this.BTN_CLOSE);
            this.Controls.Add(this.BTN_SAVE);
            this.Controls.Add(this.txt_path);
            this.Controls.Add(this.label1);
            this.Name = "editAccessPath";
            this.Text = "EDIT PATH FOR ACCESS";
            this.Load += new System.EventHandler(this.editAccessPath_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
