/*
 * Provides a settings page for streamed apps, with a checkbox that turns on offline access and a
 * pair of radio buttons that choose when the app is pre-cached. The page is added only when the
 * edition supports application streaming and the app's types include Streaming. Bindings connect
 * the controls to the AppDataModel. A UIController keeps the caching group enabled only while
 * offline access is checked. The parent page in the page tree depends on how many protocol types
 * the app has.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Core.Classes.Binding;
using Obrotro.CMI.PSE.Core.Classes.UIController;
using Obrotro.CMI.PSE.Core.CommonUI.Controls;
using Obrotro.CMI.PSE.Core.Resources;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Utils;
using Obrotro.CpsSdk.Common;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Interfaces;


namespace Obrotro.CMI.PSE.Cmo.App.PropertyPages
{
    /// <summary>
    /// This page is specific to streamed apps.
    /// </summary>
    public class OfflineAccessPage : ValidatingPageBase
    {
        #region Constructors
        
        public static string Id
        {
            get { return "OfflineAccess"; }
        }

        public OfflineAccessPage()
            : base(Id)
        {
            // The icon assignment and the UI controller below use controls created here, so this
            // call must come first.
            InitializeComponent();

            // initialize controls
            u_icon.Image = Services.ResIcon.GetCachedImage(IconId.Info, IconType.Png, IconColorDepth.HighColor);

            // Create ui controller
            CreateUIController();

            // Initialize ui controls
            uiController.InitializeController();
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// Create all bindings for this page.
        /// </summary>
        /// <returns>A DataSourceBindings collection.</returns>
        protected override DataSourceBindings CreateBindings()
        {
            DataSourceBindings bindings = new DataSourceBindings(typeof(AppDataModel));

            bindings.Add("IsOffline", enableOfflineCB, true, false);
            // Each radio button maps to one value in order: checking loginCacheRB writes true to
            // PreCacheStreamedApp, and checking launchCacheRB writes false.
            bindings.Add("PreCacheStreamedApp", new RadioButton[] { loginCacheRB, launchCacheRB }, new object[] { true, false });

            return bindings;
        }

        private AppDataModel AppDataModel
        {
            get { return (AppDataModel)DataModel; }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Whether the page can be contained in the collection.
        /// </summary>
        /// <param name="dataModel">The datamodel being checked</param>
        /// <returns></returns>
        public override bool CanIncludePage(IDataModel dataModel)
        {
            AppDataModel appDataModel = ((AppDataModel)dataModel);

            // Both conditions must hold. An app whose types include Streaming still gets no page
            // on an edition without streaming support. The casts assume the model implements
            // ISupportEditionChecks and is an AppDataModel.
            return LicensableFeature.ApplicationStreaming.IsSupportedOn((ISupportEditionChecks)dataModel) && appDataModel.AppTypes.Contains(AppProtocolTypes.Streaming);
        }

        public override string DynamicParentId
        {
            get
            {
                // With one protocol type, for example Streaming alone, the page goes under
                // BasicCategoryPage. With two or more it goes under BasicStreamingCategoryPage. An
                // empty type list also falls to BasicCategoryPage.
                return this.AppDataModel.AppTypes.Count < 2 ? BasicCategoryPage.Id : BasicStreamingCategoryPage.Id;
            }
        }
        #endregion

        #region UIController

        private void CreateUIController()
        {
            uiController = new UIController();
            // The cachePrefGroup radio buttons are enabled only while enableOfflineCB is checked,
            // so the cache choice cannot be edited while offline access is off.
            uiController.Add(enableOfflineCB, EnableChildrenWhen.Checked)
                .Add(cachePrefGroup);                
        }
        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            } 
            base.Dispose(disposing);
        }
        #endregion //Dispose

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OfflineAccessPage));
            this.enableOfflineCB = new System.Windows.Forms.CheckBox();
            this.cachePrefGroup = new System.Windows.Forms.GroupBox();
            this.launchCacheRB = new System.Windows.Forms.RadioButton();
            this.loginCacheRB = new System.Windows.Forms.RadioButton();
            this.cacheHelpLbl = new Obrotro.CMI.PSE.Core.CommonUI.Controls.HelpLinkLabel(this.components);
            this.pnInfoLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_icon = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.cachePrefGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.u_icon)).BeginInit();
            this.SuspendLayout();
            // 
            // enableOfflineCB
            // 
            resources.ApplyResources(this.enableOfflineCB, "enableOfflineCB");
            this.errorProvider.SetIconAlignment(this.enableOfflineCB, System.Windows.Forms.ErrorIconAlignment.MiddleRight);
            this.enableOfflineCB.Name = "enableOfflineCB";
            this.enableOfflineCB.UseVisualStyleBackColor = true;
            // 
            // cachePrefGroup
            // 
            resources.ApplyResources(this.cachePrefGroup, "cachePrefGroup");
            this.cachePrefGroup.Controls.Add(this.launchCacheRB);
            this.cachePrefGroup.Controls.Add(this.loginCacheRB);
            this.cachePrefGroup.Controls.Add(this.cacheHelpLbl);
            this.errorProvider.SetIconAlignment(this.cachePrefGroup, System.Windows.Forms.ErrorIconAlignment.MiddleRight);
            this.cachePrefGroup.Name = "cachePrefGroup";
            this.cachePrefGroup.TabStop = false;
            // 
            // launchCacheRB
            // 
            resources.ApplyResources(this.launchCacheRB, "launchCacheRB");
            this.launchCacheRB.Name = "launchCacheRB";
            this.launchCacheRB.TabStop = true;
            this.launchCacheRB.UseVisualStyleBackColor = true;
            this.errorProvider.SetIconAlignment(this.launchCacheRB, System.Windows.Forms.ErrorIconAlignment.MiddleRight);
            // 
            // loginCacheRB
            // 
            this.errorProvider.SetIconAlignment(this.loginCacheRB, System.Windows.Forms.ErrorIconAlignment.MiddleRight);
            resources.ApplyResources(this.loginCacheRB, "loginCacheRB");
            this.loginCacheRB.Name = "loginCacheRB";
            this.loginCacheRB.TabStop = true;
            this.loginCacheRB.UseVisualStyleBackColor = true;
            // 
            // cacheHelpLbl
            // 
            resources.ApplyResources(this.cacheHelpLbl, "cacheHelpLbl");
            this.errorProvider.SetIconAlignment(this.cacheHelpLbl, System.Windows.Forms.ErrorIconAlignment.MiddleRight);
            this.cacheHelpLbl.Name = "cacheHelpLbl";
            this.cacheHelpLbl.TabStop = true;
            this.cacheHelpLbl.UseCompatibleTextRendering = true;
            // 
            // pnInfoLbl
            // 
            this.pnInfoLbl.AccessibleName = null;
            resources.ApplyResources(this.pnInfoLbl, "pnInfoLbl");
            this.pnInfoLbl.BackColor = System.Drawing.SystemColors.Control;
            this.errorProvider.SetIconAlignment(this.pnInfoLbl, System.Windows.Forms.ErrorIconAlignment.MiddleRight);
            this.pnInfoLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.pnInfoLbl.MultiLine = true;
            this.pnInfoLbl.Name = "pnInfoLbl";
            this.pnInfoLbl.TruncatedToolTipText = null;
            this.pnInfoLbl.UnTruncatedToolTipText = null;
            // 
            // u_icon
            // 
            resources.ApplyResources(this.u_icon, "u_icon");
            this.u_icon.Name = "u_icon";
            this.u_icon.TabStop = false;
            // 
            // OfflineAccessPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.u_icon);
            this.Controls.Add(this.pnInfoLbl);
            this.Controls.Add(this.cachePrefGroup);
            this.Controls.Add(this.enableOfflineCB);
            this.errorProvider.SetIconAlignment(this, System.Windows.Forms.ErrorIconAlignment.MiddleRight);
            this.Name = "OfflineAccessPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.cachePrefGroup.ResumeLayout(false);
            this.cachePrefGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.u_icon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion //Component Designer generated code

        #region Private Data Members
        
        /// <summary>
        /// This controller is created in the constructor and holds the enable rule between the
        /// checkbox and the caching group.
        /// </summary>
        private UIController uiController;
        private System.ComponentModel.IContainer components; // Required designer variable.
        private System.Windows.Forms.CheckBox enableOfflineCB;
        private System.Windows.Forms.GroupBox cachePrefGroup;
        private Obrotro.CMI.PSE.Core.CommonUI.Controls.HelpLinkLabel cacheHelpLbl;
        private RadioButton launchCacheRB;
        private RadioButton loginCacheRB;
        private Obrotro.WinFormsControls.Forms.TLabel pnInfoLbl;
        private PictureBox u_icon; 
        #endregion
    }
}
