using System;
using System.Windows.Forms;
using System.Drawing;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Farm;
using Obrotro.CMI.KnowledgeBaseExtension.Localisation;
using Obrotro.CMI.KnowledgeBaseExtension.UI.Rollovers;
using static Obrotro.CMI.KnowledgeBaseExtension.Types.CompanyDatabase;

namespace Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.AlertPrototypes
{
	/// <summary>
	/// This class hides an alert prototype in the MMC interface.
	/// </summary>
	public class PrototypeWrapperCmo : IAlertPrototype, ICmo2, ICmo, ICbo, IDisposable
	{
		/// <summary>
		/// The hidden alert prototype.
		/// </summary>
		private IAlertPrototype m_alertPrototype;
		/// <summary>
		/// The KB Farm object.
		/// </summary>
		private Cmo m_farmCmo;
		/// <summary>
		/// The extension instance.
		/// </summary>
		private CMIExtension m_extension;
		/// <summary>
		/// Returns the inner alert prototype.
		/// </summary>
		public IAlertPrototype InnerAlertPrototype
		{
			get
			{
				return m_alertPrototype;
			}
		}
		/// <summary>
		/// Returns the KB farm object.
		/// </summary>
		public Cmo Farm
		{
			get
			{
				return m_farmCmo;
			}
		}
		/// <summary>
		/// Gets the name of the alert prototype.
		/// </summary>
		[CmiDetailColumn(1, 370, "Property_Name", true)]
		public string Name
		{
			get
			{
				return m_alertPrototype.Name;
			}
		}
		/// <summary>
		/// Returns the default severity of the alert prototype.
		/// </summary>
		public AlarmState Severity
		{
			get
			{
				return m_alertPrototype.Severity;
			}
		}
		/// <summary>
		/// Returns the default severity of the alert prototype in words.
		/// </summary>
		[CmiDetailColumn(2, 75, "Property_Severity", true)]
		public string SeverityColumn
		{
			get
			{
				return LocalisedString.Load("KnowledgeCenterExtension_Config_", "$AlarmStatus_" + Severity.ToString().ToUpper());
			}
		}
		/// <summary>
		/// Returns the status of the alert prototype.
		/// </summary>
		public AlertPrototypeStatus Status
		{
			get
			{
				return m_alertPrototype.Status;
			}
		}
		/// <summary>
		/// Returns the status name of the alert prototype.
		/// </summary>
		[CmiDetailColumn(3, 80, "Property_Status", true)]
		public string StatusColumn
		{
			get
			{
				return GetStatusString(m_alertPrototype.Status);
			}
		}
		/// <summary>
		/// Returns a valid detail column form the "configurable" property.
		/// </summary>
		[CmiDetailColumn(4, 85, "Property_Configurable", true)]
		public string ConfigurableColumn
		{
			get
			{
				return (Configurable ? c_yesString : c_noString);
			}
		}
		/// <summary>
		/// This property returns true if this alert can be configured by MMC user.
		/// </summary>
		public bool Configurable
		{
			get
			{
				return m_alertPrototype.Configurable;
			}
		}
		/// <summary>
		/// Returns a valid detail column from the AffectedObjectType property
		/// </summary>
		[CmiDetailColumn(5, 80, "Property_AlertType", true)]
		public string AlertTypeColumn
		{
			get
			{
                // A prototype with no affected object type shows an empty cell rather than null.
                return (AffectedObjectType != null ? AffectedObjectType.LocalisedName : "");
			}
		}
		/// <summary>
		/// Ths property will return the type of object the alert is aimed at, for example, server, device, application, license server.
		/// </summary>
		public ICboType AffectedObjectType
		{
			get
			{
				return m_alertPrototype.AffectedObjectType;
			}
		}
		/// <summary>
		/// Gets the name and the version number a Obrotro product that generated this prototype
		/// </summary>
		[
		CmiDetailColumn(6, 115, "Property_GeneratedBy", false)
		]
		public string GeneratedBy
		{
			get
			{
				// Null means appears as blank cell
				if (m_alertPrototype.Extension != null)
				{
					// The order of these checks decides the column text. The centre/console
					// product shows its product name. The farm product, or any extension without a
					// product-level CMO, shows its feature name. Any other extension shows the
					// product-level CMO's name.
					if (m_alertPrototype.Extension.ProductId
						== WellKnownProductId.ObrotroCenterOrMMC)
					{
						return m_alertPrototype.Extension.ProductLocalisedName;
					}
					if (m_alertPrototype.Extension.ProductId
						 == WellKnownProductId.Farm
						|| m_alertPrototype.Extension.ProductLevelExtensionCmo == null)
					{
						return m_alertPrototype.Extension.ProductFeatureLocalisedName;
					}
					if (m_alertPrototype.Extension.ProductLevelExtensionCmo != null)
					{
						return m_alertPrototype.Extension.ProductLevelExtensionCmo.Name;
					}
				}
				return null;
			}
		}

