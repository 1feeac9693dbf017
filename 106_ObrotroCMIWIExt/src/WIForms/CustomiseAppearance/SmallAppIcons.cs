/*
 * Shows a preview grid of two rows and up to four columns of SmallAppIcon controls, placed 28
 * pixels apart horizontally and 26 pixels vertically. Setting Columns shows the first N columns,
 * top and bottom together, and hides the rest.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using UITests.Support;

namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance
{
    /// <summary>
    /// Marks the control to be skipped by the tab-order category of the UI test support; all eight
    /// icons also have TabStop turned off.
    /// </summary>
    [UITestsIgnoreClass(UITests.Support.IgnoreCategory.TabOrder)]
    public class SmallAppIcons : System.Windows.Forms.UserControl
    {

        /// <summary>
        /// Starts at 0, but the constructor does not call UpdateControlStates, so all eight icons
        /// stay visible until Columns is first set.
        /// </summary>
        private int m_columns;
        private SmallAppIcon u_col1Top;
        private SmallAppIcon u_col3Top;
        private SmallAppIcon u_col4Top;
        private SmallAppIcon u_col2Top;
        private SmallAppIcon u_col2Bottom;
        private SmallAppIcon u_col4Bottom;
        private SmallAppIcon u_col3Bottom;
        private SmallAppIcon u_col1Bottom;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public SmallAppIcons()
        {
            InitializeComponent();
        }

        internal int Columns
        {
            get
            {
                return m_columns;
            }

            set
            {
                m_columns = value;
                UpdateControlStates();
            }
        }

        /// <summary>
        /// Column k is visible when the count is at least k. A count of 2 shows columns 1 and 2,
        /// zero or a negative count hides all, and any value above 3, such as 300, shows all four.
        /// </summary>
        private void UpdateControlStates()
        {
            u_col1Top.Visible = (m_columns >= 1);
            u_col1Bottom.Visible = (m_columns >= 1);

            u_col2Top.Visible = (m_columns >= 2);
            u_col2Bottom.Visible = (m_columns >= 2);

            u_col3Top.Visible = (m_columns >= 3);
            u_col3Bottom.Visible = (m_columns >= 3);

            u_col4Top.Visible = (m_columns > 3);
            u_col4Bottom.Visible = (m_columns > 3);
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
            this.u_col1Top = new SmallAppIcon();
            this.u_col3Top = new SmallAppIcon();
            this.u_col4Top = new SmallAppIcon();
            this.u_col2Top = new SmallAppIcon();
            this.u_col2Bottom = new SmallAppIcon();
            this.u_col4Bottom = new SmallAppIcon();
            this.u_col3Bottom = new SmallAppIcon();
            this.u_col1Bottom = new SmallAppIcon();
            this.SuspendLayout();
            // 
            // u_col1Top
            // 
            this.u_col1Top.Location = new System.Drawing.Point(0, 0);
            this.u_col1Top.Name = "u_col1Top";
            this.u_col1Top.Size = new System.Drawing.Size(19, 15);
            this.u_col1Top.TabIndex = 0;
            this.u_col1Top.TabStop = false;
            // 
            // u_col3Top
            // 
            this.u_col3Top.Location = new System.Drawing.Point(56, 0);
            this.u_col3Top.Name = "u_col3Top";
            this.u_col3Top.Size = new System.Drawing.Size(19, 15);
            this.u_col3Top.TabIndex = 2;
            this.u_col3Top.TabStop = false;
            // 
            // u_col4Top
            // 
            this.u_col4Top.Location = new System.Drawing.Point(84, 0);
            this.u_col4Top.Name = "u_col4Top";
            this.u_col4Top.Size = new System.Drawing.Size(19, 15);
            this.u_col4Top.TabIndex = 3;
            this.u_col4Top.TabStop = false;
            // 
            // u_col2Top
            // 
            this.u_col2Top.Location = new System.Drawing.Point(28, 0);
            this.u_col2Top.Name = "u_col2Top";
            this.u_col2Top.Size = new System.Drawing.Size(19, 15);
            this.u_col2Top.TabIndex = 1;
            this.u_col2Top.TabStop = false;
            // 
            // u_col2Bottom
            // 
            this.u_col2Bottom.Location = new System.Drawing.Point(28, 26);
            this.u_col2Bottom.Name = "u_col2Bottom";
            this.u_col2Bottom.Size = new System.Drawing.Size(19, 15);
            this.u_col2Bottom.TabIndex = 5;
            this.u_col2Bottom.TabStop = false;
            // 
            // u_col4Bottom
            // 
            this.u_col4Bottom.Location = new System.Drawing.Point(84, 26);
            this.u_col4Bottom.Name = "u_col4Bottom";
            this.u_col4Bottom.Size = new System.Drawing.Size(19, 15);
            this.u_col4Bottom.TabIndex = 7;
            this.u_col4Bottom.TabStop = false;
            // 
            // u_col3Bottom
            // 
            this.u_col3Bottom.Location = new System.Drawing.Point(56, 26);
            this.u_col3Bottom.Name = "u_col3Bottom";
            this.u_col3Bottom.Size = new System.Drawing.Size(19, 15);
            this.u_col3Bottom.TabIndex = 6;
            this.u_col3Bottom.TabStop = false;
            // 
            // u_col1Bottom
            // 
            this.u_col1Bottom.Location = new System.Drawing.Point(0, 26);
            this.u_col1Bottom.Name = "u_col1Bottom";
            this.u_col1Bottom.Size = new System.Drawing.Size(19, 15);
            this.u_col1Bottom.TabIndex = 4;
            this.u_col1Bottom.TabStop = false;
            // 
            // SmallAppIcons
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.u_col2Bottom);
            this.Controls.Add(this.u_col4Bottom);
            this.Controls.Add(this.u_col3Bottom);
            this.Controls.Add(this.u_col1Bottom);
            this.Controls.Add(this.u_col2Top);
            this.Controls.Add(this.u_col4Top);
            this.Controls.Add(this.u_col3Top);
            this.Controls.Add(this.u_col1Top);
            this.Name = "SmallAppIcons";
            this.Size = new System.Drawing.Size(110, 62);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
