using System;
using System.Drawing;
using System.Windows.Forms;

namespace Obrotro.CMI.CmiInterface
{
    /// <summary>
    /// A business object the console shows: its name, description, icons and tasks.
    /// </summary>
    public interface ICbo
    {
        string Name { get; }
        string LocalisedDescription { get; }
        ICboType CboType { get; }
        CollectionOfICmiTask Tasks { get; }
        Image SmallIcon { get; }
        Image LargeIcon { get; }
        Image SmallIcon16Colors { get; }
        Image LargeIcon16Colors { get; }

        /// <summary>The console's own object for this one; the console sets it.</summary>
        object FrameworkObject { get; set; }
    }

    /// <summary>
    /// A managed object: a business object with an identity, an alarm state and roll-overs.
    /// </summary>
    public interface ICmo : ICbo
    {
        string GlobalObjectIdentifier { get; }
        AlarmState AlarmState { get; set; }
        bool IsTransient { get; }
        bool CanBeRenamed { get; }
        bool OnRename(string newName);
        void OnRenameRollback();
        CollectionOfIRollOverControl RollOverControls { get; }
        bool HasRollOverControl(out string LocalisedName);
        UserControl CreateRollOverControl(ICmiExtension extension);
    }

    /// <summary>
    /// A managed object that can show active content and the local discovery task.
    /// </summary>
    public interface ICmo2 : ICmo
    {
        bool HasActiveContentControl { get; }
        IActiveContentControl CreateActiveContentControl(ICmiExtension iCmiExtension, object activeContentSettings, IActiveContentHost host);
        bool ShowLocalDiscoveryTask { get; }
    }

    /// <summary>
    /// A managed object that orders itself against others of its kind.
    /// </summary>
    public interface ICmoComparable
    {
        int CompareToCmo(ICmo cmo);
    }

    /// <summary>
    /// A managed object that takes part in cut, copy and paste.
    /// </summary>
    public interface ICmoClipboardSupporter
    {
        bool CanBeCut { get; }
        bool CanAcceptPaste(CollectionOfICmo cmos, ref bool defaultToCopy);
        bool OnPaste(System.Collections.Specialized.StringCollection sourcePath, System.Collections.Specialized.StringCollection targetPath, CollectionOfICmo cmos, bool isCut);
        void OnPasteComplete(System.Collections.Specialized.StringCollection sourcePath, System.Collections.Specialized.StringCollection targetPath, ref bool discoverSourcePath, ref bool discoverTargetPath, CollectionOfICmo cmos, bool isCut);
        void OnPasteRollback(System.Collections.Specialized.StringCollection sourcePath, System.Collections.Specialized.StringCollection targetPath, CollectionOfICmo cmos, bool isCut);
    }

    /// <summary>
    /// An extension's own object in the console's navigation (a "console extension object").
    /// </summary>
    public interface ICeo : ICbo
    {
        int Priority { get; }
        string LocalisedNavigationTaskName { get; }
        string LocalisedNavigationTaskDescription { get; }
        ICmiTask MainTask { get; }
    }

    /// <summary>
    /// The type of a business object.
    /// </summary>
    public interface ICboType
    {
        string Name { get; }
        string LocalisedName { get; }
        bool IsCollection { get; }
        CollectionOfICmiTask Tasks { get; }
        Type Type { get; }
    }

    /// <summary>
    /// One object as the console knows it across extensions: every managed object with the same identifier.
    /// </summary>
    public interface IGlobalObject
    {
        string GlobalObjectIdentifier { get; }
        CollectionOfICmo Cmos { get; }
    }

    /// <summary>
    /// A control shown when the pointer rests on a managed object.
    /// </summary>
    public interface IRollOverControl
    {
        string LocalisedName { get; }
        UserControl GetControl(ICmiExtension extension);
    }

    /// <summary>
    /// A managed object that shows extra information beside its details.
    /// </summary>
    public interface IExtendedInfoView
    {
        string OnScreenHelp { get; }
        bool SupressProperties { get; }
        Control GetAdditionalControl(ICmiExtension extension);
    }

    /// <summary>
    /// A user or group account.
    /// </summary>
    public interface IIdentity : ICloneable
    {
        string Name { get; }
        string ID { get; }
        int IconIndex { get; }
        bool IsUser { get; }
        bool IsGroup { get; }
        string ObjectPickerName { get; }
    }

    /// <summary>
    /// A dialog that picks user and group accounts.
    /// </summary>
    public interface IObjectPicker
    {
        string Name { get; }
        string DisplayName { get; set; }
        ImageList ImageList { get; }
        CollectionOfIIdentity InvokeDialog(IntPtr handle);
    }

    /// <summary>
    /// Licence details of a product.
    /// </summary>
    public interface ILicenseInfo
    {
        bool IsLicensed { get; }
        int MajorVersion { get; }
        int MinorVersion { get; }
    }
}