		#region Data Members

		/// <summary>
		/// Tasks we support through drill-in and our own tasks
		/// </summary>
		private CollectionOfICmiTask m_tasks = new CollectionOfICmiTask();
		/// <summary>
		/// Rollover controls we support through drill-in
		/// </summary>
		private CollectionOfIRollOverControl m_rollOverControls = new CollectionOfIRollOverControl();

		/// <summary>
		/// Knowledge tasks we append to the hidden alert prototype's tasks
		/// </summary>
		CollectionOfICmiTask m_knowledgeTasks = new CollectionOfICmiTask();
		/// <summary>
		/// Rollover controls we append to the hidden alert prototype's rollover controls.
		/// </summary>
		CollectionOfIRollOverControl m_knowledgeRollOverControls = new CollectionOfIRollOverControl();

		#endregion


		/// <summary>
		/// We hide this alert prototype.
		/// </summary>
		/// <param name="prototype">This alert prototype is hidden from the MMC</param>
		/// <param name="farmCmo">The corresponding farm CMO</param>
		/// <param name="extension">The extensino object</param>
		public PrototypeWrapperCmo(IAlertPrototype prototype,
			Cmo farmCmo,
			CMIExtension extension)
		{
			// All three fields must be set before SetKnowledgeTasksAndRollovers runs, because it
			// reads the farm's company database, the extension's shared tasks and the inner
			// prototype's knowledge flags.
			m_farmCmo = farmCmo;
			m_alertPrototype = prototype;
			m_extension = extension;

			// This creates knowledge tasks and rollovers and updates child tasks and
			// rollovers.
			SetKnowledgeTasksAndRollovers();
			// Update has to follow SetKnowledgeTasksAndRollovers. Update only copies whatever
			// m_knowledgeTasks holds at that moment, so in the other order the knowledge tasks
			// would stay missing until the next update.
			Update(); 

			// Handle knowledge base changes.
			m_alertPrototype.IAlertPrototypeUpdated += 
				new EventHandler(InnerAlertPrototypeUpdated);
			// The database handler is attached only if a company database exists when the wrapper
			// is built. Dispose repeats the same check when it detaches. Both subscriptions keep
			// this wrapper reachable from their sources until Dispose runs.
			if (m_farmCmo.AlertScope.CompanyDatabase != null)
			{
				m_farmCmo.AlertScope.CompanyDatabase.DatabaseConfigurationChanged +=
					new EventHandler(DbConfigurationUpdated); 
			}			
		}

		/// <summary>
		/// We don't want the default constructor accidentally used.
		/// </summary>
		private PrototypeWrapperCmo() {}

		/// <summary>
		/// Static helper to convert the enum to a localised status string.
		/// </summary>
		/// <param name="status">The alert prototype status.</param>
		public static string GetStatusString(AlertPrototypeStatus status)
		{
			// The default branch covers UNKNOWN and also any status value not listed here, so the
			// column always gets a string.
			switch (status)
			{
				case AlertPrototypeStatus.ALERTPROTOTYPE_STATUS_ACTIVE:
					return c_activeString;
				case AlertPrototypeStatus.ALERTPROTOTYPE_STATUS_INACTIVE:
					return c_inactiveString;
				case AlertPrototypeStatus.ALERTPROTOTYPE_STATUS_OP_PENDING:
					return c_operationPendingString;
				case AlertPrototypeStatus.ALERTPROTOTYPE_STATUS_UNAVAILABLE:
					return c_unavailableString;
				default: // AlertPrototypeStatus.ALERTPROTOTYPE_STATUS_UNKNOWN
					return c_unknownString;
			}
		}

