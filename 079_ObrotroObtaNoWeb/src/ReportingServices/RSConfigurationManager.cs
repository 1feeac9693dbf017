using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Security.Principal;
using System.Text;
using System.Web;
using Obrotro.ObtaNo.Configuration;
using Obrotro.ObtaNo.Data;
using Obrotro.ObtaNo.Web.Security;
using reports = Obrotro.ObtaNo.Web.ReportingServices;
using props = Obrotro.ObtaNo.Web.Properties;

namespace Obrotro.ObtaNo.Web.ReportingServices
{
	/// <summary>
	///  <see cref="RSConfigurationManager"/> contains methods for managing the configuration of reports in Reporting Services.
	/// </summary>
	public class RSConfigurationManager
	{
		private DBHelper _dbHelp;
		private string _folderAlias;
		private IReportingProvider _provider;
		private bool _throwOnError;
		/// <summary>
		/// Only ever assigned here; nothing in this class reads it.
		/// </summary>
		private static readonly object EventStatusUpdatedKey = new object();

		/// <summary>
		///  Initializes an instance of <see cref="RSConfigurationManager"/>.
		/// </summary>
		public RSConfigurationManager() : base() {}

		/// <summary>
		///  Initializes an instance of <see cref="RSConfigurationManager"/>.
		/// </summary>
		/// <param name="throwOnError">If true, the manager will throw exceptions if errors occur.</param>
		public RSConfigurationManager(bool throwOnError)
		{
			_throwOnError = throwOnError;
		}

		/// <summary>
		///  Retrieves a referance to <see cref="DBHelper"/>
		/// </summary>
		/// <value>The database helper.</value>
		public DBHelper DBHelp
		{
			get
			{
				// Created on first use, then reused for the life of this manager.
				if(_dbHelp == null)
				{
					_dbHelp = new DBHelper();
				}
				return _dbHelp;
			}
		}

		/// <summary>
		///  Retrieves the folder alias used for publishing reports.
		/// </summary>
		/// <value>The alias.</value>
		protected string FolderAlias
		{
			get
			{
				if(_folderAlias == null)
				{
					// For product name P and server guid G this yields /Obrotro/P/G. The value is
					// cached after the first read, so later changes to either part are not seen by
					// this instance.
					_folderAlias = string.Format("/Obrotro/{0}/{1}", RSUtility.ProductName, RSUtility.ReportServerGuid);
				}
				return _folderAlias;
			}
		}

		/// <summary>
		///  Retrieves the provider used to communicate with the report server.
		/// </summary>
		public IReportingProvider Provider 
		{
			get
			{
				if(_provider == null)
				{
					// Created once per manager, so every call on this instance talks to the same
					// provider.
					_provider = RSUtility.CreateReportingProvider();
				}
				return _provider;
			}
		}
		/// <summary>
		///  Determines whether or not an exception will be thrown when an error is encountered.
		/// </summary>
		/// <value>
		///  True will cause methods to throw exceptions. When false, methods return results rather
		/// than throwing exceptions.
		/// </value>
		public bool ThrowOnError
		{
			get
			{
				return _throwOnError;
			}
			set
			{
				_throwOnError = value;
			}
		}

		/// <summary>
		///  Fires when a status message is logged. Use the
		/// <see cref="RSConfigurationStatusUpdatedEventArgs.Message" /> and
		/// <see cref="RSConfigurationStatusUpdatedEventArgs.IsError" /> to determine the nature
		/// of the message.
		/// </summary>
		public event StatusUpdatedEventHandler StatusUpdated;

		/// <summary>
		///  Publishes all schedules to the report server. If a schedule already exists and 
		/// <paramref name="overwriteExisting"/> is false, the schedule is not published.
		/// </summary>
		/// <param name="overwriteExisting">
		///  If true and an identical schedule (by name) already exists on the report server,
		/// the schedule is overwritten.
		/// </param>
		/// <returns>True if all schedules are published successfully; otherwise false.</returns>
		/// <remarks>
		///  If this method is called when <see cref="ThrowOnError"/> is false, and an error is 
		/// encountered, this method will immediately return false.
		/// </remarks>
		public bool PublishSchedules(bool overwriteExisting)
		{
			try
			{
				UpdateStatus(props.Web_ReportingServices.configHandler_LoadingDefaultSchedules + "...");

				Provider.LoadDefaultSchedules(overwriteExisting);				
			}
			catch(Exception e)
			{
				// With ThrowOnError set, this call throws RSConfigurationException, so the return
				// below is reached only when errors are reported as status.
				UpdateStatus(props.Web_ReportingServices.configHandler_ErrorPublishingSchedules + ": " + e.Message, true, (IDictionary)null);
				return false;
			}

			return true;
		}

