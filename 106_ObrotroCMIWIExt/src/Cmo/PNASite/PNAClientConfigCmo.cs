using System;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.WIExt.Forms;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.WIExt.Util;
using Obrotro.WI.Configuration;
using Obrotro.WI.Management;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.CmiLib.DiscoveryManager;
using Obrotro.CMI.WIExt.Cmo.GeneralTasks;
using Obrotro.WI.ConfigLibraryImpl.Management;
using System.Xml.Serialization;

namespace Obrotro.CMI.WIExt.Cmo.PNASite
{
	/// <summary>
	/// Tree node for one client configuration file of a site. It keeps only the owning site and the
	/// file name, and reads the configuration from the owner each time it is needed.
	/// </summary>
	public class PNAClientConfigCmo : ICmo2
	{		
		#region members
		/// <summary>
		/// Cached task list, rebuilt by UpdateTasks. Like the framework object, it is left out when
		/// this object is serialized.
		/// </summary>
		[NonSerialized]
		private CollectionOfICmiTask m_CurrentTasks;
		[NonSerialized]
		private Object m_frameworkObject;
		
		private IConfigurableCmo m_Owner;
		private string m_Name;

		public static readonly string DefaultConfigName = "config.xml";
		public const string DefaultConfigBaseName = "config";
		public const string ConfigExtension = ".xml";

		#endregion
		
		#region constructor
		/// <summary>
		///construct the site object
		/// </summary>
		/// <param name="owner">the containing site</param>
		/// <param name="configName">the client config name</param>
		public PNAClientConfigCmo(IConfigurableCmo owner, string configName)
		{
			// The owner must be set before the event subscription below, because ParentSite reads
			// it. A null owner makes the constructor throw there.
			m_Owner = owner;
			m_Name = configName;

			
			//Add event subscription - when the configurable's tasks are invalidated 
			// the client configs should also be invalidated
			ParentSite.TasksChanged += new EventHandler(SiteTasksUpdated);
		}
		#endregion
		#region ICmosMembers		
		/// <summary>Global identifier of the cmo</summary>
		/// <remarks>Built from the owning site's identifier and the client config name</remarks>
		public string GlobalObjectIdentifier
		{
			get
			{
				// For example, owner identifier "S1" and name "a.xml" give
				// "PNAClientConfig:S1:a.xml". A rename changes the identifier.
				return "PNAClientConfig:" + ParentSite.GlobalObjectIdentifier + ":"
					+ this.m_Name;
			}
		}
		
		/// <summary>Not Supported</summary>
		public AlarmState AlarmState
		{
			get
			{
				return AlarmState.NoAlarm;
			}
			set
			{
				//do nothing
			}
		}
		
		
		/// <summary>Supports transient changes</summary>
		public bool IsTransient
		{
			get
			{
				return false; //we don't support transient changes.
			}
		}		
		/// <summary>Not supported, no special active content</summary>
		public bool HasActiveContentControl
		{
			get
			{
				return false;
			}
		}
		
		/// <summary>Does Not support renaming the default config object name</summary>
		public bool CanBeRenamed
		{
			get
			{
				// The match ignores case, so "CONFIG.XML" also counts as the default file and
				// cannot be renamed.
				return !IsDefaultConfigFile();
			}
		}
		
		/// <summary>Not Supported, no special rollovers</summary>
		public CollectionOfIRollOverControl RollOverControls
		{
			get
			{
				return null;
			}
		}

		/// <summary>Not Supported</summary>
		public bool ShowLocalDiscoveryTask
		{
			get { return false; }
		}
		
		#endregion ICmosMembers
		#region 	ICmosMethods	
		/// <summary>not supported</summary>
		public bool HasRollOverControl(out string LocalisedName)
		{
			LocalisedName = null;
			return false;
		}
        
		/// <summary>not supported</summary>
		public IActiveContentControl CreateActiveContentControl(ICmiExtension iCmiExtension, Object activeContentSettings, IActiveContentHost host)
		{
			return null;
		}        

		/// <summary>not supported</summary>
		public UserControl CreateRollOverControl(ICmiExtension extension)
		{
			return null;
		}        
		#endregion ICmosMethods
		#region ICmosProperties
		/// <summary>Name of cmo</summary>
		/// <remarks>The client config name</remarks>
		[CmiDetailColumn(0, 120, "$Column_SiteName")]
		public string Name
		{
			get { return m_Name; }
		}

		/// <summary>Type of cbo </summary>
		/// <remarks>holds static information about the config cmos, including tasks</remarks>
		public ICboType CboType
		{
			get { return PNAClientConfigCmoType.Instance; }
		}

		/// <summary>The localised description of the client config</summary>
		public string LocalisedDescription
		{
			get { return Localizer.Load("CMO_", "$PNAClient_Desc"); }
		}

		/// <summary>The small icon for the client config</summary>
		public System.Drawing.Image SmallIcon
		{
			get { return IconLibrary.GetSmallImage(IconLibrary.ImageID.PNAClientConfig, false); }
		}

		/// <summary>The Large icon for the client config</summary>
		public System.Drawing.Image LargeIcon
		{
			get { return IconLibrary.GetLargeImage(IconLibrary.ImageID.PNAClientConfig, false); }
		}       

