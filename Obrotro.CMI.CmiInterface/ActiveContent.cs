using System;
using System.Drawing;
using System.Windows.Forms;

namespace Obrotro.CMI.CmiInterface
{
    /// <summary>
    /// A control that shows live data of managed objects in an active content host.
    /// </summary>
    public interface IActiveContentControl
    {
    }

    /// <summary>
    /// The place in the console that shows active content controls.
    /// </summary>
    public interface IActiveContentHost
    {
        /// <summary>Shows the controls in place of those shown before.</summary>
        void RefreshControls(CollectionOfIActiveContentControl controls);
    }

    /// <summary>
    /// The legend shown beside active content.
    /// </summary>
    public interface IActiveContentLegend
    {
        bool UpdateControl(object settings);
        bool UnbindControl(ICmiExtension iCmiExtension);
    }

    /// <summary>
    /// A task that shows active content for the object types in its mask, with settings the user edits.
    /// </summary>
    public interface IActiveContentTask
    {
        string LocalisedName { get; }
        string LocalisedDescription { get; }
        string MenuLocationLocalisedName { get; }
        Image SmallIcon { get; }
        Image LargeIcon { get; }
        int TaskPriority { get; }
        CollectionOfICboType CmoTypeMask { get; }
        object ActiveContentSettings { get; set; }
        bool ShowEditLink { get; }
        bool EditActiveContentSettings(ICmiExtension iCmiExtension, ref object settings);
        Control GetActiveContentLegend(ICmiExtension iCmiExtension, object settings);
    }

    /// <summary>
    /// An active content task that the console keeps once, by its Guid.
    /// </summary>
    public interface IUniqueActiveContentTask : IActiveContentTask
    {
        Guid Guid { get; }
    }

    /// <summary>
    /// A task that makes the active content task to run on the objects in scope.
    /// </summary>
    public interface IBasicActiveContentTask
    {
        object ActiveContentSettings { get; set; }
        int TaskPriority { get; }
        string MenuLocationLocalisedName { get; }
        IActiveContentTask Activate(CollectionOfICmo scopeCmos, object context);
    }
}