		/// <summary>
		/// Updates from the inner object.
		/// </summary>
		public void Update()
		{
			// Replace the tasks recursively.
			CollectionOfICmiTask tasks = new CollectionOfICmiTask();
			CollectionOfIRollOverControl rollovers = new CollectionOfIRollOverControl();
			// Update builds new collections and swaps them in at the end, so Tasks and
			// RollOverControls never expose a half-filled list. Callers that kept the old
			// collections keep the old contents. Inner tasks go through
			// PrototypeWrapperTask.Instance, which returns the same wrapper for the same inner
			// task on every update.
			foreach (ICmiTask task in m_alertPrototype.Tasks)
			{
				tasks.Add(PrototypeWrapperTask.Instance(task));
			}
			// Add the knowledge tasks.
			tasks.AddRange(m_knowledgeTasks);
			// Replace the rollovers.
			if (m_alertPrototype.RollOverControls != null)
			{
				// The inner rollover collection may be null and is skipped. The inner Tasks
				// collection is expected to be non-null here.
				rollovers.AddRange(m_alertPrototype.RollOverControls);
			}
			// Add the knowledge rollovers.
			rollovers.AddRange(m_knowledgeRollOverControls);

			// Inner tasks come first and knowledge tasks after them. Knowledge tasks and rollovers
			// are added as they are, without wrapping.
			m_tasks = tasks;
			m_rollOverControls = rollovers;
		}

		/// <summary>
		/// Private function to find the corresponding icon
		/// </summary>
		private CmiIconLibrary.IconId GetIconId()
		{
			// UNKNOWN is the starting value, so any status not listed below gets the unknown icon.
			CmiIconLibrary.IconId iconId = 
				CmiIconLibrary.IconId.AVAILABLE_ALERT_UNKNOWN;
            switch (m_alertPrototype.Status)
            {
                case AlertPrototypeStatus.ALERTPROTOTYPE_STATUS_ACTIVE:
                    iconId = CmiIconLibrary.IconId.AVAILABLE_ALERT_ACTIVE;
                    break;
                case AlertPrototypeStatus.ALERTPROTOTYPE_STATUS_INACTIVE:
                    iconId = CmiIconLibrary.IconId.AVAILABLE_ALERT_INACTIVE;
                    break;
                case AlertPrototypeStatus.ALERTPROTOTYPE_STATUS_OP_PENDING:
                    iconId = CmiIconLibrary.IconId.AVAILABLE_ALERT_OP_PENDING;
                    break;
                case AlertPrototypeStatus.ALERTPROTOTYPE_STATUS_UNAVAILABLE:
                    iconId = CmiIconLibrary.IconId.AVAILABLE_ALERT_UNAVAILABLE;
                    break;
            }
			return iconId;
		}

