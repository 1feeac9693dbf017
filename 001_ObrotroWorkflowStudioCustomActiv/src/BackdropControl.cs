/*
 * A WinForms control that paints a radial colour gradient behind a caption label and stacks
 * further lines of text in a scrolling panel. Its look comes from a BackdropData object: the
 * property setter hooks every change event of that object to one handler, which copies text, font,
 * font colour and Color1 onto the control through RefreshView and then repaints. The Paint handler
 * draws the gradient whenever no BackgroundImage is set.
 */
using System;
using System.Windows.Forms;

namespace Obrotro.WorkflowStudio.CustomActivities.Editors
{
    public partial class BackdropControl : UserControl
    {
        private BackdropData _backdropData = new BackdropData();
        public BackdropData BackdropData
        {
            get
            {
                return _backdropData;
            }
            set
            {
                // The old object is unhooked first so it no longer refreshes this control once
                // replaced; every event gets the same handler, so any change causes a full
                // refresh.
                if (_backdropData != null)
                {
                    this.BackdropData.Color1Changed -= new System.EventHandler(BackdropData_Changed);
                    this.BackdropData.Color2Changed -= new System.EventHandler(BackdropData_Changed);
                    this.BackdropData.TextChanged -= new System.EventHandler(BackdropData_Changed);
                    this.BackdropData.FontChanged -= new System.EventHandler(BackdropData_Changed);
                    this.BackdropData.FontColorChanged -= new System.EventHandler(BackdropData_Changed);
                    this.BackdropData.FrameCaptionChanged -= new System.EventHandler(BackdropData_Changed);
                    this.BackdropData.WindowStateChanged -= new System.EventHandler(BackdropData_Changed);
                }
                _backdropData = value;
                this.BackdropData.Color1Changed += new System.EventHandler(BackdropData_Changed);
                this.BackdropData.Color2Changed += new System.EventHandler(BackdropData_Changed);
                this.BackdropData.TextChanged += new System.EventHandler(BackdropData_Changed);
                this.BackdropData.FontChanged += new System.EventHandler(BackdropData_Changed);
                this.BackdropData.FontColorChanged += new System.EventHandler(BackdropData_Changed);
                this.BackdropData.FrameCaptionChanged += new System.EventHandler(BackdropData_Changed);
                this.BackdropData.WindowStateChanged += new System.EventHandler(BackdropData_Changed);
            }
        }


        /// <summary>
        /// This constructor neither goes through the BackdropData setter nor calls RefreshView, so
        /// the label keeps its designer text.
        /// </summary>
        public BackdropControl()
        {
            InitializeComponent();
            Initialize();
        }


        public BackdropControl(BackdropData data)
        {
            InitializeComponent();
            // Assigned through the setter before RefreshView, so the refresh reads the supplied
            // data and later changes are tracked.
            this.BackdropData = data;
            Initialize();
            RefreshView();
        }


        private void Initialize()
        {
            this.Dock = DockStyle.Fill;
        }

        private void RefreshView()
        {
            uxLabel.Text = this.BackdropData.Text;
            uxLabel.ForeColor = this.BackdropData.FontColor;
            uxLabel.Font = this.BackdropData.Font;
            this.BackColor = this.BackdropData.Color1;
        }

        private void BackdropData_Changed(object sender, EventArgs e)
        {
            RefreshView();
            // Passing true also invalidates child controls, so the label and text panel repaint
            // too.
            this.Invalidate(true);
        }

        private void BackdropControl_Paint(object sender, PaintEventArgs e)
        {
            if (this.BackgroundImage == null)
            {
                System.Drawing.Graphics g = e.Graphics;
                System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
                // For the designer size 324x224: ringThickness 16 and half 64, so the ellipse sits
                // at (16,16) sized 504x304 with its centre at (268,168), and the fill rectangle is
                // 648x448, clipped to the control.
                int ringThickness = this.Width / 20;
                int half = this.Width / 5;

                int ellipseWidth = (this.Width * 2) - ringThickness - half * 2;
                int ellipseHeight = (this.Height * 2) - ringThickness - half * 2;
                path.AddEllipse(ringThickness, ringThickness, ellipseWidth, ellipseHeight);
                // The brush blends from Color2 at the path centre to Color1 along its outline; the
                // path and brush are disposed after the fill.
                System.Drawing.Drawing2D.PathGradientBrush branch = new System.Drawing.Drawing2D.PathGradientBrush(path);
                branch.CenterColor = this.BackdropData.Color2;
                branch.SurroundColors = new System.Drawing.Color[] { this.BackdropData.Color1 };
                e.Graphics.FillRectangle(branch, 0, 0, this.Width * 2, this.Height * 2);
                path.Dispose();
                branch.Dispose();
            }
        }

        public void AddText(string text)
        {
            // New labels go below the lowest bottom edge of existing children, starting from 10
            // when the panel is empty, plus a 2-pixel gap: the first lands at 12, and if it is 13
            // high the next at 27.
            int top = 10;
            foreach (Control control in this.uxTextPanel.Controls)
            {
                if (top < (control.Top + control.Height))
                {
                    top = control.Top + control.Height;
                }
            }

            Label label = new Label();
            label.Location = new System.Drawing.Point(uxLabel.Left, top + 2);
            // Colour is taken once from the current FontColor; RefreshView does not recolour
            // labels already added.
            label.ForeColor = this.BackdropData.FontColor;
            label.BackColor = System.Drawing.Color.Transparent;
            label.AutoSize = true;
            label.Text = text;
            uxTextPanel.Controls.Add(label);
            uxTextPanel.ScrollControlIntoView(label);
        }
    }
}