		/// <summary>
		///  Updates the data source on the report server using the information stored in ObtaNo.
		/// </summary>
		/// <param name="userName">The user that the server will use to connect to ObtaNo data.</param>
		/// <param name="password">The password for <paramref name="userName"/>.</param>
		/// <returns>True if the data source was updated successfully; otherwise false.</returns>
		/// <remarks>
		///  If this method is called when <see cref="ThrowOnError"/> is false, and an error is 
		/// encountered, this method will immediately return false.
		/// </remarks>
		public bool UpdateDataSource(string userName, string password)
		{
			bool result = false;
			// Folders are renamed, relocated and created first, so the data source is written
			// under the final FolderAlias. If that fails, no data source is set and false is
			// returned.
			if(VerifyFolders())
			{
				// Parsed so the server and catalog names can be shown in the status message. The
				// builder's normalized string is what is sent to the report server.
				SqlConnectionStringBuilder connectionString = new SqlConnectionStringBuilder(DBHelp.ConnectionString);
				
				try
				{
					UpdateStatus(props.Web_ReportingServices.configHandler_CreateNewDataSource, connectionString.DataSource, connectionString.InitialCatalog);
					Provider.SetDataSource(RSUtility.DataSourceName, FolderAlias, connectionString.ConnectionString, userName, password);
					result = true;
				}
				catch(Exception ex)
				{
					// The exception overload throws whenever ThrowOnError is true and keeps ex as
					// the inner exception.
					UpdateStatus(props.Web_ReportingServices.configHandler_ErrorDataSource, ex, ex.Message);
					result = false;
				}
			}
			return result;
		}

		/// <summary>
		///  Updates ObtaNo properties that describe the report web services.
		/// </summary>
		/// <param name="serviceInfo">The new web service information.</param>
		/// <returns>True if the updates completed successfully; otherwise false.</returns>
		/// <remarks>
		///  If this method is called when <see cref="ThrowOnError"/> is false, and an error is 
		/// encountered, this method will immediately return false.
		/// </remarks>
		public bool UpdateServiceInfo(RSServiceInfo serviceInfo)
		{
			bool result = true;
			// Must be read before the config rows are rewritten. Once the new URL is stored and
			// reloaded, the two values would always match. The comparison is case-sensitive.
			bool urlChanged = string.Compare(serviceInfo.Url, RSUtility.WebServiceUrl) != 0;

			try
			{
				DBConfig config = new DBConfig();

				UpdateSingleServiceInfoConfigValue(config, RSConstants.WebServiceUrl_ConfigKey, serviceInfo.Url, false);
				UpdateSingleServiceInfoConfigValue(config, RSConstants.WebServiceUser_ConfigKey, serviceInfo.Credential.UserName, false);
				// The password is stored encrypted, and the sensitive flag keeps it out of every
				// status message.
				UpdateSingleServiceInfoConfigValue(config, RSConstants.WebServicePassword_ConfigKey, AuthManager.EncryptPassword(serviceInfo.Credential.Password), true);
				UpdateSingleServiceInfoConfigValue(config, RSConstants.WebServiceDomain_ConfigKey, serviceInfo.Credential.Domain, false);
				UpdateSingleServiceInfoConfigValue(config, RSConstants.FolderAlias_ConfigKey, FolderAlias, false);
				UpdateSingleServiceInfoConfigValue(config, RSConstants.Provider_ConfigKey, serviceInfo.ProviderName, false);
				if(urlChanged)
				{
					// Stored as the text of true.ToString(), only when the URL differs from the
					// current one.
					UpdateSingleServiceInfoConfigValue(config, RSConstants.NeedsReload_ConfigKey, true.ToString(), false);
				}

				UpdateStatus(props.Web_ReportingServices.configHandler_ReloadConfigApp);
				// Runs after all the writes so the reloaded cache sees the full set of new values.
				CacheUtility.ReloadDBConfig();
			}
			catch(Exception ex)
			{
				UpdateStatus(props.Web_ReportingServices.configHandler_ErrorUpdatingConfigTable + ": " + ex.Message, true, (IDictionary)null);
				result = false;
			}

			// Clear report server state because it's contextual to newly updated info
			RSUtility.ClearReportServerState();
			
			// The RS data reset below runs only if every config write and the reload succeeded.
			if(result)
			{
				// Reset the customization data for all orgs if the URL changed
				if(urlChanged)
				{
					try
					{
						UpdateStatus(props.Web_ReportingServices.configHandler_ResettingRSData);
						// Skipped when the URL is unchanged, so customization data survives a
						// change of credentials alone.
						DBHelp.ExecuteNonQuery("core_report_reset_rs_data");
					}
					catch(Exception ex)
					{
						UpdateStatus(props.Web_ReportingServices.configHandler_ErrorResettingRSData + ": " + ex.Message, true, (IDictionary)null);
						result = false;
					}
				}
			}
			return result;
		}

