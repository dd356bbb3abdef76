/*
 * A small always-on-top toolbar form that starts a screen-region capture, sends the captured
 * bitmap through API_helper for plain text, translation or table extraction, and puts the returned
 * string on the clipboard. Each capture button sets the transSelected and tableSelected mode
 * flags, hides the toolbar and opens a SelectedArea window. The toolbar reappears when that window
 * closes. An instance built with a bitmap and SelectionStatus true runs extract_text from its Load
 * handler. One built without a selection registers Ctrl+Q and Ctrl+W, which WndProc turns into
 * button clicks. settings_Data is shared by all handlers and decides which buttons show and which
 * response field is used.
 */
using Newtonsoft.Json.Linq;
using CredentialManagement;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Net;
using System.Net.Http;
using System.Windows.Forms;

namespace OCR_Capture
{
    public partial class OCR_Capture : Form
    {
        /// <summary>
        /// Windows posts this message when a registered hotkey is pressed, with the hotkey's id in
        /// WParam.
        /// </summary>
        private const int WM_HOTKEY = 0x0312;

        /// <summary>
        /// Bit values match RegisterHotKey's fsModifiers, so they can be OR-ed; for example,
        /// Control | Shift gives 6.
        /// </summary>
        [Flags]
        private enum KeyModifier : int
        {
            None = 0,
            Alt = 1,
            Control = 2,
            Shift = 4,
            Windows = 8
        }

        // True when the form was opened with a captured selection to extract
        public bool boolSelectionStatus;
        private bool transSelected;
        private bool tableSelected;

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool RegisterHotKey(IntPtr hWnd, int id, int fsModifiers, int vk);

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool UnregisterHotKey(IntPtr hWnd, int id);

        public OCR_Capture(Bitmap in_bmp, bool SelectionStatus = false)
        {
            // Create tooltips for images

            ToolTip toolTip1 = new ToolTip();

            InitializeComponent();

            // Settings are loaded before any button visibility is decided, and Load reloads them
            // before extracting.
            settings_Data = app_settings.LoadSettingsDataFile();

            // If the program is launching with a selection already selected
            if (SelectionStatus)
            {
                boolSelectionStatus = true;

                // bmp keeps its 1x1 initial value unless a selection is passed in.
                bmp = in_bmp;
            }
            else
            {
                boolSelectionStatus = false;
                UnregisterHotKey(this.Handle, 0);

                // Hotkeys are registered only when the form opens without a captured selection.
                RegisterHotKey(this.Handle, 1, (int)KeyModifier.Control, (int)Keys.Q); //CTRL + Q
                RegisterHotKey(this.Handle, 2, (int)KeyModifier.Control, (int)Keys.W); //CTRL + W
            }

            toolTip1.SetToolTip(SelectArea, "Copy Text");
            toolTip1.SetToolTip(SelectTransArea, "Translate Text");
            toolTip1.SetToolTip(Loading, "Loading...");
            toolTip1.SetToolTip(Copy, "Copy to Clipboard");
            toolTip1.SetToolTip(settings, "Settings");
            toolTip1.SetToolTip(logout, "logout");
            toolTip1.SetToolTip(selectTableArea, "Select Table");
        }

        // Screen capture

        private void SelectArea_Click(object sender, System.EventArgs e)
        {
            transSelected = false;
            tableSelected = false;
            this.Hide();

            SelectedArea selectedArea = new SelectedArea();
            // Re-shows the toolbar whenever the selector closes, whether or not an area was
            // picked.
            selectedArea.FormClosed += (s, args) => this.Show();
            selectedArea.TopMost = true;
            selectedArea.Show();
        }

        //translate captured selection

        void trans_click(object sender, System.EventArgs e)
        {
            transSelected = true;
            tableSelected = false;
            this.Hide();

            // Same flow as SelectArea_Click, but with transSelected set so extract_text reads the
            // "trans" field.
            SelectedArea selectedArea = new SelectedArea();
            selectedArea.FormClosed += (s, args) => this.Show();
            selectedArea.TopMost = true;
            selectedArea.Show();
        }

        void selectTableArea_Click(object sender, EventArgs e)
        {
            transSelected = false;
            tableSelected = true;
            this.Hide();

            SelectedArea selectedArea = new SelectedArea();
            selectedArea.FormClosed += (s, args) => this.Show();
            selectedArea.TopMost = true;
            selectedArea.Show();
        }

        // Extracts text from already captured screenshot

        static int extractTextAttempts = 0;
        private const int maxAttempts = 2;

