/*
 * A WinForms control that edits a report's LocalisedDateTime property through reflection. The user
 * picks either the generation time or a fixed snapshot time, shown in either the remote server's
 * or the local time zone. EditableObject must be set before EditableProperty, because the property
 * value is read from m_Object. EditableObject also restores or creates a per-report Context that
 * keeps the radio choice and the time zone index. Picker events update m_DateTime, and SetValue
 * writes the result back to the report whenever both the object and the property are known.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using Obrotro.CMI.ReportCentre.Globalisation;
using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Interface.CustomUI;

namespace ServerSnapshot.UI
{
    internal partial class TimeControl : UserControl, ICustomUI, ICategoryDescriptor
    {
        /// <summary>
        /// Kept in the report's ReportTimeContext under c_ContextKey, which is why it is
        /// serializable. SelectedTimeZone is a picker index: 0 is the remote entry and 1 is the
        /// local entry, in the order the constructor adds them.
        /// </summary>
        [Serializable]
        private class Context
        {
            private bool m_FixedTime = false;
            private int m_SelectedTimeZone;

            public bool FixedTime
            {
                get { return m_FixedTime; }
                set { m_FixedTime = value; }
            }

            public int SelectedTimeZone
            {
                get { return m_SelectedTimeZone; }
                set { m_SelectedTimeZone = value; }
            }
        }

        static TimeControl()
        {
            // The key is assigned before the resource lookup, so it is set even when the early
            // return below leaves both labels null.
            c_ContextKey = typeof(TimeControl).Name;

            Assembly myAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            string resourceName = myAssembly.GetName().Name + ".Localisation.LocalisedStrings";

            ResourceManager resMgr = null;
            try
            {
                resMgr = new ResourceManager(resourceName, myAssembly);
            }
            catch (MissingManifestResourceException)
            {
                // Localisation resource is not available
                return;
            }

            c_LocalTimeZoneLabel = GetString(resMgr, "TimeZone_Local");
            c_RemoteTimeZoneLabel = GetString(resMgr, "TimeZone_Remote");
        }

        // If the resource is missing, null is returned
        private static string GetString(ResourceManager mgr, string id)
        {
            {
                // Only a missing-resource error is swallowed. Any other exception escapes into the
                // static constructor and fails type initialisation.
                try
                {
                    return mgr.GetString(id);
                }
                catch (MissingManifestResourceException)
                {
                }
            }

            return null;
        }

        private LocalisedDateTime m_DateTime = new LocalisedDateTime();
        private IReportType m_Object = null;
        private PropertyInfo m_Property = null;
        private static string c_ContextKey;
        private Context m_Context = new Context();
        private static string c_LocalTimeZoneLabel;
        private static string c_RemoteTimeZoneLabel;

        /// <summary>
        /// Entry 0 gets the remote label but the local zone. OnActivate later swaps in the report's
        /// real remote zone or disables that entry.
        /// </summary>
        public TimeControl()
        {
            InitializeComponent();

            if (!DesignMode)
            {
                u_SnapshotTime.TimeZones.Add(new Obrotro.CMI.ReportCentre.Controls.TimeZoneEntry(Obrotro.CMI.ReportCentre.Globalisation.TimeZoneInformation.LocalTimeZone, TimeControl.c_RemoteTimeZoneLabel));
                Obrotro.CMI.ReportCentre.Controls.TimeZoneEntry localEntry = new Obrotro.CMI.ReportCentre.Controls.TimeZoneEntry(Obrotro.CMI.ReportCentre.Globalisation.TimeZoneInformation.LocalTimeZone, TimeControl.c_LocalTimeZoneLabel);
                u_SnapshotTime.TimeZones.Add(localEntry);
                u_SnapshotTime.TimeZoneChanged += new EventHandler(SelectedTimeZoneChanged);

                UpdateState();
            }
        }

        /// <summary>
        /// The time group is usable only in fixed-time mode.
        /// </summary>
        private void UpdateState()
        {
            u_TimeGroup.Enabled = u_FixedTime.Checked;
        }

        /// <summary>
        /// Refreshes the picker each time the control is shown. With a known remote zone, it
        /// replaces entry 0, enables it and redisplays m_DateTime. Otherwise it forces the local
        /// entry and disables entry 0.
        /// </summary>
        public void OnActivate()
        {
            if (m_Object != null)
            {
                TimeZoneInformation remote = ((ServerSnapshot)m_Object).RemoteTZ;

                if (remote != null)
                {
                    // Updates are suspended so that changing the entry and the value does not
                    // raise change events for intermediate states. ResumeUpdates in finally runs
                    // even if a step throws.
                    u_SnapshotTime.SuspendUpdates();
                    try
                    {
                        u_SnapshotTime.TimeZones[0] = new Obrotro.CMI.ReportCentre.Controls.TimeZoneEntry(remote, TimeControl.c_RemoteTimeZoneLabel);
                        u_SnapshotTime.SetTimeZoneEnabled(0, true);
                        // If the remote entry is the one selected, m_DateTime is reinterpreted in
                        // the newly supplied remote zone before it is shown.
                        if (u_SnapshotTime.SelectedTimeZoneIndex == 0)
                        {
                            m_DateTime.TimeZone = remote;
                        }

                        u_SnapshotTime.DSTSelected = m_DateTime.ResolveUsingDST;
                        u_SnapshotTime.Value = m_DateTime.Value;
                    }
                    finally
                    {
                        u_SnapshotTime.ResumeUpdates();
                    }

                    return;
                }
            }

            if (u_SnapshotTime.SelectedTimeZoneIndex == 0)
            {
                u_SnapshotTime.SelectedTimeZoneIndex = 1;
            }

            u_SnapshotTime.SetTimeZoneEnabled(0, false);
        }

        #region ICustomUI Members

        /// <summary>
        /// Both accessors are empty, so handlers added here are dropped and never raised.
        /// </summary>
        public event NavigationHandler AllowNavigation
        {
            // Not implemented
            add { ; }

            remove { ; }
        }

        /// <summary>
        /// m_Property is stored before the type check, so it stays set even when ArgumentException
        /// is thrown.
        /// </summary>
        public PropertyInfo EditableProperty
        {
            set
            {
                m_Property = value;

                if (m_Property.PropertyType != typeof(LocalisedDateTime))
                {
                    throw new ArgumentException();
                }

                u_SnapshotTime.SuspendUpdates();

                try
                {
                    // Reading the value needs m_Object, which EditableObject sets. The picker then
                    // shows the report's current time and DST choice.
                    m_DateTime = (LocalisedDateTime)m_Property.GetValue(m_Object, null);
                    u_SnapshotTime.DSTSelected = m_DateTime.ResolveUsingDST;
                    u_SnapshotTime.Value = m_DateTime.Value;
                }
                finally
                {
                    u_SnapshotTime.ResumeUpdates();
                }
            }
        }

        /// <summary>
        /// Only a ServerSnapshot is accepted. Its first edit creates a Context, and later edits
        /// reuse the stored one.
        /// </summary>
        public IReportType EditableObject
        {
            set
            {
                if (!(value is ServerSnapshot))
                {
                    throw new ArgumentException();
                }
                else
                {
                    m_Object = value;
                    m_Context = ((ServerSnapshot)m_Object).ReportTimeContext[TimeControl.c_ContextKey] as Context;

                    if (m_Context == null)
                    {
                        ((ServerSnapshot)m_Object).ReportTimeContext[TimeControl.c_ContextKey] = m_Context = new Context();
                    }

                    // These assignments can raise the picker and radio events, but SetValue does
                    // not run yet because m_Property is still null.
                    u_FixedTime.Checked = m_Context.FixedTime;
                    u_SnapshotTime.SelectedTimeZoneIndex = m_Context.SelectedTimeZone;
                }
            }
        }

        #endregion

        #region ICategoryDescriptor Members

        public ICategoryDescriptor Category
        {
            // No category
            get { return null; }
        }

        #endregion

        #region ICustomUI Members

        public ValidationError Validate(IReportType reportType)
        {
            return null;
        }

        #endregion

        #region ICategoryDescriptor Members

        public int Order { get { return 200; } }

        #endregion

        /// <summary>
        /// u_FixedTime has no handler. Mode changes arrive here through u_GeneratedTime's
        /// CheckedChanged, because the two radio buttons share a container.
        /// </summary>
        private void TimeModeChanged(object sender, EventArgs args)
        {
            u_TimeGroup.Enabled = u_FixedTime.Checked;
            m_Context.FixedTime = u_FixedTime.Checked;

            if ((m_Object != null) && (m_Property != null))
            {
                SetValue();
            }
        }

        /// <summary>
        /// Changing the zone only records the choice in m_DateTime and the context. Nothing is
        /// written to the report until the time or the mode changes.
        /// </summary>
        private void SelectedTimeZoneChanged(object sender, EventArgs e)
        {
            m_DateTime.TimeZone = u_SnapshotTime.SelectedTimeZone.TimeZone;
            m_DateTime.ResolveUsingDST = u_SnapshotTime.DSTSelected;
            m_Context.SelectedTimeZone = u_SnapshotTime.SelectedTimeZoneIndex;
        }

        private void SnapshotTimeChanged(object sender, EventArgs args)
        {
            m_DateTime.ValueGMT = u_SnapshotTime.ValueGMT;
            m_DateTime.ResolveUsingDST = u_SnapshotTime.DSTSelected;

            if ((m_Object != null) && (m_Property != null))
            {
                SetValue();
            }
        }

        /// <summary>
        /// In generation-time mode, the report receives a new LocalisedDateTime with ValueGMT equal
        /// to DateTime.MinValue instead of the picked time. For example, after unchecking Fixed
        /// Time, the report's value becomes MinValue even though the picker still shows the old
        /// time. In fixed mode, the report receives m_DateTime as edited.
        /// </summary>
        private void SetValue()
        {
            if (!m_Context.FixedTime)
            {
                LocalisedDateTime dt = new LocalisedDateTime();
                dt.ValueGMT = DateTime.MinValue;
                m_Property.SetValue(m_Object, dt, null);
            }
            else
            {
                m_Property.SetValue(m_Object, m_DateTime, null);
            }
        }
    }
}