		/// <summary>
		///  Uploads all standard reports from the file system into their locations within ObtaNo
		/// on the report server. Standard reports from the tiered folder structure get uploaded into
		/// a corresponding folder on the report server.
		/// </summary>
		/// <param name="deleteAllReports">If true, deletes all reports before uploading new ones.</param>
		/// <returns>True if the uploads complete successfully; otherwise false.</returns>
		/// <remarks>
		///  If this method is called when <see cref="ThrowOnError"/> is false, and an error is 
		/// encountered, this method will immediately return false.
		/// </remarks>
		public bool UploadReports(bool deleteAllReports)
		{
			bool result = true;
			
			// Clears custom mappings and everything under FolderAlias except data sources before
			// anything is uploaded.
			if(deleteAllReports)
			{
				result = DeleteAllReports();	
			}

			if(result)
			{
				// Also performs the legacy renames and moves, which must finish before reports are
				// uploaded to FolderAlias.
				result = VerifyFolders();

				if(result)
				{
					// files and schedules were updated, so check for and delete nonexistent reports
					// for this organization

					bool deleteNonCustomSubs = (bool)AppUtility.GetApplicationVar(RSConstants.DeleteSubscriptions_ConfigKey, false);
					// This flag is cleared inside DeleteNonCustomSubscriptions, so the sweep runs
					// once per setting of the flag.
					if(deleteNonCustomSubs)
					{
						// Check for alrara state becauseof two scenarios:
						// 1) If we're relocating reports the guid on the server isn't set so it will
						// wipe out all schedules and will have to recreate.
						// 2) Ditto if its a first time run.
						if(RSUtility.ReportServerState != RSServerState.NeedsReload)
						{
							// Returns nothing; when ThrowOnError is false its failures are only
							// reported and do not stop the upload.
							DeleteNonCustomSubscriptions();
						}
					}

					if(result)
					{
						result = UploadStandardReports();

						if(result)
						{
							// Runs after the upload so the database paths it compares against
							// include reports that were just mapped.
							result = CleanStandardReports();

							if(result)
							{
								// Reached only when every step succeeded; a failed run leaves the
								// upload marked as pending.
								RSUtility.ClearNeedsUpload();
							}
						}
					}
				}
			}

			// Clear report server state since contextual to the info we just updated
			RSUtility.ClearReportServerState();
			
			// When ThrowOnError is true and a step throws, this point and the state clear above
			// are never reached.
			return result;
		}

		/// <summary>
		///  Tests whether the report server and the report web services are available and able to 
		/// communicate with ObtaNo using the credentials provided.
		/// </summary>
		/// <param name="serviceInfo">
		///  The report server URLs and credentials required to access them.
		/// </param>
		/// <returns>
		///  True if the service information is valid; otherwise false.
		/// </returns>
		/// <remarks>
		///  This method returns a result rather than throwing an exception.
		/// </remarks>
		public bool ValidateServiceInfo(RSServiceInfo serviceInfo)
		{
			bool result = false;
			RSServerState state = RSUtility.ValidateServiceInfo(serviceInfo);
			if(RSServerState.Ready == state)
			{
				// Only Ready counts as valid; every other state yields false.
				result = true;
			}

			var additionalData = new Dictionary<string, RSServerState>();
			additionalData.Add(RSConfigurationException.AdditionalData_ServerState, state);
			// When the state is not Ready, this reports an error. With ThrowOnError true it
			// throws, carrying the state in the exception's additional data.
			UpdateStatus(RSUtility.GetReportServerStateText(state), !result, additionalData);
			return result;
		}

