/*
 * Imports application settings from XML into an application folder, reusing the serializer and
 * file filter of ExportAllAppSettingsTask. Validate filters the deserialized app states: it drops
 * apps whose types the farm cannot host, gives each a unique name, and removes server bindings
 * that cannot be used. It also checks users, and builds a delegate that later shows warnings for
 * whatever was rejected. Apply then creates and saves one new AppCmo per accepted state in
 * Publishing mode. A single shared instance is reached through Instance.
 */
using System;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Cmo.App;
using Obrotro.CMI.PSE.Cmo.App.CustomTypes;
using Obrotro.CMI.PSE.Cmo.App.Task;
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CMI.PSE.Cmo.Server;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.CommonUI.Dialogs.IMAObjectPicker;
using Obrotro.CMI.PSE.Core.Extension;
using Obrotro.CMI.PSE.Utils;
using Obrotro.MfcomClient;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.PSE.Cmo.AppFolder.Task
{
	public class XmlImportAppsTask : Obrotro.CMI.PSE.BaseClasses.XmlImportTask
	{
		private static XmlImportAppsTask s_instance;


		protected XmlImportAppsTask() : base(
			Core.ServiceManager.Resources.PSESubsystem.App,
			"$ImportAppsTaskName",
			"$ImportAppsTaskDesc",
			String.Empty)
		{
		}

		/// <summary>
		/// Lazily creates the shared instance with no locking.
		/// </summary>
		public static XmlImportAppsTask Instance
		{
			get
			{
				if (s_instance == null)
				{
					s_instance = new XmlImportAppsTask();
				}
				return s_instance;
			}
		}

		protected override void CreateSerializers(ICmo cmo)
		{
			Obrotro.CMI.PSE.Cmo.App.Task.ExportAllAppSettingsTask.Instance.CreateSerializer();
		}

		protected override string ImportableTypeFilter(ICmo cmo)
		{
			return Obrotro.CMI.PSE.Cmo.App.Task.ExportAllAppSettingsTask.Instance.FileDialogFilter;
		}

		protected override IEnumerable<XmlSerializer> GetSerializers(ICmo cmo)
		{
			return new XmlSerializer[1] { Obrotro.CMI.PSE.Cmo.App.Task.ExportAllAppSettingsTask.Instance.Serializer };
		}

		/// <summary>
		/// Expects data to be a Collection of AppCmoBaseState, and returns only the accepted
		/// states. Rejected app names, server names and users are gathered for the error handler.
		/// </summary>
		protected override IList Validate(ICmo cmo, object data, out Obrotro.CMI.PSE.BaseClasses.XmlImportTask.ValidationErrorUIHandler errorHandler)
		{
			AppFolderCmo parent = (AppFolderCmo) cmo;
			Collection<AppCmo.AppCmoBaseState> imports = (Collection<AppCmo.AppCmoBaseState>) data;
			Collection<AppCmo.AppCmoBaseState> states = new Collection<AppCmo.AppCmoBaseState>();
			Collection<string> rejectedApps = new Collection<string>();
			// The COM manager covers the server binding and load evaluator lookups for every
			// imported app.
			using (ComMgr comMgr = new ComMgr())
			{
				List<string> rejectedServers = new List<string>();
				UserVerifier userVerifier = new UserVerifier(parent.Farm);
				foreach (AppCmo.AppCmoBaseState state in imports)
				{
					if (!ValidateAppType(parent.Farm.FarmType, state.AppTypes))
					{
						rejectedApps.Add((string)state.AppName);
						continue;
					}
					state.ParentFolder = parent;
					PrepNames(state);
					// Farm names are compared to decide whether UIDs in the XML can be trusted for
					// this farm.
					rejectedServers.AddRange(PrepServerBindings(
						parent.Farm,
						state.FarmName.Equals(parent.Farm.Name),
						state.ServerBindings,
						new AppCmo.ServerValidator(state),
						comMgr));
					PrepUsers(userVerifier,
						state.Users,
						new ReadOnlyCollection<AppServerBinding>(state.ServerBindings));
					states.Add(state);
				}
				// Create error handler that finalizes user list, and gives warning dialogs.
				userVerifier.ErrorText = CMI.PSE.Core.ServiceManager.Services.ResString.Get(Core.ServiceManager.Resources.PSESubsystem.App, "$WarningUsersNotImported");
				// The delegate runs later and shows the warnings in turn. Because of &&, a No on
				// any dialog stops the rest and returns false. The user part passes when no users
				// were rejected or the user answers Yes.
				errorHandler = delegate()
				{
					return (
						WarnIfNotEmpty(
							parent.Extension,
							new ReadOnlyCollection<string>(rejectedApps),
							"$WarningAppsNotImported") &&
						WarnIfNotEmpty(
							parent.Extension,
							new ReadOnlyCollection<string>(rejectedServers),
							"$WarningServersNotImported") &&
						(userVerifier.RejectedUsers.Count == 0 || userVerifier.ShowError(parent.Extension, CtxButton.Yes | CtxButton.No) == CtxButton.Yes));
				};
			}
			return states;
		}

		/// <summary>
		/// Expects the list returned by Validate, and each state becomes a brand-new app.
		/// </summary>
		protected override void Apply(ICmo cmo, IList imports)
		{
			AppFolderCmo parent = (AppFolderCmo)cmo;
			Collection<AppCmo.AppCmoBaseState> states = imports as Collection<AppCmo.AppCmoBaseState>;
			foreach (AppCmo.AppCmoBaseState state in states)
			{
				AppCmo app = AppCmo.Create(parent, Obrotro.CMI.PSE.Cmo.Farm.FarmCmo.UnitializedUID);
				app.XmlData = state;
				app.Save(AppDataModelMode.Publishing);
			}
		}

		// Private methods for the process of validating and preparing the import.
		#region Validate and Prepare
		private static bool ValidateAppType(Flags<CpsSdk.Common.ProductTypes> farmType, IList<CpsSdk.Common.AppProtocolTypes> appTypes)
		{
			// EtNfuse farms accept any types. Other farms accept only lists made entirely of
			// content types, and an empty list passes. For example, {Content, ICA} is rejected
			// there.
			if (farmType[CpsSdk.Common.ProductTypes.EtNfuse])
			{
				return true;
			}
			foreach (CpsSdk.Common.AppProtocolTypes appType in appTypes)
			{
				if (appType != CpsSdk.Common.AppProtocolTypes.ProtocolAppTypeContent)
				{
					return false;
				}
			}
			return true;
		}

		private static void PrepNames(AppCmo.AppCmoBaseState state)
		{
			// Makes the name unique within the folder, up to 256 characters, and clears the
			// browser name.
			state.AppName = state.ParentFolder.CreateUniqueName(state.AppName, 256);
            state.BrowserName = (string)null;
		}

		private static Collection<string> PrepServerBindings(
			FarmCmo farm,
			bool sameFarm,
			Collection<AppServerBinding> bindings,
			IValidateServersForApp validator,
			ComMgr comMgr)
		{
			Collection<string> rejectedServers = new Collection<string>();
			// Walks backwards so removals do not shift entries not yet visited. Once a server name
			// is rejected, every other binding with that name is dropped without checking it
			// again.
			for (int i = bindings.Count - 1; i >= 0; i--)
			{
				AppServerBinding server = bindings[i];
				if (rejectedServers.Contains(server.ServerName))
				{
					// have already rejected this server
					bindings.Remove(server);
				}
				else if (!PrepServerBinding(farm, sameFarm, validator, server, comMgr))
				{
					// haven't rejected this server before, but do now
					rejectedServers.Add(server.ServerName);
					bindings.Remove(server);
				}
			}
			return rejectedServers;
		}

		/// <summary>
		/// Finds the local server by UID only for the same farm, falling back to the name. It
		/// rejects servers that are missing, lack ChangeAppSettings permission or fail
		/// CanPublishOn. The binding is rewritten to the local farm and UID only after these checks
		/// pass.
		/// </summary>
		[CLSCompliant(false)]
		public static bool PrepServerBinding(FarmCmo farm, bool sameFarm, IValidateServersForApp validator, AppServerBinding server, ComMgr comMgr)
		{
			if (farm == null)
			{
				throw new ArgumentNullException("farm");
			}
			if (server == null)
			{
				throw new ArgumentNullException("server");
			}
			if (validator == null)
			{
				throw new ArgumentNullException("validator");
			}
			// validate server
			ServerCmo serverCmo = null;
			if (sameFarm)
			{
				serverCmo = farm.Servers[server.ServerUid];
			}
			if (serverCmo == null)
			{
				serverCmo = farm.Servers[server.ServerName];
			}
			if (serverCmo == null || !serverCmo.HasPermission(CpsSdk.Common.AdminTask.ChangeAppSettings))
			{
				return false;
			}
			// validate load evaluator
			if (!validator.CanPublishOn(serverCmo))
			{
				return false;
			}
			server.Farm = farm;
			server.ServerUid = serverCmo.UID;
			// A load evaluator UID of zero means none is set. Otherwise it looks the evaluator up
			// by UID on the same farm, then by name. A failed lookup is logged and the evaluator
			// detached, but the binding is still accepted.
			if (server.LoadEvaluatorUid != 0)
			{
				try
				{
					MetaFrameCOM.IMetaFrameLoadEvaluator eval = null;
					if (sameFarm)
					{
						eval = farm.ComFactory.GetLoadEvaluator(comMgr, server.LoadEvaluatorUid);
					}
					if (eval == null)
					{
						eval = farm.ComFactory.GetLoadEvaluator(comMgr, server.LoadEvaluatorName);
					}
					if (eval != null)
					{
						server.AttachEvaluator(eval);
						server.LoadEvaluatorDirty = true;
					}
				}
				catch (Exception e)
				{
					Services.Exception.DumpException(e);
					server.AttachEvaluator(null);
				}
			}
			return true;
		}

		/// <summary>
		/// With no users it returns true at once. With no servers, users are checked without server
		/// names; otherwise against the names of the bound servers. Validate reads the outcome from
		/// verifier.RejectedUsers.
		/// </summary>
		public static bool PrepUsers(UserVerifier verifier, Collection<SimpleUser> users, ReadOnlyCollection<AppServerBinding> servers)
		{
			if (verifier == null)
			{
				throw new ArgumentNullException("verifier");
			}
			if (users.Count == 0)
			{
				// no users to import
				return true;
			}
			if (servers == null || servers.Count == 0)
			{
				return verifier.VerifyUsers(users);
			}
			// validate users for servers
			string[] serverNames = new string[servers.Count];
			for (int i = 0; i < servers.Count; i++)
			{
				serverNames[i] = servers[i].ServerName;
			}
			return verifier.VerifyUsers(serverNames, users);
		}

		// UI helper functions

		public static bool WarnIfNotEmpty(CMIExtension ext, ReadOnlyCollection<string> list, string message)
		{
			if (list.Count == 0)
			{
				return true;
			}
			StringBuilder sb = new StringBuilder();
			foreach (string x in list)
			{
				sb.Append("    ");
				sb.Append(x);
				sb.Append("\n");
			}
			return Obrotro.CMI.PSE.Core.ServiceManager.Services.Message.ShowConfirmWithDetails(ext,
				Obrotro.CMI.PSE.Core.ServiceManager.Resources.PSESubsystem.App,
				message,
				sb.ToString(),
				Obrotro.CMI.PSE.Core.ServiceManager.Services.ResString.GetGlobal("$ProductSuiteName"),
				CtxButton.No);
		}
		#endregion
	}
}
