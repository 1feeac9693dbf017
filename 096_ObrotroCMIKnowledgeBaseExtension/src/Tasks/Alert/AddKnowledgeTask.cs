/*
 * Defines the alert-related console tasks: two open the knowledge dialog for a selected alert or
 * alert prototype, three enable, disable or resolve alerts, one releases capped alerts, and one
 * opens the alert configuration dialog. For the knowledge tasks, Activate works out the owning
 * farm object and then calls Initialise and ShowDialog on a new KnowledgeDialog. Enable and
 * disable group the selection through FarmToAlertTypeGuidsMap, so each alert type is switched once
 * per farm. Resolve groups alerts by their AlertScope, so each scope gets a single ResolveAlerts
 * call. Release and resolve set IsBeingResolved on each alert they act on and skip alerts that
 * already have it set. Failures in the alert-changing tasks are caught and shown as a localised
 * message, and every Activate returns null.
 */
using System;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Farm;
using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.AlertPrototypes;
using Obrotro.CMI.KnowledgeBaseExtension.UI.Dialogs;


namespace Obrotro.CMI.KnowledgeBaseExtension.Tasks.Alert
{
    /// <summary>
    /// Opens the knowledge dialog for the first selected alert or alert prototype, with the Add
    /// dialog launched automatically.
    /// </summary>
    public class AddKnowledgeTask : BaseTask
    {
        /// <summary>
        /// Extension given at construction. Farms are looked up by name through its ActiveState,
        /// and it is passed on to the dialog.
        /// </summary>
        private CMIExtension m_extension;

        public override int TaskPriority
        {
            get
            {
                // Falls between the 1500 of ReleaseCappedAlert and ResolveAlertTask and the 2000
                // of DisplayKnowledgeTask among the priority values in this file.
                return 1800;
            }
        }

        public override System.Boolean OpensInNewWindows
        {
            get { return true; }
        }

        public AddKnowledgeTask(CMIExtension extension)
            : base("$AddKnowledgeTaskName", "$AddKnowledgeTaskDescription")
        {
            m_extension = extension;
        }
        public override CmiInterface.ICmiTask Activate(object context, CmiInterface.ICmiExtension iCmiExtension, CmiInterface.CollectionOfICmo theObjects)
        {
            KnowledgeDialog knowledgeDialog = new KnowledgeDialog();
            // Only the first selected object is used. With an empty selection no dialog is shown
            // and the method just returns null.
            if (theObjects.Count > 0)
            {
                ICmo cmo = null;
                Cmo farmCmo = null;
                // For a live alert, the farm is found by the name of its AlertRoot. If the root is
                // null or no farm has that name, farmCmo stays null and the dialog is initialised
                // without a farm.
                if (theObjects[0] is IAlert2)
                {
                    cmo = theObjects[0];
                    IAlert2 alertCmo = cmo as IAlert2;
                    if (alertCmo.AlertRoot != null)
                    {
                        String name = alertCmo.AlertRoot.Name;
                        // Only ActiveState.DiscoveredFarms is searched here; DisplayKnowledgeTask
                        // also falls back to UndiscoveredFarms.
                        CmoTreeNode farmCmoTreeNode = m_extension.ActiveState.DiscoveredFarms[name] as CmoTreeNode;
                        if (farmCmoTreeNode != null)
                        {
                            farmCmo = farmCmoTreeNode.Cmo as Cmo;
                        }
                    }
                }
                else if (theObjects[0] is PrototypeWrapperCmo)
                {
                    // Prototype wrappers and SMA alert prototypes carry their farm directly, so no
                    // lookup by name is needed.
                    cmo = theObjects[0];
                    farmCmo = ((PrototypeWrapperCmo)cmo).Farm;
                }
                else if (theObjects[0] is SmaAlertPrototypeCmo)
                {
                    cmo = theObjects[0];
                    farmCmo = ((SmaAlertPrototypeCmo)cmo).Farm;
                }

                //Automatically launch 'Add' dialog.
                knowledgeDialog.AutoDisplayAddDialog = true;
                // If the first object is none of the three handled types, both cmo and farmCmo are
                // null when passed to Initialise.
                knowledgeDialog.Initialise(m_extension, cmo, farmCmo);
                knowledgeDialog.ShowDialog();
            }
            return null;
        }

    }