		/// <summary>
		///  Verifies that a specified folder path exists on the report server, creating new folders
		/// as necessary for each subfolder that doesn't exist.
		/// </summary>
		/// <param name="fullPath">The folder path, formated as /parent/folder/subFolder.</param>
		/// <returns>True if the verification completes successfully; otherwise false.</returns>
		/// <remarks>
		///  If this method is called when <see cref="ThrowOnError"/> is false, and an error is 
		/// encountered, this method will immediately return false.
		/// </remarks>
		public bool VerifyFolder(string fullPath)
		{
			// Example: "/a/b/c" splits to "", "a", "b", "c". Pass 1 checks "a" under "/", pass 2
			// checks "b" under "/a", and pass 3 checks "c" under "/a/b". Index 0 is the empty text
			// before the leading slash and is skipped.
			StringBuilder parentFolders = new StringBuilder("/");
			// remove the "/" that should be at the beginning and split it up
			string[] folders = fullPath.Split(new char[]{'/'});

			// check existance or create the folders
			for(int i = 1; i < folders.Length; i++)
			{
				if(i > 1)
				{
					// The builder already starts with "/", so a separator is added only from the
					// third segment on.
					if(i > 2)
					{
						parentFolders.Append("/");
					}
					parentFolders.Append(folders[i-1]);
				}

				if(!VerifyFolder(folders[i], parentFolders.ToString()))
				{
					// Stops at the first folder that fails; deeper folders are not attempted.
					return false;
				}
			}

			return true;
		}

		/// <summary>
		///  Checks for the existence of the specified folder on the report server and creates
		/// it if it does not exist.
		/// </summary>
		/// <param name="folderName">
		///  The name of the folder that will be created if it does not already exist on the
		/// report server within the specified parent folder.
		/// </param>
		/// <param name="parentName">
		///  The name of an existing folder on the report server that the specified folder
		/// exists within or will be created within.
		/// </param>
		/// <returns>True if the folder exists when the method returns; otherwise false.</returns>
		/// <remarks>
		///  If this method is called when <see cref="ThrowOnError"/> is false, and an error is 
		/// encountered, this method will immediately return false.
		/// </remarks>
		public bool VerifyFolder(string folderName, string parentName)
		{
			bool result = true;

			// Construct the actual path for display to the user
			string fullPath = RPPath.Combine(parentName, folderName);
					
			try
			{
				UpdateStatus(props.Web_ReportingServices.configHandler_VerifyingFolder, fullPath);
				Provider.CreateFolder(folderName, parentName);
			}
			catch(Exception ex)
			{
				UpdateStatus(props.Web_ReportingServices.configHandler_ErrorVerifyingFolder, ex, ex.Message);
				result = false;
			}

			return result;
		}

		/// <summary>
		///  Cleans up report files that no longer exist on the file system by deleting reports on
		/// the report server for those files.
		/// </summary>
		/// <returns>True if the cleaning completes successfully; otherwise false.</returns>
		/// <remarks>
		///  If this method is called when <see cref="ThrowOnError"/> is false, and an error is 
		/// encountered, this method will immediately return false.
		/// </remarks>
		private bool CleanStandardReports()
		{
			try
			{
				using(DataTable reportsInDatabase = GetReportsDataTable())
				{
					// Only the Default and CPS subtrees are cleaned. Other folders under
					// FolderAlias are left untouched.
					string path = RPPath.Combine(FolderAlias, "Default");
					CleanStandardReports(reportsInDatabase, path);

					path = RPPath.Combine(FolderAlias, "CPS");
					CleanStandardReports(reportsInDatabase, path);
				}
			}
			catch(Exception ex)
			{
				UpdateStatus(props.Web_ReportingServices.configHandler_ErrorCleaningStandardReports, true, ex.Message);
				return false;
			}

			return true;
		}

		/// <summary>
		///  Cleans up report files that no longer exist on the file system by deleting reports on
		/// the report server for those files.
		/// </summary>
		/// <param name="reportsInDatabase">
		///  A <see cref="DataTable"/> that represents the reports listed in the SpectacleDB.
		/// </param>
		/// <param name="path">The location of the reports on the report server.</param>
		/// <remarks>
		///  If there are errors encountered, they are sent to the specified event handler.
		/// </remarks>
		private void CleanStandardReports(DataTable reportsInDatabase, string path)
		{
			UpdateStatus(props.Web_ReportingServices.configHandler_CleaningStandardReports, path);

			RPCatalogItem[] reportItems = Provider.ListReports(path, true);
			foreach(RPCatalogItem item in reportItems)
			{
				// Single quotes are doubled so the path is a valid DataView filter literal; for
				// example, Bob's becomes 'Bob''s'. A null path is matched as empty.
				string filter = string.Format("report_path = '{0}'", (item.Path ?? string.Empty).Replace("'", "''"));

				DataView dv = new DataView(reportsInDatabase, filter, null, DataViewRowState.CurrentRows);
				// A server item with no matching report_path row has no database mapping, so it is
				// removed.
				if(dv.Count == 0)
				{
					try
					{
						UpdateStatus(props.Web_ReportingServices.configHandler_DeletingReport, item.Path);
						Provider.DeleteItem(item.Path);
					}
					catch(Exception ex)
					{
						// A failed delete is reported and the loop moves on. It does not change
						// the result of CleanStandardReports().
						UpdateStatus(props.Web_ReportingServices.configHandler_ErrorDeletingReport, true, ex.Message);
					}
				}
			}
		}

