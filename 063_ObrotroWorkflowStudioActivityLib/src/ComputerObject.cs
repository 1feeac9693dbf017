using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.DirectoryServices;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Resources;

namespace Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory
{
    /// <summary>
    /// Class used to wrap a ADComputerObject object.
    /// </summary>
    [Serializable]
    public class ComputerObject
    {
        #region Member Variables

        /// <summary>
        /// Every field is a string or a bool, so the [Serializable] type serializes without extra
        /// handling. Both constructors start each string as "" rather than null, so code reading
        /// the properties can call string members without null checks until a setter assigns null.
        /// </summary>
        private string _name;
        private string _path;
        private string _description;
        private string _dNSHostName;
        private string _location;
        private string _networkAddress;
        private string _operatingSystem;
        private string _operatingSystemServicePack;
        private string _operatingSystemVersion;
        private string _servicePrincipalName;
        private bool _isCriticalSystemObject;

        #endregion

        #region Public Properties

        /// <summary>
        /// Property used to get/set the computer object's Name.
        /// </summary>
        [System.ComponentModel.Description("Gets the computer object by distinguished name.")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Property used to get/set the computer object's Path.
        /// </summary>
        [System.ComponentModel.Description("Gets the computer object by network path.")]
        public string Path
        {
            // Holds whatever DirectoryEntry.Path returned, unchanged. Nothing here checks its
            // format.
            get { return _path; }
            set { _path = value; }
        }

        /// <summary>
        /// Property used to get/set the computer object's Description.
        /// </summary>
        [System.ComponentModel.Description("Gets the computer object by description.")]
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// Property used to get/set the computer object's DNSName.
        /// </summary>
        [System.ComponentModel.Description("Specifies the name of the computer as registered in DNS.")]
        public string DNSName
        {
            get { return _dNSHostName; }
            set { _dNSHostName = value; }
        }

        /// <summary>
        /// Property used to get/set the computer object's Location.
        /// </summary>
        [System.ComponentModel.Description("Specifies the computer's location.")]
        public string Location
        {
            get { return _location; }
            set { _location = value; }
        }

        /// <summary>
        /// Property used to get/set the computer object's NetworkAddress.
        /// </summary>
        [System.ComponentModel.Description("Gets the computer object by TCP/IP address for a network segment.")]
        public string NetworkAddress
        {
            get { return _networkAddress; }
            set { _networkAddress = value; }
        }

        /// <summary>
        /// Property used to get/set the computer object's OperatingSystem.
        /// </summary>
        [System.ComponentModel.Description("Gets the computer object by operating system name.")]
        public string OperatingSystem
        {
            get { return _operatingSystem; }
            set { _operatingSystem = value; }
        }

        /// <summary>
        /// Property used to get/set the computer object's OperatingSystemServicePack.
        /// </summary>
        [System.ComponentModel.Description("Gets the computer object by operating system service pack ID.")]
        public string OperatingSystemServicePack
        {
            get { return _operatingSystemServicePack; }
            set { _operatingSystemServicePack = value; }
        }

        /// <summary>
        /// Property used to get/set the computer object's OperatingSystemVersion.
        /// </summary>
        [System.ComponentModel.Description("Gets the computer object by operating system version.")]
        public string OperatingSystemVersion
        {
            get { return _operatingSystemVersion; }
            set { _operatingSystemVersion = value; }
        }

        /// <summary>
        /// Property used to get/set the computer object's ServicePrincipalName.
        /// </summary>
        [System.ComponentModel.Description("Gets the computer object by principal name.")]
        public string ServicePrincipalName
        {
            get { return _servicePrincipalName; }
            set { _servicePrincipalName = value; }
        }

        /// <summary>
        /// Property used to get/set the computer object's IsCriticalSystemObject.
        /// </summary>
        [System.ComponentModel.Description("Gets the computer object by whether it must be replicated during installation of a new replica.")]
        public bool IsCriticalSystemObject
        {
            // False both when unset and after construction from an entry, so false alone does not
            // show that the directory was read.
            get { return _isCriticalSystemObject; }
            set { _isCriticalSystemObject = value; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// The default constructor for the ComputerObject class.
        /// </summary>
        public ComputerObject()
        {
            // A fresh instance has every string empty and IsCriticalSystemObject false. The
            // entry-based constructor below repeats these defaults for all fields except Name and
            // Path, so keep the two lists in step when adding a field.
            this._name = "";
            this._path = "";
            this._description = "";
            this._dNSHostName = "";
            this._location = "";
            this._networkAddress = "";
            this._operatingSystem = "";
            this._operatingSystemServicePack = "";
            this._operatingSystemVersion = "";
            this._servicePrincipalName = "";
            this._isCriticalSystemObject = false;
        }

        /// <summary>
        /// Constructor for the ComputerObject object.
        /// </summary>
        /// <param name="dirEntry">The underlying AD directory entry object.</param>
        public ComputerObject(DirectoryEntry dirEntry)
        {
            // Only Name and Path are read from the entry; every other property stays empty or
            // false here and is not filled from the entry's attributes. A null dirEntry throws
            // NullReferenceException before any field is set.
            _name = dirEntry.Name;
            _path = dirEntry.Path;

            this._description = "";
            this._dNSHostName = "";
            this._location = "";
            this._networkAddress = "";
            this._operatingSystem = "";
            this._operatingSystemServicePack = "";
            this._operatingSystemVersion = "";
            this._servicePrincipalName = "";
            this._isCriticalSystemObject = false;
        }

        #endregion
    }
}
