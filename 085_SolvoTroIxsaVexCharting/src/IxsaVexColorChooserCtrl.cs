/*
 * Combines a small colour swatch panel with a "Change..." button. The button opens a ColorDialog
 * seeded with the current colour and stores whatever colour the dialog holds when it closes. It
 * then repaints the control and raises ColorChangedEvent. Setting the Color property directly
 * neither repaints nor raises the event.
 */
namespace SolvoTro.IxsaVex.Charting {
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.ComponentModel;


    internal class IxsaVexColorChooserCtrl : System.Windows.Forms.UserControl {
        private System.Windows.Forms.Button colorSelectorBtn;
        private System.Windows.Forms.Panel colorPanel;

        private System.ComponentModel.Container components = null;

        private Color selectedColor = Color.White;
        [Browsable(false)]
        public Color Color { get{ return selectedColor; } set{ selectedColor = value; } }

        public IxsaVexColorChooserCtrl() {
            InitializeComponent();
        }

        protected override void Dispose( bool disposing ) {
            if(disposing) 
                if(components != null) 
                    components.Dispose();
            
            base.Dispose( disposing );
        }

        private void InitializeComponent() {
			this.colorSelectorBtn = new System.Windows.Forms.Button();
			this.colorPanel = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// colorSelectorBtn
			// 
			this.colorSelectorBtn.Location = new System.Drawing.Point(40, 0);
			this.colorSelectorBtn.Name = "colorSelectorBtn";
			this.colorSelectorBtn.Size = new System.Drawing.Size(62, 23);
			this.colorSelectorBtn.TabIndex = 0;
			this.colorSelectorBtn.Text = "Change...";
			this.colorSelectorBtn.Click += new System.EventHandler(this.colorSelectorBtn_Click);
			// 
			// colorPanel
			// 
			this.colorPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.colorPanel.Name = "colorPanel";
			this.colorPanel.Size = new System.Drawing.Size(32, 23);
			this.colorPanel.TabIndex = 1;
			this.colorPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.colorPanel_Paint);
			// 
			// IxsaVexColorChooserCtrl
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.colorPanel,
																		  this.colorSelectorBtn});
			this.Name = "IxsaVexColorChooserCtrl";
			this.Size = new System.Drawing.Size(102, 24);
			this.ResumeLayout(false);

		}

        private void colorSelectorBtn_Click(object sender, System.EventArgs e) {
            ColorDialog cd = new ColorDialog();
            cd.Color = this.selectedColor;
            // The dialog result is ignored, so the event is raised each time the dialog closes,
            // even when the colour is unchanged.
            cd.ShowDialog();
            selectedColor = cd.Color;
            // Passing true also invalidates child controls, so the swatch panel repaints with the
            // new colour.
            this.Invalidate(true);
            if (ColorChanged != null) {
                EventArgs e1 = new EventArgs();
                ColorChanged(this, e1);
            }
        }

        private void colorPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e) {
            using(SolidBrush sb = new SolidBrush(selectedColor)) {
                // The rectangle comes from the panel's Location, which InitializeComponent leaves
                // at the origin, so the fill covers the whole panel.
                Rectangle rect = new Rectangle(this.colorPanel.Location, this.colorPanel.Size);
                e.Graphics.FillRectangle(sb, rect);
            }
        }

        public delegate void ColorChangedEventHandler(object sender, EventArgs e);

        /// <summary>
        /// This backing delegate is null until a handler is added, which is why the click handler
        /// tests it before invoking. The event's add and remove accessors combine handlers into it
        /// and remove them from it.
        /// </summary>
        private ColorChangedEventHandler ColorChanged;
        [Browsable(true)]
        public event ColorChangedEventHandler ColorChangedEvent{
            add{ ColorChanged = (ColorChangedEventHandler)System.Delegate.Combine(ColorChanged, value); }
            remove{ ColorChanged = (ColorChangedEventHandler)System.Delegate.Remove(ColorChanged, value); }
        }        
    }
}