        /// <summary>
        /// Does nothing network-related unless boolSelectionStatus is set, and in that case it only
        /// restores the idle toolbar. Otherwise it shows only the loading button, sends bmp with
        /// the current mode flags, then either retries, sends the user to login, reports an error,
        /// or copies the result. Every branch except the login redirect ends by restoring the
        /// selection buttons.
        /// </summary>
        public void extract_text()
        {
            if (boolSelectionStatus)
            {
                SelectArea.Hide();
                SelectTransArea.Hide();
                selectTableArea.Hide();
                Loading.Show();
                Copy.Hide();

                HttpResponseMessage response;

                try
                {
                    // A thrown exception here is treated as a network failure, and the toolbar is
                    // put back in its idle state.
                    response = aPI_Helper.Send_api_request(bmp, settings_Data, transSelected, tableSelected);
                }
                catch (Exception)
                {
                    System.Windows.Forms.MessageBox.Show("Error: Check Your Internet Connections", "Network Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Loading.Hide();
                    Copy.Enabled = false;
                    Copy.Hide();
                    SelectArea.Show();
                    SelectTransAreaShow();
                    SelectTableAreaShow();
                    return; // Stop execution if the program fails to send the request
                }

                // .Result blocks the UI thread until the response body has been read.
                String responseString = response.Content.ReadAsStringAsync().Result;

                if (!response.IsSuccessStatusCode)
                {
                    if (response.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        extractTextAttempts++;
                        // With maxAttempts at 2, only one retry is possible. The first 401 raises
                        // the count to 1, and if ValidateToken succeeds extract_text runs again. A
                        // second 401 raises it to 2, which fails the check and opens login. The
                        // count is reset only after a successful response.
                        if (extractTextAttempts < maxAttempts && aPI_Helper.ValidateToken())
                        {
                            extract_text();
                        }
                        else
                        {
                            this.Hide();
                            new login().Show();
                            return;
                        }
                    }
                    else if (response.StatusCode == (HttpStatusCode)429)
                    {
                        Loading.Hide();
                        Copy.Enabled = false;
                        Copy.Hide();
                        SelectArea.Show();
                        SelectTransAreaShow();
                        SelectTableAreaShow();

                        // For status 429, the message shown is the "error" field of the JSON body.
                        var error = Convert.ToString(JObject.Parse(responseString).GetValue("error"));
                        System.Windows.Forms.MessageBox.Show(error, response.StatusCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        Loading.Hide();
                        Copy.Enabled = false;
                        Copy.Hide();
                        SelectArea.Show();
                        SelectTransAreaShow();
                        SelectTableAreaShow();

                        var error = "Error: Extraction Error Contact Support";
                        System.Windows.Forms.MessageBox.Show(error, response.StatusCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    //copies text to clipboard
                    JObject responseJson = JObject.Parse(responseString);

                    // Success clears the shared attempt counter, so a later 401 gets its one retry
                    // again.
                    extractTextAttempts = 0;

                    // Translation output is used only if the setting is enabled as well as the
                    // mode flag. For example, with Enable_Translate false and transSelected true,
                    // tableSelected is checked next, and otherwise the "text" field is used.
                    if (settings_Data.Enable_Translate && transSelected)
                    {
                        Extract_Text = Convert.ToString(responseJson.GetValue("trans"));
                    } else if (tableSelected)
                    {
                        Extract_Text = Convert.ToString(responseJson.GetValue("table"));
                    }
                    else
                    {
                        Extract_Text = Convert.ToString(responseJson.GetValue("text"));
                    }

                    // An empty or missing field clears the clipboard, so no text from an earlier
                    // copy stays there.
                    if (Extract_Text == null || Extract_Text == "")
                    {
                        Clipboard.Clear();
                    }
                    else
                    {
                        Clipboard.SetText(Extract_Text);
                    }

                    Loading.Hide();
                    SelectArea.Show();
                    SelectTransAreaShow();
                    SelectTableAreaShow();

                    // Copy is enabled only after a successful extraction, so Copy_Click always
                    // re-copies the last good result.
                    Copy.Enabled = true;
                    Copy.Show();
                }
            }
            else
            {
                // No selection: reset the toolbar to its idle layout, with button visibility taken
                // from the current settings.
                Loading.Hide();
                Copy.Enabled = false;
                Copy.Hide();
                SelectArea.Show();
                SelectTransAreaShow();
                SelectTableAreaShow();
            }
        }

        private void OCR_Capture_Load(object sender, EventArgs e)
        {
            // Reloading here means that when setting_Form_FormClosing calls this handler, the new
            // settings are applied to button visibility.
            settings_Data = app_settings.LoadSettingsDataFile();

            extract_text();

        }

        private void button1_Click(object sender, EventArgs e)
        {
            UnregisterHotKey(this.Handle, 0);

            Application.Exit();
        }

        private void Copy_Click(object sender, EventArgs e)
        {
            // Same clipboard rule as in extract_text: an empty result clears the clipboard.
            if (Extract_Text == null || Extract_Text == "")
            {
                Clipboard.Clear();
            } else
            {
                Clipboard.SetText(Extract_Text);
            }

        }

        protected override void WndProc(ref Message m)
        {
            // The base handler runs first. Hotkeys then reuse the button handlers through
            // PerformClick, so id 2 takes the same path as clicking SelectTransArea.
            base.WndProc(ref m);

            if (m.Msg == WM_HOTKEY)
            {
                if (m.WParam.ToInt32() == 1)
                {
                    SelectArea.PerformClick();
                }

                if (m.WParam.ToInt32() == 2)
                {
                    SelectTransArea.PerformClick();
                }
            }
        }

        /// <summary>
        /// Shared between the constructor and extract_text, and it is the image that is sent for
        /// extraction.
        /// </summary>
        public Bitmap bmp = new Bitmap(1, 1);
        private string Extract_Text = "";
        private API_helper aPI_Helper = new API_helper();
        private RsaCredentialManager rsaCredentialManager = new RsaCredentialManager();
        private App_Settings app_settings = new App_Settings();
        private Settings_Data settings_Data = new Settings_Data();
        /// <summary>
        /// Order: the server logout goes first, then the stored credential is deleted, then the
        /// toolbar hides. This form closes only when the login form it opens is closed.
        /// </summary>
        private void logout_Click(object sender, EventArgs e)
        {
            aPI_Helper.Send_logout_request();

            rsaCredentialManager.DeleteCredentialFromFile();

            this.Hide();

            login login = new login();
            login.FormClosed += (s, args) => this.Close();
            login.Show();

        }

        private void settings_Click(object sender, EventArgs e)
        {
            // Stays disabled until setting_Form_FormClosing re-enables it, so only one settings
            // window can be opened from here at a time.
            settings.Enabled = false;

            setting_form setting_Form = new setting_form();
            setting_Form.FormClosing += new FormClosingEventHandler(setting_Form_FormClosing);
            setting_Form.Show();
        }

        /// <summary>
        /// Clearing boolSelectionStatus before calling the Load handler makes extract_text take its
        /// idle branch. That reapplies the new settings without sending another request.
        /// </summary>
        private void setting_Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.Invalidate();

            settings.Enabled = true;

            boolSelectionStatus = false;

            OCR_Capture_Load(this, EventArgs.Empty);
        }

        /// <summary>
        /// Sets transSelected, which trans_click then also sets before opening the selector.
        /// </summary>
        private void SelectTransArea_Click(object sender, EventArgs e)
        {
            transSelected = true;
            trans_click(this, e);
        }

        /// <summary>
        /// Called after each extraction outcome, so the translate button follows Enable_Translate
        /// each time the toolbar is restored.
        /// </summary>
        private void SelectTransAreaShow()
        {
            if(settings_Data.Enable_Translate)
            {
                SelectTransArea.Show();
            } else
            {
                SelectTransArea.Hide();
            }
        }

        /// <summary>
        /// Same rule as SelectTransAreaShow, applied to the table button and Enable_TableExtract.
        /// </summary>
        private void SelectTableAreaShow()
        {
            if (settings_Data.Enable_TableExtract)
            {
                selectTableArea.Show();
            }
            else
            {
                selectTableArea.Hide();
            }
        }

        /// <summary>
        /// Fills the whole client area with a left-to-right gradient (angle 0). Its two end colours
        /// are the same ones the buttons use as hover backgrounds.
        /// </summary>
        private void OCR_Capture_Paint(object sender, PaintEventArgs e)
        {
            Rectangle rect = this.ClientRectangle;
            using (GraphicsPath gp = new GraphicsPath())
            {
                gp.AddRectangle(rect);
                // Skips painting when the client area has no width or height, so no brush is built
                // from an empty rectangle.
                if (rect.Width > 0 && rect.Height > 0)
                    using (LinearGradientBrush brush = new LinearGradientBrush(rect,
                              Color.FromArgb(67, 47, 96),
                              Color.FromArgb(158, 60, 93),
                              0f))
                    {
                        e.Graphics.FillPath(brush, gp);
                    }
            }

        }
    }

}
