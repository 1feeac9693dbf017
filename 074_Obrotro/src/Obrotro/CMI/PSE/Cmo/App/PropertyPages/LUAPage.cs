/*
 * Property page holding one check box bound to the application model's "LUA" property, next to an
 * information icon and two labels. It is offered only when the edition supports application
 * streaming and the app's types include Streamed. It files itself under the Advanced category, or
 * under Advanced Streaming once the app has more than one type.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.PSE.Core;
using Obrotro.CMI.PSE.Core.Classes.Binding;
using Obrotro.CMI.PSE.Core.Resources;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Utils;
using AppProtocolTypes = Obrotro.CpsSdk.Common.AppProtocolTypes;

namespace Obrotro.CMI.PSE.Cmo.App.PropertyPages
{
    public partial class LUAPage : ValidatingPageBase
    {
        private System.ComponentModel.IContainer components;
        private PictureBox u_icon;
        private CheckBox luaCB;
        private Obrotro.WinFormsControls.Forms.TLabel infoLbl;
        private Obrotro.WinFormsControls.Forms.TLabel label1;
        #region Constructor

        public static string Id
        {
            get { return "LUAPage"; }
        }

        public LUAPage()
            : base(LUAPage.Id)
        {
            InitializeComponent();
            
          // Set after InitializeComponent, which is what creates u_icon.
          u_icon.Image = Services.ResIcon.GetCachedImage(IconId.Info, IconType.Multiple, IconColorDepth.High8Bit);
        }
        #endregion
        
        #region ValidatingPageBase
        /// <summary>
        /// Checks if the app is streamed and application streaming is supported
        /// </summary>
        /// <returns>True if streamed app and streaming supported - otherwise false.</returns>
        public override bool CanIncludePage(IDataModel dataModel)
        { // is it streamed
            // The page assumes an AppDataModel; any other model makes this cast throw
            // InvalidCastException.
            AppDataModel model = (AppDataModel)dataModel;
            return (LicensableFeature.ApplicationStreaming.IsSupportedOn((ISupportEditionChecks)dataModel) &&
              model.AppTypes.Contains(AppProtocolTypes.Streamed));
        }
        
        public override string DynamicParentId
        {
            get
            {
                // Example: types {Streamed} give a count of 1 and the Advanced parent; {Streamed,
                // Installed} give 2 and the Advanced Streaming parent.
                if (this.AppDataModel.AppTypes.Count < 2)
                {
                    return AdvancedCategoryPage.Id;
                }
                else
                {
                    return AdvancedStreamingCategoryPage.Id;
                }
            }
        }
        protected override DataSourceBindings CreateBindings()
        {
            DataSourceBindings bindings = new DataSourceBindings(typeof(AppDataModel));
            
           // Ties the model's "LUA" property to luaCB.
           bindings.Add("LUA", luaCB, true, false);
            return bindings;
        }
         /// <summary>
         /// Same cast as in CanIncludePage, applied to the page's current DataModel.
         /// </summary>
         private AppDataModel AppDataModel
        {
            get { return (AppDataModel)DataModel; }
        }
        #endregion
        
        #region Dispose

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
        #endregion
    }

}
