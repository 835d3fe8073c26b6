using System;
using System.IO;
using System.Windows.Forms;
using sync.HOME;

namespace sync.AUTO_DATABASE_BACKUP
{
    public class backupPathSet : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private TextBox txt_paths;
        private Label label2;
        private TextBox txt_extensions;
        private Button BTN_SAVE;
        private Button BTN_CLOSE;

        public backupPathSet()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the watched folders and the backup file extensions, one a line; with no
        /// extension.txt yet, the RAR that DatabaseBackupFunctionClass writes by default.
        /// </summary>
        private void backupPathSet_Load(object sender, EventArgs e)
        {
            string extensionFile = home.exePath + "Auser\\extension.txt";
            txt_paths.Text = Myf.readSetting("Auser\\autoDataBaseBackUpPath.txt");
            txt_extensions.Text = File.Exists(extensionFile) ? Myf.readFile(extensionFile) : "RAR";
        }

        private void BTN_SAVE_Click(object sender, EventArgs e)
        {
            if (txt_paths.Text.Trim().Length == 0 || txt_extensions.Text.Trim().Length == 0)
            {
                MessageBox.Show("Please fill all Details");
                return;
            }
            // DatabaseBackupFunctionClass matches the upper-cased file name against each extension.
            if (Myf.writeFile(home.exePath + "Auser\\autoDataBaseBackUpPath.txt", txt_paths.Text.Trim())
                && Myf.writeFile(home.exePath + "Auser\\extension.txt", txt_extensions.Text.Trim().ToUpper()))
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
            this.label1 = new System.Windows.Forms.Label();
            this.txt_paths = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txt_extensions = new System.Windows.Forms.TextBox();
            this.BTN_SAVE = new System.Windows.Forms.Button();
            this.BTN_CLOSE = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(28, 20);
            this.label1.Name = "label1";
            this.label1.TabIndex = 0;
            this.label1.Text = "BACKUP FOLDERS (ONE A LINE)";
            // 
            // txt_paths
            // 
            this.txt_paths.AcceptsReturn = true;
            this.txt_paths.Location = new System.Drawing.Point(28, 48);
            this.txt_paths.Multiline = true;
            this.txt_paths.Name = "txt_paths";
            this.txt_paths.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txt_paths.Size = new System.Drawing.Size(583, 130);
            this.txt_paths.TabIndex = 1;
            this.txt_paths.WordWrap = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(28, 195);
            this.label2.Name = "label2";
            this.label2.TabIndex = 2;
            this.label2.Text = "EXTENSIONS (ONE A LINE)";
            // 
            // txt_extensions
            // 
            this.txt_extensions.AcceptsReturn = true;
            this.txt_extensions.Location = new System.Drawing.Point(28, 223);
            this.txt_extensions.Multiline = true;
            this.txt_extensions.Name = "txt_extensions";
            this.txt_extensions.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txt_extensions.Size = new System.Drawing.Size(583, 80);
            this.txt_extensions.TabIndex = 3;
            // 
            // BTN_SAVE
            // 
            this.BTN_SAVE.Location = new System.Drawing.Point(313, 320);
            this.BTN_SAVE.Name = "BTN_SAVE";
            this.BTN_SAVE.Size = new System.Drawing.Size(146, 62);
            this.BTN_SAVE.TabIndex = 4;
            this.BTN_SAVE.Text = "&SAVE";
            this.BTN_SAVE.UseVisualStyleBackColor = true;
            this.BTN_SAVE.Click += new System.EventHandler(this.BTN_SAVE_Click);
            // 
            // BTN_CLOSE
            // 
            this.BTN_CLOSE.Location = new System.Drawing.Point(465, 320);
            this.BTN_CLOSE.Name = "BTN_CLOSE";
            this.BTN_CLOSE.Size = new System.Drawing.Size(146, 62);
            this.BTN_CLOSE.TabIndex = 5;
            this.BTN_CLOSE.Text = "&CLOSE";
            this.BTN_CLOSE.UseVisualStyleBackColor = true;
            this.BTN_CLOSE.Click += new System.EventHandler(this.BTN_CLOSE_Click);
            // 
            // backupPathSet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(658, 410);
            this.Controls.Add(this.BTN_CLOSE);
            this.Controls.Add(this.BTN_SAVE);
            this.Controls.Add(this.txt_extensions);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txt_paths);
            this.Controls.Add(this.label1);
            this.Name = "backupPathSet";
            this.Text = "SET AUTO DATABASE BACKUP PATH";
            this.Load += new System.EventHandler(this.backupPathSet_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
