/*
 * Supplies a single console task. When it is activated on a selected object, it works out which
 * farm and server that object sits under and opens a modal dialog to pick a server and start the
 * management console. The owning Extension is kept from construction. It supplies the framework
 * used to look up tree nodes, the main window that owns the dialog, and, through the dialog, the
 * shared recent-servers list. Most interface members return fixed values: no icons, no view
 * control, no search, and always opening in new windows. IsRelated limits the task to object types
 * in a fixed set of names.
 */
using System;
using System.Diagnostics;
using System.Collections.ObjectModel;
using System.Security.Permissions;
using System.Drawing;


using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CMCLaunchExtension.Localisation;

namespace Obrotro.CMI.CMCLaunchExtension
{
    public class CMC : ILegacyTool
    {
        #region Private Member Variables
        /// <summary>
        /// Owning extension. Activate reads its Framework and MainWindow and passes it to the
        /// dialog, so it must be set before Activate runs with a non-empty selection.
        /// </summary>
        Extension m_extension;
        #endregion

        #region Constructors and Destructors
        [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
        public CMC(Extension ex)
        {
            m_extension = ex;
        }
        #endregion
        #region Interface ILegacyTool Members
        public string LocalisedName
        {
            get
            {
                return LocalisedStrings.Load("$Name");
            }
        }

        public string LocalisedDescription
        {
            get
            {
                return LocalisedStrings.Load("$Description");
            }
        }

        public bool MultiSelectAllowed
        {
            get
            {
                return false;
            }
        }

        public Image SmallIcon
        {
            get
            {
                return null;
            }
        }

        public Image LargeIcon
        {
            get
            {
                return null;
            }
        }

        public bool CommonTask
        {
            get
            {
                return true;
            }
        }

        public int TaskPriority
        {
            get
            {
                return 300;
            }
        }

        public string MenuLocationLocalisedName
        {
            get
            {
                return LocalisedStrings.Load("$MenuLocation");
            }
        }

        public TaskType TaskType
        {
            get
            {
                return TaskType.AlwaysSideMode;
            }
        }

        public string MMCNewMenuName
        {
            get
            {
                return null;
            }
        }

        public object SearchOperand
        {
            get
            {
                return null;
            }
        }

        public ICannedSearch SearchQuery
        {
            get
            {
                return null;
            }
        }

        public bool OpensInNewWindows
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            get
            {
                return true;
            }
        }

        public System.Windows.Forms.UserControl CreateViewControl(ICmiExtension extension, CollectionOfICmo theCmos)
        {
            return null;
        }

        [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
        public ICmiTask Activate(object context, ICmiExtension extension, CollectionOfICmo theObjects)
        {
            // A null collection counts as zero objects. That skips the tree walk and opens the
            // dialog with neither farm nor server.
            int nObjects = (theObjects != null) ? theObjects.Count : 0;
            System.Diagnostics.Trace.WriteLine("CmcLauchExtension : Activate " + context + "," + extension + "," + nObjects);
            string farm = null, server = null;
            if (nObjects > 0)
            {
                System.Diagnostics.Trace.WriteLine(string.Format(System.Globalization.CultureInfo.CurrentCulture, "CmcLauchExtension : Activate -> extension {0}", m_extension));
                System.Diagnostics.Trace.WriteLine(string.Format(System.Globalization.CultureInfo.CurrentCulture, "CmcLauchExtension : Activate -> framework {0}", m_extension.Framework));
                // Only the first selected object is examined; any further objects in the selection
                // do not affect the farm or server found.
                CollectionOfCmoTreeNode nodes = m_extension.Framework.GetCmoTreeNodesForObject(theObjects[0]);
                System.Diagnostics.Trace.WriteLine(string.Format(System.Globalization.CultureInfo.CurrentCulture, "CmcLauchExtension : Activate -> nodes {0}", nodes));
                try
                {
                    foreach (CmoTreeNode node in nodes)
                    {

                        // Walks from the node up to the root. Each match overwrites the previous
                        // one, so the outermost ancestor of each type wins. For a chain FARM "a" >
                        // SERVER "s" > object, the result is farm "A" and server "S", upper-cased
                        // with the current culture.
                        for (CmoTreeNode ancestorNode = node; ancestorNode != null; ancestorNode = ancestorNode.Parent)
                        {
                            ICboType type = ancestorNode.Cmo.CboType;
                            if (type != null)
                            {
                                if (type.Name.Equals("SERVER"))
                                {
                                    server = ancestorNode.Cmo.Name.ToUpper(System.Globalization.CultureInfo.CurrentCulture);
                                }
                                else if (type.Name.Equals("FARM"))
                                {
                                    farm = ancestorNode.Cmo.Name.ToUpper(System.Globalization.CultureInfo.CurrentCulture);
                                }
                            }
                        }
                        // Stops at the first node where both values are known; otherwise the next
                        // tree node of the same object is tried.
                        if (server != null && farm != null)
                        {
                            break;
                        }
                        // A server seen while no farm has been found is dropped before the next
                        // node is tried. A farm value is not reset between nodes.
                        if (farm == null)
                        {
                            server = null;
                        }
                    }
                }
                catch (Exception e)
                {
                    System.Diagnostics.Trace.WriteLine("CmcLauchExtension : Activate -> Exception handled when finding farm and server");
                    System.Diagnostics.Trace.WriteLine(string.Format(System.Globalization.CultureInfo.CurrentCulture, "CmcLauchExtension : Activate -> Exception: {0}", e.Message));
                    System.Diagnostics.Trace.WriteLine(string.Format(System.Globalization.CultureInfo.CurrentCulture, "CmcLauchExtension : Activate -> Exception:\n{0}", e.StackTrace));
                    throw;
                }
            }
            System.Diagnostics.Trace.WriteLine(string.Format(System.Globalization.CultureInfo.CurrentCulture, "CmcLauchExtension : Activate -> Farm {0}, Server {1}", farm, server));

            // The dialog is modal and owned by the extension's main window. Activate returns null
            // rather than a task object once it closes.
            CMCLaunchForm form = new CMCLaunchForm(m_extension, farm, server);
            form.ShowDialog(m_extension.MainWindow);
            return null;
        }

        [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
        public bool IsRelated(CollectionOfICboType types)
        {
            // Starts true, so an empty type collection counts as related. The first type whose
            // name is outside relatedTypes makes the result false.
            bool result = true;

            foreach (ICboType type in types)
            {
                if (!relatedTypes.Contains(type.Name))
                {
                    result = false;
                    break;
                }
            }

            return result;
        }
        #endregion

        /// <summary>
        /// Type names the task applies to. FARM is not among them, so a selection that includes a
        /// farm type is not related.
        /// </summary>
        private static ReadOnlyCollection<string> relatedTypes =
          new ReadOnlyCollection<string>(new string[] { "SERVER", "ZONE", "MFAPP", "APPFOLDER", "PRODUCT", "SERVERFOLDER", "ZONEFOLDER" });
    }
}
