/*
 * Warning page, made of an icon and two labels, for an app that has server settings when the user
 * lacks the ServerAppConfiguration admin permission on the farm. It is filed under Basic or Basic
 * Server Access.
 */
using System;
using Obrotro.CMI.PSE.Cmo.App;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Utils;
using Obrotro.CMI.PSE.Core;
using Obrotro.CMI.PSE.Interfaces;
using AppProtocolTypes = Obrotro.CpsSdk.Common.AppProtocolTypes;
using Obrotro.CpsSdk.Common;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Core.Resources;
using System.Windows.Forms;

namespace Obrotro.CMI.PSE.Cmo.App.PropertyPages
{
    public partial class ServersUnavailablePage : ValidatingPageBase
    {
        private System.ComponentModel.IContainer components;
        private Obrotro.WinFormsControls.Forms.TLabel tLabel2;
        private Obrotro.WinFormsControls.Forms.TLabel tLabel1;
        private PictureBox pictureBox1;

        public static string Id
        {
            get { return "ServersUnavailable"; }
        }
        public ServersUnavailablePage() : base(ServersUnavailablePage.Id)
        {
            this.InitializeComponent();
            // The warning icon is loaded once InitializeComponent has created pictureBox1.
            pictureBox1.Image = Services.ResIcon.GetCachedImage(IconId.Warning, IconType.Multiple, IconColorDepth.Mid2Bit);
        }

        public override bool CanIncludePage(IDataModel dataModel)
        {
            AppDataModel model = (AppDataModel)dataModel;
            // Included only when the model has a Servers or Server Binding page and the farm
            // reports no ServerAppConfiguration permission; with that permission it is never
            // included.
            return (model.HasServersPage || model.HasServerBindingPage) && !(model.Farm.HasPermission(AdminTask.ServerAppConfiguration));
        }
        public override string DynamicParentId
        {
            get
            {
                // A single app type places the page under Basic; two or more, such as Installed
                // and Streamed, place it under Basic Server Access.
                if (((AppDataModel)DataModel).AppTypes.Count < 2)
                {
                    return BasicCategoryPage.Id;
                }
                else
                {
                    return BasicServerAccessCategoryPage.Id;
                }
            }
        }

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
    }
}