		/// <summary>
		/// This function works out the correct set of knowledge center tasks and rollovers
		/// to use based on the KB setup. It overwrites whatever knowledge rollovers and
		/// tasks that were previously defined.
		/// </summary>
		private void SetKnowledgeTasksAndRollovers()
		{
			// Add knowledge tasks.
			CollectionOfICmiTask knowledgeTasks = new CollectionOfICmiTask();
			CollectionOfIRollOverControl knowledgeRollOvers = new CollectionOfIRollOverControl();

			// The display task is shared by vendor knowledge and the company database, and this
			// flag adds it at most once. For example, with vendor knowledge, a configured database
			// and write privileges, the result is tasks {Display, Add} and rollovers {Obrotro,
			// Company}.
			bool displayTaskAlreadyAdded = false;
			if (HasObrotroKnowledge)
			{
				knowledgeTasks.Add(m_extension.DisplayKnowledgeTask);
				displayTaskAlreadyAdded = true;
				// Add knowledge rollovers.
				knowledgeRollOvers.Add(
					new ObrotroKnowledgeBaseRollover(this));
			}
			// Company knowledge needs a non-empty alert type GUID, a database and a set connection
			// string. If any of these is missing, no company rollover or add task is offered.
			if (AlertTypeGUID != Guid.Empty
				&& m_farmCmo.AlertScope.CompanyDatabase != null
				&& m_farmCmo.AlertScope.CompanyDatabase.IsConnectionStringSet)
			{
				if (!displayTaskAlreadyAdded)
				{
					knowledgeTasks.Add(m_extension.DisplayKnowledgeTask);
				}
				knowledgeRollOvers.Add(
					new CompanyKnowledgeBaseRollover(m_extension, this));
				if (m_farmCmo.AlertScope.CompanyDatabase.DBPrivilege ==
					DBPrivileges.WRITEPRIVILEGES)
				{
					// The add task is offered only with write privileges. Read-only access gets
					// the display task and rollover alone.
					knowledgeTasks.Add(m_extension.AddKnowledgeTask);
				}
			}

			// Clear previous knowledge tasks and rollovers;
			m_knowledgeTasks.Clear();
			m_knowledgeRollOverControls.Clear();

			// Assign new knowledge tasks and rollovers.
			m_knowledgeTasks.AddRange(knowledgeTasks);
			m_knowledgeRollOverControls.AddRange(knowledgeRollOvers);
		}

        // The database configuration of the linked CMO has changed and tasks and
        // rollovers must be updated accordingly.
        private void DbConfigurationUpdated(object sender, EventArgs args)
        {
            // Knowledge tasks must be recomputed before Update copies them, and the framework is
            // told only after both steps, so a refresh shows the new task list.
            SetKnowledgeTasksAndRollovers();
            Update(); 
            m_extension.Framework.NoteCmoChanged(this, NotificationFlags.ALL);
        }


		#region Overrides

		/// <summary>
		/// The extension which produced this Control Object. Can be null.
		/// </summary>
		public ICmiExtension Extension
		{
			get
			{
				return m_alertPrototype.Extension;
			}
		}

		/// <summary>
		/// Returns true if Obrotro has an article for this alert and this alert is manageable by this extension.
        /// Returns the value from the inner alert prototype.
		/// </summary>
		public virtual bool HasObrotroKnowledge
		{
			get
			{
				return m_alertPrototype.HasObrotroKnowledge;
			}
		}

		/// <summary>
		/// Referral the Knowledge Base Article Number of the Alert Prototype. Can be null.
		/// </summary>
		public string KnowledgeBaseArticle
		{
			get
			{
				return m_alertPrototype.KnowledgeBaseArticle;
			}
		}

		/// <summary>
		/// Referral the the Alert Type GUID of the Alert Prototype. Could be System.Guid.Empty.
		/// </summary>
		public Guid AlertTypeGUID
		{
			get
			{
				return m_alertPrototype.AlertTypeGUID;
			}
		}

		/// <summary>
		/// Event handled used to reflect inherited IAlertPrototypeUpdated events.
		/// </summary>
		public event EventHandler IAlertPrototypeUpdated;
		/// <summary>
		/// Called when the IAlertPrototypeUpdated event is fired.
		/// </summary>
		/// <param name="args">Empty EventArgs.</param>
		protected virtual void OnIAlertPrototypeUpdated(EventArgs args)
		{
			// Nothing is raised when no listener is attached.
			if (IAlertPrototypeUpdated != null)
			{
				IAlertPrototypeUpdated(this, args);
			}
		}
		/// <summary>
		/// Private handler for the IAlertPrototypeUpdated event.
		/// </summary>
		/// <param name="sender">The alert prototype.</param>
		/// <param name="args">Empty EventArgs.</param>
		private void InnerAlertPrototypeUpdated(object sender, EventArgs args)
		{
			// Only the copies are refreshed here. The knowledge tasks are reused from construction
			// or from the last database configuration change.
			Update();
			// The framework is notified before this wrapper raises its own event, so listeners
			// already see the refreshed Tasks.
			m_extension.Framework.NoteCmoChanged(this, NotificationFlags.ALL);
			OnIAlertPrototypeUpdated(args);
		}

