/*
 * Maps named product features to the server editions and minimum versions that license them. Each
 * static feature is a LicensableFeatureEdition built from a list of EditionVersion values, and it
 * registers itself by name in a shared dictionary exposed as GetByName. A feature is supported
 * when any one of its editions matches. The check runs either through an ISupportEditionChecks
 * model or against a server via ServerSupports, which compares edition names and requires at least
 * the minimum version when one is set.
 */
using System;
using System.Collections.Generic;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CpsSdk;
using Obrotro.CpsSdk.Common;

namespace Obrotro.CMI.PSE.Utils
{
    public abstract class LicensableFeature
    {
        /// <summary>
        /// Every feature name is this prefix plus the feature, e.g.
        /// "LicensableFeature:SnmpSupport"; these strings are the keys in GetByName.
        /// </summary>
        public const string Prefix = "LicensableFeature:";
        public const string ApplicationIsolationName = Prefix + "ApplicationIsolation";
        public const string FileTypeAssociationName = Prefix + "FileTypeAssociation";
        public const string ConnectionLimitsName = Prefix + "ConnectionLimits";
        public const string LoadManagementName = Prefix + "LoadManagement";
        public const string CpuDllOptimisationName = Prefix + "CpuDllOptimisation";
        public const string PreferentialCpuUtilizationName = Prefix + "PreferentialCpuUtilization";
        public const string NoCpuUtilizationName = Prefix + "NoCpuUtilization";
        public const string RaveVideoRemotingName = Prefix + "RaveVideoRemoting";
        public const string ResourceLimitsName = Prefix + "ResourceLimits";
        public const string SnmpSupportName = Prefix + "SnmpSupport";
        public const string SpeedbrowseSmartCompressionName = Prefix + "SpeedbrowseSmartCompression";
        public const string SpeedflashAdvancedSettingsName = Prefix + "SpeedflashAdvancedSettings";
        public const string VirtualIPAddressName = Prefix + "VirtualIPAddress";
        public const string AdministratorAuditLoggingName = Prefix + "AdministratorAuditLogging";
        public const string HealthCheckAgentName = Prefix + "HealthCheckAgent";
        public const string ApplicationStreamingName = Prefix + "ApplicationStreaming";
        public const string ConnectionAccessControlName = Prefix + "ConnectionAccessControl";
        public const string InstallationManagerName = Prefix + "InstallationManager";
        public const string ResourceManagerName = Prefix + "ResourceManager";
        public const string RebootScheduleName = Prefix + "RebootSchedule";
        public const string MinimumSupportedEditionsName = Prefix + "MinimumSupportedEditions";

        /// <summary>
        /// An edition without a version matches any version of that edition; one with a version
        /// sets a minimum, e.g. ENT_30 accepts an ENT server at 3.0 or later.
        /// </summary>
        public static readonly EditionVersion ADV = new EditionVersion("ADV");
        public static readonly EditionVersion ENT = new EditionVersion("ENT");
        public static readonly EditionVersion PLT = new EditionVersion("PLT");
        public static readonly EditionVersion ADV_30 = new EditionVersion("ADV", "3.0");
        public static readonly EditionVersion ENT_30 = new EditionVersion("ENT", "3.0");
        public static readonly EditionVersion ADV_40 = new EditionVersion("ADV", "4.0");
        public static readonly EditionVersion ENT_40 = new EditionVersion("ENT", "4.0");
        public static readonly EditionVersion PLT_40 = new EditionVersion("PLT", "4.0");
        public static readonly EditionVersion ADV_45 = new EditionVersion("ADV", "4.5");
        public static readonly EditionVersion ENT_45 = new EditionVersion("ENT", "4.5");
        public static readonly EditionVersion PLT_45 = new EditionVersion("PLT", "4.5");
        public static readonly EditionVersion ADV_50 = new EditionVersion("ADV", "5.0");
        public static readonly EditionVersion ENT_50 = new EditionVersion("ENT", "5.0");
        public static readonly EditionVersion PLT_50 = new EditionVersion("PLT", "5.0");
        public static readonly EditionVersion SMB = new EditionVersion("SMB");
        public static readonly EditionVersion MMB = new EditionVersion("MMB");
        public static readonly EditionVersion CSS = new EditionVersion("CSS");