		/// <summary>
		///  Deletes all reports within the user's folders on the report server. This includes
		/// reports in subfolders.
		/// </summary>
		/// <remarks>
		///  If errors occur, this method returns false. Errors are reported via the event handler.
		/// </remarks>
		private bool DeleteAllReports()
		{
			bool result = true;

			try
			{
				UpdateStatus(props.Web_ReportingServices.configHandler_DeleteCustomReportMappings);
				// Runs before the server delete. If that delete fails, these mappings are already
				// gone.
				DBHelp.ExecuteNonQuery("core_report_delete_all_custom");
				
				UpdateStatus(props.Web_ReportingServices.configHandler_DeleteFolder, FolderAlias);
				Provider.DeleteFolderContents(FolderAlias, false, new OnDeletingReportingItem(DeleteAllReportsCallback));
			}
			catch(Exception ex)
			{
				UpdateStatus(props.Web_ReportingServices.configHandler_ErrorDeletingReports + ": " + ex.Message, true, (IDictionary)null);
				result = false;
			}

			return result;
		}

		private bool DeleteAllReportsCallback(string itemPath, RPItemType itemType)
		{
			// preserve the default data source
			return itemType != RPItemType.DataSource;

		}

		/// <summary>
		///  Removes subscriptions from the report server for reports that were not generated by 
		/// ObtaNo.
		/// </summary>
		/// <remarks>
		///  If there are errors encountered, they are sent to the event handler for this class.
		/// </remarks>
		private void DeleteNonCustomSubscriptions()
		{
			UpdateStatus(props.Web_ReportingServices.configHandler_CheckingOrphaned);

			// Reset the flag before we do anything incase we run into an error
			DBConfig config = new DBConfig();
			// Both the stored value and the cached application variable are cleared. The next
			// UploadReports call then reads false even if this sweep fails part way.
			config.SetValue(RSConstants.DatabaseConfigCategory, RSConstants.DeleteSubscriptions_ConfigKey, false.ToString());
			AppUtility.ClearApplicationVar(RSConstants.DeleteSubscriptions_ConfigKey);
						
			try
			{
				// Get a list of custom subscriptions stored in ObtaNo
				using(DataTable dt = DBHelp.ExecuteDataTable("core_report_get_rssubs", 
					DataUtility.MP("@compid", SqlDbType.Int, 0, null), 
					DataUtility.MP("@report_path", SqlDbType.NVarChar, 2048, null),
					DataUtility.MP("@two_letter_code", SqlDbType.NChar, 2, DataUtility.TwoLetterCode)))
				{
					IReportingProvider provider = RSUtility.CreateReportingProvider();

					// Cycle through all subscriptions stored on the remote server
					RPSubscription[] subs = provider.ListSubscriptions();
					foreach(RPSubscription sub in subs)
					{
						bool orphaned = true;

						//check to see if the subscription is an eSight custom subscription, and if
						//so mark it as good to stay.  Any that are not eSight will get deleted below.
						foreach(DataRow row in dt.Rows)
						{
							// Case-sensitive match; an ID that differs only in case counts as
							// orphaned.
							if(string.Compare(sub.SubscriptionID, (string)row["rs_subscriptionid"]) == 0)
							{
								orphaned = false;
								break;
							}
						}

						// All subscriptions that were not stored in ObtaNo are deleted
						if(orphaned)
						{
							UpdateStatus(props.Web_ReportingServices.configHandler_RemovingSubscription + ": " + sub.Report);

							// Every subscription the provider lists is a candidate, not only those
							// under FolderAlias.
							provider.DeleteSubscription(sub.SubscriptionID);
						}
					}
				}
			}
			catch(Exception e)
			{
				// Any failure ends the sweep. The flag is already cleared, so it is not retried on
				// the next upload.
				UpdateStatus(props.Web_ReportingServices.configHandler_ErrorRemovingSubscription + ": " + e.Message, true, (IDictionary)null);
			}
		}