		/// <summary>The small icon for the client config (16 colors)</summary>
		public System.Drawing.Image SmallIcon16Colors
		{
			get { return IconLibrary.GetSmallImage(IconLibrary.ImageID.PNAClientConfig, true); }
		}
        
		/// <summary>The Large icon for the client config (16 colors)</summary>
		public System.Drawing.Image LargeIcon16Colors
		{
			get { return IconLibrary.GetLargeImage(IconLibrary.ImageID.PNAClientConfig, true); }
		}        

		/// <summary>Frameworks object</summary>
		/// <remarks>Objects the framework wants to manage and associate with this CBO.</remarks>
		public Object FrameworkObject
		{
			get { return m_frameworkObject; }
			set { m_frameworkObject = value; }
		}

		/// <summary>
		/// Collection of tasks for this client config
		/// </summary>
		public CollectionOfICmiTask Tasks
		{
			get {

				// The list is built on the first read. After that only UpdateTasks or the setter
				// replaces it, so it reflects task visibility at the last rebuild.
				if (m_CurrentTasks == null)
				{
					UpdateTasks();
				}
				
				return m_CurrentTasks; 

			}
			set { m_CurrentTasks = value;}
		}
		#endregion
		#region methods
		/// <summary>
		/// Does a prelimnary validation of the new config name.
		/// Renames the client config if validation succeeds.
		/// </summary>
		/// <param name="newName">new client config name</param>
		/// <returns>true if validation succeeds</returns>
		public bool OnRename(string newName)
		{


			// The validator takes the name by ref and may adjust it. The adjusted value is what
			// gets renamed and stored.
			bool valid = Validator.IsValidClientConfigName(ref newName);
			if (!valid)
			{
				MessageBoxHelper.WarningBox("$LocalSiteTask_InvalidClientConfigName");
			}
			else
			{
				IPNAConfiguration config = (IPNAConfiguration) ParentSite.GetConfiguration(false);
				
				try 
				{
					// m_Name changes only after the owner's rename returns. If that call throws,
					// the old name stays and false is returned.
					ParentSite.RenameClientConfiguration(m_Name, newName);
					m_Name = newName;
				}
				catch // any exeptions are bad- report invalid.
				{
					valid = false;
				}
				
				// Runs whether or not the rename threw.
				ApplyChanges();
			}

			return valid;
		}
		
		/// <summary>
		/// Nothing to roll back
		/// </summary>
		public void OnRenameRollback()
		{
			//nothing to do
		}

		/// <summary>
		/// checks if the config is the default (config.xml) 
		/// of the site, which disallows the user from renaming it.
		/// </summary>
		public bool IsDefaultConfigFile()
		{
			bool isDefault = Name.ToUpper() == DefaultConfigName.ToUpper();
			return isDefault;
		}
		#endregion methods

        #region private properties

		/// <summary>
		/// Return the parent cmo of this client config cmo
		/// </summary>
		public IConfigurableCmo ParentSite
		{
			get
			{
				return this.m_Owner;
			}
		}

		/// <summary>
		/// Calls the parent site to apply changes
		/// </summary>
		/// <returns>True if the changes successfully applied</returns>
		public bool ApplyChanges()
		{
			return this.ParentSite.ApplyChanges();
		}


		/// <summary>
		/// Gets the client configuration of this name from the parent site's PNA configuration,
		/// or null if the parent site has no PNA configuration.
		/// </summary>
		public IPNAClientConfiguration ClientConfiguration
		{
			get
			{
				// If the site's configuration is not a PNA configuration, the "as" cast gives null
				// instead of throwing, and this property returns null.
				IPNAConfiguration parent = ParentSite.GetConfiguration(false) as IPNAConfiguration;
				IPNAClientConfiguration pnaClientConfig = null;
				if (parent != null)
				{
					pnaClientConfig = parent.GetClientConfiguration(m_Name);
				}
				return pnaClientConfig;
			}
		}
		#endregion private properties
		#region private methods
		/// <summary>
		/// Update the Tasks list for the client config
		/// </summary>
		/// <remarks>
		/// Iterate through tasks and use IsVisible method. 
		/// Add visible tasks to the task collection.
		/// </remarks>
		public void UpdateTasks()
		{
			//if this task is visible then add to list
			CollectionOfICmiTask tasks = new CollectionOfICmiTask();
			// Starts from the full task set shared by the type and keeps only the tasks visible
			// for this site and file name. Every entry must implement IPNAClientConfigTask, or the
			// cast throws.
			foreach (ICmiTask item in this.CboType.Tasks)
			{
				IPNAClientConfigTask task = (IPNAClientConfigTask) item;
				if (task.IsVisible(ParentSite.Configurable, this.Name))
				{
					tasks.Add(task);
				}
			}

			Tasks = tasks;
			// Notifies the framework on every rebuild, including the lazy first build from the
			// Tasks getter, so menus and views show the new list.
			this.ParentSite.Extension.Framework.NoteCmoChanged(this,NotificationFlags.Menus | NotificationFlags.Views);
		}

		#region events
		/// <summary>
		/// "Tasks have been updated" event handler from the WI Configurable object
		/// </summary>
		void SiteTasksUpdated(object sender, EventArgs e)
		{
			// Raised by the owning site. Rebuilding here keeps this node's tasks in step when the
			// site's tasks are invalidated.
			UpdateTasks();
		}

		#endregion
		#endregion
	}
}
