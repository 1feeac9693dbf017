/*
 * Holds the state shared by farm-wide alerts: the affected object, the object that raised the
 * alert, the farm used as alert root, the alarm state, the raise times and a task list built from
 * the alert's type. Subclasses supply Severity and AffectedObjectType, and override AlertTypeGUID,
 * which keys the knowledge base lookup. The full constructor records the creation times. The
 * prototype constructor leaves the affected object, raiser, farm and times at their defaults and
 * removes server log and legacy tasks.
 */
namespace Obrotro.CMI.DWExtension.CmoTypes
{
    using System;
    using System.Reflection;
    using System.Resources;
    using CmiInterface;
    using Obrotro.CMI.DWExtension.Tasks.Legacy;
    using Obrotro.CMI.DWExtension.Tasks.Server;

    /// <summary>
    /// Base class for alerts shown in farm wide alerts. Holds the affected object,
    /// the farm the alert belongs to and the tasks of the alert's type.
    /// </summary>
    public abstract class FarmWideAlertsBaseCmo : Obrotro.CMI.CmiLib.Types.Alerts.Alert, IAlert2
    {
        private AlarmState m_AlarmState;
        private DateTime m_TimeRaised;
        private DateTime m_FirstTimeRaised;
        private CollectionOfICmiTask m_AllTasks;
        private ICmo m_AlertRaisedBy;
        private ICmo m_AffectedObject;
        private Farm.Cmo m_Farm;
        private DWCmiExtension m_Extension;
        private ICboType m_cboType;

        public abstract AlarmState Severity
        {
            get;
        }

        public abstract ICboType AffectedObjectType
        {
            get;
        }

        public FarmWideAlertsBaseCmo(ICmo affectedObject, Farm.Cmo farmCmo, ICmo alertRaisedBy, AlarmState state, ICboType cboType, DWCmiExtension extension)
        {
            m_AlarmState = state;
            m_AlertRaisedBy = alertRaisedBy;
            // The two times come from separate UtcNow calls, so they can differ slightly; nothing
            // in this class updates either of them afterwards.
            m_FirstTimeRaised = DateTime.UtcNow;
            m_TimeRaised = DateTime.UtcNow;
            m_Farm = farmCmo;
            m_AffectedObject = affectedObject;
            m_cboType = cboType;
            m_Extension = extension;
            m_AllTasks = new CollectionOfICmiTask(cboType.Tasks);
        }

        // this ctor is used for prototypes, which offer neither the server log nor the legacy tools
        public FarmWideAlertsBaseCmo(ICboType cboType, DWCmiExtension extension)
        {
            m_cboType = cboType;
            m_Extension = extension;
            m_AllTasks = new CollectionOfICmiTask(cboType.Tasks);

            // Walks backwards so that RemoveAt does not shift items that are still to be checked.
            // With tasks [A, LegacyTask, B], index 2 is kept, index 1 is removed, and index 0 is
            // then checked unaffected.
            for (int i = Tasks.Count - 1; i >= 0; i--)
            {
                if (Tasks[i] is RMServerLog || Tasks[i] is LegacyTask)
                {
                    Tasks.RemoveAt(i);
                }
            }
        }

        #region properties

        public override ICboType CboType
        {
            get { return m_cboType; }
        }

        public override ICmo AffectedObject
        {
            get { return m_AffectedObject; }
        }

        public override ICmiTask AffectedObjectDefaultTask
        {
            get { return null; }
        }

        public override DateTime TimeRaised
        {
            get { return m_TimeRaised; }
        }

        public override AlarmState AlarmState
        {
            get { return m_AlarmState; }
            // Can be changed after construction, unlike Severity, which subclasses fix.
            set { m_AlarmState = value; }
        }

        public ICmiExtension Extension
        {
            get { return m_Extension; }
        }

        public virtual string KnowledgeBaseArticle
        {
            get
            {
                // A new ResourceManager is created on every read. Because IgnoreCase is set, the
                // uppercase GUID text still finds keys written in another case, and GetString
                // returns null when no key matches.
                ResourceManager articles = new ResourceManager("Obrotro.CMI.DWExtension.KBArticles.KBArticles", Assembly.GetExecutingAssembly());
                articles.IgnoreCase = true;
                return articles.GetString(AlertTypeGUID.ToString().ToUpper());
            }
        }

        public virtual ICmo AlertRaisedBy
        {
            get { return m_AlertRaisedBy; }
        }

        public virtual DateTime FirstTimeRaised
        {
            get { return m_FirstTimeRaised; }
        }

        public virtual Guid AlertTypeGUID
        {
            get { return Guid.Empty; }
        }

        public virtual ICmo AlertRoot
        {
            get { return m_Farm; }
        }

        public virtual bool Configurable
        {
            get { return false; }
        }

        public AlertStatus Status
        {
            // Always returns the default AlertStatus value, whatever the alarm state is.
            get { return default(AlertStatus); }
        }

        public bool HasObrotroKnowledge
        {
            get { return true; }
        }

        public override CollectionOfICmiTask Tasks
        {
            get { return m_AllTasks; }
        }

        #endregion
    } // FarmWideAlertsBaseCmo

} // Obrotro.CMI.DWExtension.CmoTypes
