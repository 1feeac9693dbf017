/*
 * Defines a WMI activity that reads Win32_LogicalDisk data and lets the user limit it to one kind
 * of drive. WMIClass gives the base class the WMI class name. The DriveType property turns the
 * chosen enum value into an equality filter, which it keeps in the FilterEqual list it shares with
 * the base class. The attributes set the designer images, the localized keys, a spot under the
 * Windows storage tree, and the Logicaldisk bind type for Output.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.User;
using ROOT.CIMV2.Win32;
using BaseActivityDesigner = Obrotro.WorkflowStudio.CustomActivities.Designers.BaseActivityDesigner;

namespace Obrotro.WorkflowStudio.ActivityLibrary.WMI
{
    [Designer(typeof(BaseActivityDesigner))]
    [BaseActivityDesigner(AssemblyType = typeof(GetLogicalDiskInfo), ImageResourceName = "Resources.GetLogicalDiskInfo32.png")]
    // These values can not be read from the DLL when the DLL is in use, so they need to be hard-coded
    [ToolboxBitmap(typeof(GetLogicalDiskInfo), "Resources.GetLogicalDiskInfo16.png")]
    [LocDisplayName("ActivityName_GetLogicalDiskInfo", typeof(GetLogicalDiskInfo))]
    [LocDescription("ActivityDesc_GetLogicalDiskInfo", typeof(GetLogicalDiskInfo))]
    [ActivityTreePath("ActivityTreePath_WindowsStorage", typeof(GetLogicalDiskInfo))]
    [PropertyAttributeOverride("Output", typeof(DescriptionAttribute), "The logical disk information.")]
    [BindTypesOverride("Output", typeof(Logicaldisk))]
    
    // Special Reference to the Property Editors Assembly
    [ActivityReferenceAssemblies(new string[] { "CustomActivityPropertyEditors, Version=1.0.0.0, Culture=neutral, PublicKeyToken=36841176f080fbec" })]
    public class GetLogicalDiskInfo : WMIActivityBase
    {
        public GetLogicalDiskInfo()
        {
            this.InitializeComponent();
        }

        // The class name comes from EnglishOnly rather than a literal, so it stays fixed whatever
        // the display culture.
        private string _wmiClass = EnglishOnly.Win32_LogicalDisk;
        [Browsable(false)]
        [LocCategory("Parameters", typeof(GetLogicalDiskInfo))]
        [LocDescription("PropDesc_WMIClass", typeof(GetLogicalDiskInfo))]
        [LocDisplayName("PropName_WMIClass", typeof(GetLogicalDiskInfo))]
        public override string WMIClass
        {
            get { return this._wmiClass; }
            set { this._wmiClass = value; }
        }

        // RemovableDisk through CompactDisc use the DriveType codes of Win32_LogicalDisk. All has
        // no matching code and means no filter.
        [Serializable]
        public enum EnumDriveType
        {
            RemovableDisk = 2,
            LocalDisk = 3,
            NetworkDrive = 4,
            CompactDisc = 5,
            All = 7,
        }

        // The default of All is set straight on the field, so construction adds no DriveType entry
        // to FilterEqual.
        private EnumDriveType _driveType = EnumDriveType.All;
        [LocCategory("Parameters", typeof(GetLogicalDiskInfo))]
        [LocDisplayName("PropName_DriveTypeFilter", typeof(GetLogicalDiskInfo))]
        [LocDescription("PropDesc_DriveTypeFilter", typeof(GetLogicalDiskInfo))]
        public EnumDriveType DriveType
        {
            get { return this._driveType; }
            set
            {
                // Existing DriveType entries are dropped from FilterEqual first, so picking a new
                // drive type replaces the earlier filter instead of adding a second, conflicting
                // condition.
                for (int i = 0; i < this.FilterEqual.Count; i++)
                {
                    if (this.FilterEqual[i].VariableName == EnglishOnly.DriveType)
                    {
                        this.FilterEqual.RemoveAt(i);
                    }
                }

                // Each concrete drive type adds one VariableEdit pairing DriveType with its code.
                // For example, LocalDisk adds DriveType equal to EnglishOnly.Three. All has no
                // case, so after the removal above no DriveType filter remains.
                switch (value)
                {
                    case EnumDriveType.RemovableDisk:
                        this.FilterEqual.Add(new VariableEdit(EnglishOnly.DriveType, EnglishOnly.Two));
                        break;
                    case EnumDriveType.LocalDisk:
                        this.FilterEqual.Add(new VariableEdit(EnglishOnly.DriveType, EnglishOnly.Three));
                        break;
                    case EnumDriveType.NetworkDrive:
                        this.FilterEqual.Add(new VariableEdit(EnglishOnly.DriveType, EnglishOnly.Four));
                        break;
                    case EnumDriveType.CompactDisc:
                        this.FilterEqual.Add(new VariableEdit(EnglishOnly.DriveType, EnglishOnly.Five));
                        break;
                }

                // The field is stored only after FilterEqual has been updated, so the getter
                // reports the value that the filter list now reflects.
                this._driveType = value;
            }
        }

        // The debugger steps over this method. It gives a new activity its default name.
        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "getLogicalDiskInfo";
        }
    }
}
