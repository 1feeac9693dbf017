/*
 * Base of site CMOs that wrap a management IConfigurable for the CMI framework. It owns four alert
 * CMOs, built in CreateAlerts and rebuilt whenever Extension is set. RaiseAlert and ClearAlert
 * change an alert's state under a lock on the instance, then notify the framework. Tasks are
 * computed lazily from CboType.Tasks filtered by each task's IsVisible, and assigning them raises
 * TasksChanged. ApplyChanges saves all provider configurations, retries after stale data if the
 * user agrees, then raises SiteUpdated; ImportSiteConfTask calls it before UpdateTasks.
 */
using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

using SecureString = System.Security.SecureString;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.WIExt.Cmo.Alert;
using Obrotro.CMI.WIExt.Cmo.GeneralTasks;
using Obrotro.CMI.WIExt.Util;
using Obrotro.WI.ConfigLibraryImpl.Management;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.WI.Management.Provider;

namespace Obrotro.CMI.WIExt.Cmo.Site
{
    public abstract class ConfigurableCmo : ICmo2
    {
        // member variables
        protected internal object m_frameworkObject;
        /// <summary>
        /// May be null; several members check for that and fall back to a neutral value such as
        /// NotApplicable, None, null or false.
        /// </summary>
        internal Obrotro.WI.Management.IConfigurable m_Configurable;
        /// <summary>
        /// Null until the Tasks getter or UpdateTasks first fills it.
        /// </summary>
        internal CollectionOfICmiTask m_CurrentTasks;
        protected internal WIExtension m_Extension;

        // The associated Alert CMOs
        protected internal UpgradedAlert m_UpgradedAlert;
        protected internal UnconfiguredAlert m_UnconfiguredAlert;
        protected internal MisconfiguredAlert m_MisconfiguredAlert;
        protected internal ProviderNotFoundAlert m_ProviderNotFoundAlert;

        // alarm management
        private AlarmState m_alarmState = AlarmState.None;

        #region events
        EventHandler taskChanged;
        public event EventHandler TasksChanged {
            // Synchronized accessors lock on this instance, the same monitor that RaiseAlert and
            // ClearAlert take.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { taskChanged += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { taskChanged -= value; }
        }

