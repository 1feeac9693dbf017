/*
 * A general property page for the farm that shows only the second and third part controls. It
 * binds DNS address resolution, the preferred tree text and 32-bit icon color depth to
 * FarmPropertyModel. There is no CanIncludePage override, so whether the page is included is left
 * to ValidatingPageBase. As on the CPS general page, the third part is shown only when the farm's
 * server build supports 32-bit icon color depth.
 */
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.Farm.Dialogs;
using Obrotro.CMI.PSE.Cmo.Farm.PropertyPages.Controls;
using Obrotro.CMI.PSE.Cmo.Server;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.Classes.Binding;
using Obrotro.CMI.PSE.Core.CommonUI.Controls;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Core.Resources;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Utils;


namespace Obrotro.CMI.PSE.Cmo.Farm.PropertyPages
{
    public class TarponGeneralPage : ValidatingPageBase
    {
        #region '  Data Members  '

        private GeneralPart2 u_generalPart2;
        private GeneralPart3 u_generalPart3;
        /// <summary>
        /// This container is never assigned by InitializeComponent, so Dispose skips it unless
        /// something else sets it.
        /// </summary>
        private IContainer components;

        #endregion '  Data Members  '

        #region '  Constructors  '

        /// <summary>
        /// Constructor
        /// </summary>
        public TarponGeneralPage() 
            : base("PSE:General")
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
            // The bindings target FarmPropertyModel, which is also the type DataModel is cast to
            // below, so the page must be given a model of that type.
            DataSourceBindings bindings = new DataSourceBindings(typeof(FarmPropertyModel));
            
            bindings.Add("EnableDNSAddressResolution",     u_generalPart2.u_cbXmlService, "Checked");
            bindings.Add("NDSPreferredTree",               u_generalPart2.u_txtNDS,       "Text");


            // The binding is added whether or not the part ends up visible.
            bindings.Add("Enable32BitIconColorDepth",              u_generalPart3.u_cbEnable32BitIconColorDepth,     "Checked");
            // Visibility is only switched on; without support, part 3 keeps whatever visibility
            // the designer resources gave it.
            if(((FarmPropertyModel)DataModel).Farm.ComServerBuildSupports32BitIconColorDepth == true)
            {
                u_generalPart3.Visible   = true;
            }

            return bindings;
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
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(TarponGeneralPage));
            this.u_generalPart2 = new GeneralPart2();
            this.u_generalPart3 = new GeneralPart3();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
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
            // TarponGeneralPage
            // 
            this.Controls.Add(this.u_generalPart3);
            this.Controls.Add(this.u_generalPart2);
            this.Name = "TarponGeneralPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
