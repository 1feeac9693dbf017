using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.ReportCentre.Globalisation;

namespace Obrotro.CMI.ReportCentre.Controls
{
	/// <summary>
	/// Picks a date and time as wall-clock time in one of a list of time zones. The value is kept in
	/// GMT; the picker shows it in the selected zone. For the hour that a zone's clock repeats, the
	/// DST check box says whether the time is read as daylight time.
	/// </summary>
	public class TZDateTimeControl : UserControl
	{
		/// <summary>
		/// The time zones offered; entries can be added or replaced at any time.
		/// </summary>
		public class TimeZoneEntryCollection : Collection<TimeZoneEntry>
		{
			private readonly TZDateTimeControl m_Owner;

			internal TimeZoneEntryCollection(TZDateTimeControl owner)
			{
				m_Owner = owner;
			}

			protected override void InsertItem(int index, TimeZoneEntry item)
			{
				base.InsertItem(index, item);
				m_Owner.m_Enabled.Insert(index, true);
				m_Owner.ZonesChanged();
			}

			protected override void SetItem(int index, TimeZoneEntry item)
			{
				base.SetItem(index, item);
				m_Owner.ZonesChanged();
			}

			protected override void RemoveItem(int index)
			{
				base.RemoveItem(index);
				m_Owner.m_Enabled.RemoveAt(index);
				m_Owner.ZonesChanged();
			}

			protected override void ClearItems()
			{
				base.ClearItems();
				m_Owner.m_Enabled.Clear();
				m_Owner.ZonesChanged();
			}
		}

		private readonly DateTimePicker u_Date = new DateTimePicker();
		private readonly ComboBox u_Zone = new ComboBox();
		private readonly CheckBox u_DST = new CheckBox();
		private readonly List<bool> m_Enabled = new List<bool>();
		private readonly TimeZoneEntryCollection m_TimeZones;
		private DateTime m_ValueGMT = DateTime.UtcNow;
		private DateTime m_MinDateGMT = DateTime.MinValue;
		private DateTime m_MaxDateGMT = DateTime.MaxValue;
		private int m_Selected = -1;
		private int m_Suspended;
		private bool m_Showing;
		private ContentAlignment m_TextAlign = ContentAlignment.MiddleLeft;

		public event EventHandler ValueChanged;
		public event EventHandler TimeZoneChanged;

		public TZDateTimeControl()
		{
			m_TimeZones = new TimeZoneEntryCollection(this);
			u_Date.Format = DateTimePickerFormat.Custom;
			u_Date.CustomFormat = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " "
				+ System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern;
			u_Date.Dock = DockStyle.Top;
			u_Zone.DropDownStyle = ComboBoxStyle.DropDownList;
			u_Zone.Dock = DockStyle.Top;
			u_DST.Text = "DST";
			u_DST.Dock = DockStyle.Top;
			Controls.Add(u_DST);
			Controls.Add(u_Zone);
			Controls.Add(u_Date);
			u_Date.ValueChanged += new EventHandler(DateChanged);
			u_Zone.SelectedIndexChanged += new EventHandler(ZoneChanged);
			u_DST.CheckedChanged += new EventHandler(DateChanged);
		}

		/// <summary>
		/// The machine's own zone.
		/// </summary>
		public static TimeZoneEntry DefaultTimeZone
		{
			get { return new TimeZoneEntry(TimeZoneInformation.LocalTimeZone, TimeZoneInformation.LocalTimeZone.StandardName); }
		}

		public TimeZoneEntryCollection TimeZones
		{
			get { return m_TimeZones; }
		}

		public int SelectedTimeZoneIndex
		{
			get { return m_Selected; }
			set
			{
				if (value < 0 || value >= m_TimeZones.Count)
					throw new ArgumentOutOfRangeException("value");
				SelectZone(value);
			}
		}

		public TimeZoneEntry SelectedTimeZone
		{
			get { return m_Selected < 0 ? null : m_TimeZones[m_Selected]; }
		}

		/// <summary>
		/// A disabled zone stays listed but cannot be selected.
		/// </summary>
		public void SetTimeZoneEnabled(int index, bool enabled)
		{
			m_Enabled[index] = enabled;
		}

		public bool DSTSelected
		{
			get { return u_DST.Checked; }
			set { u_DST.Checked = value; }
		}

		/// <summary>
		/// The value in GMT, kept within MinDateGMT and MaxDateGMT.
		/// </summary>
		public DateTime ValueGMT
		{
			get { return m_ValueGMT; }
			set
			{
				if (value < m_MinDateGMT) value = m_MinDateGMT;
				if (value > m_MaxDateGMT) value = m_MaxDateGMT;
				m_ValueGMT = value;
				ShowValue();
				OnValueChanged();
			}
		}

