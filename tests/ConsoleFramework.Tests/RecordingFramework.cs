/*
 * Implements the console framework interface with no behaviour beyond recording. Registration and
 * unregistration store the extension, tree-node lookups return the shared NodesForObject
 * collection, and the remaining members return null, an empty result or nothing.
 * GetExtensionInfoForCmo answers with the extension that registered last, for any object.
 */
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;

namespace ConsoleFramework.Tests
{
    /// <summary>The console as an extension sees it: records the extensions that register with it.</summary>
    internal class RecordingFramework : ICmiFramework
    {
        public ICmiExtension Registered;
        public ICmiExtension Unregistered;
        /// <summary>
        /// Tests may fill this collection; GetCmoTreeNodesForObject returns this same instance for
        /// any object.
        /// </summary>
        public CollectionOfCmoTreeNode NodesForObject = new CollectionOfCmoTreeNode();

        /// <summary>
        /// Each call overwrites the field, so only the most recent extension is kept.
        /// </summary>
        public void RegisterExtension(ICmiExtension extension) { Registered = extension; }
        public void UnRegisterExtension(ICmiExtension extension) { Unregistered = extension; }
        public IWin32Window DiscoveryLock { get { return null; } }
        public ToolTip ToolTip { get { return null; } }
        public void ExecuteICmiTask(ICmiTask task) { }
        public void NoteCmoChanged(ICmo cmo, NotificationFlags flags) { }
        public void NoteCmosChanged(CollectionOfICmo cmos, NotificationFlags flags) { }
        public CollectionOfCmoTreeNode GetCmoTreeNodesForObject(ICmo cmo) { return NodesForObject; }
        public CollectionOfICmo GetCmosAssociatedWith(ICmo cmo) { return new CollectionOfICmo(); }
        public ICmiExtension GetExtensionInfoForCmo(ICmo cmo) { return Registered; }
        public IGlobalObject GetGlobalObject(string globalObjectIdentifier) { return null; }
        public void GetCmoIcons(CollectionOfICmo cmos, out Image smallIcon, out Image largeIcon) { smallIcon = null; largeIcon = null; }
        public void ShowHelp(string topic) { }
        public void ShowErrorMessageBox(string message, string caption, string details) { }
        public void ShowErrorMessageBox(string message, string caption, MessageBoxIcon icon, string details, bool showDetails) { }
    }
}
