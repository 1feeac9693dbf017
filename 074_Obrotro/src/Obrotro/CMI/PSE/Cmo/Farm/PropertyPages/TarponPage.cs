/*
 * A farm-wide page that binds two checkboxes to the LogTarponApplicationEvents and
 * TrustTarponClients properties of FarmPropertyModel. CanIncludePage applies two checks in order:
 * the model must allow its settings to be edited, and the application streaming licensable feature
 * must be supported on it. The label is static text from the resources and is not bound to
 * anything.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.Farm.Dialogs;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.Classes.Binding;
using Obrotro.CMI.PSE.Core.CommonUI.Controls;
using Obrotro.CMI.PSE.Utils;

using Obrotro.CMI.PSE.Interfaces;


namespace Obrotro.CMI.PSE.Cmo.Farm.PropertyPages
{
    /// <summary>
    /// Summary description for TarponPage.
    /// </summary>
    public class TarponPage 
        : ValidatingPageBase
    {
        #region '  Data Members  '

        private IContainer components;
        /// <summary>
        /// Both checkboxes are bound by their Checked property in CreateBindings, so their state
        /// comes from and returns to the model.
        /// </summary>
        private System.Windows.Forms.CheckBox u_cbLogAppEvents;
        private System.Windows.Forms.CheckBox u_cbTrustClients;
        private Obrotro.WinFormsControls.Forms.TLabel label1;

        #endregion '  Data Members  '


        #region '  Constructors  '

        /// <summary>
        /// Constructor
        /// </summary>
        public TarponPage() 
            : base("PSE:FarmWide:TarponSettings")
        {
            InitializeComponent();
        }

        #endregion '  Constructors  '


        #region "  Methods  "

        // public method of the base class, can be overwritten from derived classes,
        // this method is called when it's time to create the binding of control with 
        // his corresponding controls property in the data model
        // Input : none
        // Output: Pointer of type DataSourceBinding to object create by CreateBindings
        protected override DataSourceBindings CreateBindings()
        {
            DataSourceBindings bindings = new DataSourceBindings(typeof(FarmPropertyModel));
            
            bindings.Add("LogTarponApplicationEvents", u_cbLogAppEvents, "Checked");
            bindings.Add("TrustTarponClients", u_cbTrustClients, "Checked");
            return bindings;
        }

        /// <summary>
        /// A null model throws ArgumentNullException before any cast is tried.
        /// </summary>
        public override bool CanIncludePage(IDataModel dataModel)
        {
            if(dataModel == null)
            {
                throw new ArgumentNullException("dataModel");
            }

            // Checked first, so the license lookup runs only for models whose settings can be
            // edited; a model that is not IUseFarmSettings throws InvalidCastException here.
            if (((IUseFarmSettings)dataModel).CanEditSettings == false)
            {
                return false;
            }

            // The result of the licensing check becomes the answer, so a farm without application
            // streaming support hides the page.
            return LicensableFeature.ApplicationStreaming.IsSupportedOn(dataModel);
        }

        protected override void Dispose(bool disposing)
        {
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion "  Methods  "

        #region Designer Generated Code

        /// <summary>
        /// Ends with PerformLayout after ResumeLayout(false), so the checkboxes and the label are
        /// laid out once the resources have been applied.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TarponPage));
            this.u_cbLogAppEvents = new System.Windows.Forms.CheckBox();
            this.u_cbTrustClients = new System.Windows.Forms.CheckBox();
            this.label1 = new Obrotro.WinFormsControls.Forms.TLabel();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // u_cbLogAppEvents
            // 
            resources.ApplyResources(this.u_cbLogAppEvents, "u_cbLogAppEvents");
            this.u_cbLogAppEvents.Name = "u_cbLogAppEvents";
            this.u_cbLogAppEvents.UseVisualStyleBackColor = true;
            // 
            // u_cbTrustClients
            // 
            resources.ApplyResources(this.u_cbTrustClients, "u_cbTrustClients");
            this.u_cbTrustClients.Name = "u_cbTrustClients";
            this.u_cbTrustClients.UseVisualStyleBackColor = true;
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
            // TarponPage
            // 
            this.Controls.Add(this.u_cbLogAppEvents);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.u_cbTrustClients);
            this.Name = "TarponPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