		/// <summary>
		/// The value as wall-clock time in the selected zone.
		/// </summary>
		public DateTime Value
		{
			get { return ToLocal(m_ValueGMT); }
			set { ValueGMT = ToGMT(value); }
		}

		public DateTime MinDate
		{
			get { return u_Date.MinDate; }
			set { u_Date.MinDate = value; }
		}

		public DateTime MaxDate
		{
			get { return u_Date.MaxDate; }
			set { u_Date.MaxDate = value; }
		}

		public DateTime MinDateGMT
		{
			get { return m_MinDateGMT; }
			set { m_MinDateGMT = value; }
		}

		public DateTime MaxDateGMT
		{
			get { return m_MaxDateGMT; }
			set { m_MaxDateGMT = value; }
		}

		public ContentAlignment TextAlign
		{
			get { return m_TextAlign; }
			set
			{
				m_TextAlign = value;
				u_DST.CheckAlign = value;
			}
		}

		/// <summary>
		/// Holds back the change events and the display until ResumeUpdates; calls nest.
		/// </summary>
		public void SuspendUpdates()
		{
			m_Suspended++;
		}

		public void ResumeUpdates()
		{
			if (m_Suspended > 0 && --m_Suspended == 0)
			{
				FillZones();
				ShowValue();
			}
		}

		private TimeZoneInformation Zone
		{
			get { return m_Selected < 0 ? TimeZoneInformation.LocalTimeZone : m_TimeZones[m_Selected].TimeZone; }
		}

		private DateTime ToLocal(DateTime gmt)
		{
			return Zone.GetLocalTimeFromGMT(gmt);
		}

		/// <summary>
		/// In the repeated hour the zone reads the time as standard time; with DST checked it is
		/// read as daylight time, which lies the difference of the two biases earlier in GMT.
		/// </summary>
		private DateTime ToGMT(DateTime local)
		{
			TimeZoneInformation zone = Zone;
			DateTime gmt = zone.GetGMTFromLocalTime(local);
			if (u_DST.Checked && zone.GetDSTState(local) == TimeZoneInformation.DSTState.Ambiguous)
				gmt = gmt + (zone.DaylightBias - zone.StandardBias);
			return gmt;
		}

		private void SelectZone(int index)
		{
			if (index == m_Selected || !m_Enabled[index])
				return;
			// The wall-clock time shown stays; it now stands for that time in the new zone.
			DateTime local = ToLocal(m_ValueGMT);
			m_Selected = index;
			ShowZone();
			if (m_Suspended == 0 && TimeZoneChanged != null)
				TimeZoneChanged(this, EventArgs.Empty);
			ValueGMT = ToGMT(local);
		}

		internal void ZonesChanged()
		{
			if (m_Selected >= m_TimeZones.Count)
				m_Selected = -1;
			if (m_Selected < 0 && m_TimeZones.Count > 0)
				m_Selected = 0;
			if (m_Suspended == 0)
			{
				FillZones();
				ShowValue();
			}
		}

		private void FillZones()
		{
			m_Showing = true;
			try
			{
				u_Zone.Items.Clear();
				foreach (TimeZoneEntry entry in m_TimeZones)
					u_Zone.Items.Add(entry.Label);
				u_Zone.SelectedIndex = m_Selected;
			}
			finally
			{
				m_Showing = false;
			}
		}

		private void ShowZone()
		{
			m_Showing = true;
			try
			{
				if (u_Zone.Items.Count == m_TimeZones.Count)
					u_Zone.SelectedIndex = m_Selected;
			}
			finally
			{
				m_Showing = false;
			}
		}

		private void ShowValue()
		{
			if (m_Suspended > 0)
				return;
			m_Showing = true;
			try
			{
				DateTime local = ToLocal(m_ValueGMT);
				if (local >= u_Date.MinDate && local <= u_Date.MaxDate)
					u_Date.Value = local;
			}
			finally
			{
				m_Showing = false;
			}
		}

		private void OnValueChanged()
		{
			if (m_Suspended == 0 && ValueChanged != null)
				ValueChanged(this, EventArgs.Empty);
		}

		private void DateChanged(object sender, EventArgs e)
		{
			if (!m_Showing)
				ValueGMT = ToGMT(u_Date.Value);
		}

		private void ZoneChanged(object sender, EventArgs e)
		{
			if (m_Showing || u_Zone.SelectedIndex < 0)
				return;
			if (!m_Enabled[u_Zone.SelectedIndex])
				ShowZone();
			else
				SelectZone(u_Zone.SelectedIndex);
		}
	}
}
