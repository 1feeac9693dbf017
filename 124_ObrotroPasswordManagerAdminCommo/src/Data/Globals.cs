using System;
using System.IO;
using System.Resources;
using Obrotro.PasswordManager.Admin.BusinessLayer;
using Obrotro.PasswordManager.Admin.Utilities.Localisation;
using Obrotro.PasswordManager.Admin.Utilities;

namespace Obrotro.PasswordManager.Admin.CommonUI.Data
{
	/// <summary>
	/// State the admin tools share: their strings, and the configured environment.
	/// </summary>
	public static class Globals
	{
		private static ILocalizedStrings localizedStrings = new ResourceManagerLocalizedStrings();
		private static DataContainer dataContainer = new DataContainer();

		public static ILocalizedStrings LocalizedStrings
		{
			get { return localizedStrings; }
			set { localizedStrings = value; }
		}

		/// <summary>
		/// The environment; the tools persist it between runs.
		/// </summary>
		public static DataContainer DataContainer
		{
			get { return dataContainer; }
		}

		/// <summary>The tools' string table, for controls that localize themselves.</summary>
		public static ResourceManager CommonUIResourceManager
		{
			get { return ResourceManagerLocalizedStrings.Strings; }
		}

		/// <summary>The help file, beside the program.</summary>
		public static string HelpFile
		{
			get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PasswordManager.chm"); }
		}
	}

	/// <summary>
	/// The configured environment: the data store, and whether it has been configured.
	/// </summary>
	[Serializable]
	public class DataContainer
	{
		private bool fullyConfigured;
		private IStorageReference storageReference;

		public bool FullyConfigured
		{
			get { return fullyConfigured; }
			set { fullyConfigured = value; }
		}

		public IStorageReference StorageReference
		{
			get { return storageReference; }
			set { storageReference = value; }
		}

		/// <summary>
		/// Takes over the state of a persisted container.
		/// </summary>
		public void Load(DataContainer persisted)
		{
			fullyConfigured = persisted.fullyConfigured;
			storageReference = persisted.storageReference;
		}
	}

	public static class ValueData
	{
		/// <summary>
		/// Outcome of a task. SUCCEEDED is 0, the default value.
		/// </summary>
		public enum TaskStatus
		{
			SUCCEEDED = 0,
			ERROR,
			FAILED_ISSUES,
			FAILED,
			FAILED_REFRESH,
			NOT_IMPLEMENTED,
		}

		/// <summary>The data store of the configured environment.</summary>
		public static IStorageReference StoreInfo
		{
			get { return Globals.DataContainer.StorageReference; }
		}
	}

	public static class DataManagement
	{
		/// <summary>
		/// Readies the environment restored from the persisted state: true when its data store
		/// can be read.
		/// </summary>
		public static bool InitializeAfterLoadingPersistedData()
		{
			IStorageReference sRef = ValueData.StoreInfo;
			if (sRef == null || !sRef.Exists())
				return false;
			try
			{
				new TemplateManager().ReadAllTemplateNames(sRef);
				return true;
			}
			catch (Entities.Exceptions.DataVersionException)
			{
				throw;
			}
			catch (Exception ex)
			{
				Log.Warning(ex);
				return false;
			}
		}
	}
}
