/*
 * Shows the Myf.Base64Encode form of the text typed in the upper box in the lower, read-only box.
 * Nothing is stored, and Close only hides the window, so the same instance and its text can be
 * shown again.
 */
using System;
using System.Windows.Forms;

namespace sync
{
    public class PASSWORD_ENCRYPTION : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private TextBox txt_text;
        private Label label2;
        private TextBox txt_encoded;
        private Button BTN_ENCRYPT;
        private Button BTN_CLOSE;

        public PASSWORD_ENCRYPTION()
        {
            InitializeComponent();
        }

        private void BTN_ENCRYPT_Click(object sender, EventArgs e)
        {
            // Each click encodes the current input again, so the output matches the text at the
            // last click, not later edits.
            txt_encoded.Text = Myf.Base64Encode(txt_text.Text);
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
            this.txt_text = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txt_encoded = new System.Windows.Forms.TextBox();
            this.BTN_ENCRYPT = new System.Windows.Forms.Button();
            this.BTN_CLOSE = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(28, 40);
            this.label1.Name = "label1";
            this.label1.TabIndex = 0;
            this.label1.Text = "TEXT";
            // 
            // txt_text
            // 
            this.txt_text.Location = new System.Drawing.Point(200, 40);
            this.txt_text.Name = "txt_text";
            this.txt_text.Size = new System.Drawing.Size(411, 26);
            this.txt_text.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(28, 85);
            this.label2.Name = "label2";
            this.label2.TabIndex = 2;
            this.label2.Text = "ENCRYPTED";
            // 
            // txt_encoded
            // 
            this.txt_encoded.Location = new System.Drawing.Point(200, 85);
            this.txt_encoded.Name = "txt_encoded";
            this.txt_encoded.ReadOnly = true;
            this.txt_encoded.Size = new System.Drawing.Size(411, 26);
            this.txt_encoded.TabIndex = 3;
            // 
            // BTN_ENCRYPT
            // 
            this.BTN_ENCRYPT.Location = new System.Drawing.Point(313, 135);
            this.BTN_ENCRYPT.Name = "BTN_ENCRYPT";
            this.BTN_ENCRYPT.Size = new System.Drawing.Size(146, 62);
            this.BTN_ENCRYPT.TabIndex = 4;
            this.BTN_ENCRYPT.Text = "&ENCRYPT";
            this.BTN_ENCRYPT.UseVisualStyleBackColor = true;
            this.BTN_ENCRYPT.Click += new System.EventHandler(this.BTN_ENCRYPT_Click);
            // 
            // BTN_CLOSE
            // 
            this.BTN_CLOSE.Location = new System.Drawing.Point(465, 135);
            this.BTN_CLOSE.Name = "BTN_CLOSE";
            this.BTN_CLOSE.Size = new System.Drawing.Size(146, 62);
            this.BTN_CLOSE.TabIndex = 5;
            this.BTN_CLOSE.Text = "&CLOSE";
            this.BTN_CLOSE.UseVisualStyleBackColor = true;
            this.BTN_CLOSE.Click += new System.EventHandler(this.BTN_CLOSE_Click);
            // 
            // PASSWORD_ENCRYPTION
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(658, 225);
            this.Controls.Add(this.BTN_CLOSE);
            this.Controls.Add(this.BTN_ENCRYPT);
            this.Controls.Add(this.txt_encoded);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txt_text);
            this.Controls.Add(this.label1);
            this.Name = "PASSWORD_ENCRYPTION";
            this.Text = "PASSWORD ENCRYPTION";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
