/*
 * Shows a message label and an activity bar, with an optional 3D border drawn by the control
 * itself. Border3DStyle.Adjust works as the no-border value, so painting and resizing add nothing
 * while it is set. Setting Message or Border invalidates the control so the change is repainted.
 * ActivityBarVisible starts or stops the bar instead of setting its visibility directly.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Obrotro.CMI.DWExtension.Controls
{
	/// <summary>
	/// Shows a message and an activity bar, with an optional 3D border.
	/// </summary>
    [DefaultProperty("Message")]
    public class LoadingChart : System.Windows.Forms.UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Adjust is the default and means no border; OnPaint and OnResize both test for it.
        /// </summary>
        private System.Windows.Forms.Border3DStyle m_Border3DStyle = System.Windows.Forms.Border3DStyle.Adjust;
        private Obrotro.WinFormsControls.Forms.TLabel u_Label;
        private Obrotro.WinFormsControls.Forms.ActivityBar u_ActivityBar;
        
        public LoadingChart()
        {
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Obrotro.CMI.DWExtension.Controls.LoadingChart));
            this.u_Label = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_ActivityBar = new Obrotro.WinFormsControls.Forms.ActivityBar();
            this.SuspendLayout();
            // 
            // u_Label
            // 
            this.u_Label.AccessibleName = null;
            resources.ApplyResources(this.u_Label, "u_Label");
            this.u_Label.BackColor = System.Drawing.SystemColors.Window;
            this.u_Label.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_Label.Name = "u_Label";
            this.u_Label.TruncatedToolTipText = null;
            this.u_Label.UnTruncatedToolTipText = null;
            // 
            // u_ActivityBar
            // 
            resources.ApplyResources(this.u_ActivityBar, "u_ActivityBar");
            this.u_ActivityBar.BackColor = System.Drawing.Color.White;
            this.u_ActivityBar.Name = "u_ActivityBar";
            // 
            // LoadingChart
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.u_ActivityBar);
            this.Controls.Add(this.u_Label);
            this.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Name = "LoadingChart";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// The border is drawn after the base paint so it ends up on top of the background.
        /// </summary>
        protected override void OnPaint (PaintEventArgs e)
        {
            base.OnPaint (e);
            if (m_Border3DStyle != Border3DStyle.Adjust)
            {
                ControlPaint.DrawBorder3D (e.Graphics, ClientRectangle, m_Border3DStyle);
            }
        }

        protected override void OnResize (EventArgs e)
        {
            base.OnResize (e);
            if (m_Border3DStyle != Border3DStyle.Adjust)
            {
                // A resize moves the edges, so the whole control is repainted to redraw the border
                // at the new size.
                Invalidate ();
            }
        }

        [Description ("Determines the text displayed in the center of the control.")]
        [Browsable (true)]
        [Localizable (true)]
        public string Message
        {
            get
            {
                return u_Label.Text;
            }
            set
            {
                u_Label.Text = value;
                // Repaints only once a window handle exists.
                if (Handle != IntPtr.Zero)
                {
                    Invalidate ();
                }
            }
        }

        [Description ("Determines the border drawn round the control.")]
        [Browsable (true)]
        public System.Windows.Forms.Border3DStyle Border
        {
            get
            {
                return m_Border3DStyle;
            }
            set
            {
                m_Border3DStyle = value;
                if (Handle != IntPtr.Zero)
                {
                    Invalidate ();
                }
            }
        }

        [Browsable( false )]
        [DefaultValue( true )]
        public bool ActivityBarVisible
        {
            get
            {
                return u_ActivityBar.Visible;
            }
            // The setter calls Start or Stop on the bar, while the getter reads the bar's Visible
            // property.
            set
            {
                if (value)
                {
                    u_ActivityBar.Start();
                }
                else
                {
                    u_ActivityBar.Stop();
                }
            }
        }
    }
}
