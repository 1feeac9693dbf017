/*
 * Alert prototype node: it describes one kind of alert (type GUID, severity, affected object type,
 * knowledge base article) and exposes its configuration variables, enabled state, and the tasks
 * and rollovers an administrator may use. The constructor splits each default configuration key
 * into a variable name and a type, while current values are read from the attached farm's
 * AlertScope.AlertsConfig. Setting Farm, Status or Configurable rebuilds Tasks and
 * RollOverControls from the farm's privileges and raises IAlertPrototypeUpdated. That event also
 * asks the framework to refresh every current alert built from this prototype. Until Farm is set,
 * tasks and rollovers are empty and configuration values cannot be read.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Text;
using System.Reflection;
using System.Resources;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using Obrotro.CMI.CmiLib.Types;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.KnowledgeBaseExtension.Types;
using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Farm;
using Obrotro.CMI.KnowledgeBaseExtension.UI.Rollovers;
using Obrotro.CMI.KnowledgeBaseExtension.Tasks.Alert;

namespace Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.AlertPrototypes 
{
	public class SmaAlertPrototypeCmo : IAlertPrototype, ICmo2, ICmo, ICbo, ICloneable
	{
		#region Constants
		/// <summary>
		/// Splits default configuration keys of the form name~type; for example "Interval~time"
		/// gives the variable Interval with the type time.
		/// </summary>
		public const string SEPERATOR = "~";
		#endregion

		#region Member Variables
		private string m_name;
		private string m_description;
        private string m_goid;
		private Guid   m_articleGuid;
		private Guid   m_alertTypeGuid;
        private object m_frameworkObject;
        private AlarmState m_severity;
        private IKbCboType m_affectedObject;
        private string m_affectedObjectTaskTypeName;
        private ICmiTask m_affectedObjectTask;
        private bool   m_configurable;
        private bool   m_singleton;
        private bool   m_serverAlert;
		private AlertPrototypeStatus m_status;
		private Object m_lock = new Object();
		private Cmo m_farmCmo;
		/// <summary>
		/// Keyed by the combined name~type string and holding the default values.
		/// </summary>
		private NameValueCollection m_defaultConfiguration;
		/// <summary>
		/// Maps each variable name to its type string; its key order sets the argument order in
		/// ConfigStringForRollover.
		/// </summary>
		private NameValueCollection m_variableTypes;
        private CollectionOfICmiTask m_tasks;
        private CollectionOfIRollOverControl m_rollovers;
		#endregion

		#region Construction & Destruction
		public SmaAlertPrototypeCmo(
			string name, 
			Guid   articleGuid, 
			Guid   alertTypeGuid, 
			AlarmState severity, 
			IKbCboType affectedObject, 
			string affectedObjectTaskTypeName, 
			AlertPrototypeStatus   status,
			bool configurable,
            bool singleton,
            bool serverAlert,
			NameValueCollection defaultConfiguration)
		{
			m_name = name;
			m_description = name;
			m_articleGuid = articleGuid;
            m_alertTypeGuid = alertTypeGuid;
			m_defaultConfiguration = defaultConfiguration;
			// defaultConfiguration must not be null, and every key must contain SEPERATOR: without
			// it IndexOf returns -1 and Substring throws. If two keys share a name but have
			// different types, the later type replaces the earlier one.
			m_variableTypes = new NameValueCollection(m_defaultConfiguration.Count);
			foreach(string key in m_defaultConfiguration.Keys)
			{
				int index = key.IndexOf(SEPERATOR);
				string tmpKey = key.Substring(0,index);
				index += SEPERATOR.Length;
				string tmpValue = key.Substring(index, key.Length-index);
				m_variableTypes[tmpKey] = tmpValue;
			}
            // The identifier combines the affected type name when present, the severity and the
            // alert type GUID, e.g. KBALERTPROTOTYPE:MFAPP:<severity>:<guid>, so prototypes that
            // differ in any of these get different identifiers.
            if ( affectedObject != null )
            {
                m_goid = "KBALERTPROTOTYPE:" + affectedObject.Name + ":" + severity.ToString() + ":" + m_alertTypeGuid.ToString();
            }
            else
            {
                m_goid = "KBALERTPROTOTYPE:" + severity.ToString() + ":" + m_alertTypeGuid.ToString();
            }
			m_severity = severity;
			m_affectedObject = affectedObject;
			m_affectedObjectTaskTypeName = affectedObjectTaskTypeName;
			m_status = status;
			m_configurable = configurable;
            m_rollovers = new CollectionOfIRollOverControl();
            m_singleton = singleton;
            m_serverAlert = serverAlert;
            this.m_tasks = new CollectionOfICmiTask();
        }
		#endregion

		#region Public Methods

		public string ObrotroKnowledgeBaseArticle( string[] parameters) 
		{
			string value = ObrotroKnowledgeBaseArticle();
			// A missing article returns null before any substitution happens.
			if (value == null)
				return null;
			return ApplyParameters(value, parameters);
		}

		public string ObrotroKnowledgeBaseArticle() 
		{
			// Articles are string resources in this assembly, named by the upper-case article
			// GUID; GetString returns null when no such entry exists.
			ResourceManager resources = new System.Resources.ResourceManager("Obrotro.CMI.KnowledgeBaseExtension.KBArticles.KBArticles", Assembly.GetExecutingAssembly());	
			resources.IgnoreCase = true;
			string value = null;

			value = resources.GetString(m_articleGuid.ToString().ToUpper());

			return value;
		}

        public void UpdateTasksAndRollovers()
        {
            // Builds new collections and swaps them in, so a caller still holding the old Tasks or
            // RollOverControls keeps an unchanged list.
            CollectionOfICmiTask tasks = new CollectionOfICmiTask();
            CollectionOfIRollOverControl rollovers = new CollectionOfIRollOverControl();
            
            // Relies on enum order: only statuses below GrayedOut get tasks or rollovers. A
            // grayed-out or later status, or a missing farm, leaves both empty.
            if (Status < AlertPrototypeStatus.GrayedOut)
            {
                // The configuration rollover needs only the view privilege, while the tasks below
                // need the manage privilege.
                if (Configurable
                    && m_farmCmo != null
                    && m_farmCmo.AlertScope.AdministratorInformation.HasPrivilege(MetaFrameCOM.MetaFrameAdminPrivilege.METAFRAME_PRIV_VIEW_ALERTS_AND_NOTIFICATIONS))
                {
                    rollovers.Add(new ConfigurationRollover(this));
                }

                if (m_farmCmo != null && m_farmCmo.AlertScope.AdministratorInformation.HasPrivilege(MetaFrameCOM.MetaFrameAdminPrivilege.METAFRAME_PRIV_MANAGE_ALERTS_AND_NOTIFICATIONS))
                {
                    // Enabled offers Disable and Disabled offers Enable; any other status below
                    // GrayedOut gets neither, though Configure may still be added.
                    if (m_status == AlertPrototypeStatus.Enabled)
                    {
                        tasks.Add(DisableAlertTask.Instance);
                    }
                    else if (m_status == AlertPrototypeStatus.Disabled)
                    {
                        tasks.Add(EnableAlertTask.Instance); 
                    }
                    
                    if (Configurable)
                    {
                        tasks.Add(ConfigureAlertTask.Instance);
                    }
                }
            }

            m_tasks = tasks;
            m_rollovers = rollovers;
            // Raised even when nothing changed, so listeners and the framework refresh on every
            // rebuild.
            OnIAlertPrototypeUpdated(EventArgs.Empty);
        }

        public string ConfigStringForRollover
        {
            get
            {
                try
                {
                    // Returns "" for a non-configurable prototype and when the farm has no
                    // AlertsConfig. With no farm at all, the value lookup below throws and the
                    // catch also gives "".
                    if (!m_configurable)
                    {
                        return "";
                    }

                    if (m_farmCmo != null && m_farmCmo.AlertScope.AlertsConfig == null)
                    {
                        return "";
                    }
                    // The format string is looked up by the upper-case alert type GUID, and its
                    // placeholders are numbered in ConfigurationVariables order.
                    string s = Localisation.LocalisedString.Load("KnowledgeCenterExtension_Config_", "$" + m_alertTypeGuid.ToString().ToUpper() + "_Rollover");

                    object[] lokalArgs = new object[ConfigurationVariables.Count];
                    int i=0;
                    foreach (string key in ConfigurationVariables)
                    {
                        // Variables typed time are stored as seconds: a stored "90" is parsed to
                        // 90 and passed as TimePeriod.FromSeconds(90). A value that is not a
                        // number throws, and the whole string becomes "".
                        if (this.GetConfigurationVariableType(key) == "time")
                        {
                            lokalArgs[i++] = TimePeriod.FromSeconds(int.Parse(this.GetConfigurationVariableValue(key)));
                        }
                        else
                        {
                            lokalArgs[i++] = this.GetConfigurationVariableValue(key);
                        }
                    }

                    // A placeholder index beyond the variable count makes string.Format throw,
                    // which the catch turns into "".
                    return string.Format(s, lokalArgs);
                }
                catch (Exception) { }

                return "";
            }
        }

        public string GetConfigurationVariableType(string name)
        {
            // Returns null for an unknown name, as NameValueCollection does.
            return m_variableTypes[name];
        }

        public string GetConfigurationVariableValue(string name)
		{
            // Reads the live value from the farm's AlertsConfig; Farm must be set, otherwise a
            // NullReferenceException is thrown.
            return m_farmCmo.AlertScope.AlertsConfig.GetAlertConfig(m_alertTypeGuid, name);

		}

		public string GetDefaultConfigurationVariableValue(string name)
		{
			string type = m_variableTypes[name];
			// Rebuilds the original key; for example Interval with the type time looks up
			// "Interval~time". An unknown name looks up "name~", which the constructor cannot have
			// created for that name, so the result is null.
			return m_defaultConfiguration[name + SEPERATOR + type];

		}

		public System.Collections.ICollection ConfigurationVariables
		{
			get
			{
				// Keys of the type map, in the order the constructor met them in the defaults.
				return m_variableTypes.Keys;
			}
		}

		public void CopyConfigTo(AlertScope targetScope)
		{
			// Copies only when the target scope knows a prototype with the same alert type GUID.
			if (targetScope.SmaAlertPrototypes[m_alertTypeGuid] != null)
			{
				//Copy Alert status
				if (m_status == AlertPrototypeStatus.Enabled)
				{
					// States other than Enabled and Disabled leave the target's enabled flag
					// untouched.
					targetScope.AlertsConfig.SetAlertEnabled(m_alertTypeGuid, true);
				}
				else if (m_status == AlertPrototypeStatus.Disabled)
				{
					targetScope.AlertsConfig.SetAlertEnabled(m_alertTypeGuid, false);
				}
				//Copy configuration values
				foreach(string name in this.ConfigurationVariables)
				{
					// Values are read from this prototype's own farm, so Farm must be set here
					// too.
					targetScope.AlertsConfig.SetAlertConfig(m_alertTypeGuid, name, this.GetConfigurationVariableValue(name));
				}
			}			
		}

		public ICmiExtension Extension
		{
			get
			{
				if (m_farmCmo != null) 
				{
					return m_farmCmo.AlertScope.CMIExtension;
				}
				else
				{
					return null;
				}
			}
		}

		#endregion

		#region IAlertPrototype Members
        public virtual bool HasObrotroKnowledge
        {
            get { return true; }
        }

        public string KnowledgeBaseArticle
        {
            get 
            { 
                // Passing null strips the markers of the first 20 parameters and keeps their inner
                // default text.
                return ObrotroKnowledgeBaseArticle(null);
            }
        }

        public AlarmState Severity
        {
            get { return m_severity; }
        }

        public ICboType AffectedObjectType
        {
            get { return m_affectedObject; }
        }

        public ICmiTask AffectedObjectTask
        {
            get 
            {
                // A null or empty task type name means there is no linked task.
                if (m_affectedObjectTaskTypeName == null || m_affectedObjectTaskTypeName.Length == 0) 
                {
                    return null;
                }
                // Lazy lookup: only a match is cached, so a miss scans PseTasks again on the next
                // read. For application types, PseTasks is filled by Application.Cmo.ReadPseTasks.
                if (m_affectedObjectTask == null)
                {
                    foreach(ICmiTask task in m_affectedObject.PseTasks)
                    {
                        // Matches the task's full runtime type name without regard to case.
                        if (task.GetType().FullName.ToUpper() == m_affectedObjectTaskTypeName.ToUpper())
                        {
                            m_affectedObjectTask = task;
                            break;
                        }
                    }
                }
                return m_affectedObjectTask;
            }
        }

        public Guid AlertTypeGUID
        {
            get { return m_alertTypeGuid; }
        }

        public void AlertPrototypeChanged()
        {
            OnIAlertPrototypeUpdated(EventArgs.Empty);
        }

        public AlertPrototypeStatus Status
        {
            get
            {
                return m_status;
            }
            set
            {
                // Setting the same value does nothing; a change rebuilds the tasks and raises the
                // update event.
                if (m_status != value)
                {
                    m_status = value;
                    UpdateTasksAndRollovers();
                }
            }
        }

        public bool Configurable
        {
            get
            {
                return m_configurable;
            }
            set
            {
                // Same rule as Status: only a change triggers a rebuild, because Configurable
                // decides both the Configure task and the configuration rollover.
                if (m_configurable != value)
                {
                    m_configurable = value;
                    UpdateTasksAndRollovers();
                }
            }
        }

        public event EventHandler IAlertPrototypeUpdated 
        {
            // The synchronized accessors lock on this instance, which is a different lock from
            // m_lock, the one used when raising the event.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
			{
                m_IAlertPrototypeUpdated += value;
			}
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
			{
                m_IAlertPrototypeUpdated -= value;
			}
        }

        private EventHandler m_IAlertPrototypeUpdated;

        protected virtual void OnIAlertPrototypeUpdated(EventArgs args)
        {
            // Handlers and the framework notification run while m_lock is held, so updates from
            // several threads are delivered one at a time.
            lock (m_lock)
            {
                if (m_IAlertPrototypeUpdated != null)
                {
                    m_IAlertPrototypeUpdated(this, args);
                }

                //Update the CMI because the alert settings have changed.
                if (m_farmCmo != null && m_farmCmo.AlertScope.Alerts != null)
                {
                    {
                        Obrotro.CMI.KnowledgeBaseExtension.Types.Alerts alerts = m_farmCmo.AlertScope.Alerts;
                        if (alerts != null)
                        {
                            CollectionOfICmo tmp = new CollectionOfICmo();
                            // Collects the alerts built from this exact prototype. Equals is not
                            // overridden in this class, so a Clone does not match.
                            foreach (Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Alert.Cmo cmo in alerts.CurrentAlerts)
                            {
                                if (this.Equals(cmo.SmaAlertPrototypeCmo))
                                {
                                    tmp.Add(cmo);
                                }
                            }
                            // Skips the framework call when no alert uses this prototype; when it
                            // does run, it passes PreserveState.
                            if (tmp.Count != 0)
                            {
                                m_farmCmo.AlertScope.CMIExtension.Framework.NoteCmosChanged(tmp, NotificationFlags.PreserveState);
                            }
                        }
                    }
                }
            }
        }


        public bool ServerSpecificAlert
        {
            get
            {
                return m_serverAlert;
            }
        }

        public bool CanBeRenamed
        {
            get { return false; }
        }

        public bool ShowLocalDiscoveryTask
        {
            get { return false; }
        }

        public bool OnRename(string newName)
        {
            return false;
        }

        public void OnRenameRollback()
        {
        }

        public CollectionOfIRollOverControl RollOverControls
        {
            get { return m_rollovers; }
        }

        public UserControl CreateRollOverControl(ICmiExtension extension)
        {
            return null;
        }

        public bool HasRollOverControl(out string LocalisedName)
        {
            LocalisedName = null;
            return false;
        }

        public bool HasActiveContentControl
        {
            get { return false; }
        }

        public IActiveContentControl CreateActiveContentControl(ICmiExtension iCmiExtension, object activeContentSettings, IActiveContentHost host)
        {
            return null;
        }

        public AlarmState AlarmState
        {
            // Prototypes always report Healthy, and the setter discards its value.
            get { return AlarmState.Healthy; }
            set { }
        }

        public bool IsTransient
        {
            get { return false; }
        }

        public string GlobalObjectIdentifier
        {
            get { return m_goid; }
        }

        public CollectionOfICmiTask Tasks
        {
            get { return m_tasks; }
        }

        public string LocalisedDescription
        {
            get { return m_description; }
        }

        public System.Drawing.Image LargeIcon
        {
            get { return null; }
        }

        public System.Drawing.Image SmallIcon16Colors
        {
            get { return null; }
        }

        #endregion

        #region ICmo Members
 
        public string Name
        {
            get { return m_name; }
        }

        public object FrameworkObject
        {
            get { return m_frameworkObject; }
            set { m_frameworkObject = value; }
        }

        public System.Drawing.Image LargeIcon16Colors
        {
            get { return null; }
        }

        public System.Drawing.Image SmallIcon
        {
            get { return null; }
        }

        #endregion

        #region ICbo Members

        public ICboType CboType
        {
            get { return SmaAlertPrototypeCmoType.Instance; }
        }

        public bool Singleton
        {
            get { return m_singleton; }
        }

        public bool ServerAlert
        {
            get { return m_serverAlert; }
        }

        #endregion

        public Farm.Cmo Farm
        {
            get
            {
                return m_farmCmo; 
            }
            set
            {
                // Rebuilds the tasks even when the same farm is assigned again, since privileges
                // come from the farm's AlertScope.
                m_farmCmo = value;
                UpdateTasksAndRollovers();
            }
        }

        /// <summary>
        /// Replaces markers \{Parameter N ... \} for N = 1 up to the parameter count, or up to 20
        /// when parameters is null. With parameters, the whole span including its inner text is
        /// replaced by parameters[N-1], or removed if that entry is null. Without parameters, only
        /// the markers are removed and the inner text stays. Only the first occurrence of each N is
        /// handled.
        /// </summary>
        public static string ApplyParameters(string article, string[] parameters)
        {
            try
            {
                int max=20;
                if (parameters != null)
                {
                    max = parameters.Length;
                }

                for (int i = 0; i < max; i++)
                {
                    // For i = 0 the verbatim format gives \{Parameter 1, because the doubled brace
                    // is an escaped {.
                    string tmpS = string.Format(@"\{{Parameter {0}", i+1);
                    int index = article.IndexOf(tmpS);
                    if (index != -1)
                    {
                        int index2 = article.IndexOf(@"\}", index);
                        if (index2 != -1)
                        {
                            if (parameters == null)
                            {
                                // Removing the closing \} first keeps index valid for the second
                                // Remove. For example, "See \{Parameter 1 server\}" becomes "See
                                // server", while with parameters {"S1"} the other branch yields
                                // "See S1".
                                article = article.Remove(index2, 2);
                                article = article.Remove(index, tmpS.Length);
                            }
                            else
                            {
                                article = article.Remove(index, index2 - index + 2);
                                if ( parameters[i] != null )
                                {
                                    article = article.Insert(index, parameters[i]);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            // Any exception, including one from a null article, is swallowed, and the text as
            // changed so far is returned (null for a null article).
            return article;

        }

        #region ICloneable Members

        public object Clone()
        {
            // The clone is rebuilt through the constructor, so its identifier and variable map are
            // recomputed. It shares the default configuration collection, keeps no Farm or
            // FrameworkObject, and receives the current tasks and rollovers; those rollovers were
            // built for this original prototype.
            SmaAlertPrototypeCmo clone = new SmaAlertPrototypeCmo(this.m_name, this.m_articleGuid, this.m_alertTypeGuid, this.m_severity,
                this.m_affectedObject, this.m_affectedObjectTaskTypeName, this.m_status, this.m_configurable, this.m_singleton, this.m_serverAlert, this.m_defaultConfiguration);
            clone.Tasks.AddRange(this.m_tasks);
            clone.RollOverControls.AddRange(this.m_rollovers);
            return clone;
        }

        #endregion
    }
}
