/*
 * Builds a designer-made panel for one section of the farm General tab: a group box holding a
 * multi-line label and a check box, whose text, position and size come from the control's
 * resources. The check box is internal, so other code in the assembly can read or set its state,
 * and the panel keeps no value of its own.
 */
#region Using

using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.CMI.PSE.Core.Classes;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Core.Interfaces;

#endregion

namespace Obrotro.CMI.PSE.Cmo.Farm.PropertyPages.Controls
{
	/// <summary>
	/// A control to hold sections of the General Tab of the Farm Properties Editor.
	/// </summary>
	public class GeneralPart3 : UserControl
	{
		#region Private Data Members

        /// <summary>
        /// InitializeComponent never assigns this container, so Dispose's null check skips it.
        /// </summary>
        private IContainer components;

        internal CheckBox u_cbEnable32BitIconColorDepth;
        private Obrotro.WinFormsControls.Forms.TLabel tLabel1;
        private GroupBox groupBox1;

        #endregion

        #region Constructors
        /// <summary>
		/// Parameter-less constructor.
		/// </summary>
		public GeneralPart3()
		{
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Runs after InitializeComponent, so the group box, label and check box already exist
            // when this control is handed over.
            ButtonHandler.HookAllButtons(this);
		}
		

		#endregion

        #region Dispose

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Owned components are released only on an explicit Dispose and never from a
            // finalizer.
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // The base class still releases the child controls and the window handle.
            base.Dispose( disposing );
        }

        #region Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeneralPart3));
            this.u_cbEnable32BitIconColorDepth = new System.Windows.Forms.CheckBox();
            this.tLabel1 = new Obrotro.WinFormsControls.Forms.TLabel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_cbEnable32BitIconColorDepth
            // 
            resources.ApplyResources(this.u_cbEnable32BitIconColorDepth, "u_cbEnable32BitIconColorDepth");
            this.u_cbEnable32BitIconColorDepth.Name = "u_cbEnable32BitIconColorDepth";
            this.u_cbEnable32BitIconColorDepth.UseVisualStyleBackColor = true;
            // 
            // tLabel1
            // 
            this.tLabel1.AccessibleName = null;
            resources.ApplyResources(this.tLabel1, "tLabel1");
            this.tLabel1.BackColor = System.Drawing.SystemColors.Control;
            this.tLabel1.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.tLabel1.MultiLine = true;
            this.tLabel1.Name = "tLabel1";
            this.tLabel1.TruncatedToolTipText = null;
            this.tLabel1.UnTruncatedToolTipText = null;
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.tLabel1);
            this.groupBox1.Controls.Add(this.u_cbEnable32BitIconColorDepth);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // GeneralPart3
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.groupBox1);
            this.Name = "GeneralPart3";
            resources.ApplyResources(this, "$this");
            this.Tag = "";
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