        /// <summary>
        /// Must stay declared before the feature fields below. Static initializers run in text
        /// order and each feature's constructor adds itself here, so a later declaration would
        /// still be null at that point. The edition fields must precede the features for the same
        /// reason, or null editions would be stored.
        /// </summary>
        private static Dictionary<string, LicensableFeature> c_instancesByName = new Dictionary<string, LicensableFeature>();

        /// <summary>
        /// The listed editions are alternatives: this feature is supported on PLT at 4.0 or later
        /// or ENT at 4.0 or later, and nothing else.
        /// </summary>
        public static readonly LicensableFeature ApplicationIsolation = 
            new LicensableFeatureEdition(ApplicationIsolationName, PLT_40, ENT_40);

        public static readonly LicensableFeature FileTypeAssociation =
            new LicensableFeatureEdition(FileTypeAssociationName, PLT_40, ENT_30, ADV_30, MMB, SMB, CSS);

        public static readonly LicensableFeature ConnectionLimits =
            new LicensableFeatureEdition(ConnectionLimitsName, PLT_40, ENT_30, ADV_30);

        public static readonly LicensableFeature LoadManagement =
            new LicensableFeatureEdition(LoadManagementName, PLT_40, ENT_30, ADV_30, MMB, SMB);

        public static readonly LicensableFeature CpuDllOptimisation =
            new LicensableFeatureEdition(CpuDllOptimisationName, PLT_40, ENT_40, MMB, SMB);

        /// <summary>
        /// A single entry means only PLT servers at 5.0 or later qualify.
        /// </summary>
        public static readonly LicensableFeature PreferentialCpuUtilization =
            new LicensableFeatureEdition(PreferentialCpuUtilizationName, PLT_50);

        public static readonly LicensableFeature NoCpuUtilization =
            new LicensableFeatureEdition(NoCpuUtilizationName, ENT_50, ADV_50);

        public static readonly LicensableFeature RaveVideoRemoting =
            new LicensableFeatureEdition(RaveVideoRemotingName, PLT_40, ENT_30, ADV_30, SMB);

        public static readonly LicensableFeature ResourceLimits =
            new LicensableFeatureEdition(ResourceLimitsName, PLT_40, ENT_30, ADV_30, MMB, SMB);

        public static readonly LicensableFeature SnmpSupport =
            new LicensableFeatureEdition(SnmpSupportName, PLT_40, ENT_30);

        public static readonly LicensableFeature SpeedbrowseSmartCompression =
            new LicensableFeatureEdition(SpeedbrowseSmartCompressionName, PLT_40, ENT_30, ADV_30, MMB, SMB);

        public static readonly LicensableFeature SpeedflashAdvancedSettings =
            new LicensableFeatureEdition(SpeedflashAdvancedSettingsName, PLT_40, ENT_30, ADV_30, SMB);

        public static readonly LicensableFeature VirtualIPAddress =
            new LicensableFeatureEdition(VirtualIPAddressName, PLT_40, ENT_40, ADV_40);

        public static readonly LicensableFeature AdministratorAuditLogging =
            new LicensableFeatureEdition(AdministratorAuditLoggingName, PLT_45, ENT_45, ADV_45, CSS);

        public static readonly LicensableFeature HealthCheckAgent =
            new LicensableFeatureEdition(HealthCheckAgentName, PLT_45, ENT_45);

        public static readonly LicensableFeature ApplicationStreaming =
            new LicensableFeatureEdition(ApplicationStreamingName, PLT_45, ENT_45, ADV_45, CSS);

        public static readonly LicensableFeature ConnectionAccessControl =
            new LicensableFeatureEdition(ConnectionAccessControlName, PLT_40, ENT_30, ADV_30, CSS);

        public static readonly LicensableFeature InstallationManager =
            new LicensableFeatureEdition(InstallationManagerName, PLT_40, ENT_30);

        public static readonly LicensableFeature ResourceManager =
            new LicensableFeatureEdition(ResourceManagerName, PLT_40, ENT_30);

        public static readonly LicensableFeature RebootSchedule =
            new LicensableFeatureEdition(RebootScheduleName, PLT_40, ENT_40);

        public static readonly LicensableFeature MinimumSupportedEditions = 
            new LicensableFeatureEdition(MinimumSupportedEditionsName, PLT_40, ENT_30, ADV_30, MMB, SMB, CSS);
        

        /// <summary>
        /// Returns the shared dictionary itself, not a copy, keyed by the ...Name constants above.
        /// </summary>
        public static Dictionary<string, LicensableFeature> GetByName 
        {
            get
            {
                return c_instancesByName;
            }
        }

