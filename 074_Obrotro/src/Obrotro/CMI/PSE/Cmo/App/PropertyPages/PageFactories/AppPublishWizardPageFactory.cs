/*
 * Builds the page set for the application publish wizard. Three basic category pages are added
 * first, then a fixed list of page types. Advanced category pages and advanced page types are
 * added only when the data model's ShowAdvanced is set at the time CreatePages runs. The page
 * cache passed in is handed to the base class, and the data model is exposed to it through the
 * DataModel override.
 */
using System;
using System.Collections.Generic;

using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Cmo.App.PropertyPages;

namespace Obrotro.CMI.PSE.Cmo.App.PropertyPages.PageFactories
{
	public class AppPublishWizardPageFactory : PageFactoryBase
	{
		AppDataModel m_dataModel;


		/// <summary>
		/// Protected, so instances come from CreateInstance.
		/// </summary>
		protected AppPublishWizardPageFactory(IDictionary<Type, ValidatingPageBase> pageCache, AppDataModel dataModel)
			: base(pageCache)
		{
			m_dataModel = dataModel;
		}

		public static AppPublishWizardPageFactory CreateInstance(IDictionary<Type, ValidatingPageBase> pageCache, AppDataModel dataModel)
		{
			return new AppPublishWizardPageFactory(pageCache, dataModel);
		}

		protected override PropertyModelBase DataModel
		{
			get { return m_dataModel; }
		}

		/// <summary>
		/// Category pages are registered before the pages, and ShowAdvanced is read once per call.
		/// Toggling it afterwards needs a new factory to take effect.
		/// </summary>
		protected override void CreatePages()
		{
			Services.Tracer.Main.Info("AppPublishWizardPageFactory creating pages");
			AddCategoryPage(new BasicCategoryPage());
			AddCategoryPage(new BasicStreamingCategoryPage());
			AddCategoryPage(new BasicServerAccessCategoryPage());

			AddPage(typeof(WelcomePage));
			AddPage(typeof(NameWizardPage));
			AddPage(typeof(CpsTypePage));
			AddPage(typeof(StreamedLocationPage));
			AddPage(typeof(OfflineAccessPage));
			AddPage(typeof(ContentLocationPage));
			AddPage(typeof(InstalledICALocationPage));
			AddPage(typeof(ServersPage));
			AddPage(typeof(ServerBindingsPage));
			AddPage(typeof(ServersUnavailablePage));
			AddPage(typeof(UsersPage));
            AddPage(typeof(ShortcutPresentationPage));
			AddPage(typeof(PublishImmediatelyPage));
			if (m_dataModel.ShowAdvanced)
			{
				AddCategoryPage(new AdvancedCategoryPage());
				AddCategoryPage( new AdvancedStreamingCategoryPage() );
				AddCategoryPage(new AdvancedServerAccessCategoryPage());
				AddPage( typeof( AccessControlPage ) );
				AddPage( typeof( ContentRedirectionPage ) );
				AddPage(typeof(AlternatePackagePage));
				AddPage(typeof(LUAPage));
				AddPage(typeof(LimitsPage));
				AddPage(typeof(ClientOptionsPage));
				AddPage(typeof(AppearancePage));
			}
			Services.Tracer.Main.Info("AppPublishWizardPageFactory pages complete");
		}
	}
}
