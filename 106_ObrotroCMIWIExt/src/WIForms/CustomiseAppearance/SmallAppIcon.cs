/*
 * Draws a 19 by 15 pixel miniature application window. It is a panel in the system window colour
 * with a single border, holding a 3 pixel strip in the active caption colour docked to its top. It
 * has no behaviour beyond this layout and serves as the building block that SmallAppIcons repeats
 * in a grid.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance
{
    public class SmallAppIcon : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Outer bordered panel; it holds the caption strip as its only child.
        /// </summary>
        private System.Windows.Forms.Panel u_icon;
        private System.Windows.Forms.Panel u_top;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public SmallAppIcon()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.u_icon = new System.Windows.Forms.Panel();
            this.u_top = new System.Windows.Forms.Panel();
            this.u_icon.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_icon
            // 
            this.u_icon.BackColor = System.Drawing.SystemColors.Window;
            this.u_icon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.u_icon.Controls.Add(this.u_top);
            this.u_icon.Location = new System.Drawing.Point(0, 0);
            this.u_icon.Name = "u_icon";
            this.u_icon.Size = new System.Drawing.Size(19, 15);
            this.u_icon.TabIndex = 0;
            // 
            // u_top
            // 
            this.u_top.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.u_top.Dock = System.Windows.Forms.DockStyle.Top;
            this.u_top.Location = new System.Drawing.Point(0, 0);
            this.u_top.Name = "u_top";
            this.u_top.Size = new System.Drawing.Size(17, 3);
            this.u_top.TabIndex = 1;
            // 
            // SmallAppIcon
            // 
            this.Controls.Add(this.u_icon);
            this.Name = "SmallAppIcon";
            this.Size = new System.Drawing.Size(19, 15);
            this.u_icon.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
