namespace Obrotro.CMI.PSE.Cmo.App.CustomTypes
{
    #region Using directives

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Obrotro.MfcomClient;
    using Obrotro.MfcomClient.WrapperTypes;
    using MetaFrameCOM;

    #endregion Using directives


    #region Classes


    /// <summary>
    /// Represents a collection of <see cref="IMApp"/> objects.
    /// </summary>
    public class IMAppCollection : ReadOnlyCollection<IMApp>
    {
        /// <summary>
        /// Initialize a new instance of the <see cref="IMAppCollection"/> class using the specified list.
        /// </summary>
        public IMAppCollection(IList<IMApp> list)
            : base(list)
        { }


        /// <summary>
        /// Gets the entry at the specified application name from the collection. 
        /// </summary>
        /// <param name="appName">The name of the application to retrieve. </param>
        /// <returns>The application at the specified name, or null if the application cannot be found. </returns>
        public IMApp this[string appName]
        {
            get
            {
                // Linear scan that returns the first match. The comparison is ordinal and
                // case-sensitive.
                foreach (IMApp app in this)
                {
                    if (app.Name == appName)
                    {
                        return app;
                    }
                }

                return null;
            }
        }
    }



    /// <summary>
    /// Represents an application, in the context of the web client.
    /// </summary>
    public class IMApp
    {
        /// <summary>
        /// Initialize a new instance of the <see cref="IMApp"/> class.
        /// </summary>
        /// <param name="comFactory">The MFCOM factory object.</param>
        /// <param name="imApp">The web client oriented <see cref="IMetaFrameIMApp"/> object.</param>
        [CLSCompliant(false)]
        public IMApp(IComFactory comFactory, MetaFrameIMApp imApp)
        {
            // Only imApp is checked. comFactory is used below without a check.
            if (imApp == null)
            {
                throw new ArgumentNullException("imApp");
            }

            m_id = ((IMetaFrameID)imApp.AppID).ID64;
            m_name = imApp.name;
            m_exePath = imApp.ExePath;

            List<long> packageIds = new List<long>();
            // The package IDs and the default package are both read inside the scope of mgr, which
            // is disposed at the end of the block.
            using (ComMgr mgr = new ComMgr())
            {
                ComIMPackageCollection imPackages = comFactory.GetIMPackagesForApp(mgr, imApp);
                // A null result leaves PackageIds empty.
                if (imPackages != null)
                {
                    foreach (IMetaFrameIMPackage package in imPackages)
                    {
                        packageIds.Add(((IMetaFrameID)package.PackageID).ID64);
                    }
                }

                // Read as unsigned 64-bit and narrowed to long. Zero means no default, as
                // DefaultPackage relies on.
                m_defaultPackageId = (long)(ulong)imApp.DefaultPackage;
            }

            // This is a snapshot taken at construction. Later additions to Packages do not change
            // it.
            m_packageIds = new ReadOnlyCollection<long>(packageIds);
        }


        /// <summary>
        /// Gets the application ID.
        /// </summary>
        public long Id
        {
            get
            {
                return m_id;
            }
        }


        /// <summary>
        /// Gets the application name.
        /// </summary>
        public string Name
        {
            get
            {
                return m_name;
            }
        }


        /// <summary>
        /// Get the application executable path.
        /// </summary>
        public string ExePath
        {
            get
            {
                return m_exePath;
            }
        }


        /// <summary>
        /// Gets the default package.
        /// </summary>
        public IMPackage DefaultPackage
        {
            get
            {
                // The default is looked up in Packages, which IMPackage constructors fill, not in
                // PackageIds. An ID with no matching package falls through to the first package.
                if (m_defaultPackageId != 0)
                {
                    foreach (IMPackage package in Packages)
                    {
                        if (package.Id == m_defaultPackageId)
                        {
                            return package;
                        }
                    }
                }

                // If there's no default package (happens sometimes in MSI apps), just use the first package available.
                if (Packages.Count > 0)
                {
                    // The first package in the order in which IMPackage constructors added it.
                    return Packages[0];
                }

                // Null only when no package has registered this app.
                return null;
            }
        }


        /// <summary>
        /// Gets the collection of package IDs from which this object was derived.
        /// One of these packages must be marked "default", so if one is deleted
        /// we want to recalculate a new package default.
        /// </summary>
        public ReadOnlyCollection<long> PackageIds
        {
            get
            {
                return m_packageIds;
            }
        }


        /// <summary>
        /// Gets the collection of active packages for this application.
        /// </summary>
        public Collection<IMPackage> Packages
        {
            get
            {
                return m_packages;
            }
        }


        /// <summary>
        /// Gets the collection of the active packageGroups for this application.
        /// </summary>
        public Collection<IMPackageGroup> PackageGroups
        {
            get
            {
                return m_packageGroups;
            }
        }


        /// <summary>
        /// Returns a string representing the object. In this case, return application name.
        /// <br/><br/>
        /// <b>Note</b>: This method should return a string containing the application's name. 
        /// It will be used often by the management console.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }


        /// <summary>
        /// Determines whether a specified object is equal to this object instance. Two <see cref="IMApp"/> objects are
        /// considered equal if their ids are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            IMApp app = obj as IMApp;
            if (app == null)
            {
                return false;
            }

            // Id equality is what the Contains checks in IMPackage rely on to avoid duplicate
            // links.
            return (Id == app.Id);
        }


        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        private long m_id;
        private string m_name;
        private string m_exePath;
        private ReadOnlyCollection<long> m_packageIds;
        private long m_defaultPackageId;
        /// <summary>
        /// Both collections start empty and are filled only by IMPackage: its constructor adds
        /// packages, and its PackageGroup setter adds groups.
        /// </summary>
        private Collection<IMPackage> m_packages = new Collection<IMPackage>();
        private Collection<IMPackageGroup> m_packageGroups = new Collection<IMPackageGroup>();
    }
    #endregion Classes
}
