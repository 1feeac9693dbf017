/*
 * A farm-wide property page that binds checkboxes and a text box in three embedded part controls
 * to properties of FarmPropertyModel. The base class calls CreateBindings to build the list of
 * bindings, and CanIncludePage decides whether the page is offered at all, based on whether the
 * data model allows its settings to be edited. The third part is made visible only when the farm
 * reports that its server build supports 32-bit icon color depth.
 */
using System;

using Obrotro.WinFormsControls;

using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.Farm.PropertyPages.Controls;
using Obrotro.CMI.PSE.Core.Classes.Binding;
using Obrotro.CMI.PSE.Interfaces;



namespace Obrotro.CMI.PSE.Cmo.Farm.PropertyPages
{
    public class CpsGeneralPage : ValidatingPageBase
    {
        #region '  Data Members  '

        /// <summary>
        /// InitializeComponent never assigns this container, so the null check in Dispose is what
        /// keeps disposal from failing.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The part fields are protected, so derived pages can reach the same controls.
        /// </summary>
        protected GeneralPart1 u_generalPart1;
        protected GeneralPart2 u_generalPart2;
        protected GeneralPart3 u_generalPart3;

        #endregion '  Data Members  '


        #region '  Constructors  '

        /// <summary>
        /// Constructor
        /// </summary>
        public CpsGeneralPage() 
            : base("PSE:FarmWide:CpsGeneral")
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
            // The binding list is typed to FarmPropertyModel, and the cast of DataModel further
            // down assumes the page is bound to that same model type.
            DataSourceBindings bindings = new DataSourceBindings(typeof(FarmPropertyModel));
            

			bindings.Add("DataCollectorsRespondToClientBroadcast", u_generalPart1.u_cbDataCollectors, "Checked");
            bindings.Add("RASRespondToClientBroadcast",            u_generalPart1.u_cbRasServers,     "Checked");
            
            // FR4 : Client Time Estimation
            bindings.Add("UseClientLocalTime",                     u_generalPart1.u_cbUseClientTime,  "Checked");
            // Unlike the other bindings, this one passes two booleans instead of a control
            // property name, so it goes through a different Add overload.
            bindings.Add("DisableClientLocalTimeEstimation",       u_generalPart1.u_cbEstimateClientTime, false, true);
            
            bindings.Add("EnableDNSAddressResolution",           u_generalPart2.u_cbXmlService,     "Checked");
            bindings.Add("NDSPreferredTree",                     u_generalPart2.u_txtNDS,           "Text");


            bindings.Add("Enable32BitIconColorDepth",              u_generalPart3.u_cbEnable32BitIconColorDepth,     "Checked");
            // Visible is only ever set to true here; when support is missing, the part keeps the
            // visibility from its designer resources, while its binding above is still added.
            if(((FarmPropertyModel)DataModel).Farm.ComServerBuildSupports32BitIconColorDepth == true)
            {
                u_generalPart3.Visible   = true;
            }

            return bindings;
        }

        public override bool CanIncludePage(IDataModel dataModel)
        {
            if(dataModel == null)
            {
                throw new ArgumentNullException("dataModel");
            }

            // The cast throws InvalidCastException for a model that does not implement
            // IUseFarmSettings; a null model is rejected before the cast.
            return((IUseFarmSettings) dataModel).CanEditSettings;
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CpsGeneralPage));
            this.u_generalPart1 = new GeneralPart1();
            this.u_generalPart2 = new GeneralPart2();
            this.u_generalPart3 = new GeneralPart3();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // u_generalPart1
            // 
            resources.ApplyResources(this.u_generalPart1, "u_generalPart1");
            this.u_generalPart1.Name = "u_generalPart1";
            this.u_generalPart1.Tag = "";
            // 
            // u_generalPart2
            // 
            resources.ApplyResources(this.u_generalPart2, "u_generalPart2");
            this.u_generalPart2.Name = "u_generalPart2";
            // 
            // u_generalPart3
            // 
            resources.ApplyResources(this.u_generalPart3, "u_generalPart3");
            this.u_generalPart3.Name = "u_generalPart3";
            this.u_generalPart3.Tag = "";
            // 
            // CpsGeneralPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.u_generalPart3);
            this.Controls.Add(this.u_generalPart2);
            this.Controls.Add(this.u_generalPart1);
            this.Name = "CpsGeneralPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
