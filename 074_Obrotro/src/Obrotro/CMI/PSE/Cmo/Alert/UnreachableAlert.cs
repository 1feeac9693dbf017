/*
 * Raises unreachable alerts for a managed object and, when that object is a folder, for everything
 * beneath it. UnreachableAlertType is the eagerly created type record for the alert class.
 * UnreachableAlertCmo serves as a prototype: BuildAlerts fetches it from the extension and asks it
 * for one alert per object while walking the folder tree. MarkUnreachable then hands all the
 * collected alerts to the extension in one RaiseAlerts call.
 */
using System;

using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.Farm;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Obrotro.CMI.PSE.Assembly;
using Obrotro.CMI.PSE.Cmo.Farm.Task;
using Obrotro.CMI.PSE.Cmo.Farm.PropertyPages.PageFactories;

namespace Obrotro.CMI.PSE.Cmo.Alert
{

    /// <summary>
    /// UnreachableAlert type
    /// </summary>
    public sealed class UnreachableAlertType : CmoTypeBase
    {
        /// <summary>
        /// Instances
        /// </summary>
        private static UnreachableAlertType s_instance = new UnreachableAlertType();

        /// <summary>
        /// Constructor
        /// </summary>
        private UnreachableAlertType()
            : base(typeof(UnreachableAlertCmo),
                   CmoTypeName.UNREACHABLEALERT,
                   "$UnreachableAlertType")
        {
        }

        /// <summary>
        /// Public instance.
        /// </summary>
        public static UnreachableAlertType Instance
        {
            get
            {
                return s_instance;
            }
        }
    }

    /// <summary>
    /// UnreachableAlert CMO
    /// </summary>
    public class UnreachableAlertCmo : AlertPrototypeBase
    {
        public static void MarkUnreachable(ICmoInFarm cmo)
        {
            if (cmo == null)
            {
                throw new ArgumentNullException("cmo");
            }
            // The farm's extension supplies both the alert prototype and the RaiseAlerts call.
            MarkUnreachable(cmo, cmo.Farm.Extension);
        }

        public static void MarkUnreachable(ICmo cmo, Extension ext)
        {
            // The object is passed as both the alerted object and the root, so every alert built
            // for the tree names it as root.
            ext.RaiseAlerts(BuildAlerts(cmo, cmo, ext));
        }

        private static CollectionOfIAlert2 BuildAlerts(ICmo cmo,
                                                       ICmo rootCmo,
                                                       Extension extension)
        {
            // A prototype of another class registered under this type name fails the cast with an
            // InvalidCastException.
            UnreachableAlertCmo alert = (UnreachableAlertCmo)extension.AlertPrototype(CmoTypeName.UNREACHABLEALERT);
            CollectionOfIAlert2 alerts = new CollectionOfIAlert2();
            alerts.Add(alert.CreateAlert(cmo, rootCmo));

            // A non-folder yields one alert. For a folder F with children A and B and one
            // subfolder S holding child C, the list is F, A, B, and then the recursive call adds S
            // and C, with rootCmo staying F throughout.
            IFolderCmo folder = cmo as IFolderCmo;
            if (folder != null)
            {
                foreach (CmoBase child in folder.Children)
                {
                    alerts.Add(alert.CreateAlert(child, rootCmo));
                }

                foreach (CmoBase subFolder in folder.SubFolders)
                {
                    alerts.AddRange(BuildAlerts(subFolder, rootCmo, extension));
                }
            }

            return alerts;
        }

        /// <summary>
        /// ID for this alert type
        /// </summary>
        private static readonly Guid c_GUID = new Guid(
            "{3E1EB7EA-4C90-47de-A57E-1FCAC0151174}");

        internal UnreachableAlertCmo(Extension ext)
            : base(ext, UnreachableAlertType.Instance, null, AlarmState.ACK | AlarmState.NEW)
        {
        }

        /// <summary>
        /// Implement abstract property AlertTypeGUID
        /// </summary>
        public override Guid AlertTypeGUID
        {
            get
            {
                // The same fixed GUID identifies the alert type for every instance.
                return UnreachableAlertCmo.c_GUID;
            }
        }
    }
}