        /// <summary>
        /// Registers the instance under featureName; Dictionary.Add throws on a repeated key, so
        /// each name can belong to one feature only.
        /// </summary>
        protected LicensableFeature(string featureName)
        {
            LicensableFeature.c_instancesByName.Add(featureName, this);
        }

        /// <summary>
        /// Subclasses test support against a data model here, or in the overload below against one
        /// server in a farm with the given product type flags.
        /// </summary>
        abstract internal bool IsSupportedOn(ISupportEditionChecks dataModel);

        abstract internal bool IsSupportedOn(Flags<ProductTypes> farmType, Server cpsServer);

        /// <summary>
        /// Example: for ENT_30 and a server with edition ENT and version "4.5", the edition test
        /// passes, then 4.5 &gt;= 3.0 returns true. Version "2.0" or an empty version returns
        /// false, and a version string System.Version cannot parse throws.
        /// </summary>
        public static bool ServerSupports(Flags<ProductTypes> farmType, Server server, EditionVersion edition)
        {
            // This is a reference comparison, so only the CSS field itself takes this branch. For
            // CSS the server's edition is not compared; the farm flags must include SMB and
            // exclude MMB instead.
            if (edition == CSS)
            {
                // It's a special type of server
                if (!farmType[ProductTypes.SMB] || farmType[ProductTypes.MMB])
                {
                    return false;
                }
            }
            else if (server.ServerInfo.Edition != edition.Edition)
            {
                return false;
            }

            // Edition matches.  Either we don't require a specific version or it must meet the min requirement
            if (edition.Version == null)
            {
                // No minimum version: any server that passed the edition test qualifies, which
                // covers every CSS case that got this far.
                return true;
            }

            // A server must have a valid version
            if (string.IsNullOrEmpty(server.ServerInfo.Version))
            {
                // A versioned edition needs a server version to compare against.
                return false;
            }

            Version serverVersion = new Version(server.ServerInfo.Version);
            return serverVersion >= edition.Version;
        }
    }
}

namespace Obrotro.CMI.PSE.Utils
{
    /// <summary>
    /// The edition list is fixed at construction; its order only decides which edition is tried
    /// first.
    /// </summary>
    public class LicensableFeatureEdition : LicensableFeature
    {
        private List<EditionVersion> m_supportingEditions = new List<EditionVersion>();

        /// <summary>
        /// params lets each feature field list its editions inline; passing none gives a feature
        /// that is never supported.
        /// </summary>
        internal LicensableFeatureEdition(string featureName, params EditionVersion[] editions)
            : base(featureName)
        {
            foreach (EditionVersion edition in editions)
            {
                m_supportingEditions.Add(edition);
            }
        }

        /// <summary>
        /// Returns true as soon as the data model accepts one edition; an empty list returns false.
        /// </summary>
        internal override bool IsSupportedOn(ISupportEditionChecks dataModel)
        {
            foreach (EditionVersion edition in m_supportingEditions)
            {
                if (dataModel.SupportsEdition(edition))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The same any-of rule, applied through ServerSupports. E.g. for ConnectionLimits an ADV
        /// server at 3.0 fails PLT_40 and ENT_30 but matches ADV_30.
        /// </summary>
        internal override bool IsSupportedOn(Flags<ProductTypes> farmType, Server server)
        {
            foreach (EditionVersion edition in m_supportingEditions)
            {
                if (LicensableFeature.ServerSupports(farmType, server, edition))
                {
                    return true;
                }
            }

            return false;
        }
    }
}

namespace Obrotro.CMI.PSE.Utils
{
    /// <summary>
    /// Pairs an edition code with an optional minimum version; with no equality operator defined,
    /// == compares instances by reference.
    /// </summary>
    public class EditionVersion
    {
        private readonly string m_edition;
        private readonly Version m_version;

        /// <summary>
        /// The version text is parsed at once, so a malformed string fails when the static field is
        /// created.
        /// </summary>
        public EditionVersion(string edition, string version)
        {
            m_edition = edition;
            m_version = new Version(version);
        }

        /// <summary>
        /// Leaves Version null, which ServerSupports reads as accepting any version.
        /// </summary>
        public EditionVersion(string edition)
        {
            m_edition = edition;
            m_version = null;
        }

        public string Edition
        {
            get
            {
                return m_edition;
            }
        }

        public Version Version
        {
            get
            {
                return m_version;
            }
        }
    }
}
