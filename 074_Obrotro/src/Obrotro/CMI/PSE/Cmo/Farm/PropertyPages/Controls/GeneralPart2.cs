/*
 * Holds the second part of the farm General tab: an XML group with a checkbox and an NDS group
 * with a text box, both laid out from the resource file by designer code.
 */
using System.Drawing;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;

namespace Obrotro.CMI.PSE.Cmo.Farm.PropertyPages.Controls
{
    /// <summary>
    /// Part of the General tab which is actually part of the same property page
    /// </summary>
    public class GeneralPart2 : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Internal, like u_txtNDS, so code in the same assembly can read and set the value
        /// directly.
        /// </summary>
        internal System.Windows.Forms.CheckBox u_cbXmlService;
        protected System.Windows.Forms.GroupBox u_XMLGroup;
        private Obrotro.WinFormsControls.Forms.TLabel label1;
        protected System.Windows.Forms.GroupBox u_NDSGroup;
        internal System.Windows.Forms.TextBox u_txtNDS;
        private Obrotro.WinFormsControls.Forms.TLabel label2;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Created with the components container, so Dispose releases it with the container.
        /// </summary>
        private System.Windows.Forms.ErrorProvider errorProvider1;
        

        /// <summary>
        /// InitializeComponent runs before the buttons are hooked, so the controls exist when
        /// HookAllButtons walks this control.
        /// </summary>
        public GeneralPart2()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
            // Hook up all the buttons to generate help events.
            ButtonHandler.HookAllButtons(this);
        }
        
        // Clean up any resources being used.
        protected override void Dispose( bool disposing )
        {
            // components is set only in InitializeComponent, so the check guards a control whose
            // initialisation did not finish.
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        
        #region Component Designer generated code
        
        // Required method for Designer support - do not modify
        // the contents of this method with the code editor.
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeneralPart2));
            this.u_XMLGroup = new System.Windows.Forms.GroupBox();
            this.u_cbXmlService = new System.Windows.Forms.CheckBox();
            this.label1 = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_NDSGroup = new System.Windows.Forms.GroupBox();
            this.u_txtNDS = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new Obrotro.WinFormsControls.Forms.TLabel();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.u_XMLGroup.SuspendLayout();
            this.u_NDSGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // u_XMLGroup
            // 
            resources.ApplyResources(this.u_XMLGroup, "u_XMLGroup");
            this.u_XMLGroup.Controls.Add(this.u_cbXmlService);
            this.u_XMLGroup.Controls.Add(this.label1);
            this.u_XMLGroup.Name = "u_XMLGroup";
            this.u_XMLGroup.TabStop = false;
            // 
            // u_cbXmlService
            // 
            resources.ApplyResources(this.u_cbXmlService, "u_cbXmlService");
            this.u_cbXmlService.Name = "u_cbXmlService";
            this.u_cbXmlService.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.SystemColors.Control;
            this.label1.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.label1.MultiLine = true;
            this.label1.Name = "label1";
            this.label1.TruncatedToolTipText = null;
            this.label1.UnTruncatedToolTipText = null;
            //
            // u_NDSGroup
            // 
            resources.ApplyResources(this.u_NDSGroup, "u_NDSGroup");
            this.u_NDSGroup.Controls.Add(this.u_txtNDS);
            this.u_NDSGroup.Controls.Add(this.label3);
            this.u_NDSGroup.Controls.Add(this.label2);
            this.u_NDSGroup.Name = "u_NDSGroup";
            this.u_NDSGroup.TabStop = false;
            //
            // u_txtNDS
            // 
            resources.ApplyResources(this.u_txtNDS, "u_txtNDS");
            this.u_txtNDS.Name = "u_txtNDS";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            this.label2.AccessibleName = null;
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.SystemColors.Control;
            this.label2.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.label2.MultiLine = true;
            this.label2.Name = "label2";
            this.label2.TruncatedToolTipText = null;
            this.label2.UnTruncatedToolTipText = null;
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // GeneralPart2
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.u_NDSGroup);
            this.Controls.Add(this.u_XMLGroup);
            this.Name = "GeneralPart2";
            this.u_XMLGroup.ResumeLayout(false);
            this.u_XMLGroup.PerformLayout();
            this.u_NDSGroup.ResumeLayout(false);
            this.u_NDSGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

    }
}
