// Stand-in for the RJComboBox custom control, which NuGet does not serve: a drop-down list in a
// coloured border, its text in a label and its arrow drawn in IconColor, raising
// OnSelectedIndexChanged when the chosen item changes. Written from what setting_form uses.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CustomControls.RJControls
{
    public class RJComboBox : UserControl
    {
        private Color borderColor = Color.MediumSlateBlue;
        private int borderSize = 1;
        private Color iconColor = Color.MediumSlateBlue;
        private readonly ComboBox cmbList = new ComboBox();
        private readonly Label lblText = new Label();
        private readonly Button btnIcon = new Button();

        public event EventHandler OnSelectedIndexChanged;

        public RJComboBox()
        {
            cmbList.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbList.FlatStyle = FlatStyle.Flat;
            cmbList.SelectedIndexChanged += (s, e) =>
            {
                lblText.Text = cmbList.Text;
                OnSelectedIndexChanged?.Invoke(this, e);
            };

            btnIcon.Dock = DockStyle.Right;
            btnIcon.FlatStyle = FlatStyle.Flat;
            btnIcon.FlatAppearance.BorderSize = 0;
            btnIcon.Width = 30;
            btnIcon.Cursor = Cursors.Hand;
            btnIcon.Click += (s, e) => ShowList();
            btnIcon.Paint += (s, e) =>
            {
                int x = btnIcon.Width / 2, y = btnIcon.Height / 2;
                using (Brush brush = new SolidBrush(iconColor))
                {
                    e.Graphics.FillPolygon(brush, new[] { new Point(x - 5, y - 2), new Point(x + 5, y - 2), new Point(x, y + 3) });
                }
            };

            lblText.Dock = DockStyle.Fill;
            lblText.AutoSize = false;
            lblText.TextAlign = ContentAlignment.MiddleLeft;
            lblText.Padding = new Padding(6, 0, 0, 0);
            lblText.Click += (s, e) => ShowList();

            // The list lies under the label and the arrow, which cover it; it drops down below them.
            Controls.Add(lblText);
            Controls.Add(btnIcon);
            Controls.Add(cmbList);
            cmbList.SendToBack();
            base.BackColor = borderColor;
            Padding = new Padding(borderSize);
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            cmbList.Bounds = DisplayRectangle;
        }

        private void ShowList()
        {
            cmbList.Select();
            cmbList.DroppedDown = true;
        }

        public Color BorderColor
        {
            get { return borderColor; }
            set { borderColor = value; base.BackColor = value; }
        }

        public int BorderSize
        {
            get { return borderSize; }
            set { borderSize = value; Padding = new Padding(value); }
        }

        public Color IconColor
        {
            get { return iconColor; }
            set { iconColor = value; btnIcon.Invalidate(); }
        }

        // The face behind the text and the arrow; the control's own back colour is the border.
        public new Color BackColor
        {
            get { return lblText.BackColor; }
            set { lblText.BackColor = value; btnIcon.BackColor = value; }
        }

        public new Color ForeColor
        {
            get { return lblText.ForeColor; }
            set { lblText.ForeColor = value; }
        }

        public Color ListBackColor
        {
            get { return cmbList.BackColor; }
            set { cmbList.BackColor = value; }
        }

        public Color ListTextColor
        {
            get { return cmbList.ForeColor; }
            set { cmbList.ForeColor = value; }
        }

        public ComboBoxStyle DropDownStyle
        {
            get { return cmbList.DropDownStyle; }
            set { cmbList.DropDownStyle = value; }
        }

        public string Texts
        {
            get { return lblText.Text; }
            set { lblText.Text = value; }
        }

        public ComboBox.ObjectCollection Items
        {
            get { return cmbList.Items; }
        }

        public int SelectedIndex
        {
            get { return cmbList.SelectedIndex; }
            set { cmbList.SelectedIndex = value; }
        }

        public object SelectedItem
        {
            get { return cmbList.SelectedItem; }
            set { cmbList.SelectedItem = value; }
        }
    }
}
