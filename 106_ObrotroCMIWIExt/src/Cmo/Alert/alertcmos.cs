namespace Obrotro.CMI.WIExt.Cmo.Alert
{
    using Obrotro.CMI.CmiInterface;

    /// <summary>
    /// DISCOVERY_MISC_ALERT_CMO specific values.
    /// </summary>
    public class DiscoveryMiscAlert : AlertBaseCmo
    {
        /// <summary>
        /// Initializes a new instance of the DiscoveryMisc Alert class.
        /// </summary>
        /// <param name="extension">Obrotro.CMI.WIExt.WIExtension</param>
        /// <param name="target">ICmo</param>
        /// <param name="alertRoot">ICmo</param>
        /// <param name="alertRaisedBy">ICmo</param>
        internal DiscoveryMiscAlert(WIExtension extension, ICmo target, ICmo alertRoot, ICmo alertRaisedBy)
            : base(extension, target, alertRoot, alertRaisedBy, "DISCOVERY_MISC_ALERT:")
        {}

        /// <summary>
        /// Gets the UUID for the Discovery Misc Alert
        /// </summary>
        /// <value>System.Guid</value>
        public override System.Guid AlertTypeGUID
        {
            // The GUID is a static readonly field, so every DiscoveryMiscAlert reports the same
            // value. It is what tells this alert type apart from the others in this file, and each
            // class here uses a different one.
            get { return c_GUID; }
        }

        /// <summary>
        /// Gets the ICboType for the Discovery Misc Alert  
        /// </summary>
        /// <value>ICboType</value>
        public override ICboType CboType
        {
            get { return DiscoveryMiscAlertType.Instance; }
        }

        #region Constants
        /// <summary>
        /// Alert ID
        /// </summary>
        private static readonly System.Guid c_GUID = new System.Guid("{7AB87668-4170-495b-9212-83028A8223D1}");
        #endregion Constants
    }

    /// <summary>
    /// Defines the type for '$DISCOVERY_NOT_ADMIN_ALERT_DETAIL' CMO.
    /// This is a singleton, use the static Instance to get the instance.
    /// </summary>
    public sealed class DiscoveryNotAdminAlertType : AlertTypeBase
    {
        /// <summary>
        /// Constructor.  Register itself automatically.
        /// </summary>
        private DiscoveryNotAdminAlertType() :
            base(typeof(DiscoveryNotAdminAlert), "DiscoveryNotAdminAlert", "$Discovery_NotAdmin")
        { }

        /// <summary>
        /// Gets DiscoveryNotAdmin Alert type instance
        /// </summary>
        /// <returns>DiscoveryNotAdminAlertType</returns>
        public static DiscoveryNotAdminAlertType Instance { get { return s_instance; } }

        /// <summary>
        /// Singleton instance
        /// </summary>
        private static DiscoveryNotAdminAlertType s_instance = new DiscoveryNotAdminAlertType();
    }

    /// <summary>
    /// DiscoveryNotAdminAlert CMO class
    /// </summary>
    public class DiscoveryNotAdminAlert : AlertBaseCmo
    {
        /// <summary>
        /// DiscoveryNotAdminAlert initialization.
        /// </summary>
        /// <param name="extension">Obrotro.CMI.WIExt.WIExtension</param>
        /// <param name="target">ICmo</param>
        /// <param name="alertRoot">ICmo</param>
        /// <param name="alertRaisedBy">ICmo</param>
        internal DiscoveryNotAdminAlert(WIExtension extension, ICmo target, ICmo alertRoot, ICmo alertRaisedBy)
            : base(extension, target, alertRoot, alertRaisedBy, "DISCOVERY_NOT_ADMIN_ALERT:")
        {}

        /// <summary>
        /// UUID for this Cmo
        /// </summary>
        /// <value>System.Guid</value>
        public override System.Guid AlertTypeGUID
        {
            // Every DiscoveryNotAdminAlert returns this one shared value. Giving it the same GUID
            // as another alert class would make the two alert types indistinguishable by
            // AlertTypeGUID.
            get { return c_GUID; }
        }

        /// <summary>
        /// CBO type.
        /// </summary>
        /// <value>ICboType</value>
        public override ICboType CboType
        {
            // DiscoveryNotAdminAlertType adds nothing to m_tasks in its own constructor, so this
            // alert type offers no tasks of its own.
            get { return DiscoveryNotAdminAlertType.Instance; }
        }

        #region Constants
        /// <summary>
        /// Alert ID
        /// </summary>
        private static readonly System.Guid c_GUID = new System.Guid("{419BFE10-63EF-411d-A57B-9080887D90D2}");
        #endregion Constants
    }

    /// <summary>
    /// Defines the type for '$DISCOVERY_NOT_REGISTERED_ALERT_DETAIL' CMO.
    /// This is a singleton, use the static Instance to get the instance.
    /// </summary>
    public sealed class DiscoveryNotRegisteredAlertType : AlertTypeBase
    {
        /// <summary>
        /// Constructor.  Register itself automatically.
        /// </summary>
        private DiscoveryNotRegisteredAlertType() :
            base(typeof(DiscoveryNotRegisteredAlert), "DiscoveryNotRegisteredAlert", "$Discovery_NotRegistered")
        { }

        /// <summary>
        /// Gets DiscoveryNotRegistered Alert type instance
        /// </summary>
        /// <returns>DiscoveryNotRegisteredAlertType</returns>
        public static DiscoveryNotRegisteredAlertType Instance { get { return s_instance; } }

        /// <summary>
        /// Singleton instance
        /// </summary>
        private static DiscoveryNotRegisteredAlertType s_instance = new DiscoveryNotRegisteredAlertType();
    }

    /// <summary>
    /// DiscoveryNotRegisteredAlert CMO class
    /// </summary>
    public class DiscoveryNotRegisteredAlert : AlertBaseCmo
    {
        /// <summary>
        /// DiscoveryNotRegisteredAlert initialization.
        /// </summary>
        /// <param name="extension">Obrotro.CMI.WIExt.WIExtension</param>
        /// <param name="target">ICmo</param>
        /// <param name="alertRoot">ICmo</param>
        /// <param name="alertRaisedBy">ICmo</param>
        internal DiscoveryNotRegisteredAlert(WIExtension extension, ICmo target, ICmo alertRoot, ICmo alertRaisedBy)
            : base(extension, target, alertRoot, alertRaisedBy, "DISCOVERY_NOT_REGISTERED_ALERT:")
        {}

        /// <summary>
        /// UUID for this Cmo
        /// </summary>
        /// <value>System.Guid</value>
        public override System.Guid AlertTypeGUID
        {
            // The GUID is shared by every DiscoveryNotRegisteredAlert and differs from all the
            // other alert classes here.
            get { return c_GUID; }
        }

        /// <summary>
        /// CBO type.
        /// </summary>
        /// <value>ICboType</value>
        public override ICboType CboType
        {
            // Like the not-admin type, DiscoveryNotRegisteredAlertType registers no tasks in its
            // constructor.
            get { return DiscoveryNotRegisteredAlertType.Instance; }
        }

        #region Constants
        /// <summary>
        /// Alert ID
        /// </summary>
        private static readonly System.Guid c_GUID = new System.Guid("{87654A8B-FF93-41df-AF0D-3127B04707DE}");
        #endregion Constants
    }

    /// <summary>
    /// Defines the type for '$MISCONFIGURED_ALERT.CMO' CMO.
    /// This is a singleton, use the static Instance to get the instance.
    /// </summary>
    public sealed class MisconfiguredAlertType : AlertTypeBase
    {
        /// <summary>
        /// Constructor.  Register itself automatically.
        /// </summary>
        private MisconfiguredAlertType()
            : base(typeof(MisconfiguredAlert), "MisconfiguredAlert",
                   "$Misconfigured")
        {
            // add Delete Task only
            m_tasks.Add(WIExt.Cmo.GeneralTasks.DeleteSiteConfTask.InstanceCommonMultiSelect);
        }

        /// <summary>
        /// Gets Misconfigured Alert type instance
        /// </summary>
        /// <returns>MisconfiguredAlertType</returns>
        public static MisconfiguredAlertType Instance { get { return s_instance; } }

        /// <summary>
        /// Singleton instance
        /// </summary>
        private static MisconfiguredAlertType s_instance = new MisconfiguredAlertType();
    }

    /// <summary>
    /// MisconfiguredAlert CMO class
    /// </summary>
    public class MisconfiguredAlert : AlertBaseCmo
    {
        /// <summary>
        /// MisconfiguredAlert initialization.
        /// </summary>
        /// <param name="extension">Obrotro.CMI.WIExt.WIExtension</param>
        /// <param name="target">ICmo</param>
        /// <param name="alertRoot">AlertRoot</param>
        /// <param name="alertRaisedBy">AlertRaiseBy</param>
        internal MisconfiguredAlert(WIExtension extension, ICmo target, ICmo alertRoot, ICmo alertRaisedBy)
            : base(extension, target, alertRoot, alertRaisedBy, "MISCONFIGURED_ALERT:")
        { }

        /// <summary>
        /// UUID for this Cmo
        /// </summary>
        /// <value>System.Guid</value>
        public override System.Guid AlertTypeGUID
        {
            // The same GUID for every misconfigured alert, separate from the unconfigured and
            // upgraded alerts.
            get { return c_GUID; }
        }

        /// <summary>
        /// CBO type.
        /// </summary>
        /// <value>ICboType</value>
        public override ICboType CboType
        {
            // MisconfiguredAlertType registers only the multi-select delete task. A misconfigured
            // site therefore gets no configure or import task from this type, only removal.
            get { return MisconfiguredAlertType.Instance; }
        }

        #region Constants
        /// <summary>
        /// Alert ID
        /// </summary>
        private static readonly System.Guid c_GUID = new System.Guid("{A283D804-5BEA-4353-A986-BC9865A7ED9F}");
        #endregion Constants
    }

    /// <summary>
    /// Defines the type for '$PROVIDER_NOT_FOUND_ALERT_DETAIL' CMO.
    /// </summary>
    public sealed class ProviderNotFoundAlertType : AlertTypeBase
    {
        /// <summary>
        /// The constructor is private, so the static field below holds the only instance. As with
        /// the other alert types, the base receives the alert class, a name and a localize key.
        /// </summary>
        private ProviderNotFoundAlertType() :
            base(typeof(ProviderNotFoundAlert), "ProviderNotFoundAlert", "$ProviderNotFound")
        { }

        /// <summary>
        /// This returns the instance created during type initialization. Nothing in this class
        /// assigns the field again.
        /// </summary>
        public static ProviderNotFoundAlertType Instance { get { return s_instance; } }

        /// <summary>
        /// This runs once when the class is initialized. No tasks are added, so ProviderNotFound
        /// alerts offer none from this type.
        /// </summary>
        private static ProviderNotFoundAlertType s_instance = new ProviderNotFoundAlertType();
    }

    /// <summary>
    /// ProviderNotFoundAlert CMO class.
    /// </summary>
    public class ProviderNotFoundAlert : AlertBaseCmo
    {
        /// <summary>
        /// As with every alert class in this file, a prefix string ending in a colon is passed on,
        /// and each class uses a different one.
        /// </summary>
        internal ProviderNotFoundAlert(WIExtension extension, ICmo target, ICmo alertRoot, ICmo alertRaisedBy) :
            base(extension, target, alertRoot, alertRaisedBy, "PROVIDER_NOT_FOUND_ALERT:")
        { }

        public override System.Guid AlertTypeGUID
        {
            // The GUID is shared by every ProviderNotFoundAlert instance and differs from the
            // other alert classes.
            get { return c_GUID; }
        }

        public override ICboType CboType
        {
            // This ties each alert instance to the one shared type object rather than creating one
            // per alert.
            get { return ProviderNotFoundAlertType.Instance; }
        }

        #region Constants
        /// <summary>
        /// Alert ID
        /// </summary>
        private static readonly System.Guid c_GUID = new System.Guid("{6874AC5A-9F64-43d6-B8C7-B4EDB3CC0A70}");
        #endregion Constants
    }

    /// <summary>
    /// Defines the type for '$UNCONFIGURED_ALERT.CMO' CMO.
    /// This is a singleton, use the static Instance to get the instance.
    /// </summary>
    public sealed class UnconfiguredAlertType : AlertTypeBase
    {
        /// <summary>
        /// Constructor.  Register itself automatically.
        /// </summary>
        private UnconfiguredAlertType()
            : base(typeof(UnconfiguredAlert), "UnconfiguredAlert",
                   "$Unconfigured")
        {
            // SpecifyInitialConfigurationTask.IsVisible only accepts configurables in
            // State.NotFound that have a provider and no parent group. Listing the task here
            // therefore does not make it appear for every unconfigured alert.
            m_tasks.Add(SpecifyInitialConfigurationTask.Instance);
            // The import tasks are added as shared common instances. The type holds them once, not
            // once per alert.
            m_tasks.Add(WIExt.Cmo.GeneralTasks.ImportSiteConfTask.InstanceCommon);
            m_tasks.Add(WIExt.Cmo.PNASite.Task.ImportPNAConfTask.InstanceCommon);
        }

        /// <summary>
        /// Gets UnconfiguredAlertType Alert
        /// </summary>
        /// <returns>UnconfiguredAlertType</returns>
        public static UnconfiguredAlertType Instance { get { return s_instance; } }

        /// <summary>
        /// Singleton instance
        /// </summary>
        private static UnconfiguredAlertType s_instance = new UnconfiguredAlertType();
    }

    /// <summary>
    /// UnconfiguredAlert CMO class
    /// </summary>
    public class UnconfiguredAlert : AlertBaseCmo
    {
        /// <summary>
        /// UnconfiguredAlert initialization.
        /// </summary>
        /// <param name="extension">WIExtension</param>
        /// <param name="target">ICmo</param>
        /// <param name="alertRoot">ICmo</param>
        /// <param name="alertRaisedBy">ICmo</param>
        internal UnconfiguredAlert(WIExtension extension, ICmo target, ICmo alertRoot, ICmo alertRaisedBy)
            : base(extension, target, alertRoot, alertRaisedBy, "UNCONFIGURED_ALERT:")
        { }

        /// <summary>
        /// UUID for this Cmo
        /// </summary>
        public override System.Guid AlertTypeGUID
        {
            // Every unconfigured alert reports this GUID, separate from the misconfigured and
            // upgraded alerts.
            get { return c_GUID; }
        }

        /// <summary>
        /// CBO type.
        /// </summary>
        public override ICboType CboType
        {
            // The tasks listed in UnconfiguredAlertType's constructor belong to this shared type
            // object.
            get { return UnconfiguredAlertType.Instance; }
        }

        #region Constants
        /// <summary>
        /// Alert ID
        /// </summary>
        private static readonly System.Guid c_GUID = new System.Guid("{204B686B-D337-4d94-8BA8-BBA1B955A7EC}");
        #endregion Constants
    }

    /// <summary>
    /// Defines the type for '$UPDATE_URL_UNREACHABLE_ALERT' CMO.
    /// This is a singleton, use the static Instance to get the instance.
    /// </summary>
    public sealed class UpdateUrlUnreachableAlertType : AlertTypeBase
    {
        /// <summary>
        /// Constructor.  Register itself automatically.
        /// </summary>
        private UpdateUrlUnreachableAlertType() :
            base(typeof(UpdateUrlUnreachableAlert), "UpdateURLUnreachableAlert",
                 "$ReloadConfigurationURL_Failed")
        {
            // Both the per-site and the grouped apply-changes tasks are registered for an
            // unreachable update URL.
            m_tasks.Add(WIExt.Cmo.Site.Task.ApplyChangesURLTask.InstanceCommon);
            m_tasks.Add(WIExt.Cmo.Group.Task.GroupedApplyChangesURLTask.InstanceCommon);
        }

        /// <summary>
        /// Gets UpdateURLUnreachableAlert Alert
        /// </summary>
        /// <returns>UpdateUrlUnreachableAlertType</returns>
        public static UpdateUrlUnreachableAlertType Instance { get { return s_instance; } }

        /// <summary>
        /// Singleton instance
        /// </summary>
        private static UpdateUrlUnreachableAlertType s_instance = new UpdateUrlUnreachableAlertType();
    }

    /// <summary>
    /// UpdateUrlUnreachableAlert CMO class.
    /// </summary>
    public class UpdateUrlUnreachableAlert : AlertBaseCmo
    {
        /// <summary>
        /// UpdateURLUnreachableAlert initialization.
        /// </summary>
        /// <param name="extension">Obrotro.CMI.WIExt.WIExtension</param>
        /// <param name="target">ICmo</param>
        /// <param name="alertRoot">ICmo</param>
        /// <param name="alertRaisedBy">ICmo</param>
        internal UpdateUrlUnreachableAlert(WIExtension extension, ICmo target, ICmo alertRoot, ICmo alertRaisedBy)
            : base(extension, target, alertRoot, alertRaisedBy,
                   "UPDATE_URL_UNREACHABLE_ALERT:")
        { }

        /// <summary>
        /// UUID for this Cmo
        /// </summary>
        /// <value>System.Guid</value>
        public override System.Guid AlertTypeGUID
        {
            // The GUID is shared by every UpdateUrlUnreachableAlert and differs from all other
            // alert classes here.
            get { return c_GUID; }
        }

        /// <summary>
        /// CBO type.
        /// </summary>
        /// <value>ICboType</value>
        public override ICboType CboType
        {
            // The type name passed to the base is spelled "UpdateURLUnreachableAlert", with URL in
            // capitals, unlike this class name.
            get { return UpdateUrlUnreachableAlertType.Instance; }
        }

        #region Constants
        /// <summary>
        /// Alert ID
        /// </summary>
        private static readonly System.Guid c_GUID = new System.Guid("{B132667C-7F2B-4318-B3DD-3D08BC34F0CE}");
        #endregion Constants
    }

    /// <summary>
    /// Defines the type for '$UPGRADED_ALERT.CMO' CMO.
    /// This is a singleton, use the static Instance to get the instance.
    /// </summary>
    public sealed class UpgradedAlertType : AlertTypeBase
    {
        /// <summary>
        /// Constructor.  Register itself automatically.
        /// </summary>
        private UpgradedAlertType()
            : base(typeof(UpgradedAlert), "UpgradedAlert", "$Upgraded")
        {
            // CMI sorts tasks by TaskPriority, so the order of these Add calls does not set the
            // menu order.
            m_tasks.Add(WIExt.Cmo.GeneralTasks.UpgradeConfTask.Instance);
            // The same multi-select delete instance is also registered by MisconfiguredAlertType.
            // Changing that instance affects both alert types.
            m_tasks.Add(WIExt.Cmo.GeneralTasks.DeleteSiteConfTask.InstanceCommonMultiSelect);
        }

        /// <summary>
        /// Gets UpgradedAlertType Alert
        /// </summary>
        /// <returns>UpgradedAlertType</returns>
        public static UpgradedAlertType Instance { get { return s_instance; } }

        /// <summary>
        /// Singleton instance
        /// </summary>
        private static UpgradedAlertType s_instance = new UpgradedAlertType();
    }

    /// <summary>
    /// UpgradedAlert CMO class.
    /// </summary>
    public class UpgradedAlert : AlertBaseCmo
    {
        /// <summary>
        /// UpgradedAlert initialization.
        /// </summary>
        /// <param name="extension">WIExtension</param>
        /// <param name="target">ICmo</param>
        /// <param name="alertRoot">ICmo</param>
        /// <param name="alertRaisedBy">ICmo</param>
        internal UpgradedAlert(WIExtension extension, ICmo target, ICmo alertRoot, ICmo alertRaisedBy) :
            base(extension, target, alertRoot, alertRaisedBy, "UPGRADED_ALERT:")
        {}

        /// <summary>
        /// UUID for this Cmo
        /// </summary>
        public override System.Guid AlertTypeGUID
        {
            // Every upgraded alert reports this one GUID, separate from the other alert classes.
            get { return c_GUID; }
        }

        /// <summary>
        /// CBO type.
        /// </summary>
        public override ICboType CboType
        {
            // The upgrade and delete tasks registered in UpgradedAlertType's constructor belong to
            // this shared type object.
            get { return UpgradedAlertType.Instance; }
        }

        #region Constants
        /// <summary>
        ///  Alert ID
        /// </summary>
        private static readonly System.Guid c_GUID = new System.Guid("{EF3BEAFE-DD25-4951-B1CF-6CCDF23A1FBD}");
        #endregion Constants
    }
}