    /// <summary>
    /// Singleton task that turns off the alert types of the selected alerts and SMA alert
    /// prototypes, on each farm they belong to.
    /// </summary>
    public class DisableAlertTask : BaseTask
    {
        private static DisableAlertTask s_instance;

        /// <summary>
        /// Creates the single instance on first access. The constructor is private, so this
        /// property is the only way to obtain the task.
        /// </summary>
        public static DisableAlertTask Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new DisableAlertTask();
                }
                return s_instance;
            }
        }

        public override Int32 TaskPriority { get { return 500; } }

        private DisableAlertTask()
            : base("$DisableAlertTaskName", "$DisableAlertTaskDescription")
        {
        }

        /// <summary>
        /// Disable the specified alerts.
        /// </summary>
        public override CmiInterface.ICmiTask Activate(object context, CmiInterface.ICmiExtension iCmiExtension, CmiInterface.CollectionOfICmo theObjects)
        {
            try
            {
                // Grouping first means each alert type is disabled once per farm, even when
                // several selected alerts share it. Objects whose farm cannot be found are not
                // added to the map and are ignored.
                FarmToAlertTypeGuidsMap farmMap = new FarmToAlertTypeGuidsMap(theObjects);
                foreach (Cmo farmCmo in farmMap.Farms)
                {
                    foreach (Guid alertTypeGuid in farmMap.GetAlertTypeGuids(farmCmo))
                    {
                        // The whole alert type is switched off in that farm's alert configuration,
                        // not just the selected alert.
                        farmCmo.AlertScope.AlertsConfig.SetAlertEnabled(alertTypeGuid, false);
                    }
                }
            }
            catch (Exception e)
            {
                // An exception stops the remaining farms and types. Changes made before it stay in
                // place, and the user sees a localised failure message.
                String exceptionMessage = Localisation.LocalisedString.Load("KnowledgeCenterExtension_Task_", "$DisableAlertTask_Failed");
                Exceptions.ExceptionHandling.DisplayException(exceptionMessage, e);
            }
            return null;
        }

    }

    /// <summary>
    /// Opens the knowledge dialog for the first selected alert or alert prototype, without
    /// launching the Add dialog automatically.
    /// </summary>
    public class DisplayKnowledgeTask : BaseTask
    {
        private CMIExtension m_extension;

        public override int TaskPriority
        {
            get
            {
                return 2000;
            }
        }

        public DisplayKnowledgeTask(CMIExtension extension)
            : base("$DisplayKnowledgeTaskName", "$DisplayKnowledgeTaskDescription")
        {
            m_extension = extension;
        }
        
        /// <summary>
        /// Activate task.  Start task dialog
        /// </summary>
        public override CmiInterface.ICmiTask Activate(object context, CmiInterface.ICmiExtension iCmiExtension, CmiInterface.CollectionOfICmo theObjects)
        {
            KnowledgeDialog knowledgeDialog = new KnowledgeDialog();
            if (theObjects.Count > 0)
            {
                ICmo cmo = null;
                Cmo farmCmo = null;
                if (theObjects[0] is IAlert2)
                {
                    cmo = theObjects[0];
                    IAlert2 alertCmo = cmo as IAlert2;
                    if (alertCmo.AlertRoot != null)
                    {
                        String name = alertCmo.AlertRoot.Name;
                        // Looks the farm up by the alert root's name, first among discovered farms
                        // and then among undiscovered ones. This way a farm object can still be
                        // supplied for an alert whose farm has not been discovered.
                        CmoTreeNode farmCmoTreeNode = m_extension.DiscoveredFarms[name] as CmoTreeNode;
                        if (farmCmoTreeNode == null)
                        {
                            farmCmoTreeNode = m_extension.UndiscoveredFarms[name] as CmoTreeNode;
                        }

                        if (farmCmoTreeNode != null)
                        {
                            farmCmo = farmCmoTreeNode.Cmo as Cmo;
                        }
                    }
                }
                else  if (theObjects[0] is PrototypeWrapperCmo)
                {
                    cmo = theObjects[0];
                    farmCmo = ((PrototypeWrapperCmo)cmo).Farm;
                }
                else if (theObjects[0] is SmaAlertPrototypeCmo)
                {
                    cmo = theObjects[0];
                    farmCmo = ((SmaAlertPrototypeCmo)cmo).Farm;
                }

                // If the first object is none of the handled types, or no farm matched, null
                // values go to Initialise.
                knowledgeDialog.Initialise(m_extension, cmo, farmCmo);
                knowledgeDialog.ShowDialog();
            }
            return null;
        }

    }

    /// <summary>
    /// Singleton task that switches back on the same grouped alert types that DisableAlertTask
    /// turns off.
    /// </summary>
    public class EnableAlertTask : BaseTask
    {
        private static EnableAlertTask s_instance;

        public static EnableAlertTask Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new EnableAlertTask();
                }
                return s_instance;
            }
        }

        public override Int32 TaskPriority { get { return 500; } }

        private EnableAlertTask()
            : base("$EnableAlertTaskName", "$EnableAlertTaskDescription")
        {
        }

        /// <summary>
        /// Enable the specified alerts.
        /// </summary>
        public override CmiInterface.ICmiTask Activate(object context, CmiInterface.ICmiExtension iCmiExtension, CmiInterface.CollectionOfICmo theObjects)
        {
            try
            {
                // Same grouping as in DisableAlertTask: each distinct alert type is enabled once
                // per farm, and objects without a resolvable farm are skipped.
                FarmToAlertTypeGuidsMap farmMap = new FarmToAlertTypeGuidsMap(theObjects);
                foreach (Cmo farmCmo in farmMap.Farms)
                {
                    foreach (Guid alertTypeGuid in farmMap.GetAlertTypeGuids(farmCmo))
                    {
                        farmCmo.AlertScope.AlertsConfig.SetAlertEnabled(alertTypeGuid, true);
                    }
                }
            }
            catch (Exception e)
            {
                // A failure part way leaves the types already enabled as they are and shows a
                // localised error.
                String exceptionMessage = Localisation.LocalisedString.Load("KnowledgeCenterExtension_Task_", "$EnableAlertTask_Failed");
                Exceptions.ExceptionHandling.DisplayException(exceptionMessage, e);
            }
            return null;
        }

    }

    /// <summary>
    /// Singleton task that asks each selected alert's scope to release the capped alerts for that
    /// alert.
    /// </summary>
    public class ReleaseCappedAlert : BaseTask
    {

        private static ReleaseCappedAlert s_instance;

        public static ReleaseCappedAlert Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new ReleaseCappedAlert();
                }
                return s_instance;
            }
        }

        public override Int32 TaskPriority { get { return 1500; } }

		/// <summary>
		/// Declares single selection only, though Activate still loops over every object it is
		/// given.
		/// </summary>
		public override Boolean MultiSelectAllowed { get { return false; } }

        private ReleaseCappedAlert()
            : base("$ReleaseCappedAlertTaskName", "$ReleaseCappedAlertTaskDescription")
        {
        }

        /// <summary>
        /// Release the capped alert.
        /// </summary>
        public override CmiInterface.ICmiTask Activate(object context, CmiInterface.ICmiExtension extension, CmiInterface.CollectionOfICmo cmos)
        {
            try
            {
                foreach (ICmo cmo in cmos)
                {
                    // Objects that are not CmoTypes.Alert.Cmo are skipped without comment.
                    if (cmo is CmoTypes.Alert.Cmo)
                    {
                        CmoTypes.Alert.Cmo alertCmo = cmo as CmoTypes.Alert.Cmo;
                        // IsBeingResolved is also checked by ResolveAlertTask. An alert released
                        // here is therefore not resolved afterwards through that task, and an
                        // alert already marked for resolution is not released.
                        if (!alertCmo.IsBeingResolved)
                        {
                            alertCmo.AlertScope.Alerts.ReleaseCappedAlerts(alertCmo);
                            // The flag is set only after ReleaseCappedAlerts returns. If that call
                            // throws, the alert stays unmarked and can be tried again.
                            alertCmo.IsBeingResolved = true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                String exceptionMessage = Localisation.LocalisedString.Load("KnowledgeCenterExtension_Task_", "$ReleaseCappedAlertError");
                Exceptions.ExceptionHandling.DisplayException(exceptionMessage, e);
            }
            return null;
        }

    }

    /// <summary>
    /// Singleton task that resolves the selected alerts in batches, one per alert scope, and allows
    /// multiple selection.
    /// </summary>
    public class ResolveAlertTask : BaseTask
    {
        private static ResolveAlertTask s_instance;

        public static ResolveAlertTask Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new ResolveAlertTask();
                }
                return s_instance;
            }
        }

        public override Int32 TaskPriority { get { return 1500; } }

        public override Boolean MultiSelectAllowed { get { return true; } }

        private ResolveAlertTask()
            : base("$ResolveAlertTaskName", "$ResolveAlertTaskDescription")
        {
        }

        /// <summary>
        /// Resolve the alert
        /// </summary>
        public override CmiInterface.ICmiTask Activate(object context, CmiInterface.ICmiExtension extension, CmiInterface.CollectionOfICmo cmos)
        {
            try
            {
                // Maps each AlertScope to the alerts selected in it. For example, three alerts
                // with two in scope A and one in scope B give two entries and two ResolveAlerts
                // calls.
                System.Collections.Specialized.ListDictionary farmAlertsMap = new System.Collections.Specialized.ListDictionary();
                foreach (ICmo cmo in cmos)
                {
                    if (cmo is CmoTypes.Alert.Cmo)
                    {
                        CmoTypes.Alert.Cmo alertCmo = cmo as CmoTypes.Alert.Cmo;
                        if (!alertCmo.IsBeingResolved)
                        {
                            if (!farmAlertsMap.Contains(alertCmo.AlertScope))
                            {
                                farmAlertsMap.Add(alertCmo.AlertScope, new CollectionOfICmo());
                            }
                            CollectionOfICmo alertCmos = farmAlertsMap[alertCmo.AlertScope] as CollectionOfICmo;
                            alertCmos.Add(alertCmo);

                            // Alerts are flagged while the map is built, before any ResolveAlerts
                            // call. If a later call throws, the alerts already flagged stay marked
                            // even though their scope was not resolved.
                            alertCmo.IsBeingResolved = true;
                        }
                    }
                }

                // One ResolveAlerts call per scope, each receiving that scope's collected alerts.
                foreach (System.Collections.DictionaryEntry mapEntry in farmAlertsMap)
                {
                    if (mapEntry.Value != null)
                    {
                        (mapEntry.Key as Types.AlertScope).Alerts.ResolveAlerts(mapEntry.Value as CmiInterface.CollectionOfICmo);
                    }
                }
            }
            catch (Exception e)
            {
                String exceptionMessage = Localisation.LocalisedString.Load("KnowledgeCenterExtension_Task_", "$ResolveAlertError");
                Exceptions.ExceptionHandling.DisplayException(exceptionMessage, e);
            }
            return null;
        }

    }

    /// <summary>
    /// Singleton task that opens the alert configuration dialog for the SMA alert prototype behind
    /// the first selected object.
    /// </summary>
    public class ConfigureAlertTask : BaseTask
    {
        private static ConfigureAlertTask s_instance;

        public static ConfigureAlertTask Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new ConfigureAlertTask();
                }
                return s_instance;
            }
        }

        public override Int32 TaskPriority { get { return 250; } }

        private ConfigureAlertTask()
            : base("$ConfigureAlertTaskName", "$ConfigureAlertTaskDescription")
        {
        }

        /// <summary>
        /// Configure the alert selected
        /// </summary>
        public override CmiInterface.ICmiTask Activate(object context, CmiInterface.ICmiExtension extension, CmiInterface.CollectionOfICmo cmos)
        {
            if (cmos.Count > 0)
            {
                SmaAlertPrototypeCmo smaAlertPrototypeCmo = null;
                // A live alert is mapped to its SmaAlertPrototypeCmo, and a prototype is used as
                // it is. Any other type leaves the prototype null, so no dialog is shown.
                if (cmos[0] is CmoTypes.Alert.Cmo)
                {
                    smaAlertPrototypeCmo = ((CmoTypes.Alert.Cmo)cmos[0]).SmaAlertPrototypeCmo;
                }
                else if (cmos[0] is CmoTypes.AlertPrototypes.SmaAlertPrototypeCmo)
                {
                    smaAlertPrototypeCmo = cmos[0] as CmoTypes.AlertPrototypes.SmaAlertPrototypeCmo;
                }

                if (smaAlertPrototypeCmo != null)
                {
                    try
                    {
                        // The context and the whole selection are passed in with the prototype.
                        // Only building and showing the dialog are guarded, and a failure there
                        // produces a localised error message.
                        UI.Dialogs.ConfigAlertDialog configAlertDialog = new UI.Dialogs.ConfigAlertDialog(smaAlertPrototypeCmo, context, cmos);
                        configAlertDialog.ShowDialog();
                    }
                    catch (Exception e)
                    {
                        String exceptionMessage = Localisation.LocalisedString.Load("KnowledgeCenterExtension_Task_", "$ConfigurationAlertTask_IniFailed");
                        Exceptions.ExceptionHandling.DisplayException(exceptionMessage, e);
                    }
                }
            }
            return null;
        }

    }

    //Helper structure to build a relationship between farm cmo and alert type guids.
    public struct FarmToAlertTypeGuidsMap
    {
        /// <summary>
        /// Keys are farm Cmo objects, and each value is an ArrayList of the distinct alert type
        /// GUIDs for that farm. The struct holds only a reference to this table, so copies of the
        /// struct share it.
        /// </summary>
        private System.Collections.Hashtable m_farmToAlertTypeGuids;

        /// <summary>
        /// Builds the map from the selection. IAlert2 is tested before SmaAlertPrototypeCmo, so an
        /// object that is both takes its GUID and farm from the IAlert2 side. For an alert, the
        /// farm is AlertRoot cast to Cmo, and a root that is not a Cmo leaves the alert out.
        /// </summary>
        public FarmToAlertTypeGuidsMap(CmiInterface.CollectionOfICmo theObjects)
        {
            m_farmToAlertTypeGuids = new System.Collections.Hashtable();
            foreach (ICmo cmo in theObjects)
            {
                Guid alertTypeGuid = Guid.Empty;
                Cmo farmCmo = null;
                
                if (cmo is IAlert2)
                {
                    IAlert2 ialert = cmo as IAlert2;
                    alertTypeGuid = ialert.AlertTypeGUID;
                    farmCmo = ialert.AlertRoot as Cmo;
                }
                else if (cmo is SmaAlertPrototypeCmo)
                {
                    SmaAlertPrototypeCmo smaAlertPrototypeCmo = cmo as SmaAlertPrototypeCmo;
                    alertTypeGuid = smaAlertPrototypeCmo.AlertTypeGUID;
                    farmCmo = smaAlertPrototypeCmo.Farm;
                }

                if (farmCmo != null)
                {
                    System.Collections.ArrayList alertTbd = null;
                    // The first alert seen for a farm creates that farm's list. Later alerts for
                    // the same farm reuse it.
                    if (!m_farmToAlertTypeGuids.Contains(farmCmo))
                    {
                        alertTbd = new System.Collections.ArrayList();
                        m_farmToAlertTypeGuids[farmCmo] = alertTbd;
                    }
                    else
                    {
                        alertTbd = m_farmToAlertTypeGuids[farmCmo] as System.Collections.ArrayList;
                    }

                    // Duplicates are filtered out. For example, alerts of types X, X and Y on farm
                    // F plus Y on farm G give F -> [X, Y] and G -> [Y].
                    if (!alertTbd.Contains(alertTypeGuid))
                    {
                        alertTbd.Add(alertTypeGuid);
                    }
                }
            }
        }

        public Cmo[] Farms
        {
            get
            {
                // Copies the keys into a new array. Hashtable keys follow no defined order, so the
                // farms come back in no set sequence.
                Cmo[] farmArray = new Cmo[m_farmToAlertTypeGuids.Keys.Count];
                m_farmToAlertTypeGuids.Keys.CopyTo(farmArray, 0);
                return farmArray;
            }
        }

        /// <summary>
        /// Returns a copy of the farm's GUIDs in the order they were added. A farm not in the map
        /// gets an empty array, not null.
        /// </summary>
        public Guid[] GetAlertTypeGuids(Cmo farmCmo)
        {
            System.Collections.ArrayList alertTypeGuids = m_farmToAlertTypeGuids[farmCmo] as System.Collections.ArrayList;
            if (alertTypeGuids != null)
            {
                Guid[] alertTypeGuidArray = new Guid[alertTypeGuids.Count];
                alertTypeGuids.CopyTo(alertTypeGuidArray, 0);
                return alertTypeGuidArray;
            }
            else
            {
                return new Guid[0];
            }
        }


    }
}