		/// <summary>
		///  Creates a <see cref="DataTable"/> that lists all the reports and how they map to report
		/// server item locations and properties.
		/// </summary>
		/// <returns>A populated <see cref="DataTable"/>.</returns>
		private DataTable GetReportsDataTable()
		{
			// Both the upload and the clean use this same query, so they agree on which reports
			// are mapped.
			return DBHelp.ExecuteDataTable("core_report_get_reports",
				DataUtility.MP("@comp", SqlDbType.Int, 0, null),
				DataUtility.MP("@two_letter_code", SqlDbType.NChar, 2, DataUtility.TwoLetterCode),
				DataUtility.MP("@report_type", SqlDbType.Int, 0, ReportType.ReportingServices),
				DataUtility.MP("@custom_reports", SqlDbType.Int, 0, 0));
		}

		/// <summary>
		///  Renames folders on the report server that had to be moved around due to changes in 
		/// the directory structure.
		/// </summary>
		/// <returns>True if all folders are successfully renamed; otherwise false.</returns>
		protected bool RelocateReports()
		{
			string oldBase = "/Obrotro/ObtaNo";
			string oldObrotro = string.Format("{0}/Default", oldBase);
			string oldCPS = string.Format("{0}/CPS", oldBase);

			if(Provider.ItemExists(oldBase))
			{
				// Relocation happens only once: it is skipped when FolderAlias already exists.
				if(!Provider.ItemExists(FolderAlias))
				{
					// Both legacy subfolders must be present; otherwise the old tree is left where
					// it is.
					if(Provider.ItemExists(oldObrotro) && Provider.ItemExists(oldCPS))
					{
						UpdateStatus(props.Web_ReportingServices.configHandler_RelocatingReports);
						// If ProductName is ObtaNo, FolderAlias lies inside oldBase. The tree
						// is parked at /Obrotro/G first because a folder cannot be moved into its
						// own subtree.
						string fakeFolder = string.Format("/Obrotro/{0}", RSUtility.ReportServerGuid);
						try
						{
							//there is no easy rename in Reporting Services so move and put it back where it came from.
							//Move it to new GUIDed directory
							Provider.MoveItem(oldBase, fakeFolder);

							Provider.CreateFolder(RSUtility.ProductName, "/Obrotro");
							//Move it under the new Obtano folder
							Provider.MoveItem(fakeFolder, FolderAlias);

							//update reports table for new location
							DBHelp.ExecuteNonQuery("core_report_change_rs_path_all", 
								DataUtility.MP("@path_match_string", SqlDbType.NVarChar, 2048, oldBase),
								DataUtility.MP("@path_replace_string", SqlDbType.NVarChar, 2048, FolderAlias));

						}
						catch(Exception ex)
						{
							// Completed moves are not undone. A failure after the first move
							// leaves the tree at /Obrotro/G.
							UpdateStatus(props.Web_ReportingServices.configHandler_ErrorRelocating + ": " + ex.Message, ex, (IDictionary)null);
							return false;
						}
					}
				}
			}

			return true;
		}

		/// <summary>
		///  Renames folders on the report server that had to be moved around due to changes in 
		/// the directory structure.
		/// </summary>
		/// <returns>True if all folders are successfully renamed; otherwise false.</returns>
		protected bool RenameAlraraFolder()
		{
			bool result = true;
			string oldBase = "/Alrara";
			string newBase = "/Obrotro";
			string oldObrotro = string.Format("{0}/ObtaNo/Obrotro", newBase);
			string oldCPS = string.Format("{0}/ObtaNo/CPS", newBase);

			// Runs before RelocateReports, so the /Obrotro/ObtaNo tree produced here, with its
			// CPS subfolder, is what relocation then moves.
			try
			{
				// Is there an old folder we need to rename?
				if(Provider.ItemExists(oldBase))
				{
					UpdateStatus(props.Web_ReportingServices.configHandler_RenameAlrara);

					// Rename Alrara folder to Obrotro
					Provider.MoveItem(oldBase, newBase);

					// After the base rename, the old Obrotro subfolder is renamed to CPS.
					if(Provider.ItemExists(oldObrotro))
					{
						//this is a standard upgrade
						UpdateStatus(props.Web_ReportingServices.configHandler_RenameCPS);
						Provider.MoveItem(oldObrotro, oldCPS);
					}
				}
			}
			catch(Exception ex)
			{
				UpdateStatus(props.Web_ReportingServices.configHandler_ErrorRenaming + ": " + ex.Message, ex, (IDictionary)null);
				result = false;
			}

			return result;
		}

