// Strongly typed classes for the root\CIMV2 Win32 WMI classes that the WMI activities name as the
// type of their Output (BindTypesOverride). Each wraps the ManagementObject that System.Management
// returns for its WMI class, in the manner of generated WMI class code, with only the members used.
using System;
using System.Management;

namespace ROOT.CIMV2.Win32
{
    /// <summary>
    /// Holds the late-bound WMI object; the object must be an instance of the wrapper's WMI class.
    /// </summary>
    public abstract class Win32ManagementClass
    {
        /// <summary>
        /// Holds the exact object WMI returned, so property reads through LateBoundObject reflect
        /// that instance.
        /// </summary>
        private readonly ManagementBaseObject lateBoundObject;

        /// <summary>
        /// Each subclass passes its own ClassName constant, so this single check guards every
        /// wrapper.
        /// </summary>
        protected Win32ManagementClass(ManagementBaseObject theObject, string className)
        {
            // __CLASS is the WMI system property naming the instance's class. The comparison is
            // ordinal and ignores case, so "win32_battery" matches "Win32_Battery". An instance of
            // any other class, including a derived WMI class, fails the check, as does a null
            // object.
            if (theObject == null || string.Compare((string)theObject["__CLASS"], className, StringComparison.OrdinalIgnoreCase) != 0)
            {
                // Code that wraps query results must expect this exception whenever a result
                // belongs to another WMI class.
                throw new ArgumentException("Class name does not match.");
            }
            lateBoundObject = theObject;
        }

        /// <summary>
        /// Properties are read by name through this object, for example LateBoundObject["Name"].
        /// </summary>
        public ManagementBaseObject LateBoundObject
        {
            get { return lateBoundObject; }
        }
    }

    /// <summary>
    /// Each wrapper adds only its WMI class-name constant. A WQL query built from ClassName returns
    /// instances that pass the base check.
    /// </summary>
    public class Battery : Win32ManagementClass
    {
        public const string ClassName = "Win32_Battery";
        /// <summary>
        /// The base constructor runs the class check before any subclass code, so a constructed
        /// wrapper always holds a matching object.
        /// </summary>
        public Battery(ManagementBaseObject theObject) : base(theObject, ClassName) { }
    }

    public class ComputerSystem : Win32ManagementClass
    {
        public const string ClassName = "Win32_ComputerSystem";
        public ComputerSystem(ManagementBaseObject theObject) : base(theObject, ClassName) { }
    }

    public class DiskDrive : Win32ManagementClass
    {
        public const string ClassName = "Win32_DiskDrive";
        public DiskDrive(ManagementBaseObject theObject) : base(theObject, ClassName) { }
    }

    public class DiskQuota : Win32ManagementClass
    {
        public const string ClassName = "Win32_DiskQuota";
        public DiskQuota(ManagementBaseObject theObject) : base(theObject, ClassName) { }
    }

    public class Group : Win32ManagementClass
    {
        public const string ClassName = "Win32_Group";
        public Group(ManagementBaseObject theObject) : base(theObject, ClassName) { }
    }

    public class GroupUser : Win32ManagementClass
    {
        public const string ClassName = "Win32_GroupUser";
        public GroupUser(ManagementBaseObject theObject) : base(theObject, ClassName) { }
    }

    /// <summary>
    /// The type name's casing differs from the WMI class name, but only ClassName takes part in the
    /// check.
    /// </summary>
    public class Logicaldisk : Win32ManagementClass
    {
        public const string ClassName = "Win32_LogicalDisk";
        public Logicaldisk(ManagementBaseObject theObject) : base(theObject, ClassName) { }
    }

    public class NetworkAdapterConfiguration : Win32ManagementClass
    {
        public const string ClassName = "Win32_NetworkAdapterConfiguration";
        public NetworkAdapterConfiguration(ManagementBaseObject theObject) : base(theObject, ClassName) { }
    }

    public class NetworkLoginProfile : Win32ManagementClass
    {
        public const string ClassName = "Win32_NetworkLoginProfile";
        public NetworkLoginProfile(ManagementBaseObject theObject) : base(theObject, ClassName) { }
    }

    /// <summary>
    /// This name also exists as System.OperatingSystem, so code that imports both System and this
    /// namespace must qualify it.
    /// </summary>
    public class OperatingSystem : Win32ManagementClass
    {
        public const string ClassName = "Win32_OperatingSystem";
        public OperatingSystem(ManagementBaseObject theObject) : base(theObject, ClassName) { }
    }

    public class PhysicalMemory : Win32ManagementClass
    {
        public const string ClassName = "Win32_PhysicalMemory";
        public PhysicalMemory(ManagementBaseObject theObject) : base(theObject, ClassName) { }
    }

    public class Printer : Win32ManagementClass
    {
        public const string ClassName = "Win32_Printer";
        public Printer(ManagementBaseObject theObject) : base(theObject, ClassName) { }
    }

    public class Processor : Win32ManagementClass
    {
        public const string ClassName = "Win32_Processor";
        public Processor(ManagementBaseObject theObject) : base(theObject, ClassName) { }
    }

    public class QuickFixEngineering : Win32ManagementClass
    {
        public const string ClassName = "Win32_QuickFixEngineering";
        public QuickFixEngineering(ManagementBaseObject theObject) : base(theObject, ClassName) { }
    }

    public class StartupCommand : Win32ManagementClass
    {
        public const string ClassName = "Win32_StartupCommand";
        public StartupCommand(ManagementBaseObject theObject) : base(theObject, ClassName) { }
    }

    public class Volume : Win32ManagementClass
    {
        public const string ClassName = "Win32_Volume";
        public Volume(ManagementBaseObject theObject) : base(theObject, ClassName) { }
    }
}