		/// <summary>
		/// Return whether this object can be renamed or not.
		/// </summary>
		public bool CanBeRenamed
		{
			get
			{
				return m_alertPrototype.CanBeRenamed;
			}
		}

		/// <summary>
		/// If IsActiveContentControl options includes an option to show the local discovery
		/// task, return true to enable it. This is useful for showing the detail pages of
		/// extension framework objects.
		/// </summary>
		public bool ShowLocalDiscoveryTask
		{
			get
			{
				return m_alertPrototype.ShowLocalDiscoveryTask;
			}
		}

		/// <summary>
        /// This defers renaming to the Underlying Alert Prototype.</summary>
        ///  <returns>Returns true if Underlying Alert Prototype was successfully 
        ///  renamed. False if unsuccessful.</returns>
		public bool OnRename(string newName)
		{
			return m_alertPrototype.OnRename(newName);
		}

		/// <summary>
		/// This defers the rename roll back to the Underlying
        /// Alert Prototype. The purpose of this is to allow undo of changes.</summary>
		public void OnRenameRollback()
		{
			m_alertPrototype.OnRenameRollback();
		}

        /// <summary>
        /// This is the rollover that the Details pane and tooltips use to show rollover
        /// message to the user.</summary>
        /// <template cref="CollectionOfIRollOverControl">
        /// Element type: <see cref="IRollOverControl"/>
        /// </template>
		public CollectionOfIRollOverControl RollOverControls
		{
			get
			{
				return m_rollOverControls;
			}
		}

		/// <summary>
		/// This creates the control that manages a control-object-specific representation.
		/// </summary>
		/// <param name="extension">The extension.</param>
		/// <returns>Null, we don't want to show the alert prototype rollover.</returns>
		public UserControl CreateRollOverControl(ICmiExtension extension)
		{
			// Don't want Inner Alert Prototype's rollovers.
			return null;
		}

		/// <summary>
		/// Idicate if rollover control should be constructed ornot.
		/// </summary>
		/// <param name="LocalisedName">Always set to null.</param>
		/// <returns>Always false, we don't want the alert prototype rollovers.</returns>
		public bool HasRollOverControl(out string LocalisedName)
		{
			LocalisedName = null;
			return false;
		}

		/// <summary>
		/// Has a custom detail view control.
		/// </summary>
		public bool HasActiveContentControl
		{
			get
			{
				return m_alertPrototype.HasActiveContentControl;
			}
		}

		/// <summary>
		/// Returns the control to display in the MMC detail pane.
		/// </summary>
		/// <param name="iCmiExtension">The extension context for use with discovery
		/// functions.</param>
		/// <param name="activeContentSettings">An object of things specific for each 
		/// particular object's detail page.</param>
		/// <param name="host">The Active Content Control Container asking for your control</param>
		/// <returns>The inner alert prototype's active content control.</returns>
		public IActiveContentControl CreateActiveContentControl(ICmiExtension iCmiExtension, object activeContentSettings, IActiveContentHost host)
		{
			return m_alertPrototype.CreateActiveContentControl(iCmiExtension, activeContentSettings,host);
		}

