/*
 * Sets up the page manager for publishing a new application. CreateInstance makes an AppCmo with
 * the uninitialised UID. Its app types are ICA on farms flagged EtNfuse and content otherwise. It
 * then wraps it in an AppDataModel in Publishing mode. The manager listens to the model: a page
 * sequence change rebuilds the wizard page list, and an AppName change raises the object name
 * change. GetPages builds a fresh factory each call but shares m_pageCache, OnClose detaches the
 * handlers, and Dispose disposes the cached pages.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.App.PropertyPages.PageFactories;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Interfaces;

namespace Obrotro.CMI.PSE.Cmo.App.PropertyPages.PageFactories
{
	public class AppPublishWizardPageManager : PageManagerBase
	{
		public static AppPublishWizardPageManager CreateInstance(IFolderCmo folder)
		{
			Services.Tracer.Main.Info("AppPublishWizardPageManager creating new CMO");
			AppCmo cmo = AppCmo.Create(folder, Obrotro.CMI.PSE.Cmo.Farm.FarmCmo.UnitializedUID);
			if ( folder.Farm.FarmType[CpsSdk.Common.ProductTypes.EtNfuse] )
			{
				cmo.SetAppTypes(new ReadOnlyCollection<CpsSdk.Common.AppProtocolTypes>(new CpsSdk.Common.AppProtocolTypes[] { CpsSdk.Common.AppProtocolTypes.ProtocolAppTypeIca }));
			}
			else
			{
				cmo.SetAppTypes(new ReadOnlyCollection<CpsSdk.Common.AppProtocolTypes>(new CpsSdk.Common.AppProtocolTypes[] { CpsSdk.Common.AppProtocolTypes.ProtocolAppTypeContent }));
			}
            CollectionOfICmo cmos = new CollectionOfICmo();
			cmos.Add(cmo);
			Services.Tracer.Main.Info("AppPublishWizardPageManager creating data model");
			AppDataModel dataModel = AppDataModel.CreateInstance(cmos, AppDataModelMode.Publishing);
			Services.Tracer.Main.Info("AppPublishWizardPageManager creating page manager");
			AppPublishWizardPageManager pagemgr = new AppPublishWizardPageManager(dataModel);
			Services.Tracer.Main.Info("AppPublishWizardPageManager created");
			return pagemgr;
		}


		/// <summary>
		/// Lives as long as the manager and is given to every factory built by GetPages. Pages held
		/// here are disposed in Dispose.
		/// </summary>
		private IDictionary<Type, ValidatingPageBase> m_pageCache = new Dictionary<Type, ValidatingPageBase>();


		protected AppPublishWizardPageManager(AppDataModel dataModel)
			:base (dataModel)
		{
			// This check runs after the base constructor has already received dataModel.
			if (dataModel == null)
			{
				throw new ArgumentNullException("dataModel");
			}
		    dataModel.PageSequenceChange += OnPageSequenceChange;
            dataModel.PropertyChanged += OnPropertyChanged;
		}

        private void OnPageSequenceChange(object sender, EventArgs e)
        {
            UpdateWizardPageList();
        }

        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only AppName feeds ObjectName, so other property changes are ignored.
            if ("AppName" == e.PropertyName)
            {
                OnObjectNameChanged(this);
            }
        }


		protected override ReadOnlyCollection<PageBase> GetPages()
		{
			// Builds a new factory on each call, so the page list reflects the model's current
			// state while the cache is reused.
			return AppPublishWizardPageFactory.CreateInstance(m_pageCache, (AppDataModel)DataModel).Pages;
		}

		public override void OnClose()
		{
			// Detaches from the model events, since the model holds references to these handlers.
			AppDataModel.PageSequenceChange -= OnPageSequenceChange;
            AppDataModel.PropertyChanged -= OnPropertyChanged;
			base.OnClose();
		}
		internal AppDataModel AppDataModel
		{
			get { return (AppDataModel)DataModel; }
		}
		public override string ObjectName
		{
			get { return AppDataModel.AppName; }
		}


		protected override void Dispose( bool disposing )
		{
			// The finally block makes base disposal run even if disposing a cached page throws.
			try
			{
				if (disposing)
				{
					foreach (ValidatingPageBase page in m_pageCache.Values)
					{
						page.Dispose();
					}
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}
	}
}
