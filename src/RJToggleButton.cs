using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace OCR_Capture.RJControls
{
    /// <summary>
    /// A CheckBox drawn as a toggle switch: a rounded track in OnBackColor or OffBackColor with a
    /// round knob in OnToggleColor or OffToggleColor, on the right when checked.
    /// </summary>
    public class RJToggleButton : CheckBox
    {
        public Color OnBackColor { get; set; } = Color.MediumSlateBlue;
        public Color OnToggleColor { get; set; } = Color.WhiteSmoke;
        public Color OffBackColor { get; set; } = Color.Gray;
        public Color OffToggleColor { get; set; } = Color.Gainsboro;

        public RJToggleButton()
        {
            this.MinimumSize = new Size(45, 22);
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            int toggleSize = this.Height - 5;
            Graphics g = pevent.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.Clear(this.Parent != null ? this.Parent.BackColor : this.BackColor);

            using (GraphicsPath track = new GraphicsPath())
            {
                int arc = this.Height - 1;
                track.AddArc(0, 0, arc, arc, 90, 180);
                track.AddArc(this.Width - arc - 1, 0, arc, arc, 270, 180);
                track.CloseFigure();

                using (SolidBrush trackBrush = new SolidBrush(this.Checked ? OnBackColor : OffBackColor))
                using (SolidBrush knobBrush = new SolidBrush(this.Checked ? OnToggleColor : OffToggleColor))
                {
                    g.FillPath(trackBrush, track);
                    int knobX = this.Checked ? this.Width - this.Height + 1 : 2;
                    g.FillEllipse(knobBrush, new Rectangle(knobX, 2, toggleSize, toggleSize));
                }
            }
        }
    }
}