		/// <summary>
		///  Updates a row in the config table on ObtaNo.
		/// </summary>
		/// <param name="dbConfig">A <see cref="DBConfig"/> instance.</param>
		/// <param name="name">The name of the config value.</param>
		/// <param name="value">The new config value.</param>
		/// <param name="sensitiveValue">
		///  If true, prevents status messages containing the <paramref name="value"/>.
		/// </param>
		protected void UpdateSingleServiceInfoConfigValue
			(DBConfig dbConfig, string name, string value, bool sensitiveValue)
		{
			StringBuilder msg = new StringBuilder();
			msg.AppendFormat
				("{0} {1}", props.Web_ReportingServices.configHandler_UpdatingConfigValue, name);
			if(!sensitiveValue)
			{
				msg.AppendFormat(": {0}", value);
			}

			// Reported before the write, so a failed SetValue still shows the "updating" message.
			UpdateStatus(msg.ToString());

			dbConfig.SetValue(RSConstants.DatabaseConfigCategory, name, value);
		}

		/// <summary>
		///  Propagates status messages to this class's event handler.
		/// </summary>
		/// <param name="message">The message to send.</param>
		/// <param name="args">The inputs for <see cref="String.Format(String, Object[])"/>.</param>
		protected void UpdateStatus(string message, params object[] args)
		{
			UpdateStatus(message, false, args);
		}

		/// <summary>
		///  Propagates status messages to this class's event handler.
		/// </summary>
		/// <param name="message">The message to send.</param>
		/// <param name="isError">Is this message an error.</param>
		/// <param name="args">The inputs for <see cref="String.Format(String, Object[])"/>.</param>
		/// <remarks>
		///  This method will throw an <see cref="RSConfigurationException" /> if
		/// <paramref name="isError"/> is True and <see cref="ThrowOnError"/> is True.
		/// </remarks>
		protected void UpdateStatus(string message, bool isError, params object[] args)
		{
			UpdateStatus(message, isError, null, args);
		}

		/// <summary>
		///  Propagates status messages to this class's event handler.
		/// </summary>
		/// <param name="message">The message to send.</param>
		/// <param name="isError">Is this message an error.</param>
		/// <param name="additionalData">Information specific to <paramref name="message"/>.</param>
		/// <param name="args">The inputs for <see cref="String.Format(String, Object[])"/>.</param>
		/// <remarks>
		///  This method will throw an <see cref="RSConfigurationException" /> if
		/// <paramref name="isError"/> is True and <see cref="ThrowOnError"/> is True.
		/// </remarks>
		protected void UpdateStatus(string message, bool isError, IDictionary additionalData, params object[] args)
		{
			string msg;
			// Formatting happens only when args are present. Callers that pass null can include
			// text with braces, such as exception messages, without causing a FormatException.
			if(args != null && args.Length > 0)
			{
				msg = string.Format(message, args);
			}
			else
			{
				msg = message;
			}

			// Throws before the event is raised, so with ThrowOnError true, error messages never
			// reach StatusUpdated subscribers.
			if(isError && ThrowOnError)
			{
				throw new RSConfigurationException(msg, additionalData);
			}

			// With no subscribers, the message is dropped.
			if(StatusUpdated != null)
			{
				StatusUpdated(this, new RSConfigurationStatusUpdatedEventArgs(msg, isError));
			}
		}

		/// <summary>
		///  Propagates exceptions to this class's event handler.
		/// </summary>
		/// <param name="message">A message describing <paramref name="exception"/>.</param>
		/// <param name="exception">An exception that occurred.</param>
		/// <param name="args">The inputs for <see cref="String.Format(String, Object[])"/>.</param>
		/// <remarks>
		///  This method will always throw an <see cref="RSConfigurationException" /> when
		/// <see cref="ThrowOnError"/> is true.
		/// </remarks>
		protected void UpdateStatus(string message, Exception exception, params object[] args)
		{
			UpdateStatus(message, exception, null, args);
		}

