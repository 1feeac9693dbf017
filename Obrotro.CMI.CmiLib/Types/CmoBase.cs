using System;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.CmiLib.Types
{
    /// <summary>
    /// What every managed object of an extension shares: its type, the type's tasks, its alarm state,
    /// the console's object for it and the roll-overs it offers. Extensions derive their objects from it
    /// and supply their name, identity and whatever else they know better.
    /// </summary>
    [Serializable]
    public abstract class CmoBase : ICmo2
    {
        private readonly ICboType m_cboType;
        private AlarmState m_alarmState = AlarmState.None;

        [NonSerialized]
        private object m_frameworkObject;

        protected CmoBase(ICboType cboType)
        {
            m_cboType = cboType;
        }

        public abstract string Name { get; }
        public abstract string GlobalObjectIdentifier { get; }

        /// <summary>By default the localised name of the object's type.</summary>
        public virtual string LocalisedDescription
        {
            get { return m_cboType == null ? Name : m_cboType.LocalisedName; }
        }

        public virtual ICboType CboType
        {
            get { return m_cboType; }
        }

        /// <summary>The tasks of the object's type.</summary>
        public virtual CollectionOfICmiTask Tasks
        {
            get { return m_cboType == null || m_cboType.Tasks == null ? new CollectionOfICmiTask() : m_cboType.Tasks; }
        }

        public virtual AlarmState AlarmState
        {
            get { return m_alarmState; }
            set { m_alarmState = value; }
        }

        /// <summary>No icon of its own: the console shows the generic one.</summary>
        public virtual Image SmallIcon { get { return null; } }
        public virtual Image LargeIcon { get { return null; } }
        public virtual Image SmallIcon16Colors { get { return SmallIcon; } }
        public virtual Image LargeIcon16Colors { get { return LargeIcon; } }

        public virtual object FrameworkObject
        {
            get { return m_frameworkObject; }
            set { m_frameworkObject = value; }
        }

        public virtual bool IsTransient { get { return false; } }

        public virtual bool CanBeRenamed { get { return false; } }

        /// <summary>Objects that cannot be renamed refuse every new name.</summary>
        public virtual bool OnRename(string newName)
        {
            return CanBeRenamed;
        }

        public virtual void OnRenameRollback()
        {
        }

        public virtual CollectionOfIRollOverControl RollOverControls
        {
            get { return new CollectionOfIRollOverControl(); }
        }

        /// <summary>The first of the object's roll-overs, if it has any.</summary>
        public virtual bool HasRollOverControl(out string LocalisedName)
        {
            CollectionOfIRollOverControl controls = RollOverControls;
            LocalisedName = controls != null && controls.Count > 0 ? controls[0].LocalisedName : null;
            return LocalisedName != null;
        }

        public virtual UserControl CreateRollOverControl(ICmiExtension extension)
        {
            CollectionOfIRollOverControl controls = RollOverControls;
            return controls != null && controls.Count > 0 ? controls[0].GetControl(extension) : null;
        }

        /// <summary>No active content of its own unless a derived object offers it.</summary>
        public virtual bool HasActiveContentControl
        {
            get { return false; }
        }

        public virtual IActiveContentControl CreateActiveContentControl(ICmiExtension iCmiExtension, object activeContentSettings, IActiveContentHost host)
        {
            return null;
        }

        public virtual bool ShowLocalDiscoveryTask
        {
            get { return false; }
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
