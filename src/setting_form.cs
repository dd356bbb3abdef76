/*
 * Dialog for editing the translation, source language and table-extraction settings held in a
 * Settings_Data object. The constructor loads the saved settings, and the Load handler fills both
 * language lists and shows the saved values in the controls. Each control's change handler then
 * writes straight back into settings_Data. Only Save writes the object to file through
 * App_Settings; Cancel just closes, so edits made in the dialog are not written.
 */
using AltoControls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace OCR_Capture
{
    public class setting_form : Form
    {
        Label label1;
        Label label3;
        private LanguageDropdown languageDropdown = new LanguageDropdown();
        private System.ComponentModel.IContainer components;
        private Button Save;
        private Button Cancel;
        private App_Settings app_settings = new App_Settings();
        /// <summary>
        /// Replaced in the constructor by the loaded settings; every change handler edits this
        /// instance, and Save writes it out.
        /// </summary>
        private Settings_Data settings_Data = new Settings_Data();
        private AltoControls.AltoButton loginButtonNew;
        private RJControls.RJToggleButton EnableTranslate;
        private Label label4;
        private AltoControls.AltoButton SaveSetting;
        private AltoControls.AltoButton CancelSetting;
        private CustomControls.RJControls.RJComboBox SourceLangM;
        private CustomControls.RJControls.RJComboBox TranslangM;
        private Label label2;
        private RJControls.RJToggleButton enable_tableExtract;
      

        public setting_form()
        {
            InitializeComponent();
            settings_Data = app_settings.LoadSettingsDataFile();
        }

        private void setting_form_Load(object sender, EventArgs e)
        {
            var languages = languageDropdown.GetLanguages();
            foreach (var language in languages)
            {
                TranslangM.Items.Add(language.Name);
            }
            // Auto Detect is placed first, so each language in SourceLangM sits one index higher
            // than in TranslangM.
            SourceLangM.Items.Add("Auto Detect");
            foreach (var language in languages)
            {
                SourceLangM.Items.Add(language.Name);
            }

            // The translated-language list is usable only while translation is enabled, both here
            // and in EnableTranslate_CheckedChanged.
            if (settings_Data.Enable_Translate)
            {
                EnableTranslate.Checked = true;
                TranslangM.Enabled = true;
            }
            else
            {
                EnableTranslate.Checked = false;
                TranslangM.Enabled = false;
            }

            if (settings_Data.Enable_TableExtract)
            {
                enable_tableExtract.Checked = true;
            }
            else
            {
                enable_tableExtract.Checked = false;
            }
            TranslangM.SelectedIndex = languageDropdown.GetIndexByName(settings_Data.LanguageName);
            // A saved code of auto selects the Auto Detect entry and skips the name lookup.
            if (settings_Data.SourceLanguageCode == "auto")
            {
                SourceLangM.SelectedIndex = 0;
                return;
            }
            // The +1 skips Auto Detect; for example, a language at index 3 in TranslangM is at
            // index 4 here.
            SourceLangM.SelectedIndex = (languageDropdown.GetIndexByName(settings_Data.SourceLanguageName) + 1);
        }

        private void EnableTranslate_CheckedChanged(object sender, EventArgs e)
        {
            settings_Data.Enable_Translate = EnableTranslate.Checked;
            if (EnableTranslate.Checked)
            {
                TranslangM.Enabled = true;
            }
            else
            {
                TranslangM.Enabled = false;
            }
        }

        private void SaveSetting_Click(object sender, EventArgs e)
        {
            // Writes the edited settings_Data to file before closing.
            app_settings.SaveSettingsDataAsFile(settings_Data);
            this.Close();
        }

        private void CancelSetting_Click(object sender, EventArgs e)
        {
            // Closes without saving; changes already made to settings_Data stay only in this
            // form's instance.
            this.Close();
        }

        private void TranslangM_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // Name and code are stored together, so the saved file carries both.
            settings_Data.LanguageName = TranslangM.SelectedItem.ToString();
            settings_Data.LanguageCode = languageDropdown.GetLanguageCode(settings_Data.LanguageName);
        }

        private void SourceLangM_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            settings_Data.SourceLanguageName = SourceLangM.SelectedItem.ToString();
            settings_Data.SourceLanguageCode = languageDropdown.GetLanguageCode(settings_Data.SourceLanguageName);
            // Auto Detect is not a language, so the code just looked up is replaced with auto, the
            // value setting_form_Load checks for.
            if (SourceLangM.SelectedItem.ToString() == "Auto Detect")
            {
                settings_Data.SourceLanguageCode = "auto";
            }
        }

        private void enable_tableExtract_CheckedChanged(object sender, EventArgs e)
        {
            settings_Data.Enable_TableExtract = enable_tableExtract.Checked;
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
            this.label3 = new System.Windows.Forms.Label();
            this.EnableTranslate = new global::OCR_Capture.RJControls.RJToggleButton();
            this.label4 = new System.Windows.Forms.Label();
            this.SaveSetting = new AltoControls.AltoButton();
            this.CancelSetting = new AltoControls.AltoButton();
            this.SourceLangM = new CustomControls.RJControls.RJComboBox();
            this.TranslangM = new CustomControls.RJControls.RJComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.enable_tableExtract = new global::OCR_Capture.RJControls.RJToggleButton();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.label1.Location = new System.Drawing.Point(28, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(127, 19);
            this.label1.TabIndex = 2;
            this.label1.Text = "Translation Services";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.label3.Location = new System.Drawing.Point(28, 139);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(135, 19);
            this.label3.TabIndex = 4;
            this.label3.Text = "Translated Language";
            // 
            // EnableTranslate
            // 
            this.EnableTranslate.AutoSize = true;
            this.EnableTranslate.Location = new System.Drawing.Point(270, 19);
            this.EnableTranslate.MaximumSize = new System.Drawing.Size(50, 50);
            this.EnableTranslate.MinimumSize = new System.Drawing.Size(48, 22);
            this.EnableTranslate.Name = "EnableTranslate";
            this.EnableTranslate.OffBackColor = System.Drawing.Color.Gray;
            this.EnableTranslate.OffToggleColor = System.Drawing.Color.Gainsboro;
            this.EnableTranslate.OnBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(60)))), ((int)(((byte)(93)))));
            this.EnableTranslate.OnToggleColor = System.Drawing.Color.WhiteSmoke;
            this.EnableTranslate.Size = new System.Drawing.Size(48, 22);
            this.EnableTranslate.TabIndex = 10;
            this.EnableTranslate.UseVisualStyleBackColor = true;
            this.EnableTranslate.CheckedChanged += new System.EventHandler(this.EnableTranslate_CheckedChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.label4.Location = new System.Drawing.Point(28, 99);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(114, 19);
            this.label4.TabIndex = 11;
            this.label4.Text = "Source Language";
            // 
            // SaveSetting
            // 
            this.SaveSetting.Active1 = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(47)))), ((int)(((byte)(96)))));
            this.SaveSetting.Active2 = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(60)))), ((int)(((byte)(93)))));
            this.SaveSetting.BackColor = System.Drawing.Color.Transparent;
            this.SaveSetting.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.SaveSetting.Font = new System.Drawing.Font("Segoe UI", 9.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point);
            this.SaveSetting.ForeColor = System.Drawing.Color.White;
            this.SaveSetting.Inactive1 = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(60)))), ((int)(((byte)(93)))));
            this.SaveSetting.Inactive2 = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(47)))), ((int)(((byte)(96)))));
            this.SaveSetting.Location = new System.Drawing.Point(106, 208);
            this.SaveSetting.Name = "SaveSetting";
            this.SaveSetting.Radius = 10;
            this.SaveSetting.Size = new System.Drawing.Size(86, 30);
            this.SaveSetting.Stroke = false;
            this.SaveSetting.StrokeColor = System.Drawing.Color.Gray;
            this.SaveSetting.TabIndex = 13;
            this.SaveSetting.Text = "Save";
            this.SaveSetting.Transparency = false;
            this.SaveSetting.Click += new System.EventHandler(this.SaveSetting_Click);
            // 
            // CancelSetting
            // 
            this.CancelSetting.Active1 = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(47)))), ((int)(((byte)(96)))));
            this.CancelSetting.Active2 = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(60)))), ((int)(((byte)(93)))));
            this.CancelSetting.BackColor = System.Drawing.Color.Transparent;
            this.CancelSetting.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.CancelSetting.Font = new System.Drawing.Font("Segoe UI", 9.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point);
            this.CancelSetting.ForeColor = System.Drawing.Color.White;
            this.CancelSetting.Inactive1 = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(60)))), ((int)(((byte)(93)))));
            this.CancelSetting.Inactive2 = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(47)))), ((int)(((byte)(96)))));
            this.CancelSetting.Location = new System.Drawing.Point(244, 208);
            this.CancelSetting.Name = "CancelSetting";
            this.CancelSetting.Radius = 10;
            this.CancelSetting.Size = new System.Drawing.Size(86, 30);
            this.CancelSetting.Stroke = false;
            this.CancelSetting.StrokeColor = System.Drawing.Color.Gray;
            this.CancelSetting.TabIndex = 14;
            this.CancelSetting.Text = "Cancel";
            this.CancelSetting.Transparency = false;
            this.CancelSetting.Click += new System.EventHandler(this.CancelSetting_Click);
            // 
            // SourceLangM
            // 
            this.SourceLangM.BackColor = System.Drawing.Color.WhiteSmoke;
            this.SourceLangM.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.SourceLangM.BorderColor = System.Drawing.Color.MediumSlateBlue;
            this.SourceLangM.BorderSize = 1;
            this.SourceLangM.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.SourceLangM.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.SourceLangM.ForeColor = System.Drawing.Color.DimGray;
            this.SourceLangM.IconColor = System.Drawing.Color.MediumSlateBlue;
            this.SourceLangM.ListBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(228)))), ((int)(((byte)(245)))));
            this.SourceLangM.ListTextColor = System.Drawing.Color.DimGray;
            this.SourceLangM.Location = new System.Drawing.Point(270, 99);
            this.SourceLangM.MinimumSize = new System.Drawing.Size(100, 30);
            this.SourceLangM.Name = "SourceLangM";
            this.SourceLangM.Padding = new System.Windows.Forms.Padding(1);
            this.SourceLangM.Size = new System.Drawing.Size(121, 30);
            this.SourceLangM.TabIndex = 15;
            this.SourceLangM.Texts = "";
            this.SourceLangM.OnSelectedIndexChanged += new System.EventHandler(this.SourceLangM_OnSelectedIndexChanged);
            // 
            // TranslangM
            // 
            this.TranslangM.BackColor = System.Drawing.Color.WhiteSmoke;
            this.TranslangM.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.TranslangM.BorderColor = System.Drawing.Color.MediumSlateBlue;
            this.TranslangM.BorderSize = 1;
            this.TranslangM.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.TranslangM.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.TranslangM.ForeColor = System.Drawing.Color.DimGray;
            this.TranslangM.IconColor = System.Drawing.Color.MediumSlateBlue;
            this.TranslangM.ListBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(228)))), ((int)(((byte)(245)))));
            this.TranslangM.ListTextColor = System.Drawing.Color.DimGray;
            this.TranslangM.Location = new System.Drawing.Point(270, 139);
            this.TranslangM.MinimumSize = new System.Drawing.Size(100, 30);
            this.TranslangM.Name = "TranslangM";
            this.TranslangM.Padding = new System.Windows.Forms.Padding(1);
            this.TranslangM.Size = new System.Drawing.Size(121, 30);
            this.TranslangM.TabIndex = 16;
            this.TranslangM.Texts = "";
            this.TranslangM.OnSelectedIndexChanged += new System.EventHandler(this.TranslangM_OnSelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.label2.Location = new System.Drawing.Point(28, 59);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(84, 19);
            this.label2.TabIndex = 17;
            this.label2.Text = "Extract Table";
            // 
            // enable_tableExtract
            // 
            this.enable_tableExtract.AutoSize = true;
            this.enable_tableExtract.Location = new System.Drawing.Point(270, 59);
            this.enable_tableExtract.MaximumSize = new System.Drawing.Size(50, 50);
            this.enable_tableExtract.MinimumSize = new System.Drawing.Size(48, 22);
            this.enable_tableExtract.Name = "enable_tableExtract";
            this.enable_tableExtract.OffBackColor = System.Drawing.Color.Gray;
            this.enable_tableExtract.OffToggleColor = System.Drawing.Color.Gainsboro;
            this.enable_tableExtract.OnBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(60)))), ((int)(((byte)(93)))));
            this.enable_tableExtract.OnToggleColor = System.Drawing.Color.WhiteSmoke;
            this.enable_tableExtract.Size = new System.Drawing.Size(48, 22);
            this.enable_tableExtract.TabIndex = 19;
            this.enable_tableExtract.UseVisualStyleBackColor = true;
            this.enable_tableExtract.CheckedChanged += new System.EventHandler(this.enable_tableExtract_CheckedChanged);
            // 
            // setting_form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(448, 265);
            this.Controls.Add(this.enable_tableExtract);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.TranslangM);
            this.Controls.Add(this.SourceLangM);
            this.Controls.Add(this.CancelSetting);
            this.Controls.Add(this.SaveSetting);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.EnableTranslate);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.ForeColor = System.Drawing.Color.Black;
            this.MaximizeBox = false;
            this.Name = "setting_form";
            this.Text = "Settings";
            this.Load += new System.EventHandler(this.setting_form_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
