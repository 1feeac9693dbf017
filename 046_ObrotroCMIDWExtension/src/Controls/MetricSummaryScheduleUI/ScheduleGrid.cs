/*
 * Weekly schedule grid with seven day columns and 24 hourly rows. It is built entirely in the
 * constructor by filling the base Grid's Columns and Rows and then recalculating bounds.
 */
using System;
using System.Windows.Forms;
using Obrotro.CMI.DWExtension.Localisation;

namespace Obrotro.CMI.DWExtension.Controls.MetricSummaryScheduleUI
{
	public class ScheduleGrid : Grid
	{	
		public ScheduleGrid()
		{
			// These sizing values are given to the base Grid before any header is added.
			CellHeight = 13;
			CellWidth = 38;
			CellMargin = 0;
			// Outside design mode the day captions come from localised resource strings, starting
			// with Monday. In design mode, placeholder names Day0 to Day6 are used and no resource
			// lookup happens.
			if (!DesignMode)
			{
				Columns.Add(new GridColumnHeader(LocalisedString.Load("$MetricSummarySchedule_Grid_Monday")));
				Columns.Add(new GridColumnHeader(LocalisedString.Load("$MetricSummarySchedule_Grid_Tuesday")));
				Columns.Add(new GridColumnHeader(LocalisedString.Load("$MetricSummarySchedule_Grid_Wednesday")));
				Columns.Add(new GridColumnHeader(LocalisedString.Load("$MetricSummarySchedule_Grid_Thursday")));
				Columns.Add(new GridColumnHeader(LocalisedString.Load("$MetricSummarySchedule_Grid_Friday")));
				Columns.Add(new GridColumnHeader(LocalisedString.Load("$MetricSummarySchedule_Grid_Saturday")));
				Columns.Add(new GridColumnHeader(LocalisedString.Load("$MetricSummarySchedule_Grid_Sunday")));
			}
			else
			{
				Columns.Add(new GridColumnHeader("Day0"));
				Columns.Add(new GridColumnHeader("Day1"));
				Columns.Add(new GridColumnHeader("Day2"));
				Columns.Add(new GridColumnHeader("Day3"));
				Columns.Add(new GridColumnHeader("Day4"));
				Columns.Add(new GridColumnHeader("Day5"));
				Columns.Add(new GridColumnHeader("Day6"));
			}

			// Row captions are fixed 24-hour times from 00:00 to 23:00 and are not localised.
			Rows.Add(new GridRowHeader("00:00"));
			Rows.Add(new GridRowHeader("01:00"));
			Rows.Add(new GridRowHeader("02:00"));
			Rows.Add(new GridRowHeader("03:00"));
			Rows.Add(new GridRowHeader("04:00"));
			Rows.Add(new GridRowHeader("05:00"));
			Rows.Add(new GridRowHeader("06:00"));
			Rows.Add(new GridRowHeader("07:00"));
			Rows.Add(new GridRowHeader("08:00"));
			Rows.Add(new GridRowHeader("09:00"));
			Rows.Add(new GridRowHeader("10:00"));
			Rows.Add(new GridRowHeader("11:00"));
			Rows.Add(new GridRowHeader("12:00"));
			Rows.Add(new GridRowHeader("13:00"));
			Rows.Add(new GridRowHeader("14:00"));
			Rows.Add(new GridRowHeader("15:00"));
			Rows.Add(new GridRowHeader("16:00"));
			Rows.Add(new GridRowHeader("17:00"));
			Rows.Add(new GridRowHeader("18:00"));
			Rows.Add(new GridRowHeader("19:00"));
			Rows.Add(new GridRowHeader("20:00"));
			Rows.Add(new GridRowHeader("21:00"));
			Rows.Add(new GridRowHeader("22:00"));
			Rows.Add(new GridRowHeader("23:00"));

			// Called last, once all seven columns and 24 rows are in place.
			UpdateGridBounds();
		}

		protected override void OnLoad(System.EventArgs e)
		{
			base.OnLoad (e);
		}
	}
}
