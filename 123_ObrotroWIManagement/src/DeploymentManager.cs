/*
 * Declares the contracts for creating sites: an ISiteCreationInfo gathers what a new site needs,
 * and IDeploymentManager turns it into an IConfigurable, while also listing host web sites and the
 * newest version. IWISiteManagement fills itself from a sequence of host names.
 */
using System;
using System.Collections.Generic;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.WI.Management.Provider;


namespace Obrotro.WI.Management
{
    public interface IWebServerSite
    {
        int ID
        {
            get;
        }

        string Description
        {
            get;
        }

    }

    public interface ISiteCreationInfo
    {

        IWebServerSite WebSite
        {
            get;
            set;
        }

        string ApplyChangesURL
        {
            get;
            set;
        }

        string Path
        {
            get;
            set;
        }

        SiteType Type
        {
            get;
            set;
        }

        IConfigurationSource ConfigSource
        {
            get;
            set;
        }
            
        bool MakeDefault
        {
            get;
            set;
        }

        /// <summary>
        /// Valid is the only read-only member here, so its value comes from the implementation, not
        /// from the caller.
        /// </summary>
        bool Valid
        {
            get;
        }

        IAuthPoint AuthPoint
        {
            get;
            set;
        }
    }

    public interface IWISiteManagement
    {
        void PopulateFrom( System.Collections.IEnumerable hostNames );
    }

    public interface IDeploymentManager
    {
        /// <summary>
        /// Any warnings come back through the out parameter alongside the created site.
        /// </summary>
        IConfigurable CreateNewSite( ISiteCreationInfo siteCreationInfo, out string warnings );
        /// <summary>
        /// Takes the same host site and path pair that ChangeWebHosting takes.
        /// </summary>
        string SuggestFullURL( IWebServerSite iisSite, string sitePath );

        bool Inaccessible
        {
            get;
        }

        IVersion LatestVersion
        {
            get;
        }

        System.Collections.IEnumerable WebSites
        {
            get;
        }
    }
}
