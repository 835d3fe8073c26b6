using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Windows.Forms;

namespace sync.DOWNLOAD_UPDATE
{
    public class UPDATE_FORM : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label lbl_version;
        private Label lbl_serverVersion;
        private ProgressBar progressBar1;
        private Label lbl_status;
        private Button BTN_UPDATE;
        private Button BTN_CLOSE;

        public UPDATE_FORM()
        {
            InitializeComponent();
        }

        private async void UPDATE_FORM_Load(object sender, EventArgs e)
        {
            lbl_version.Text = "VERSION : " + HOME.home.lbl_versionCode.Text;
            try
            {
                lbl_serverVersion.Text = "SERVER VERSION : " + (await new WebClient().DownloadStringTaskAsync(UrlData.versionUrl)).Trim();
            }
            catch (Exception ex)
            {
                Myf.writeError(ex.ToString());
                lbl_serverVersion.Text = "SERVER VERSION : Error";
            }
        }

        /// <summary>
        /// Downloads the updater zip with progress and unpacks it beside the exe, as autoUpdate does;
        /// then the program itself is updated when the server has a newer version.
        /// </summary>
        private async void BTN_UPDATE_Click(object sender, EventArgs e)
        {
            BTN_UPDATE.Enabled = false;
            string zipPath = HOME.home.exePath + "syncUpdater.zip";
            try
            {
                WebClient webClient = new WebClient();
                webClient.DownloadProgressChanged += (s, ev) =>
                {
                    progressBar1.Value = ev.ProgressPercentage;
                    lbl_status.Text = ev.ProgressPercentage + " %";
                };
                Myf.deleteFile(zipPath);
                await webClient.DownloadFileTaskAsync(UrlData.syncUpdaterZipUrl, zipPath);
                using (FileStream stream = File.OpenRead(zipPath))
                using (ZipArchive zip = new ZipArchive(stream))
                {
                    zip.ExtractToDirectory(HOME.home.exePath, true);
                }
                progressBar1.Value = 100;
                lbl_status.Text = "Updated";
                Myf.exeUpdateCheck();
            }
            catch (Exception ex)
            {
                Myf.writeError(ex.ToString());
                lbl_status.Text = "Error";
            }
            BTN_UPDATE.Enabled = true;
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
            this.lbl_version = new System.Windows.Forms.Label();
            this.lbl_serverVersion = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.lbl_status = new System.Windows.Forms.Label();
            this.BTN_UPDATE = new System.Windows.Forms.Button();
            this.BTN_CLOSE = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbl_version
            // 
            this.lbl_version.Location = new System.Drawing.Point(28, 30);
            this.lbl_version.Name = "lbl_version";
            this.lbl_version.Size = new System.Drawing.Size(400, 26);
            this.lbl_version.TabIndex = 0;
            // 
            // lbl_serverVersion
            // 
            this.lbl_serverVersion.Location = new System.Drawing.Point(28, 65);
            this.lbl_serverVersion.Name = "lbl_serverVersion";
            this.lbl_serverVersion.Size = new System.Drawing.Size(400, 26);
            this.lbl_serverVersion.TabIndex = 1;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(28, 105);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(440, 26);
            this.progressBar1.TabIndex = 2;
            // 
            // lbl_status
            // 
            this.lbl_status.Location = new System.Drawing.Point(480, 105);
            this.lbl_status.Name = "lbl_status";
            this.lbl_status.Size = new System.Drawing.Size(100, 26);
            this.lbl_status.TabIndex = 3;
            // 
            // BTN_UPDATE
            // 
            this.BTN_UPDATE.Location = new System.Drawing.Point(280, 150);
            this.BTN_UPDATE.Name = "BTN_UPDATE";
            this.BTN_UPDATE.Size = new System.Drawing.Size(146, 50);
            this.BTN_UPDATE.TabIndex = 4;
            this.BTN_UPDATE.Text = "&UPDATE";
            this.BTN_UPDATE.UseVisualStyleBackColor = true;
            this.BTN_UPDATE.Click += new System.EventHandler(this.BTN_UPDATE_Click);
            // 
            // BTN_CLOSE
            // 
            this.BTN_CLOSE.Location = new System.Drawing.Point(432, 150);
            this.BTN_CLOSE.Name = "BTN_CLOSE";
            this.BTN_CLOSE.Size = new System.Drawing.Size(146, 50);
            this.BTN_CLOSE.TabIndex = 5;
            this.BTN_CLOSE.Text = "&CLOSE";
            this.BTN_CLOSE.UseVisualStyleBackColor = true;
            this.BTN_CLOSE.Click += new System.EventHandler(this.BTN_CLOSE_Click);
            // 
            // UPDATE_FORM
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(610, 220);
            this.Controls.Add(this.BTN_CLOSE);
            this.Controls.Add(this.BTN_UPDATE);
            this.Controls.Add(this.lbl_status);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.lbl_serverVersion);
            this.Controls.Add(this.lbl_version);
            this.Name = "UPDATE_FORM";
            this.Text = "SOFTWARES UPDATE";
            this.Load += new System.EventHandler(this.UPDATE_FORM_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
