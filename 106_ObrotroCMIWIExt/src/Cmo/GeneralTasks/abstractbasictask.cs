namespace Obrotro.CMI.WIExt.Cmo.GeneralTasks
{
    using System;
    using System.Collections;
    using System.Collections.Specialized;
    using System.Text;
    using System.Drawing;
    using System.Windows.Forms;

    using Obrotro.CMI.CmiInterface;
    using Obrotro.WI.Management;
    using Obrotro.WI.Configuration;

    using Obrotro.CMI.WIExt.Cmo;
    using Obrotro.CMI.WIExt.Resources;
    using Obrotro.CMI.WIExt.Cmo.Site;
    using Obrotro.CMI.WIExt.Cmo.PNASite;

    /// <summary>
    /// AbstractBasicTask is a common implementation for ICmiTask.
    /// Subclasses can override methods those need to be overriden.
    /// </summary>
    public abstract class AbstractBasicTask : IWIExtTask, ICmiTask2, ICmiTask
    {
        /// <summary>
        /// This separator joins localized submenu names in MenuLocationLocalisedName.
        /// </summary>
        const String CMI_MENUPATH_SEP_STRING = "|";
        /// <summary>
        /// The default priority is 1000 and subclasses replace it. For example,
        /// SpecifyInitialConfigurationTask uses 2290.
        /// </summary>
        int m_priority = 1000;
        String m_nameLocalizeKey = null;
        String m_descriptionLocalizeKey = null;
        /// <summary>
        /// When this key is null, the task is not on the MMC "New" menu and MMCNewMenuName returns
        /// null.
        /// </summary>
        String m_MMCNewMenuNameKey = null;
        bool m_multiSelectAllowed = false;
        bool m_isCommon = false;
        /// <summary>
        /// This stays null with the two-argument constructor. MenuLocationLocalisedName then yields
        /// an empty string.
        /// </summary>
        StringCollection m_menuLocationLocalizeKeys = null;
        /// <summary>
        /// DiscoveryPath builds this on its first read.
        /// </summary>
        StringCollection m_discoveryPath = null;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="nameLocalizeKey">String</param>
        /// <param name="descriptionLocalizeKey">String</param>
        public AbstractBasicTask(String nameLocalizeKey, String descriptionLocalizeKey)
        {
            // The keys are stored unlocalized. Localization with the "Task_" prefix happens on
            // every property read.
            m_nameLocalizeKey = nameLocalizeKey;
            m_descriptionLocalizeKey = descriptionLocalizeKey;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="nameLocalizeKey">String</param>
        /// <param name="descriptionLocalizeKey">String</param>
        /// <param name="menuLocationLocalizeKeys">params string[]</param>
        public AbstractBasicTask(String nameLocalizeKey, String descriptionLocalizeKey, params string[] menuLocationLocalizeKeys)
            : this(nameLocalizeKey, descriptionLocalizeKey)
        {
            // A call with only two arguments resolves to the other constructor. Reaching this one
            // with no extra keys gives an empty collection.
            m_menuLocationLocalizeKeys = new StringCollection();
            // StringCollection.AddRange throws ArgumentNullException if a null array is passed
            // explicitly.
            m_menuLocationLocalizeKeys.AddRange(menuLocationLocalizeKeys);
        }

        #region ICmiTask Members

        #region Task property overrides

        /// <summary>
        /// Localized name of the task
        /// </summary>
        public string LocalisedName
        {
            // The name is not cached, so each read loads the localized string again.
            get { return Localizer.Load("Task_", m_nameLocalizeKey); }
        }
        
        /// <summary>
        /// Localized description of the task
        /// </summary>
        public string LocalisedDescription
        {
            get { return Localizer.Load("Task_", m_descriptionLocalizeKey); }
        }

        /// <summary>
        /// icon for the small display case - only one of this and largeIcon need
        /// be returned. If both are returned, the user gets to pick which view
        /// to use. If only one is returned, then that view form is used.
        /// </summary>
        public Image SmallIcon
        {
            // Neither icon is provided, for any subclass, because these properties are not
            // virtual.
            get { return null; }
        }

        /// <summary>
        /// icon for the large display case - only one of this and smallIcon need
        /// be returned. If both are returned, the user gets to pick which view
        /// to use. If only one is returned, then that view form is used.
        /// </summary>
        public Image LargeIcon
        {
            get { return null; }
        }

        /// <summary>
        /// Whether this task supports multi-selection.
        /// Set this value before returning this task to CMI framework.
        /// Default value is false.
        /// </summary>
        public bool MultiSelectAllowed
        {
            // This is false unless a subclass sets it before handing the task to CMI.
            get { return m_multiSelectAllowed; }
            set { m_multiSelectAllowed = value; }
        }

        /// <summary>
        /// Sets the task common/not, common task is not passed to Activate
        /// </summary>
        public bool CommonTask
        {
            get { return m_isCommon; }
            set { m_isCommon = value; }
        }

        /// <summary>
        /// Gets/Sets the priority. CMI uses this property to sort tasks.
        /// </summary>
        public int TaskPriority
        {
            get { return m_priority; }
            set { m_priority = value; }
        }

        /// <summary>
        /// Localized and tokenized string of the locations to show this task.
        /// E.g. {"path1", "path2"}.  null if it is at upper level group, like Task menu.
        /// </summary>
        public string MenuLocationLocalisedName
        {
            get
            {
                // Example: keys {"A", "B"} give Load("TaskSubMenu_", "A") + "|" +
                // Load("TaskSubMenu_", "B").
                StringBuilder SBbuilder = new StringBuilder();
                
                if (m_menuLocationLocalizeKeys != null)
                {
                    foreach (string menu in m_menuLocationLocalizeKeys)
                    {
                        // The separator only goes between entries, never before the first or after
                        // the last.
                        if (SBbuilder.Length > 0) 
                        {
                            SBbuilder.Append(CMI_MENUPATH_SEP_STRING);
                        }
                        SBbuilder.Append(Localizer.Load("TaskSubMenu_", menu));
                    }
                }

                // With no keys this returns an empty string, not null.
                return SBbuilder.ToString();
            }
        }

        /// <summary>
        /// Localized name of "New xxx" if this task is listed under "Action" MMC menu,
        /// If this is not "New xxx" menu, this should be null
        /// </summary>
        public string MMCNewMenuName
        {
            get
            {
                // A null key yields null, which marks the task as not being on the "New" menu.
                if (m_MMCNewMenuNameKey != null)
                {
                    return Localizer.Load("Task_", m_MMCNewMenuNameKey);
                }
                return null;
            }
        }

        /// <summary>
        /// Type of task. Default is TaskType.Action. Currently only TaskType.Wizard may be specified.
        /// All other types must be specified in the override of this property.
        /// </summary>
        public virtual TaskType TaskType { get { return TaskType.Action; } }

        /// <summary>
        /// for searches, the query string
        /// </summary>
        public ICannedSearch SearchQuery { get { return null; } }

        /// <summary>
        /// for searches, the query operand
        /// </summary>
        public object SearchOperand { get { return null; } }

        /// <summary>
        /// whether the result dialog opens in its own window
        /// </summary>
        public bool OpensInNewWindows { get { return false; } }

        /// <summary>
        /// if the task requires input from the user, this creates the component
        /// that does it.  If user input is not required (which is expected to be rare) then return null.
        /// </summary>
        /// <param name="extension"></param>
        /// <param name="theCmos"></param>
        public virtual UserControl CreateViewControl(ICmiExtension extension, CollectionOfICmo theCmos)
        {
            // The base returns null, meaning no user input control. Subclasses override this when
            // they need one.
            return null;
        }

        #endregion

        #region ICmiActionTask Members

        #region Task action members

        /// <summary>
        /// activate this task, WI CMI extension doesn't use this method.  Just returns null.
        /// Overrides Activate(context, extension, theObjects, path) instead.
        /// </summary>
        /// <param name="context">Obrotro.CMI.WIExt</param>
        /// <param name="extension">object</param>
        /// <param name="theObjects">CollectionOfICmo</param>
        /// <returns>ICmiTask</returns>
        public ICmiTask Activate(object context, ICmiExtension extension, CollectionOfICmo theObjects)
        {
            // This always returns null. The five-argument overload is the one that does the work.
            return null;
        }

        /// <summary>
        /// activate this task, WI CMI extension will use this method instead of the 
        /// Activate(context, extension, theObjects).
        /// </summary>
        public abstract ICmiTask Activate(object context, ICmiExtension extension, CollectionOfICmo theObjects,
            StringCollection path, ICmiFramework2 framework);
        #endregion

        #endregion

        #endregion

        /// <summary>
        /// For the "New xxx" menu in the MMC Actions menu, this is the Key used 
        /// to get localized name for "New xxx" menu.  Set to null if this task
        /// is placed not on "New xxx" menu.
        /// </summary>
        protected String MMCNewMenuLocalizeKey
        {
            get
            {
                return m_MMCNewMenuNameKey;
            }
            set
            {
                m_MMCNewMenuNameKey = value;
            }
        }

        /// <summary>
        /// Extracts sinle Site from a given array if found.
        /// </summary>
        /// <param name="siteCmos">array of ICmo.</param>
        /// <param name="siteCmo">SiteCmo.</param>
        /// <returns>true, if single site Cmo has been found.</returns>
        protected bool ConvertToSingleSite(
            CollectionOfICmo siteCmos,
            out SiteCmo siteCmo)
        {
            // The out parameter is cleared first, so it is null on every false return.
            siteCmo = null;
            if (siteCmos != null && siteCmos.Count > 0)
            {
                // Only the first element is examined. Later elements are ignored, so a multi-item
                // selection can still succeed on its first item.
                siteCmo = siteCmos[0] as SiteCmo;
            }

            return siteCmo != null;
        }

        /// <summary>
        /// Extracts sinle Site from a given array if found.
        /// </summary>
        /// <param name="siteCmos">array of ICmo.</param>
        /// <param name="site">IConfigurableCmo.</param>
        /// <param name="config">IConfiguration.</param>
        /// <returns>true, if single site has been found.</returns>
        protected bool ConvertToSingleSite(
            CollectionOfICmo siteCmos,
            out IConfigurableCmo site,
            out IConfiguration config)
        {
            site = null;
            config = null;
            if (siteCmos != null && siteCmos.Count > 0)
            {
                site = siteCmos[0] as IConfigurableCmo;
                if (site != null)
                {
                    try
                    {
                        // Any exception leaves config null and makes the method return false.
                        config = site.GetConfiguration(true);
                    }
                    catch (Exception e)
                    {
                        // if something wrong while getting configuration data, return null.
                        GC.KeepAlive(e.Message);
                    }
                }
            }

            // On a false return, site can still hold the first Cmo when only loading its
            // configuration failed.
            return site != null && config != null;
        }

        /// <summary>
        /// Extracts single MCM Site and its site configuration (IMCMConfiguration) 
        /// from a given array in site Cmos if found.
        /// </summary>
        /// <param name="siteCmos">array of site Cmos.</param>
        /// <param name="site">IConfigurableCmo.</param>
        /// <param name="mcmConfig">IMCMConfiguration.</param>
        /// <returns>true, if single MCM site (with its configuration) has been found.</returns>
        protected bool ConvertToSingleMCMSite(
            CollectionOfICmo siteCmos,
            out IConfigurableCmo site,
            out IMCMConfiguration mcmConfig)
        {
            IConfiguration config;
            // Site and configuration loading, including exception handling, come from the
            // three-out overload.
            bool found = ConvertToSingleSite(siteCmos, out site, out config);
            // A configuration that is not IMCMConfiguration gives false, while site stays set.
            mcmConfig = config as IMCMConfiguration;

            return found && mcmConfig != null;
        }

        /// <summary>
        /// Extracts single WI Site and its site configuration (IWIConfiguration) 
        /// from a given array in site Cmos if found.
        /// </summary>
        /// <param name="siteCmos">array of site Cmos.</param>
        /// <param name="site">IConfigurableCmo.</param>
        /// <param name="wiConfig">IWIConfiguration.</param>
        /// <returns>true, if single WI site (with its configuration) has been found.</returns>
        protected bool ConvertToSingleWISite(
            CollectionOfICmo siteCmos,
            out IConfigurableCmo site,
            out IWIConfiguration wiConfig)
        {
            IConfiguration config;
            bool found = ConvertToSingleSite(siteCmos, out site, out config);
            // A non-WI configuration gives false, while site stays set.
            wiConfig = config as IWIConfiguration;

            return found && wiConfig != null;
        }

        /// <summary>
        /// Extracts single PNA Site and its site configuration (IPNAConfiguration) 
        /// from a given array in site Cmos if found.
        /// </summary>
        /// <param name="siteCmos">array of site Cmos.</param>
        /// <param name="site">IConfigurableCmo.</param>
        /// <param name="pnaConfig">IPNAConfiguration.</param>
        /// <returns>true, if single PNA site (with its configuration) has been found.</returns>
        protected bool ConvertToSinglePNASite(
            CollectionOfICmo siteCmos,
            out IConfigurableCmo site,
            out IPNAConfiguration pnaConfig)
        {
            IConfiguration config;
            bool found = ConvertToSingleSite(siteCmos, out site, out config);
            // A non-PNA configuration gives false, while site stays set.
            pnaConfig = config as IPNAConfiguration;

            return found && pnaConfig != null;
        }

        /// <summary>
        /// Extracts single PNA Site and its site configuration (IPNAConfiguration) and Client Configuration
        /// from a given array in pna client Cmos if found.
        /// </summary>
        /// <param name="pnaClientCmos">array of pna client Cmos.</param>
        /// <param name="site">IConfigurableCmo.</param>
        /// <param name="siteConfig">IPNAConfiguration.</param>
        /// <param name="clientConfig">IPNAClientConfiguration.</param>
        /// <returns>true, if single PNA site (with its configurations) has been found.</returns>
        protected bool ConvertToSinglePNASite(
            CollectionOfICmo pnaClientCmos,
            out IConfigurableCmo site,
            out IPNAConfiguration siteConfig,
            out IPNAClientConfiguration clientConfig)
        {
            site = null;
            siteConfig = null;
            clientConfig = null;

            if (pnaClientCmos != null && pnaClientCmos.Count > 0)
            {
                PNAClientConfigCmo clientConfigCmo = pnaClientCmos[0] as PNAClientConfigCmo;

                if (clientConfigCmo != null)
                {
                    site = clientConfigCmo.ParentSite;

                    if (site != null)
                    {
                        // Exceptions from GetConfiguration are not caught in this overload, so
                        // they reach the caller. A non-PNA configuration leaves siteConfig null.
                        siteConfig = site.GetConfiguration(true) as IPNAConfiguration;

                        // The client configuration is read only when the parent site exists.
                        clientConfig = clientConfigCmo.ClientConfiguration;
                    }
                }
            }

            // All three outputs must be non-null for true. Partial results can remain in the out
            // parameters.
            return site != null && siteConfig != null && clientConfig != null;
        }


        /// <summary>
        /// Gets the PNA Client Configuration Cmo ad the site in this PNA site..
        /// </summary>
        /// <param name="pnaClientCmos">An array of pna client Cmos.</param>
        /// <param name="site">IConfigurableCmo.</param>
        /// <param name="clientConfigCmo">PNAClientConfigCmo.</param>
        /// <returns>true, if the client configuration Cmo and its site have been found.</returns>
        protected bool ConvertToSinglePNASiteAndClient(
            CollectionOfICmo pnaClientCmos,
            out IConfigurableCmo site,
            out PNAClientConfigCmo clientConfigCmo)
        {
            site = null;
            clientConfigCmo = null;

            if (pnaClientCmos != null && pnaClientCmos.Count > 0)
            {
                // Unlike the other helpers, this one loads no configuration. It checks only the
                // first element and its parent site.
                clientConfigCmo = pnaClientCmos[0] as PNAClientConfigCmo;

                if (clientConfigCmo != null)
                {
                    site = clientConfigCmo.ParentSite;
                }
            }

            return site != null && clientConfigCmo != null;
        }


        /// <summary>
        /// If user has selected alerts, returns the Cmos that raised them.
        /// If user has selected the AppAccess node, returns its remote sites.
        /// Otherwise, returns theObjects.
        /// </summary>
        /// <param name="extension"></param>
        /// <param name="theObjects"></param>
        /// <returns></returns>
        protected CollectionOfICmo GetEffectiveCmos(ICmiExtension extension, CollectionOfICmo theObjects)
        {
            // This returns null, not an empty collection, for a null or empty selection. Callers
            // must test for null.
            if (theObjects == null || theObjects.Count == 0)
            {
                return null;
            }

            CollectionOfICmo effectiveCmos = new CollectionOfICmo();

            // Only the first object decides which branch is taken.
            IAlert2 obj = theObjects[0] as IAlert2;
            if (obj != null)
            {
                // if first object is an IAlert2 then we pick that and get the
                // corresponding one indicated by AlertRaisedBy as they chose a Alert Cmo
                foreach (ICmo cmo in theObjects)
                {
                    // Every selected object must then be an IAlert2. A mixed selection makes this
                    // cast throw InvalidCastException.
                    IAlert2 alert = (IAlert2)cmo;
                    effectiveCmos.Add(alert.AlertRaisedBy);
                }
            }
            else if (theObjects.Count == 1 && theObjects[0] is AppAccess.AppAccessCmo)
            {
                // find cmo whose CMO the tasks is actually for
                // Currently only one of these per store cmo
                CollectionOfCmoTreeNode storesRootNodes = extension.StructuredCmoTreeNodes;
                // The first root node is taken as the status node, so at least one root node must
                // exist.
                CmoTreeNode statusNode = storesRootNodes[0];
                foreach (CmoTreeNode childNode in statusNode.Children)
                {
                    IConfigurableCmo childCmo;
                    // This direct cast requires every child node's Cmo to be an IConfigurableCmo.
                    childCmo = (IConfigurableCmo)childNode.Cmo;

                    IConfigurable childConfigurable;
                    childConfigurable = childCmo.Configurable;

                    // Local sites and children without a configurable are skipped. The result can
                    // be empty, but never null, in this branch.
                    if (childConfigurable != null &&
                        childConfigurable.ConfigurationSource != null &&
                        childConfigurable.ConfigurationSource.Remote)
                    {
                        // if the configurable represents a remote site,
                        // then add to the effective cmos
                        effectiveCmos.Add(childNode.Cmo);
                    }
                }
            }
            else
            {
                // This returns the caller's own collection, so changes to the result also change
                // theObjects.
                effectiveCmos = theObjects;
            }

            return effectiveCmos;
        }

        /// <summary>
        /// If user has selected an alert, returns the corresponding IConfigurable by the alert.
        /// Otherwise, returns theObject's IConfigurable.
        /// </summary>
        /// <param name="extension"></param>
        /// <param name="theObjects"></param>
        /// <param name="state">State to compare with. if null, doesn't compare state.</param>
        /// <returns></returns>
        protected ArrayList GetEffectiveConfigurables(
            ICmiExtension extension, 
            CollectionOfICmo theObjects,
            State? state = null)
        {
            CollectionOfICmo effectiveCmos = GetEffectiveCmos(extension, theObjects);
            ArrayList configurables = new ArrayList();
            // The result is an empty list, never null, for a null or empty selection.
            if (effectiveCmos == null)
            {
                return configurables;
            }
            // convert Cmos into IConfigurable, and exclude configurables that doesn't match state if specified.
            foreach (ICmo cmo in effectiveCmos)
            {
                // A non-IConfigurableCmo in the effective set makes this cast throw.
                IConfigurableCmo s = (IConfigurableCmo)cmo;
                IConfigurable configurable = s.Configurable;

                // With state null every configurable is kept. Otherwise the configurable must be
                // non-null, since its State is read. For example, State.NotFound keeps only
                // not-found sites.
                if (state != null && configurable.State != state)
                {
                    continue;
                }
                configurables.Add(s.Configurable);
            }

            return configurables;
        }

        /// <summary>
        /// gets the parent path from the given path
        /// </summary>
        /// <param name="path"></param>
        protected StringCollection GetParentPath(StringCollection path)
        {
           StringCollection parentPath = new StringCollection();
           
           // This drops the last element: {"a", "b", "c"} becomes {"a", "b"}. A path of zero or
           // one element gives an empty collection, and a null path throws.
           for(int index = 0; index < (path.Count
                                       - 1); 
               ++index)
           {
              parentPath.Add(path[index]);
           }
           
           return parentPath;
        }


        /// <summary>
        /// The discovery path for tasks placed under the root Secure Gateway node in MMC
        /// For now only Total Alert Tasks are places there.
        /// </summary>
        public StringCollection DiscoveryPath
        {
            get
            {
                // The path is built on the first read and the same collection is returned
                // afterwards. A caller that modifies it changes it for every later read.
                if (m_discoveryPath == null)
                {
                    m_discoveryPath = new StringCollection();

                    // add to task migrated-up from obrotro security management
                    //   to let framework discover total alert under Secure Gateway node.
                    m_discoveryPath.Add("CMIEXT:b7a7d03c-e556-48b6-ae45-e0b877349e4f");
                    m_discoveryPath.Add("AppAccess:1");
                }

                return m_discoveryPath;
            }
        }

        /// <summary>
        /// Called from AlertCmo.EvaluateState(..) to check whether the task instance need be shown in the given configurable.
        /// </summary>
        /// <param name="configurable"></param>
        /// <returns></returns>
        public virtual bool IsVisible(IConfigurable configurable)
        {
            // Short-circuiting means Version is only read for a non-null configurable. The base
            // shows tasks only for sites present on the server with a supported version.
            return configurable != null &&
                   configurable.State == State.PresentOnServer &&
                   Obrotro.WI.ConfigLibraryImpl.Management.WIManagement.IsSupportedVersion(configurable.Version);
        }
    }
}
