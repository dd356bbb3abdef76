using AltoControls;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace OCR_Capture
{
    /// <summary>
    /// Signs the user in through API_helper, saves the tokens and hands over to the toolbar.
    /// </summary>
    public class login : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private Label label2;
        private TextBox userName;
        private TextBox password;
        private AltoControls.AltoButton loginButtonNew;
        private API_helper aPI_Helper = new API_helper();
        private RsaCredentialManager rsaCredentialManager = new RsaCredentialManager();

        public login()
        {
            InitializeComponent();
        }

        private void loginButtonNew_Click(object sender, EventArgs e)
        {
            TokenInfo tokenInfo;
            string errorMessage;
            try
            {
                tokenInfo = aPI_Helper.Send_login_request(userName.Text, password.Text, out errorMessage);
            }
            catch (Exception)
            {
                MessageBox.Show("Error: Check Your Internet Connections", "Network Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // A refused sign-in keeps this form open.
            if (tokenInfo == null)
            {
                MessageBox.Show(errorMessage, "Login Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            rsaCredentialManager.SaveTokenInfoAsFile(tokenInfo);
            this.Hide();

            // The toolbar that a logout or a refused session hid is shown again with its buttons
            // reset, as setting_Form_FormClosing resets them; else a new one opens, and closing it
            // ends the program.
            var CaptureForm = Application.OpenForms.OfType<OCR_Capture>().FirstOrDefault();
            if (CaptureForm == null)
            {
                CaptureForm = new OCR_Capture(new Bitmap(1, 1));
                CaptureForm.FormClosed += (s, args) => Application.Exit();
            }
            else
            {
                CaptureForm.boolSelectionStatus = false;
                CaptureForm.extract_text();
            }
            CaptureForm.Show();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.userName = new System.Windows.Forms.TextBox();
            this.password = new System.Windows.Forms.TextBox();
            this.loginButtonNew = new AltoControls.AltoButton();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.label1.Location = new System.Drawing.Point(28, 29);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(75, 19);
            this.label1.TabIndex = 0;
            this.label1.Text = "User Name";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.label2.Location = new System.Drawing.Point(28, 74);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(67, 19);
            this.label2.TabIndex = 2;
            this.label2.Text = "Password";
            // 
            // userName
            // 
            this.userName.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.userName.Location = new System.Drawing.Point(130, 26);
            this.userName.Name = "userName";
            this.userName.Size = new System.Drawing.Size(180, 25);
            this.userName.TabIndex = 1;
            // 
            // password
            // 
            this.password.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.password.Location = new System.Drawing.Point(130, 71);
            this.password.Name = "password";
            this.password.Size = new System.Drawing.Size(180, 25);
            this.password.TabIndex = 3;
            this.password.UseSystemPasswordChar = true;
            // 
            // loginButtonNew
            // 
            this.loginButtonNew.Active1 = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(47)))), ((int)(((byte)(96)))));
            this.loginButtonNew.Active2 = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(60)))), ((int)(((byte)(93)))));
            this.loginButtonNew.BackColor = System.Drawing.Color.Transparent;
            this.loginButtonNew.Font = new System.Drawing.Font("Segoe UI", 9.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point);
            this.loginButtonNew.ForeColor = System.Drawing.Color.White;
            this.loginButtonNew.Inactive1 = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(60)))), ((int)(((byte)(93)))));
            this.loginButtonNew.Inactive2 = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(47)))), ((int)(((byte)(96)))));
            this.loginButtonNew.Location = new System.Drawing.Point(130, 120);
            this.loginButtonNew.Name = "loginButtonNew";
            this.loginButtonNew.Radius = 10;
            this.loginButtonNew.Size = new System.Drawing.Size(86, 30);
            this.loginButtonNew.Stroke = false;
            this.loginButtonNew.StrokeColor = System.Drawing.Color.Gray;
            this.loginButtonNew.TabIndex = 4;
            this.loginButtonNew.Text = "Log in";
            this.loginButtonNew.Transparency = false;
            this.loginButtonNew.Click += new System.EventHandler(this.loginButtonNew_Click);
            // 
            // login
            // 
            this.AcceptButton = this.loginButtonNew;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(344, 175);
            this.Controls.Add(this.loginButtonNew);
            this.Controls.Add(this.password);
            this.Controls.Add(this.userName);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "login";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CopyCat Login";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