        EventHandler siteUpdated;
        public event EventHandler SiteUpdated {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { siteUpdated += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { siteUpdated -= value; }
        }
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public ConfigurableCmo(WIExtension wiExtension, Obrotro.WI.Management.IConfigurable configurable)
        {
            m_Extension = wiExtension;
            m_Configurable = configurable;
            // CreateAlerts is virtual, so an override runs here before the derived class's
            // constructor body has run.
            CreateAlerts();
        }

        #region ConfigurableCmo Creation

        /// <summary>
        /// This function creates the Extension specific alert cmo. 
        /// 
        /// This method needs to be overridden based on the Extension being used.
        /// </summary>
        protected virtual void CreateAlerts()
        {
            // Create Alert CMOs - no widgets, no image lists.
            m_UpgradedAlert		    = new UpgradedAlert(m_Extension, this, null, this);
            m_MisconfiguredAlert	= new MisconfiguredAlert(m_Extension, this, null, this);
            m_UnconfiguredAlert	    = new UnconfiguredAlert(m_Extension, this, null, this);
            m_ProviderNotFoundAlert = 
                                      new ProviderNotFoundAlert(m_Extension, this, null, this);
        }
        #endregion

        #region WI & ConfigurableCmo specific methods

        public WIExtension Extension
        {
            get {return m_Extension;}
            set	{
                // The alerts are rebuilt so the new alert CMOs are constructed with the new
                // extension.
                m_Extension = value;
                CreateAlerts();
            }
        }

		#region External state interface
		public Obrotro.WI.Management.IConfigurable Configurable
		{
			get {return m_Configurable;}
		}

		public Cmo.Site.AccessMode AccessMode
		{
			get
			{
                // Example: a 4.1+ site with an access-gateway point yields AccessGateway, and one
                // with another point yields Standard. An older or non-WI configuration stays
                // NotApplicable. An ADFS auth point on the configurable overrides any of these.
                Cmo.Site.AccessMode retVal = Cmo.Site.AccessMode.NotApplicable;

				if (m_Configurable != null && m_Configurable.Provider != null && m_Configurable.Provider.SiteConfiguration != null)
				{
					IWIConfiguration wiConfiguration = m_Configurable.Provider.SiteConfiguration as IWIConfiguration;
					if (wiConfiguration != null && wiConfiguration.Version.MajorMinor.GreaterThanOrEqual(Obrotro.WI.ConfigLibraryImpl.MajorMinorVersion.WI41))
					{
						IAuthenticationConfiguration41 authenticationCfg = (IAuthenticationConfiguration41) wiConfiguration.AuthenticationConfiguration;
						retVal = authenticationCfg.AuthPoint is IAuthPointAG ? Cmo.Site.AccessMode.AccessGateway : Cmo.Site.AccessMode.Standard;
					}
				}

                if (Configurable != null && Obrotro.WI.ConfigLibraryImpl.Authentication.AuthPoint.IsADFS(Configurable.AuthPoint))
					retVal = Obrotro.CMI.WIExt.Cmo.Site.AccessMode.ADFS;

				return retVal;
			}
		}

		public Obrotro.WI.Configuration.SiteTechnology Technology
		{
			get {
				if (m_Configurable == null)
					return Obrotro.WI.Configuration.SiteTechnology.None;
				return m_Configurable.Technology;
			}
		}
        #endregion

        /// <summary>
        /// Gets the link to the current configuration section. Only call in response to a user action,
        /// Exceptions will be thrown if the site is down
        /// </summary>
        /// <param name="reread">Does nothing as of 2.0.3</param>
        public Obrotro.WI.Configuration.IConfiguration GetConfiguration(bool reread)
        {            
            if (m_Configurable != null)
            {
                return m_Configurable.Configuration;
            }
            else
            {
                return null;
            }
        }

        #region Operational methods

        /// <summary>
        /// Perform the details of raising an alert.  Start by setting its state.  Then use the
        /// Extension to notify the Discovery service
        /// </summary>
        /// <param name="alert"></param>
        /// <param name="state"></param>
        internal void RaiseAlert(AlertBaseCmo alert, AlarmState state)
        {
            // The state change and the notification happen under one lock, so concurrent raise and
            // clear calls on this site cannot interleave between them. Without an extension the
            // state still changes, but the framework is not notified.
            lock (this)
            {
                alert.AlarmState = state;
                if (m_Extension != null)
                {
                    m_Extension.Framework.NoteCmoChanged(alert, NotificationFlags.StateChanged);
                }
            }
        }

        /// <summary>
        /// Clear an alert from this parent CMO
        /// </summary>
        /// <param name="alert"></param>
        internal void ClearAlert(AlertBaseCmo alert)
        {
            // A null alert is ignored.
            if (alert != null)
            {
				lock (this)
				{
					alert.AlarmState = AlarmState.None;
					if (m_Extension != null)
					{
						m_Extension.Framework.NoteCmoChanged(alert, NotificationFlags.StateChanged);
					}
				}
			}
        }

		public void UpdateTasks()
		{
			// Ask the Controller to give us the tasks relevant to our current state.
			CollectionOfICmiTask tasks = new CollectionOfICmiTask();
			// Every task in CboType.Tasks has to implement IWIExtTask, otherwise the cast throws
			// InvalidCastException.
			foreach (ICmiTask task in CboType.Tasks)
			{
                IWIExtTask wiTask = (IWIExtTask)task;
				if (wiTask.IsVisible(this.Configurable))
					tasks.Add(wiTask);
			}

			// Assigning through the property rather than the field raises TasksChanged and the
			// framework notification.
			this.Tasks = tasks;
		}		
		
        #endregion

        #region Alert Management
        public void RaiseUpgradedAlert()
        {
            // Upgraded and misconfigured alerts are raised as warnings; unconfigured and
            // provider-not-found alerts are raised as critical.
            RaiseAlert(m_UpgradedAlert, AlarmState.Warning);
        }

        public void ClearUpgradedAlert()
        {
            ClearAlert(m_UpgradedAlert);
        }

        public void RaiseMisconfiguredAlert()
        {
            RaiseAlert(m_MisconfiguredAlert, AlarmState.Warning);
        }

        public void ClearMisconfiguredAlert()
        {
            ClearAlert(m_MisconfiguredAlert);
        }

        public void RaiseUnconfiguredAlert()
        {
            RaiseAlert(m_UnconfiguredAlert, AlarmState.Critical);
        }

        public void ClearUnconfiguredAlert()
        {
            ClearAlert(m_UnconfiguredAlert);
        }

        public void RaiseProviderNotFoundAlert()
        {
            RaiseAlert(m_ProviderNotFoundAlert, AlarmState.Critical);
        }

        public void ClearProviderNotFoundAlert()
        {
            ClearAlert(m_ProviderNotFoundAlert);
        }
        #endregion
        
        #region Global Methods

        /// <summary>
        /// Handle stale data exception for this CMO; update extension's WIDiscoveryController if neccessary.
        /// </summary>
        /// <returns>True if stale data is refreshed</returns>
        public bool HandleStaleDataException()
        {
            // Uses this site's extension, which must be set for the static overload to work.
            return HandleStaleDataException(this.m_Extension);
        }

        /// <summary>
        /// Handle stale data exception for the passed in extension; update extension's WIDiscoveryController if neccessary.
        /// </summary>
        /// <returns>True if stale data is refreshed</returns>
        public static bool HandleStaleDataException(WIExtension extension)
        {
            // Returns true only when the discovery controller repopulates without throwing and the
            // user answers Yes; a failure while repopulating shows a write-failure error and
            // returns false.
            bool result = false;
            try
            {
                extension.WIDiscoveryController.Repopulate();

                // ask the user to try again
                Obrotro.WinFormsControls.Forms.CtxButton button =
                    Obrotro.CMI.WIExt.Util.MessageBoxHelper.YesNoBox("$Discovery_StaleDataYN");
                result = button == Obrotro.WinFormsControls.Forms.CtxButton.Yes;
            }
            catch
            {
                Obrotro.CMI.WIExt.Util.MessageBoxHelper.ErrorBox(
                    "$Discovery_FailedWrite");
                result = false;
            }

            return result;
        }

        #endregion
        #endregion

        #region ICMO
        public bool IsASCVersionCompatible
        {
            get
            {
                bool result = false;
                // Without a configurable the site counts as incompatible, which also makes
                // CanBeRenamed false.
                if (m_Configurable != null)
                {
                    result = WIManagement.IsSupportedVersion(m_Configurable.Version);
                }
                return result;
            }
        }

        public object FrameworkObject 
        {
            get { return m_frameworkObject; }
            set { m_frameworkObject = value; }
        }

        public bool CanBeRenamed
        {
            get { return IsASCVersionCompatible; }
        }

        public abstract bool OnRename(string newName);

        public CollectionOfIRollOverControl RollOverControls { get { return null; } }

        public bool ShowLocalDiscoveryTask { get { return false; } }

        public abstract string GlobalObjectIdentifier { get; }

        public abstract void AsyncPokeWI();
        public void OnRenameRollback()
        {
        }

        public AlarmState AlarmState
        {
            get { return m_alarmState; }
            // This is the CMO's own alarm state, kept apart from the alert CMOs' states that
            // RaiseAlert and ClearAlert change.
            set { m_alarmState = value; }
        }

        public bool HasActiveContentControl { get { return false; } }

        /// <summary>
        /// WI sites are persistent and always returns false
        /// </summary>
        public bool IsTransient { get { return false; } }

        public IActiveContentControl CreateActiveContentControl(ICmiExtension iCmiExtension, object activeContentSettings, IActiveContentHost host)
        {
            return null;
        }

        public virtual System.Windows.Forms.UserControl CreateRollOverControl(ICmiExtension extension) 
        {
            return null;
        }

        public virtual bool HasRollOverControl(out string LocalisedName)
        {
            LocalisedName = null;
            return false;
        }
        #endregion

        #region ICbo
        public abstract ICboType CboType { get; }

        public abstract System.Drawing.Image LargeIcon { get; }

        public abstract System.Drawing.Image LargeIcon16Colors { get; }

        public abstract string LocalisedDescription { get; }

        public CollectionOfICmiTask Tasks
        {
            get 
            {
                // The first read builds the list, which through the setter also raises
                // TasksChanged and a framework notification.
                if (m_CurrentTasks == null) 
                    UpdateTasks();
                return m_CurrentTasks; 
            }
            set 
            {
                m_CurrentTasks = value;
                OnTasksChanged();
            }
        }

        protected virtual void OnTasksChanged()
        {
            if (taskChanged != null)
                taskChanged(this, EventArgs.Empty);

            // Extension.Framework is used without a null check, so Extension must be set before
            // tasks are assigned.
            Extension.Framework.NoteCmoChanged(this,
                NotificationFlags.ActionsChanged |
                NotificationFlags.TooltipChanged);
        }

        public abstract string Name { get; set;}

        public abstract System.Drawing.Image SmallIcon { get; }

        public abstract System.Drawing.Image SmallIcon16Colors { get; }

        public override string ToString()
        {
            return Name;
        }
        #endregion

        #region ICmoComparable
        /// <summary>
        /// Any object that is not an IConfigurableCmo, null included, throws ArgumentException; the
        /// ordering itself comes from ConfigurableSiteComparer.
        /// </summary>
        public int CompareTo(object obj)
        {
            IConfigurableCmo site = obj as IConfigurableCmo;
            int result = 0;
            if (site != null)
            {
                result = ConfigurableSiteComparer.CompareConfigurableSites((IConfigurableCmo)this, site);
            }
            else
            {
                throw new ArgumentException("Not an IConfigurableSite");
            }

            return result;
        }

        public int CompareToCmo(ICmo cmo)
        {
            return CompareTo(cmo);
        }
        #endregion

		public bool ApplyChanges()
		{
            // If the user is not in local farm, we cannot save the configuration.
            if (m_Configurable == null)
            {
                // There is nothing to save, and the call reports success.
                return true;
            }

            bool retry = false;

			//store the current configuration in case the save fails, so we can revert to it
			string oldConfig;
			// This text is taken once, before the first save attempt, and is what every retry
			// imports again.
			m_Configurable.Provider.SiteConfiguration.ExportConfiguration(out oldConfig);

			do
			{
				// Save the settings before 
				try 
				{
					m_Configurable.Provider.SaveAllConfigurations();

                    // Only remote configuration sources are poked after a successful save.
                    if (m_Configurable.Provider != null &&
                        m_Configurable.Provider.ConfigurationSource != null &&
                        m_Configurable.Provider.ConfigurationSource.Remote)
                    {
                        AsyncPokeWI();
                    }
				}
				catch (Obrotro.WI.ConfigLibraryImpl.Management.StaleDataException)
				{
					// If the user agrees, the captured text is imported into the refreshed
					// configuration and continue jumps to the loop test, so the save runs again.
					// If the user declines, retry is false and continue leaves the loop.
					retry = HandleStaleDataException();
					if (retry)
					{
						try
						{
							IConfigurableProvider provider = m_Configurable.Provider;
							Obrotro.WI.Configuration.IConfiguration config = provider.SiteConfiguration;
							config.ImportConfiguration(oldConfig);
						}
						catch
						{

							// A failure while importing the captured text ends the loop without
							// another save.
							Obrotro.CMI.WIExt.Util.MessageBoxHelper.ErrorBox("$Discovery_FailedWrite");
							break;
						}
					}
					continue;

				}
				catch (Exception)
				{
					// Any other exception is reported once, with a message chosen by whether the
					// source is remote, and is not retried.
					if(m_Configurable.ConfigurationSource.Remote)
					{
						Obrotro.CMI.WIExt.Util.MessageBoxHelper.ErrorBox("$Discovery_FailedWrite");
					}
					else
					{
						Obrotro.CMI.WIExt.Util.MessageBoxHelper.ErrorBox("$FailedToSaveLocalConfig");
					}

				}
				break;
			} while (retry) ;
			
			// Now, generate the global event that will help us update all of the properties dialogs.
			if (siteUpdated != null)
			{
				// SiteUpdated fires whatever the outcome: saved, retry declined, or failed.
				EventArgs args = new EventArgs();
				siteUpdated(this, args);
			}

			// The result is true in every case, so callers cannot tell from it whether the save
			// succeeded.
			return true;
		}
	}
}
