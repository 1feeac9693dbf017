/*
 * Presents a farm-wide alert as an alert prototype. Most members forward to the wrapped alert, so
 * the name, identifier, tasks, description, type, knowledge base data and severity all come from
 * it. The wrapper adds a status fixed at construction, reports itself as not configurable, and
 * keeps its own alarm state at None.
 */
using System;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.Types;

namespace Obrotro.CMI.DWExtension.CmoTypes
{
    /// <summary>
    /// Wraps a farm-wide alert as an alert prototype. AlertPrototypes are not part of the tree.
    /// </summary>
    public class AlertPrototypeWrapper : CmoBase, IAlertPrototype
    {
        /// <summary>
        /// Returned by Extension, typed as the ICmiExtension interface.
        /// </summary>
        private DWCmiExtension m_extension;
        private FarmWideAlertsBaseCmo m_alert;
        /// <summary>
        /// Assigned only in the constructor, so Status never changes for the life of the wrapper.
        /// </summary>
        private AlertPrototypeStatus m_status;

        public AlertPrototypeWrapper(DWCmiExtension extension, FarmWideAlertsBaseCmo alert, AlertPrototypeStatus status)
            : base(alert.CboType) 
        {
            m_extension = extension;
            m_alert = alert;
            m_status = status;
        }

        public ICmiExtension Extension
        {
            get
            {
                return m_extension;
            }
        }

        public string KnowledgeBaseArticle
        {
            get
            {
                return m_alert.KnowledgeBaseArticle;
            }
        }

        public Boolean HasObrotroKnowledge
        {
            get
            {
                return m_alert.HasObrotroKnowledge;
            }
        }

        /// <summary>
        /// Severity comes from the wrapped alert, unlike AlarmState below, which stays at None.
        /// </summary>
        public AlarmState Severity
        {
            get
            {
                return m_alert.Severity;
            }
        }

        public ICboType AffectedObjectType
        {
            get
            {
                return m_alert.AffectedObjectType;
            }
        }

        public Guid AlertTypeGUID
        {
            get
            {
                return m_alert.AlertTypeGUID;
            }
        }

        public Boolean Configurable
        {
            get
            {
                return false;
            }
        }

        public AlertPrototypeStatus Status
        {
            get
            {
                return m_status;
            }
        }

        public event EventHandler IAlertPrototypeUpdated;

        /// <summary>
        /// Raising the event with no subscribers does nothing, because the handler is checked for
        /// null first.
        /// </summary>
        protected virtual void OnIAlertPrototypeUpdated(EventArgs args)
        {
            if (IAlertPrototypeUpdated != null)
            {
                IAlertPrototypeUpdated(this, args);
            }
        }

        #region CmoBase implementation
        /// <summary>
        /// Returns None whatever the wrapped alert's state is, and the setter discards the value,
        /// so assigning an alarm state has no effect.
        /// </summary>
        public override AlarmState AlarmState
        {
            get
            {
                return AlarmState.None;
            }
            set
            {
            }
        }

        public override string GlobalObjectIdentifier
        {
            get
            {
                return m_alert.GlobalObjectIdentifier;
            }
        }

        public override CollectionOfICmiTask Tasks
        {
            get
            {
                return m_alert.Tasks;
            }
        }

        public override string LocalisedDescription
        {
            get
            {
                return m_alert.LocalisedDescription;
            }
        }

        public override string Name
        {
            get
            {
                return m_alert.Name;
            }
        }

        /// <summary>
        /// Both get and set go to the wrapped alert, so setting the framework object through the
        /// wrapper also changes it on the alert.
        /// </summary>
        public override object FrameworkObject
        {
            get
            {
                return m_alert.FrameworkObject;
            }
            set
            {
                m_alert.FrameworkObject = value;
            }
        }

        public override ICboType CboType
        {
            get
            {
                return m_alert.CboType;
            }
        }

        #endregion
    }
}