		/// <summary>
		///  Propagates exceptions to this class's event handler.
		/// </summary>
		/// <param name="message">A message describing <paramref name="exception"/>.</param>
		/// <param name="exception">An exception that occurred.</param>
		/// <param name="additionalData">Information specific to <paramref name="message"/>.</param>
		/// <param name="args">The inputs for <see cref="String.Format(String, Object[])"/>.</param>
		/// <remarks>
		///  This method will always throw an <see cref="RSConfigurationException" /> when
		/// <see cref="ThrowOnError"/> is true.
		/// </remarks>
		protected void UpdateStatus(string message, Exception exception, IDictionary additionalData, params object[] args)
		{
			string msg;
			if(args != null && args.Length > 0)
			{
				msg = string.Format(message, args);
			}
			else
			{
				msg = message;
			}

			// Throws whenever ThrowOnError is true, because any message carrying an exception
			// counts as an error.
			if(ThrowOnError)
			{
				throw new RSConfigurationException(msg, exception, additionalData);
			}

			if(StatusUpdated != null)
			{
				// Event args built from an exception always report IsError as true.
				StatusUpdated(this, new RSConfigurationStatusUpdatedEventArgs(msg, exception));
			}
		}

		/// <summary>
		///  Uploads a report from a report definition file to a location on the report server.
		/// </summary>
		/// <param name="folderPath">The location on the report server.</param>
		/// <param name="reportFile">The path and filename of the report definition file.</param>
		/// <param name="reportNameLocalized">The way the report will be named on the report server.</param>
		protected void UploadReport(string folderPath, string reportFile, string reportNameLocalized)
		{
			string reportServerPath = RPPath.Combine(folderPath, reportFile);

			// Insert/update the report
			UpdateStatus(props.Web_ReportingServices.configHandler_CreateUpdateReport, reportNameLocalized);
			// The definition is written first; the GUID can only be read once the report exists on
			// the server.
			Provider.SetReportDefinition(reportServerPath);

			// Get the GUID so we can link the report definition to a report type
			string guid = Provider.GetReportGuid(reportServerPath);
			UpdateStatus(props.Web_ReportingServices.configHandler_Mapping + ": " + reportNameLocalized);
			// A GUID in text form is 36 characters (32 hex digits and 4 hyphens), which fits
			// @rs_reportid exactly. The stored report_path is what CleanStandardReports matches
			// against later.
			DBHelp.ExecuteNonQuery("core_report_update_rs_report", 
				DataUtility.MP("@report_file", SqlDbType.NVarChar, 255, reportFile), 
				DataUtility.MP("@report_path", SqlDbType.NVarChar, 2048, reportServerPath),
				DataUtility.MP("@rs_reportid", SqlDbType.NChar, 36, guid));
		}

		/// <summary>
		///  Uploads reports from the file system into their locations within ObtaNo on the 
		/// report server. Standard reports from the tiered folder structure get uploaded into
		/// a corresponding folder on the report server.
		/// </summary>
		/// <returns>True if the uploads complete successfully; otherwise false.</returns>
		/// <remarks>
		///  If this method is called when <see cref="ThrowOnError"/> is false, and an error is 
		/// encountered, this method will immediately return false.
		/// </remarks>
		protected bool UploadStandardReports()
		{
			try
			{
				using(DataTable reportsInDatabase = GetReportsDataTable())
				{
					foreach(DataRow row in reportsInDatabase.Rows)
					{
						// A DBNull in any of these columns fails the cast. That ends the upload
						// through the catch below.
						string reportFile = (string)row["report_file"];
						string reportNameLocalized = (string)row["report_name_localized"];
						string reportServerFolder = (string)row["rs_folder"];
						// For FolderAlias /Obrotro/P/G and rs_folder Default, this gives
						// /Obrotro/P/G/Default.
						string folderPath = string.Format("{0}/{1}", FolderAlias, reportServerFolder);

						// Verifies the folder exists, otherwise created it, hitting the provider a lot
						// but there isn't really a good way to track them other than cache so the server
						// doesn't get spanked so much because they don't change during the call, etc..
						Provider.CreateFolder(reportServerFolder, FolderAlias);

						UploadReport(folderPath, reportFile, reportNameLocalized);
					}
				}

			}
			catch(Exception ex)
			{
				// The first failure stops the remaining reports. Reports already uploaded stay on
				// the server and in the database.
				UpdateStatus(props.Web_ReportingServices.configHandler_ErrorPublishing + ": " + ex.Message, true, (IDictionary)null);
				return false;
			}

			return true;
		}

		/// <summary>
		///  Creates or updates all relavent folders within ObtaNo on the report server.
		/// </summary>
		/// <returns>True if the folders are verified successfully; otherwise false.</returns>
		protected bool VerifyFolders()
		{
			// Order matters: legacy rename, then relocation, then creation of the alias path. Each
			// step runs only if the previous one succeeded.
			bool result = RenameAlraraFolder();

			if(result)
			{
				result = RelocateReports();

				if(result)
				{
					result = VerifyFolder(FolderAlias);
				}
			}

			return result;
		}
	}
}
