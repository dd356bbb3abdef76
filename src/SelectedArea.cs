/*
 * Shows a nearly transparent, borderless overlay across the screens, lets the user drag out a
 * rectangle, and hands a screenshot of that rectangle to the OCR_Capture form for text extraction.
 * A mouse press records the start point and turns on isSnipping. Each mouse move recomputes
 * selectedRegion from the start point and the cursor, then repaints. The release captures the
 * screen. selectedRegion and isSnipping are the state shared by the mouse handlers and OnPaint,
 * and Escape closes the overlay without capturing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace OCR_Capture
{
    public class SelectedArea : Form
    {
        private Point startPoint;
        private Rectangle selectedRegion;
        /// <summary>
        /// True only between a mouse press and its release; MouseMove updates the rectangle and
        /// OnPaint draws it only while this is set.
        /// </summary>
        private bool isSnipping = false;
        private System.ComponentModel.IContainer components = null;
  
            public SelectedArea()
        {
            InitializeComponent();
            this.Opacity = 0.1;
            this.MouseDown += SelectedArea_MouseDown;
            this.MouseMove += SelectedArea_MouseMove;
            this.MouseUp += SelectedArea_MouseUp;
            this.ShowInTaskbar = false;
            //seting the area of the screen 
            int minHeight = int.MaxValue;
            int totalWidth = 0;
            foreach (Screen screen in Screen.AllScreens)
            {
                minHeight = screen.Bounds.Height <= minHeight ? screen.Bounds.Height : minHeight;
                totalWidth += screen.Bounds.Width;
            }
            this.Size = new Size(totalWidth, minHeight);
        }

        private void SelectedArea_Load(object sender, EventArgs e)
        {

        }

        private void SelectedArea_MouseDown(object sender, MouseEventArgs e)
        {
            startPoint = e.Location;
            isSnipping = true;
        }

        private void SelectedArea_MouseMove(object sender, MouseEventArgs e)
        {
            if (isSnipping)
            {
                // Calculate the scaling factor based on the DPI of the target monitor
                float dpiX, dpiY;
                // The factor is read from this form's own Graphics on every move; at 144 DPI it is
                // 1.5, so a 100-pixel drag becomes 150.
                using (Graphics g = this.CreateGraphics())
                {
                    dpiX = g.DpiX / 96f;
                    dpiY = g.DpiY / 96f;
                }

                // Adjust the selected region according to the DPI scaling
                int x = (int)(Math.Min(startPoint.X, e.X) * dpiX);
                int y = (int)(Math.Min(startPoint.Y, e.Y) * dpiY);
                int width = (int)(Math.Abs(e.X - startPoint.X) * dpiX);
                int height = (int)(Math.Abs(e.Y - startPoint.Y) * dpiY);

                // Min of the two points gives the top-left corner whichever way the user drags,
                // and Abs keeps the size non-negative; OnPaint draws these already scaled values.
                selectedRegion = new Rectangle(x, y, width, height);
                this.Invalidate();
            }
        }
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        static extern int GetDeviceCaps(IntPtr hdc, DeviceCaps nIndex);

        enum DeviceCaps
        {
            LOGPIXELSX = 88,
            HORZRES = 8,
            DESKTOPHORZRES = 118
        }
        /// <summary>
        /// Returns the effective desktop DPI from the ratio of physical to logical horizontal
        /// resolution; for example, 1920 physical against 1536 logical pixels gives 96 × 1920 /
        /// 1536 = 120.
        /// </summary>
        public static int GetSystemDpi()
        {
            using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
            {
                // The device context taken here is handed back with ReleaseHdc before the Graphics
                // object is disposed.
                IntPtr desktop = g.GetHdc();
                int LogicalScreenWidth = GetDeviceCaps(desktop, DeviceCaps.HORZRES);
                int PhysicalScreenWidth = GetDeviceCaps(desktop, DeviceCaps.DESKTOPHORZRES);


                g.ReleaseHdc(desktop);

                // Compute DPI from logical pixel width
                return (int)((96f * PhysicalScreenWidth) / LogicalScreenWidth);
            }
        }
        private void SelectedArea_MouseUp(object sender, MouseEventArgs e)
        {
            isSnipping = false;
            // A click without a drag leaves the region empty, so the overlay closes without
            // capturing anything.
            if (selectedRegion.Width == 0 || selectedRegion.Height == 0)
            {
                this.Close();
                return;
            }
            //get dpi scale of system and then calculate the selected region
            var dpiScale = GetSystemDpi() / 96.0;
            // The region from MouseMove is scaled again by the system DPI factor, for example 120
            // / 96 = 1.25, and then used as screen coordinates for CopyFromScreen.
            Rectangle actualRegion = new Rectangle((int)(selectedRegion.Left * dpiScale), (int)(selectedRegion.Top * dpiScale), (int)(selectedRegion.Width * dpiScale), (int)(selectedRegion.Height * dpiScale));

            Bitmap selectedImage = new Bitmap(actualRegion.Width, actualRegion.Height);
            using (Graphics g = Graphics.FromImage(selectedImage))
            {
                g.CopyFromScreen(actualRegion.Left, actualRegion.Top, 0, 0, actualRegion.Size);
            }
            // An OCR_Capture form that is already open is reused, so repeated captures go to the
            // same window; a new one is created only when none is open.
            var CaptureForm = Application.OpenForms.OfType<OCR_Capture>().FirstOrDefault();
            if (CaptureForm == null)
            {
                CaptureForm = new OCR_Capture(selectedImage, true);
            }
            // The overlay is hidden before the result form is shown and extract_text runs on the
            // captured bitmap.
            this.Hide();
            CaptureForm.bmp = selectedImage;
            CaptureForm.boolSelectionStatus = true;
            CaptureForm.TopMost = true;
            CaptureForm.Show();
            CaptureForm.extract_text();

        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (isSnipping)
            {
                // Draw the selected region
                using (SolidBrush brush = new SolidBrush(Color.FromArgb(255, Color.White)))
                {
                    // The filled rectangle is drawn on a form at 0.1 opacity, so the selection
                    // shows as a faint lighter area with a black border.
                    e.Graphics.FillRectangle(brush, selectedRegion);
                }
                using (Pen pen = new Pen(Color.Black, 2))
                {
                    e.Graphics.DrawRectangle(pen, selectedRegion);
                }
            }
        }
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Escape ends the selection without capturing; returning true marks the key as
            // handled.
            if (keyData == Keys.Escape)
            {
                this.Close();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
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

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SelectedArea
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.ControlBox = false;
            this.Cursor = System.Windows.Forms.Cursors.Cross;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SelectedArea";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "CaptureScreen";
            this.TransparencyKey = System.Drawing.Color.Transparent;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.SelectedArea_Load);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