		/// <summary>
		/// Gets or sets the alarm state of this node.
		/// </summary>
		public AlarmState AlarmState
		{
			get
			{
				// The wrapper always reports no alarm, and the setter discards values. Severity
				// exposes the prototype's default severity instead.
				return AlarmState.ALARM_STATE_NOALARM;
			}
			set
			{
				return;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the CMO can be destroyed when
		/// navigating away from the detail view.
		/// </summary>
		/// <value>Always false.</value>
		public bool IsTransient
		{
			get
			{
				// False keeps the wrapper, with its event subscriptions, alive when the user
				// navigates away from the detail view.
				return false;
			}
		}

		/// <summary>
		/// A string that is globally unique. Used to identify CMO's between the
		/// multiple process
		/// </summary>
		public string GlobalObjectIdentifier
		{
			get
			{
				return m_alertPrototype.GlobalObjectIdentifier;
			}
		}

		/// <summary>
		/// Gets the collection of tasks. Each collection item of ICmiTask.
		/// </summary>
		/// <template cref="CollectionOfICmiTask">
		/// Element type: <see cref="ICmiTask"/>
		/// </template>
		public CollectionOfICmiTask Tasks
		{
			get
			{
				return m_tasks;
			}
		}

		/// <summary>
		/// Gets short text describing this visually hidden CMO.
		/// </summary>
		public string LocalisedDescription
		{
			get
			{
				return m_alertPrototype.LocalisedDescription;
			}
		}

        /// <summary>
		/// This is reserved by the extension if for use in to gain a handle back
		/// into the extension for framework active callbacks.
		/// </summary>
		public object FrameworkObject
		{
			get
			{
				return m_frameworkObject;
			}
			set
			{
				m_frameworkObject = value;
			}
		}
        private object m_frameworkObject;

		/// <summary>
		/// Get large icon for use by lists and to show in the LocalisedDetailText.
		/// </summary>
		public System.Drawing.Image LargeIcon
		{
			get
			{
				// Icons are chosen from the current status on every read, so a status change shows
				// once the framework redraws after NoteCmoChanged.
				return CmiIconLibrary.GetLargeImage(GetIconId(), false);
			}
		}

		/// <summary>
		/// Get large icon for use by lists and to show in the LocalisedDetailText - for
		/// use in 16 colours.
		/// </summary>
		public System.Drawing.Image LargeIcon16Colors
		{
			get
			{
				return CmiIconLibrary.GetLargeImage(GetIconId(), true);
			}
		}

		/// <summary>
		/// Get small icon for use by lists, detail controls and menus.
		/// </summary>
		public System.Drawing.Image SmallIcon
		{
			get
			{
				return CmiIconLibrary.GetSmallImage(GetIconId(), false);
			}
		}

		/// <summary>
		/// Get small icon for use by lists, detail controls and menus - for use in
		/// 16 colours.
		/// </summary>
		public System.Drawing.Image SmallIcon16Colors
		{
			get
			{
				return CmiIconLibrary.GetSmallImage(GetIconId(), true);
			}
		}

		/// <summary>
		/// Returns the CmoType, which describes some constant information about every
		/// instance.
		/// </summary>
		public ICboType CboType 
		{ 
			get
			{
				// Every wrapper shares one type object.
				return PrototypeWrapperCmoType.Instance;
			}
		}

		/// <summary>
		/// Detaches the event handlers of this wrapper.
		/// </summary>
		public void Dispose() 
		{
			// Removal works with a new delegate because delegates compare equal when target and
			// method match. Calling Dispose twice does nothing harmful, since removing an absent
			// handler is a no-op.
			m_alertPrototype.IAlertPrototypeUpdated -= 
				new EventHandler(InnerAlertPrototypeUpdated); 
			if (m_farmCmo.AlertScope.CompanyDatabase != null)
			{
				m_farmCmo.AlertScope.CompanyDatabase.DatabaseConfigurationChanged -=
					new EventHandler(DbConfigurationUpdated); 
			}			
		}
		#endregion

		#region String resources

		/// <summary>
		/// String resource for yes.
		/// </summary>
		static private string c_yesString = LocalisedString.Load("KnowledgeCenterExtension_Global_",
			"$Yes");

		/// <summary>
		/// String resource for no.
		/// </summary>
		static private string c_noString = LocalisedString.Load("KnowledgeCenterExtension_Global_",
			"$No");
		
		/// <summary>
		/// String resource for active Alert Prototype status.
		/// </summary>
		static private string c_activeString = LocalisedString.Load(
			"KnowledgeCenterExtension_Global_",
			"$Active");
		
		/// <summary>
		/// String resource for inactive Alert Prototype status.
		/// </summary>
		static private string c_inactiveString = LocalisedString.Load(
			"KnowledgeCenterExtension_Global_",
			"$Inactive");
		
		/// <summary>
		/// String resource for operation pending Alert Prototype status.
		/// </summary>
		static private string c_operationPendingString = LocalisedString.Load(
			"KnowledgeCenterExtension_Global_",
			"$OperationPending");
		
		/// <summary>
		/// String resource for unavailable Alert Prototype status.
		/// </summary>
		static private string c_unavailableString = LocalisedString.Load(
			"KnowledgeCenterExtension_Global_",
			"$Unavailable");

		/// <summary>
		/// String resource for unknown Alert Prototype status.
		/// </summary>
		static private string c_unknownString = LocalisedString.Load("KnowledgeCenterExtension_Global_",
			"$Unknown");

		#endregion
	}

/// <summary> 
/// This class describes the CMO type of the alert prototype wrapper.
/// </summary>
[Serializable]
public class PrototypeWrapperCmoType : ICboType, System.Runtime.Serialization.ISerializable
{
	/// <summary> Memory cached static instance </summary>
	private static PrototypeWrapperCmoType c_instance;
	
	/// <summary> How to get instance.</summary>
	public static PrototypeWrapperCmoType Instance
	{
		get
		{
			return c_instance;
		}
	}
	static PrototypeWrapperCmoType()
	{
		// Built once in the static constructor, so Instance is never null.
		c_instance = new PrototypeWrapperCmoType();
	}
	
	/// <summary> Serialisation support to replace instance </summary>
	void System.Runtime.Serialization.ISerializable.GetObjectData(
		System.Runtime.Serialization.SerializationInfo info, 
		System.Runtime.Serialization.StreamingContext ctx)
	{
		// Replace with helper for inner class
		info.SetType (typeof (PrototypeWrapperCmoType.SerialisationHelper));
	}

	/// <summary>
	/// Identify this class uniquely by name.
	/// </summary>
	public string Name
	{
		get 
		{
			// This constant identifies the type by name, so changing it makes it a different type.
			return "KBWRAPPERALERTPROTOTYPE";
		}
	}

	/// <summary>
	/// Provide a friendly localised CMO type name.
	/// </summary>
	public string LocalisedName
	{
		get
		{
			return m_localisedName;
		}
	}
	/// <summary> Has detail view task to list individual instances. </summary>
	public bool IsCollection
	{
		get
		{
			return true;
		}
	}

	/// <summary>
	/// Tasks for performing an action on this class of CMO, in general this is a list of
	/// tasks.
	/// </summary>
	public CollectionOfICmiTask Tasks
	{
		get
		{
			return m_allTasks;
		}
	}

	/// <summary>
	/// This is a way of accessing the type of backend objects it is wrapping.
	/// </summary>
	public Type Type
	{
		get
		{
			return typeof(PrototypeWrapperCmo);
		}
	}

	/// <summary>
	/// Private constructor since this is a singleton type only one instance of
	/// PrototypeWrapperCmoType should ever be created(see Instance).
	/// </summary>
	private PrototypeWrapperCmoType()
	{
		// The type carries no tasks of its own; per-object tasks come from each wrapper's Tasks.
		m_allTasks = new CollectionOfICmiTask();
		m_localisedName = LocalisedString.Load("KnowledgeCenterExtension_AlertPrototype_",
			"$CmoTypeLocName");
	}

	/// <summary> Holds the tasks we support. This should be empty on construction.</summary>
	/// <template cref="CollectionOfICmiTask">
	/// Element type: <see cref="ICmiTask"/>
	/// </template>
	private CollectionOfICmiTask m_allTasks;

	/// <summary> Localised class name </summary>
	private string m_localisedName;

	#region Serialisation Helper

	/// <summary> Since this object is a singleton we do not require any
	/// serialisation for it and cause implicit replacement from the singleton
	/// instance on de-serialisation </summary>
	[Serializable]
	private class SerialisationHelper : System.Runtime.Serialization.IObjectReference
	{
		/// <summary>
		/// Deserialisation returns the process singleton instead of a copy, so reference
		/// comparisons with Instance still hold.
		/// </summary>
		public object GetRealObject(System.Runtime.Serialization.StreamingContext ctx)
		{
			// Replace with this singleton object during de-serialisation.
			return PrototypeWrapperCmoType.Instance;
		}

		public SerialisationHelper() {}
	}

	#endregion Serialisation Helper
}
}
