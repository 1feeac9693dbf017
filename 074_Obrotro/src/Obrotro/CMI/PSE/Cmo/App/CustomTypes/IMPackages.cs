namespace Obrotro.CMI.PSE.Cmo.App.CustomTypes
{
    #region Using directives

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using MetaFrameCOM;

    #endregion Using directives


    /// <summary>
    /// Represents a collection of <see cref="IMPackageGroup"/> objects.
    /// </summary>
    public class IMPackageGroupCollection : ReadOnlyCollection<IMPackageGroup>
    {
        /// <summary>
        /// Initialize a new instance of the <see cref="IMPackageGroupCollection"/> class using the specified list.
        /// </summary>
        public IMPackageGroupCollection(IList<IMPackageGroup> list)
            : base(list)
        { }


        /// <summary>
        /// Gets the entry at the specified package group name from the collection. 
        /// </summary>
        /// <param name="packageGroupName">The name of the package group to retrieve. </param>
        /// <returns>The package group at the specified name, or null if the package group cannot be found. </returns>
        public IMPackageGroup this[string packageGroupName]
        {
            get
            {
                // Linear scan that returns the first match. The comparison is ordinal and
                // case-sensitive, and a null name matches a group whose Name is null.
                foreach (IMPackageGroup packageGroup in this)
                {
                    if (packageGroup.Name == packageGroupName)
                    {
                        return packageGroup;
                    }
                }

                return null;
            }
        }
    }



    /// <summary>
    /// Represents a package group, in the context of the web client.
    /// </summary>
    public class IMPackageGroup
    {
        /// <summary>
        /// Initialize a new instance of the <see cref="IMPackageGroup"/> class.
        /// </summary>
        /// <param name="imPackageGroup">The web client oriented <see cref="MetaFrameCOM.IMetaFrameIMPackages"/> .</param>
        /// <param name="packagesInGroup">The packages which belong to the group. </param>
        [CLSCompliant(false)]
        public IMPackageGroup(MetaFrameIMPackages imPackageGroup, IMPackageCollection packagesInGroup)
        {
            // A null source gives Id 0 and a null Name. All such groups compare equal, because
            // Equals and GetHashCode use only Id.
            if (imPackageGroup == null)
            {
                m_id = 0;
                m_name = null;
            }
            else
            {
                m_id = ((IMetaFrameID)imPackageGroup.GroupID).ID64;
                m_name = imPackageGroup.GroupName;
            }

            // packagesInGroup must not be null, because it is enumerated below.
            m_packagesInGroup = packagesInGroup;

            List<IMApp> apps = new List<IMApp>();
            // Setting PackageGroup also adds this group to each app's PackageGroups, so every app
            // ends up linked back to this group. This runs before m_appsInGroup is assigned.
            foreach (IMPackage package in packagesInGroup)
            {
                package.PackageGroup = this;

                if (package.AppsInPackage != null)
                {
                    foreach (IMApp app in package.AppsInPackage)
                    {
                        // Contains uses IMApp.Equals, so apps shared by several packages are kept
                        // once per Id, in first-seen package order.
                        if (!apps.Contains(app))
                        {
                            apps.Add(app);
                        }
                    }
                }
            }

            m_appsInGroup = new IMAppCollection(apps);
        }


        /// <summary>
        /// Gets the package group ID.
        /// </summary>
        public long Id
        {
            get
            {
                return m_id;
            }
        }


        /// <summary>
        /// Gets the package group name.
        /// </summary>
        public string Name
        {
            get
            {
                return m_name;
            }
        }


        /// <summary>
        /// Gets the collection of packages which belong the group.
        /// </summary>
        public IMPackageCollection PackagesInGroup
        {
            get
            {
                return m_packagesInGroup;
            }
        }


        /// <summary>
        /// Gets the collection of published applications in this group.
        /// </summary>
        public IMAppCollection AppsInGroup
        {
            get
            {
                return m_appsInGroup;
            }
        }


        /// <summary>
        /// Returns a string representing the object. In this case, return package group name.
        /// <br/><br/>
        /// <b>Note</b>: This method should return a string containing the package group's name. 
        /// It will be used often by the management console.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }


        /// <summary>
        /// Determines whether a specified object is equal to this object instance. Two <see cref="IMPackageGroup"/> objects are
        /// considered equal if their ids are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            IMPackageGroup packageGroup = obj as IMPackageGroup;
            if (packageGroup == null)
            {
                return false;
            }

            // Only the Id is compared. Name and member collections are ignored, so two snapshots
            // of the same group are equal.
            return (Id == packageGroup.Id);
        }


        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        public override int GetHashCode()
        {
            // Must stay consistent with Equals, which compares only Id.
            return Id.GetHashCode();
        }

        private long m_id;
        private string m_name;
        private IMPackageCollection m_packagesInGroup;
        private IMAppCollection m_appsInGroup;
    }



    /// <summary>
    /// Represents a collection of <see cref="IMPackage"/> objects.
    /// </summary>
    public class IMPackageCollection : ReadOnlyCollection<IMPackage>
    {
        /// <summary>
        /// Initialize a new instance of the <see cref="IMPackageCollection"/> class using the specified list.
        /// </summary>
        public IMPackageCollection(IList<IMPackage> list)
            : base(list)
        { }


        /// <summary>
        /// Gets the entry at the specified package name from the collection. 
        /// </summary>
        /// <param name="packageName">The name of the package to retrieve. </param>
        /// <returns>The package at the specified name, or null if the package cannot be found. </returns>
        public IMPackage this[string packageName]
        {
            get
            {
                foreach (IMPackage package in this)
                {
                    if (package.Name == packageName)
                    {
                        return package;
                    }
                }

                return null;
            }
        }
    }



    /// <summary>
    /// Represents an application package in the context of the web client.
    /// </summary>
    public class IMPackage
    {
        /// <summary>
        /// Initialize a new instance of the <see cref="IMPackage"/> class.
        /// </summary>
        /// <param name="imPackage">The web client oriented <see cref="MetaFrameCOM.IMetaFrameIMPackage"/>.</param>
        /// <param name="appsInPackage">The application that belong to the package.</param>
        [CLSCompliant(false)]
        public IMPackage(MetaFrameIMPackage imPackage, IMAppCollection appsInPackage)
        {
            // imPackage must not be null, because it is dereferenced without a check.
            id = ((IMetaFrameID)imPackage.PackageID).ID64;
            name = imPackage.name;
            this.appsInPackage = appsInPackage;

            if (appsInPackage != null)
            {
                foreach (IMApp app in appsInPackage)
                {
                    // Links each app back to this package. Contains compares by Id, so an app that
                    // already holds a package with the same Id keeps that existing instance.
                    if (!app.Packages.Contains(this))
                    {
                        app.Packages.Add(this);
                    }
                }
            }
        }


        /// <summary>
        /// Gets the package name.
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }
        }


        /// <summary>
        /// Gets the package ID.
        /// </summary>
        public long Id
        {
            get
            {
                return id;
            }
        }


        /// <summary>
        /// Gets the collection of active applications in this package.
        /// </summary>
        public IMAppCollection AppsInPackage
        {
            get
            {
                return appsInPackage;
            }
        }



        /// <summary>
        /// Gets or sets the package group to which this package belongs.
        /// </summary>
        public IMPackageGroup PackageGroup
        {
            get
            {
                return packageGroup;
            }
            set
            {
                // Groups only accumulate on the apps. Assigning a new group does not remove an
                // earlier one from their PackageGroups.
                packageGroup = value;
                if (AppsInPackage != null)
                {
                    foreach (IMApp app in AppsInPackage)
                    {
                        if (!app.PackageGroups.Contains(value))
                        {
                            app.PackageGroups.Add(value);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Returns a string representing the object. In this case, return package name.
        /// <br/><br/>
        /// <b>Note</b>: This method should return a string containing the package's name. 
        /// It will be used often by the management console.
        /// </summary>
        public override string ToString()
        {
            // Shows the group path when a named group is set. For example, group "Office" and
            // package "Word" give "Office\Word". Without a group or with an empty group name, only
            // "Word" is shown.
            if (packageGroup == null || string.IsNullOrEmpty(packageGroup.Name))
            {
                return Name;
            }
            else
            {
                return packageGroup.Name + "\\" + Name;
            }
        }


        /// <summary>
        /// Determines whether a specified object is equal to this object instance. Two <see cref="IMPackage"/> objects are
        /// considered equal if their ids are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            IMPackage package = obj as IMPackage;
            if (package == null)
            {
                return false;
            }

            return (Id == package.Id);
        }


        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        private long id;
        private string name;
        private IMAppCollection appsInPackage;
        private IMPackageGroup packageGroup;
    }
}
