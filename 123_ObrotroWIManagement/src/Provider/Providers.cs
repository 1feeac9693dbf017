/*
 * Defines the provider layer behind configurable sites and groups: IConfigurableProvider holds a
 * stored configuration, identity and version, and can save or delete it. ISiteProvider and
 * IGroupProvider extend it; a site provider can create a group provider and report its group, and
 * a group provider lists its site providers. PNA client configurations go through a separate
 * IConfigurablePNAProvider reached from the PNAProvider property.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.WI.Management;
using Obrotro.WI.Management.Deployer;

namespace Obrotro.WI.Management.Provider
{
    public interface IConfigurablePNAProvider
    {
        IEnumerable ClientConfigurations
        {
            get;
        }

        IEnumerable ClientConfigurationNames
        {
            get;
        }

        /// <summary>
        /// Every member here addresses a client configuration by its short name.
        /// </summary>
        IPNAClientConfiguration CreateClientConfig(string shortName);
        void DeleteClientConfig(string shortName);
        void RenameClientConfig(string oldName, string newName);
        void SaveClientConfigs();
        IPNAClientConfiguration GetClientConfiguration(string shortName);

    }

    public interface IConfigurableProvider
    {
        IConfiguration CreateConfiguration();
        void Delete();
        void SaveSiteConfiguration();
        void SaveAllConfigurations();

        IVersion Version
        {
            get;
        }

        SiteType WISiteType
        {
            get;
        }

        SiteTechnology Technology
        {
            get;
        }

        string DisplayName
        {
            get;
            set;
        }

        string UniqueId
        {
            get;
        }

        IAuthPoint AuthPoint
        {
            get;
        }

        bool HasConfiguration
        {
            get;
        }

        IConfiguration SiteConfiguration
        {
            get;
        }

        IConfigurablePNAProvider PNAProvider
        {
            get;
        }

        IConfigurationSource ConfigurationSource
        {
            get;
        }

       /// <summary>
       /// Grouping compatibility is decided for a pair, with the candidate provider passed in.
       /// </summary>
       bool CanBeGroupedWith( IConfigurableProvider candidate );
    }

    public interface ISiteProvider : IConfigurableProvider
    {
        IGroupProvider Group
        {
            get;
        }

        bool CanBeGrouped
        {
            get;
        }

        IGroupProvider CreateGroup(string name);

        string LoginURL
        {
            get;
            set;
        }

        string UpdateURL
        {
            get;
            set;
        }

        string ComponentId
        {
            get;
        }
    }

    public interface IGroupProvider : IConfigurableProvider
    {
        /// <summary>
        /// AddSite and RemoveSite accept any IConfigurableProvider, while SiteProviders is typed as
        /// ISiteProvider, a narrower type than the methods take.
        /// </summary>
        void AddSite( IConfigurableProvider site );

        void RemoveSite( IConfigurableProvider site );

        IList<ISiteProvider> SiteProviders
        {
            get;
        }
    }
}
