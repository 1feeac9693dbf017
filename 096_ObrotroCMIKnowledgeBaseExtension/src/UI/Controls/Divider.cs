/*
 * A control that draws a single horizontal line along its top edge in its ForeColor.
 * CompanyKnowledgeInformationControlPart2 uses it and sets ForeColor to ControlDarkDark.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Obrotro.CMI.KnowledgeBaseExtension.UI.Controls
{
	/// <summary>
	/// Draws a horizontal line along the top of the control.
	/// </summary>
    public class Divider : System.Windows.Forms.Control
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public bool Selectable
        {
            get { return GetStyle(ControlStyles.Selectable); }
            set { SetStyle(ControlStyles.Selectable, value); }
        }

        public Divider()
        {
            // The components container is created here, so Dispose has a container to release.
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container ();
        }

        /* event handlers */
        protected override void OnPaint( PaintEventArgs pe )
        {
            // The using block disposes the pen right after drawing. The line runs from x = 0 to
            // Width at y = 0, so a control 200 pixels wide gets a line from (0,0) to (200,0).
            using (Pen gp = new Pen(this.ForeColor)) 
            {
                pe.Graphics.DrawLine(gp, 0, 0, this.Width, 0);				
            }
            // Calling the base after drawing still raises the Paint event for any subscribers.
            base.OnPaint( pe );
        }
    }
}
