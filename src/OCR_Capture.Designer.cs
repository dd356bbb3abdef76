namespace OCR_Capture
{
    partial class OCR_Capture
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OCR_Capture));
            this.SelectArea = new System.Windows.Forms.Button();
            this.Copy = new System.Windows.Forms.Button();
            this.Loading = new System.Windows.Forms.Button();
            this.logout = new System.Windows.Forms.Button();
            this.settings = new System.Windows.Forms.Button();
            this.SelectTransArea = new System.Windows.Forms.Button();
            this.selectTableArea = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // SelectArea
            // 
            this.SelectArea.AccessibleName = "";
            this.SelectArea.BackColor = System.Drawing.Color.Transparent;
            this.SelectArea.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SelectArea.BackgroundImage")));
            this.SelectArea.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.SelectArea.Dock = System.Windows.Forms.DockStyle.Left;
            this.SelectArea.FlatAppearance.BorderSize = 0;
            this.SelectArea.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(47)))), ((int)(((byte)(96)))));
            this.SelectArea.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.SelectArea.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.SelectArea.Location = new System.Drawing.Point(0, 0);
            this.SelectArea.Name = "SelectArea";
            this.SelectArea.Size = new System.Drawing.Size(40, 50);
            this.SelectArea.TabIndex = 0;
            this.SelectArea.UseVisualStyleBackColor = false;
            this.SelectArea.Click += new System.EventHandler(this.SelectArea_Click);
            // 
            // Copy
            // 
            this.Copy.BackColor = System.Drawing.Color.Transparent;
            this.Copy.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("Copy.BackgroundImage")));
            this.Copy.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.Copy.Dock = System.Windows.Forms.DockStyle.Left;
            this.Copy.FlatAppearance.BorderSize = 0;
            this.Copy.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(47)))), ((int)(((byte)(96)))));
            this.Copy.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Copy.Location = new System.Drawing.Point(40, 0);
            this.Copy.Name = "Copy";
            this.Copy.Size = new System.Drawing.Size(40, 50);
            this.Copy.TabIndex = 2;
            this.Copy.UseVisualStyleBackColor = false;
            this.Copy.Click += new System.EventHandler(this.Copy_Click);
            // 
            // Loading
            // 
            this.Loading.BackColor = System.Drawing.Color.Transparent;
            this.Loading.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.Loading.Dock = System.Windows.Forms.DockStyle.Left;
            this.Loading.FlatAppearance.BorderSize = 0;
            this.Loading.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(47)))), ((int)(((byte)(96)))));
            this.Loading.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Loading.Image = ((System.Drawing.Image)(resources.GetObject("Loading.Image")));
            this.Loading.Location = new System.Drawing.Point(80, 0);
            this.Loading.Name = "Loading";
            this.Loading.Size = new System.Drawing.Size(50, 50);
            this.Loading.TabIndex = 3;
            this.Loading.UseVisualStyleBackColor = false;
            // 
            // logout
            // 
            this.logout.BackColor = System.Drawing.Color.Transparent;
            this.logout.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.logout.Dock = System.Windows.Forms.DockStyle.Right;
            this.logout.FlatAppearance.BorderSize = 0;
            this.logout.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(60)))), ((int)(((byte)(93)))));
            this.logout.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.logout.Image = global::OCR_Capture.Properties.Resources.power__1_;
            this.logout.Location = new System.Drawing.Point(268, 0);
            this.logout.Name = "logout";
            this.logout.Size = new System.Drawing.Size(43, 50);
            this.logout.TabIndex = 4;
            this.logout.UseVisualStyleBackColor = false;
            this.logout.Click += new System.EventHandler(this.logout_Click);
            // 
            // settings
            // 
            this.settings.BackColor = System.Drawing.Color.Transparent;
            this.settings.BackgroundImage = global::OCR_Capture.Properties.Resources.cogwheel;
            this.settings.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.settings.Dock = System.Windows.Forms.DockStyle.Right;
            this.settings.FlatAppearance.BorderSize = 0;
            this.settings.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(60)))), ((int)(((byte)(93)))));
            this.settings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.settings.Location = new System.Drawing.Point(225, 0);
            this.settings.Name = "settings";
            this.settings.Size = new System.Drawing.Size(43, 50);
            this.settings.TabIndex = 5;
            this.settings.UseVisualStyleBackColor = false;
            this.settings.Click += new System.EventHandler(this.settings_Click);
            // 
            // SelectTransArea
            // 
            this.SelectTransArea.AccessibleName = "";
            this.SelectTransArea.BackColor = System.Drawing.Color.Transparent;
            this.SelectTransArea.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SelectTransArea.BackgroundImage")));
            this.SelectTransArea.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.SelectTransArea.Dock = System.Windows.Forms.DockStyle.Left;
            this.SelectTransArea.FlatAppearance.BorderSize = 0;
            this.SelectTransArea.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(47)))), ((int)(((byte)(95)))));
            this.SelectTransArea.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.SelectTransArea.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.SelectTransArea.Location = new System.Drawing.Point(130, 0);
            this.SelectTransArea.Name = "SelectTransArea";
            this.SelectTransArea.Size = new System.Drawing.Size(40, 50);
            this.SelectTransArea.TabIndex = 6;
            this.SelectTransArea.UseVisualStyleBackColor = false;
            this.SelectTransArea.Click += new System.EventHandler(this.SelectTransArea_Click);
            // 
            // selectTableArea
            // 
            this.selectTableArea.AccessibleName = "";
            this.selectTableArea.BackColor = System.Drawing.Color.Transparent;
            this.selectTableArea.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("selectTableArea.BackgroundImage")));
            this.selectTableArea.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.selectTableArea.Dock = System.Windows.Forms.DockStyle.Left;
            this.selectTableArea.FlatAppearance.BorderSize = 0;
            this.selectTableArea.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(47)))), ((int)(((byte)(96)))));
            this.selectTableArea.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.selectTableArea.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.selectTableArea.Location = new System.Drawing.Point(170, 0);
            this.selectTableArea.Name = "selectTableArea";
            this.selectTableArea.Size = new System.Drawing.Size(40, 50);
            this.selectTableArea.TabIndex = 7;
            this.selectTableArea.UseVisualStyleBackColor = false;
            this.selectTableArea.Click += new System.EventHandler(this.selectTableArea_Click);
            // 
            // OCR_Capture
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Purple;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.CausesValidation = false;
            this.ClientSize = new System.Drawing.Size(311, 50);
            this.Controls.Add(this.selectTableArea);
            this.Controls.Add(this.SelectTransArea);
            this.Controls.Add(this.settings);
            this.Controls.Add(this.logout);
            this.Controls.Add(this.Loading);
            this.Controls.Add(this.Copy);
            this.Controls.Add(this.SelectArea);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "OCR_Capture";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "CopyCat";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.OCR_Capture_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.OCR_Capture_Paint);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button SelectArea;
        private System.Windows.Forms.Button Copy;
        private System.Windows.Forms.Button Loading;
        private System.Windows.Forms.Button logout;
        private System.Windows.Forms.Button settings;
        private System.Windows.Forms.Button SelectTransArea;
        private System.Windows.Forms.Button selectTableArea;
    }
}
