using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Resources;
using System.Runtime.CompilerServices;

namespace Obrotro.ObtaNo.Alerts.Properties {
    /// <summary>
    /// Base type for strongly typed resources.
    /// </summary>
    [
        GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0"),
        DebuggerNonUserCode()
    ]
    internal class Alerts {
        private static ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Alerts() {
        }

        /// <summary>
        /// Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [
            EditorBrowsable(EditorBrowsableState.Advanced)
        ]
        internal static ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    ResourceManager temp = new ResourceManager("Obrotro.ObtaNo.Alerts.Properties.Alerts", typeof(Alerts).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Returns the string with the specified name using the resource manager's
        /// <b>ResourceManager.Culture</b> property to obtain the resource culture
        /// used to look up the resource value.
        /// </summary>
        [
            EditorBrowsable(EditorBrowsableState.Advanced)
        ]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        /// Returns the resource value with the specified name using the resource
        /// manager's <b>ResourceManager.Culture</b> property to obtain the resource
        /// culture used to look up the resource value.
        /// </summary>
        internal static string AlertActionBase_LanguageKey {
            get {
                return ResourceManager.GetString("AlertActionBase_LanguageKey", resourceCulture);
            }
        }

        /// <summary>
        /// Returns the resource value with the specified name using the resource
        /// manager's <b>ResourceManager.Culture</b> property to obtain the resource
        /// culture used to look up the resource value.
        /// </summary>
        internal static string AlertActionBase_NameKey {
            get {
                return ResourceManager.GetString("AlertActionBase_NameKey", resourceCulture);
            }
        }

        /// <summary>
        /// Returns the resource value with the specified name using the resource
        /// manager's <b>ResourceManager.Culture</b> property to obtain the resource
        /// culture used to look up the resource value.
        /// </summary>
        internal static string AlertActionBase_QueueDisabled {
            get {
                return ResourceManager.GetString("AlertActionBase_QueueDisabled", resourceCulture);
            }
        }

        /// <summary>
        /// Returns the resource value with the specified name using the resource
        /// manager's <b>ResourceManager.Culture</b> property to obtain the resource
        /// culture used to look up the resource value.
        /// </summary>
        internal static string AlertActionBase_QueueingKey {
            get {
                return ResourceManager.GetString("AlertActionBase_QueueingKey", resourceCulture);
            }
        }

        /// <summary>
        /// Returns the resource value with the specified name using the resource
        /// manager's <b>ResourceManager.Culture</b> property to obtain the resource
        /// culture used to look up the resource value.
        /// </summary>
        internal static string AlertActionBase_QueueMinutes {
            get {
                return ResourceManager.GetString("AlertActionBase_QueueMinutes", resourceCulture);
            }
        }

        /// <summary>
        /// Returns the resource value with the specified name using the resource
        /// manager's <b>ResourceManager.Culture</b> property to obtain the resource
        /// culture used to look up the resource value.
        /// </summary>
        internal static string AlertActionBase_TypeKey {
            get {
                return ResourceManager.GetString("AlertActionBase_TypeKey", resourceCulture);
            }
        }

        /// <summary>
        /// Returns the resource value with the specified name using the resource
        /// manager's <b>ResourceManager.Culture</b> property to obtain the resource
        /// culture used to look up the resource value.
        /// </summary>
        internal static string AlertActionHandler_AlertSourceTestValue {
            get {
                return ResourceManager.GetString("AlertActionHandler_AlertSourceTestValue", resourceCulture);
            }
        }

        /// <summary>
        /// Returns the resource value with the specified name using the resource
        /// manager's <b>ResourceManager.Culture</b> property to obtain the resource
        /// culture used to look up the resource value.
        /// </summary>
        internal static string AlertActionHandler_AlertTextTestValue {
            get {
                return ResourceManager.GetString("AlertActionHandler_AlertTextTestValue", resourceCulture);
            }
        }

        /// <summary>
        /// Returns the resource value with the specified name using the resource
        /// manager's <b>ResourceManager.Culture</b> property to obtain the resource
        /// culture used to look up the resource value.
        /// </summary>
        internal static string AlertActionHandler_AlertTypeDescriptionTestValue {
            get {
                return ResourceManager.GetString("AlertActionHandler_AlertTypeDescriptionTestValue", resourceCulture);
            }
        }

        /// <summary>
        /// Returns the resource value with the specified name using the resource
        /// manager's <b>ResourceManager.Culture</b> property to obtain the resource
        /// culture used to look up the resource value.
        /// </summary>
        internal static string AlertActionHandler_ContextTestValue {
            get {
                return ResourceManager.GetString("AlertActionHandler_ContextTestValue", resourceCulture);
            }
        }

        /// <summary>
        /// Returns the resource value with the specified name using the resource
        /// manager's <b>ResourceManager.Culture</b> property to obtain the resource
        /// culture used to look up the resource value.
        /// </summary>
        internal static string AlertActionHandler_DeptNameTestValue {
            get {
                return ResourceManager.GetString("AlertActionHandler_DeptNameTestValue", resourceCulture);
            }
        }

        /// <summary>
        /// Returns the resource value with the specified name using the resource
        /// manager's <b>ResourceManager.Culture</b> property to obtain the resource
        /// culture used to look up the resource value.
        /// </summary>
        internal static string AlertActionHandler_DeviceNameTestValue {
            get {
                return ResourceManager.GetString("AlertActionHandler_DeviceNameTestValue", resourceCulture);
            }
        }

        /// <summary>
        /// Returns the resource value with the specified name using the resource
        /// manager's <b>ResourceManager.Culture</b> property to obtain the resource
        /// culture used to look up the resource value.
        /// </summary>
        internal static string AlertActionHandler_DomainTestValue {
            get {
                return ResourceManager.GetString("AlertActionHandler_DomainTestValue", resourceCulture);
            }
        }

        /// <summary>
        /// Returns the resource value with the specified name using the resource
        /// manager's <b>ResourceManager.Culture</b> property to obtain the resource
        /// culture used to look up the resource value.
        /// </summary>
        internal static string AlertActionHandler_UserNameTestValue {
            get {
                return ResourceManager.GetString("AlertActionHandler_UserNameTestValue", resourceCulture);
            }
        }

        /// <summary>
        /// Returns the resource value with the specified name using the resource
        /// manager's <b>ResourceManager.Culture</b> property to obtain the resource
        /// culture used to look up the resource value.
        /// </summary>
        internal static string ConcealedPasswordValue {
            get {
                return ResourceManager.GetString("ConcealedPasswordValue", resourceCulture);
            }
        }

        /// <summary>
        /// Returns the resource value with the specified name using the resource
        /// manager's <b>ResourceManager.Culture</b> property to obtain the resource
        /// culture used to look up the resource value.
        /// </summary>
        internal static string EmailAlertAction_AddressKey {
            get {
                return ResourceManager.GetString("EmailAlertAction_AddressKey", resourceCulture);
            }
        }

        /// <summary>
        /// Returns the resource value with the specified name using the resource
        /// manager's <b>ResourceManager.Culture</b> property to obtain the resource
        /// culture used to look up the resource value.
        /// </summary>
        internal static string EmailAlertAction_SubjectKey {
            get {
                return ResourceManager.GetString("EmailAlertAction_SubjectKey", resourceCulture);
            }
        }

        /// <summary>
        /// Returns the resource value with the specified name using the resource
        /// manager's <b>ResourceManager.Culture</b> property to obtain the resource
        /// culture used to look up the resource value.
        /// </summary>
        internal static string EmailAlertActionHandler_OpAlertSubject {
            get {
                return ResourceManager.GetString("EmailAlertActionHandler_OpAlertSubject", resourceCulture);
            }
        }

        /// <summary>
        /// Returns the resource value with the specified name using the resource
        /// manager's <b>ResourceManager.Culture</b> property to obtain the resource
        /// culture used to look up the resource value.
        /// </summary>
        internal static string LaunchProcessAlertAction_CommandLineKey {
            get {
                return ResourceManager.GetString("LaunchProcessAlertAction_CommandLineKey", resourceCulture);
            }
        }

        /// <summary>
        /// Returns the resource value with the specified name using the resource
        /// manager's <b>ResourceManager.Culture</b> property to obtain the resource
        /// culture used to look up the resource value.
        /// </summary>
        internal static string LaunchProcessAlertAction_DomainKey {
            get {
                return ResourceManager.GetString("LaunchProcessAlertAction_DomainKey", resourceCulture);
            }
        }

        /// <summary>
        /// Returns the resource value with the specified name using the resource
        /// manager's <b>ResourceManager.Culture</b> property to obtain the resource
        /// culture used to look up the resource value.
        /// </summary>
        internal static string LaunchProcessAlertAction_PasswordKey {
            get {
                return ResourceManager.GetString("LaunchProcessAlertAction_PasswordKey", resourceCulture);
            }
        }

        /// <summary>
        /// Returns the resource value with the specified name using the resource
        /// manager's <b>ResourceManager.Culture</b> property to obtain the resource
        /// culture used to look up the resource value.
        /// </summary>
        internal static string LaunchProcessAlertAction_ProcessPathKey {
            get {
                return ResourceManager.GetString("LaunchProcessAlertAction_ProcessPathKey", resourceCulture);
            }
        }

        /// <summary>
        /// Returns the resource value with the specified name using the resource
        /// manager's <b>ResourceManager.Culture</b> property to obtain the resource
        /// culture used to look up the resource value.
        /// </summary>
        internal static string LaunchProcessAlertAction_TimeoutKey {
            get {
                return ResourceManager.GetString("LaunchProcessAlertAction_TimeoutKey", resourceCulture);
            }
        }

        /// <summary>
        /// Returns the resource value with the specified name using the resource
        /// manager's <b>ResourceManager.Culture</b> property to obtain the resource
        /// culture used to look up the resource value.
        /// </summary>
        internal static string LaunchProcessAlertAction_TimeoutValueFormat {
            get {
                return ResourceManager.GetString("LaunchProcessAlertAction_TimeoutValueFormat", resourceCulture);
            }
        }

        /// <summary>
        /// Returns the resource value with the specified name using the resource
        /// manager's <b>ResourceManager.Culture</b> property to obtain the resource
        /// culture used to look up the resource value.
        /// </summary>
        internal static string LaunchProcessAlertAction_UserNameKey {
            get {
                return ResourceManager.GetString("LaunchProcessAlertAction_UserNameKey", resourceCulture);
            }
        }

        /// <summary>
        /// Returns the resource value with the specified name using the resource
        /// manager's <b>ResourceManager.Culture</b> property to obtain the resource
        /// culture used to look up the resource value.
        /// </summary>
        internal static string LaunchProcessAlertAction_WorkingDirKey {
            get {
                return ResourceManager.GetString("LaunchProcessAlertAction_WorkingDirKey", resourceCulture);
            }
        }

        /// <summary>
        /// Returns the resource value with the specified name using the resource
        /// manager's <b>ResourceManager.Culture</b> property to obtain the resource
        /// culture used to look up the resource value.
        /// </summary>
        internal static string ScomAlertAction_DomainKey {
            get {
                return ResourceManager.GetString("ScomAlertAction_DomainKey", resourceCulture);
            }
        }

        /// <summary>
        /// Returns the resource value with the specified name using the resource
        /// manager's <b>ResourceManager.Culture</b> property to obtain the resource
        /// culture used to look up the resource value.
        /// </summary>
        internal static string ScomAlertAction_PasswordKey {
            get {
                return ResourceManager.GetString("ScomAlertAction_PasswordKey", resourceCulture);
            }
        }

        /// <summary>
        /// Returns the resource value with the specified name using the resource
        /// manager's <b>ResourceManager.Culture</b> property to obtain the resource
        /// culture used to look up the resource value.
        /// </summary>
        internal static string ScomAlertAction_RmsKey {
            get {
                return ResourceManager.GetString("ScomAlertAction_RmsKey", resourceCulture);
            }
        }

        /// <summary>
        /// Returns the resource value with the specified name using the resource
        /// manager's <b>ResourceManager.Culture</b> property to obtain the resource
        /// culture used to look up the resource value.
        /// </summary>
        internal static string ScomAlertAction_UserNameKey {
            get {
                return ResourceManager.GetString("ScomAlertAction_UserNameKey", resourceCulture);
            }
        }

        /// <summary>
        /// Returns the resource value with the specified name using the resource
        /// manager's <b>ResourceManager.Culture</b> property to obtain the resource
        /// culture used to look up the resource value.
        /// </summary>
        internal static string SnmpAlertAction_CommunityKey {
            get {
                return ResourceManager.GetString("SnmpAlertAction_CommunityKey", resourceCulture);
            }
        }

        /// <summary>
        /// Returns the resource value with the specified name using the resource
        /// manager's <b>ResourceManager.Culture</b> property to obtain the resource
        /// culture used to look up the resource value.
        /// </summary>
        internal static string SnmpAlertAction_DestinationKey {
            get {
                return ResourceManager.GetString("SnmpAlertAction_DestinationKey", resourceCulture);
            }
        }
    }
}
