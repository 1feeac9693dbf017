using System;
using System.Collections.Generic;

using Obrotro.CMI.CmiInterface;
using Obrotro.CpsSdk.Monitoring;

namespace Obrotro.CMI.PSE.Cmo.Server.Dialog.RebootSchedule
{
    /// <summary>
    /// What the reboot schedule wizard edits for the selected servers: whether reboots are on,
    /// from which date and how often, and when each server reboots, either staggered over a fixed
    /// period after the first server or spread over the active hours of a weekly schedule.
    /// The pages bind to these properties; WriteData saves the result on every server.
    /// </summary>
    public class SetRSData
    {
        private readonly Obrotro.CMI.PSE.Assembly.Extension m_extension;
        private readonly List<ServerCmo> m_servers = new List<ServerCmo>();
        private readonly Dictionary<ServerCmo, DateTime> m_rebootTimes = new Dictionary<ServerCmo, DateTime>();
        private bool m_enableReboots = true;
        private DateTime m_startDate = DateTime.Today;
        private DateTime m_rebootTime = DateTime.Today.AddHours(3);
        private int m_rebootFrequencyDays = 7;
        private bool m_useSchedule;
        private int m_staggerPeriod;
        private ScheduleDayCollection m_daysOfWeekToRebootServers;

        /// <summary>The settings start from those of the first selected server.</summary>
        public SetRSData(Obrotro.CMI.PSE.Assembly.Extension extension, CollectionOfICmo servers)
        {
            if (extension == null)
                throw new ArgumentNullException("extension");
            if (servers == null)
                throw new ArgumentNullException("servers");

            m_extension = extension;
            foreach (ICmo cmo in servers)
            {
                ServerCmo server = cmo as ServerCmo;
                if (server != null)
                    m_servers.Add(server);
            }

            if (m_servers.Count > 0 && m_servers[0].RebootsSupported)
            {
                m_enableReboots = m_servers[0].RebootsEnabled;
                m_rebootFrequencyDays = m_servers[0].RebootFrequency;
                // A server never scheduled reports the farm's first time (1970), and one scheduled
                // before today a past date: the start date, which cannot be earlier than today,
                // is then today.
                if (m_servers[0].RebootTime.Date > m_startDate)
                    m_startDate = m_servers[0].RebootTime.Date;
                m_rebootTime = m_servers[0].RebootTime;
            }
            m_daysOfWeekToRebootServers = extension.DaysOfWeekToRebootServers;
            // Servers spread over the weekly schedule each reboot at the start of one of its active
            // hours: the schedule is then used again.
            m_useSchedule = m_servers.Count > 0;
            foreach (ServerCmo server in m_servers)
            {
                m_useSchedule &= server.RebootsSupported && server.RebootTime.TimeOfDay.Ticks % TimeSpan.TicksPerHour == 0
                    && m_daysOfWeekToRebootServers[server.RebootTime.DayOfWeek].Hours[server.RebootTime.Hour].Active;
            }
        }

        public IList<ServerCmo> Servers
        {
            get { return m_servers; }
        }

        public bool EnableReboots
        {
            get { return m_enableReboots; }
            set { m_enableReboots = value; }
        }

        /// <summary>The day of the first reboot; only its date counts.</summary>
        public DateTime StartDate
        {
            get { return m_startDate; }
            set { m_startDate = value.Date; }
        }

        /// <summary>The time of day at which the first server reboots.</summary>
        public DateTime RebootTime
        {
            get { return m_rebootTime; }
            set { m_rebootTime = value; }
        }

        public int RebootFrequencyDays
        {
            get { return m_rebootFrequencyDays; }
            set { m_rebootFrequencyDays = value; }
        }

        /// <summary>True to spread the servers over the weekly schedule, false to stagger them
        /// over StaggerPeriod.</summary>
        public bool UseSchedule
        {
            get { return m_useSchedule; }
            set { m_useSchedule = value; }
        }

        /// <summary>Minutes between the first and the last server's reboot.</summary>
        public int StaggerPeriod
        {
            get { return m_staggerPeriod; }
            set { m_staggerPeriod = value; }
        }

        public ScheduleDayCollection DaysOfWeekToRebootServers
        {
            get { return m_daysOfWeekToRebootServers; }
        }

        /// <summary>The reboot time computed for a server, or the first reboot time when none
        /// was computed.</summary>
        public DateTime GetRebootTime(ServerCmo server)
        {
            DateTime time;
            return m_rebootTimes.TryGetValue(server, out time) ? time : FirstRebootTime;
        }

        private DateTime FirstRebootTime
        {
            get { return m_startDate.Date + m_rebootTime.TimeOfDay; }
        }

        /// <summary>
        /// The first server reboots at the start date and time, the last one StaggerPeriod
        /// minutes later, and the others at equal steps between. For example 3 servers over 60
        /// minutes reboot at +0, +30 and +60 minutes.
        /// </summary>
        public void CalculateRebootTimesFromStaggerSettings()
        {
            m_rebootTimes.Clear();
            double step = (m_servers.Count > 1) ? (double)m_staggerPeriod / (m_servers.Count - 1) : 0;
            for (int i = 0; i < m_servers.Count; i++)
            {
                m_rebootTimes[m_servers[i]] = FirstRebootTime.AddMinutes(step * i);
            }
        }

        /// <summary>
        /// The active hours of the week, taken in order from the start date, are given to the
        /// servers in turn: the first server gets the first active hour, the second the next,
        /// and so on, starting again from the first hour when there are more servers than hours.
        /// With no active hour every server reboots at the first reboot time.
        /// </summary>
        public void CalculateRebootTimesFromSchedule()
        {
            m_rebootTimes.Clear();
            List<DateTime> slots = new List<DateTime>();
            for (int day = 0; day < 7; day++)
            {
                DateTime date = m_startDate.Date.AddDays(day);
                ScheduleDay scheduleDay = m_daysOfWeekToRebootServers[date.DayOfWeek];
                for (int hour = 0; hour < 24; hour++)
                {
                    if (scheduleDay.Hours[hour].Active)
                        slots.Add(date.AddHours(hour));
                }
            }

            for (int i = 0; i < m_servers.Count; i++)
            {
                m_rebootTimes[m_servers[i]] = (slots.Count > 0) ? slots[i % slots.Count] : FirstRebootTime;
            }
        }

        /// <summary>Saves the settings on every server that supports reboots, and the weekly
        /// schedule on the extension when it was used.</summary>
        public void WriteData()
        {
            foreach (ServerCmo server in m_servers)
            {
                if (!server.RebootsSupported)
                    continue;

                server.RebootsEnabled = m_enableReboots;
                if (m_enableReboots)
                {
                    server.RebootFrequency = m_rebootFrequencyDays;
                    server.RebootTime = GetRebootTime(server);
                }
                server.Save();
            }

            if (m_useSchedule)
                m_extension.DaysOfWeekToRebootServers = m_daysOfWeekToRebootServers;
        }
    }
}
