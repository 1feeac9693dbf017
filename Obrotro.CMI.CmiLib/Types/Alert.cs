using System;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.CmiLib.Types.Alerts
{
    /// <summary>
    /// What every raised alert shares as a managed object: its name, type, tasks, alarm state and
    /// icons for that state. Extensions derive their alerts from it and supply what they know.
    /// </summary>
    public abstract class Alert : IAlert
    {
        private object m_frameworkObject;
        private AlarmState m_alarmState = AlarmState.Warning;
        private readonly DateTime m_created = DateTime.UtcNow;

        public abstract string Name { get; }
        public abstract ICboType CboType { get; }
        public abstract string GlobalObjectIdentifier { get; }

        public virtual string LocalisedDescription
        {
            get { return Name; }
        }

        /// <summary>The tasks of the alert's type.</summary>
        public virtual CollectionOfICmiTask Tasks
        {
            get { return CboType == null ? new CollectionOfICmiTask() : CboType.Tasks; }
        }

        public virtual AlarmState AlarmState
        {
            get { return m_alarmState; }
            set { m_alarmState = value; }
        }

        public virtual ICmo AffectedObject
        {
            get { return null; }
        }

        public virtual ICmiTask AffectedObjectDefaultTask
        {
            get { return null; }
        }

        /// <summary>When the alert was raised; by default when this object was made.</summary>
        public virtual DateTime TimeRaised
        {
            get { return m_created; }
        }

        public virtual CollectionOfIRollOverControl RollOverControls
        {
            get { return new CollectionOfIRollOverControl(); }
        }

        AlertStatus IAlert.Status { get { return AlertStatus.Raised; } }
        ICmo IAlert.AlertRaisedBy { get { return AffectedObject; } }
        ICmo IAlert.AlertRoot { get { return AffectedObject; } }
        DateTime IAlert.FirstTimeRaised { get { return TimeRaised; } }

        public Image SmallIcon { get { return AlarmIcon(AlarmState, 16); } }
        public Image LargeIcon { get { return AlarmIcon(AlarmState, 32); } }
        public Image SmallIcon16Colors { get { return SmallIcon; } }
        public Image LargeIcon16Colors { get { return LargeIcon; } }

        public object FrameworkObject
        {
            get { return m_frameworkObject; }
            set { m_frameworkObject = value; }
        }

        /// <summary>An alert lasts only as long as it is raised.</summary>
        public bool IsTransient { get { return true; } }

        public bool CanBeRenamed { get { return false; } }

        public bool OnRename(string newName)
        {
            return false;
        }

        public void OnRenameRollback()
        {
        }

        public bool HasRollOverControl(out string LocalisedName)
        {
            CollectionOfIRollOverControl controls = RollOverControls;
            LocalisedName = controls != null && controls.Count > 0 ? controls[0].LocalisedName : null;
            return LocalisedName != null;
        }

        public UserControl CreateRollOverControl(ICmiExtension extension)
        {
            CollectionOfIRollOverControl controls = RollOverControls;
            return controls != null && controls.Count > 0 ? controls[0].GetControl(extension) : null;
        }

        /// <summary>The colour of the alarm state: red for errors, yellow for warnings, null for the others.</summary>
        public static Color? AlarmColour(AlarmState state)
        {
            switch (state)
            {
                case AlarmState.Error:
                case AlarmState.SevereError:
                case AlarmState.Critical:
                case AlarmState.AlarmCritical:
                case AlarmState.Major:
                case AlarmState.Serious:
                case AlarmState.Unreachable:
                case AlarmState.UNREACHABLE:
                case AlarmState.WMI_DISCONNECT:
                case AlarmState.ServerDown:
                    return Color.Red;
                case AlarmState.Warning:
                case AlarmState.AlarmWarning:
                case AlarmState.alarmStateWarning:
                case AlarmState.Yellow:
                case AlarmState.ATTENTION:
                case AlarmState.DEGRADED:
                case AlarmState.FarmWarn:
                case AlarmState.FarmMinorWarn:
                    return Color.Gold;
                default:
                    return null;
            }
        }

        /// <summary>A round icon in the colour of the alarm state, green for the states that have none.</summary>
        public static Image AlarmIcon(AlarmState state, int size)
        {
            Color colour = AlarmColour(state) ?? Color.Green;
            Bitmap bitmap = new Bitmap(size, size);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (Brush brush = new SolidBrush(colour))
            {
                graphics.FillEllipse(brush, 1, 1, size - 2, size - 2);
            }
            return bitmap;
        }
    }
}
