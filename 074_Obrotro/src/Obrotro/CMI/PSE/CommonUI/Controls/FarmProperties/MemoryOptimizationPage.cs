/*
 * Shows one checkbox bound to the model's MemoryOptimizationEnabled property. The page is included
 * only when the model allows editing settings and its edition supports the CpuDllOptimisation
 * licensable feature. For server models, CreateBindings shows an information panel and adds the
 * farm-settings header over panel2. For any other model the information panel is hidden.
 */
#region =========== NAMESPACE AND IMPORTS ============
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.Classes.Binding;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Utils;
using Obrotro.CMI.PSE.Cmo.Server;
using Obrotro.CMI.PSE.Core.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
#endregion


namespace Obrotro.CMI.PSE.CommonUI.Controls.FarmProperties
{
    public class MemoryOptimizationPage : UseFarmPageBase
    {
        #region ====== Constructors ======
        /// <summary>
        /// Constructor
        /// </summary>
        public MemoryOptimizationPage()
            :base("PSE:ServerDefault:MemoryOptimization")
        {
            InitializeComponent();

            // The icon image is loaded from the cached gray 8-bit info icon after
            // InitializeComponent, because the designer code leaves the picture box without an
            // image.
            u_infoIcon.Image = ResIcon.GetCachedImage(
                IconId.Info, IconType.Gray, IconColorDepth.Color8);
        }
        #endregion ----- Constructors -----

        #region ====== IPropertyPage Members ======
        /// <summary>
        /// Used to test whether this page should display
        /// </summary>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException">The dataModel is a null refference</exception>
        public override bool CanIncludePage(IDataModel dataModel)
        {
            //Validate inputs
            if (dataModel == null)
            {
                // The model must implement both IUseFarmSettings and ISupportEditionChecks. If it
                // lacks either, a cast below throws InvalidCastException.
                throw new ArgumentNullException("dataModel");
            }

           // The edit check runs first, so the license lookup is reached only for models that can
           // be edited.
           if (! ((IUseFarmSettings)dataModel).CanEditSettings)
                return(false);

            //hide if license doesn't support it
            return (LicensableFeature.CpuDllOptimisation.IsSupportedOn(                                    
                    (ISupportEditionChecks)dataModel));
        }
        #endregion ----- IPropertyPage Members -----

        #region ====== Members ======
        /// <summary>
        /// Creates binding between the property model and the dialog page
        /// </summary>
        protected override DataSourceBindings CreateBindings()
        {
            IDataModel dataModel = DataModel;
            DataSourceBindings bindings = new DataSourceBindings(typeof(UseFarmSettingsPropertyModelBase));
            // The visibility of u_infoPanel is set each time bindings are created, so the same
            // page instance follows whichever kind of model it is bound to.
            if (dataModel is ServerPropertyModel)
            {
                u_infoPanel.Visible = true;
                EnableFarmSettingHeader(bindings, "UseFarmSettingsForMemoryOptimization", panel2);
            }
            else
            {
                u_infoPanel.Visible = false;
            }
            // This binding uses an overload that takes two boolean arguments instead of the
            // property name "Checked" that the other pages pass.
            bindings.Add("MemoryOptimizationEnabled", u_cbMemoryOptimization, true, false);

            return (bindings);

        }

        #endregion ----- Members -----


        #region ====== Boilerplate ======

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }


        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MemoryOptimizationPage));
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.u_cbMemoryOptimization = new System.Windows.Forms.CheckBox();
            this.label1 = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_infoPanel = new System.Windows.Forms.Panel();
            this.label2 = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_infoIcon = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.u_infoPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.u_infoIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.u_infoPanel);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.u_cbMemoryOptimization);
            this.panel2.Controls.Add(this.label1);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // u_cbMemoryOptimization
            // 
            resources.ApplyResources(this.u_cbMemoryOptimization, "u_cbMemoryOptimization");
            this.u_cbMemoryOptimization.Name = "u_cbMemoryOptimization";
            this.u_cbMemoryOptimization.UseVisualStyleBackColor = true;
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
            // u_infoPanel
            // 
            this.u_infoPanel.Controls.Add(this.label2);
            this.u_infoPanel.Controls.Add(this.u_infoIcon);
            resources.ApplyResources(this.u_infoPanel, "u_infoPanel");
            this.u_infoPanel.Name = "u_infoPanel";
            // 
            // label2
            // 
            this.label2.AccessibleName = null;
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.SystemColors.Control;
            this.label2.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.label2.MultiLine = true;
            this.label2.Name = "label2";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label2.TruncatedToolTipText = null;
            this.label2.UnTruncatedToolTipText = null;
            // 
            // u_infoIcon
            // 
            resources.ApplyResources(this.u_infoIcon, "u_infoIcon");
            this.u_infoIcon.Name = "u_infoIcon";
            this.u_infoIcon.TabStop = false;
            // 
            // MemoryOptimizationPage
            // 
            this.Controls.Add(this.panel1);
            this.Name = "MemoryOptimizationPage";
            resources.ApplyResources(this, "$this");
            this.Controls.SetChildIndex(this.panel1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.u_infoPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.u_infoIcon)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion ----- Boilerplate -----

        #region ====== UI members ======
        /// <summary>
        /// Disposed in Dispose when it is not null.
        /// </summary>
        private IContainer components;
        private Panel panel1;
        private TLabel label1;
        private TLabel label2;
        private CheckBox u_cbMemoryOptimization;
        private Panel u_infoPanel;
        private PictureBox u_infoIcon;
        private Panel panel2;
        #endregion ----- UI members -----   
    } //class
} //ns
