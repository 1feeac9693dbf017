/*
 * Removes one or more selected license servers after a Yes/No confirmation. The prompt text
 * depends on how many are selected, and the dialog is parented to the framework window. On Yes,
 * each entry is removed from the extension's shared LicenseServers collection under a lock, and
 * then the framework is told the CMOs were removed. Answering No leaves everything unchanged, and
 * null is always returned.
 */
using System;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.LicensingExtension.Localisation;
using System.Drawing;
using Obrotro.CMI.LicensingExtension.CmoTypes;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.LicensingExtension.CmoTypes.LicenseServer
{
    /// <summary>
    /// Task to Remove a Server
    /// </summary>
    [Serializable]
    class RemoveLSTask : ICmiTask
    {
        #region implementation ICmiTask
        public string LocalisedName { get { return LocalisedString.Load("$RemoveLicenseServer"); } }
        public string LocalisedDescription { get { return LocalisedString.Load("$RemoveLicenseServerDesc"); } }
        public bool MultiSelectAllowed { get { return true; } }
        public Image SmallIcon { get { return null; } }
        public Image LargeIcon { get { return null; } }
        public bool CommonTask { get { return true; } }
        public int TaskPriority { get { return 100; } }
        public string MenuLocationLocalisedName { get { return ""; } }
        public string MMCNewMenuName { get { return null; } }
        public TaskType TaskType { get { return TaskType.AlwaysAvailable; } }

        public ICannedSearch SearchQuery { get { return null; } }
        public object SearchOperand { get { return null; } }

        public UserControl CreateViewControl(ICmiExtension extension, CollectionOfICmo theCmos) { return null; }
        public bool OpensInNewWindows { get { return false; } }
        public ICmiTask Activate(object context, ICmiExtension extension, CollectionOfICmo theObjects)
        {
            string message;
            // Two or more selections show the count, so 3 servers fill the multi-selection text
            // with 3. A single selection shows that server's Name instead, so at least one object
            // is expected.
            if (theObjects.Count > 1)
            {
                message = string.Format(System.Globalization.CultureInfo.CurrentCulture
                                , LocalisedString.Load("$RemoveServerConfirmMulti"), theObjects.Count);
            }
            else
            {
                message = string.Format(System.Globalization.CultureInfo.CurrentCulture
                                , LocalisedString.Load("$RemoveServerConfirm"), ((Cmo)theObjects[0]).Name);
            }

            // The cast assumes the extension passed in is this assembly's Extension, which owns
            // LicenseServers and Framework.
            Extension ext = ((Extension)extension);
            CtxMessageBoxOptions options = new CtxMessageBoxOptions(message, LocalisedString.Load("$RemoveServerConfirmTitle"));
            options.Buttons = CtxButton.YesNo;
            options.Icon = MessageBoxIcon.Question;
            options.Parent = ext.Framework.DiscoveryLock;
            
            if (CtxMessageBox.Show(options) == CtxButton.Yes)
            {
                // Locking the collection itself keeps the removals in one block relative to any
                // other code that locks the same object.
                lock (ext.LicenseServers)
                {
                    foreach (ICmo cmo in theObjects)
                    {
                        Cmo licenseCmo = (Cmo)cmo;
                        ext.LicenseServers.Remove(licenseCmo);
                    }
                }
                // Raised after the lock is released, with the same selection that was removed.
                ext.Framework.NoteCmosChanged(theObjects, NotificationFlags.Removed);
            }
            return null;

        }
        #endregion
    }
}
