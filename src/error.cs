using System;
using System.Windows.Forms;
using sync.HOME;

namespace sync
{
    public class error : Form
    {
        private System.ComponentModel.IContainer components = null;
        private TextBox txt_error;

        public error()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows error.txt, which Myf.writeError appends to, scrolled to its newest (last) line.
        /// </summary>
        private void error_Shown(object sender, EventArgs e)
        {
            txt_error.Text = Myf.readSetting("error.txt");
            txt_error.SelectionStart = txt_error.TextLength;
            txt_error.ScrollToCaret();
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
            this.txt_error = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // txt_error
            // 
            this.txt_error.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txt_error.Multiline = true;
            this.txt_error.Name = "txt_error";
            this.txt_error.ReadOnly = true;
            this.txt_error.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txt_error.TabIndex = 0;
            // 
            // error
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.txt_error);
            this.Name = "error";
            this.Text = "ERROR";
            this.Shown += new System.EventHandler(this.error_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
