/*
 * Sets up a weekly schedule grid. It has seven day columns, Monday first, with captions from the
 * console's localized resources, and 24 hourly rows labelled 00:00 to 23:00. Cell height, width
 * and margin are set through the base grid's properties before any header is added.
 * UpdateGridBounds runs last, once all columns and rows exist.
 */
namespace Obrotro.CMI.PSE.CommonUI.ScheduleControl {
	using System.Windows.Forms;
	using Obrotro.CMI.PSE.Core.Classes;
	using Obrotro.CMI.PSE.Core.ServiceManager;
	using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
	using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
	using Obrotro.CMI.PSE.Core.Resources;

	/// <summary>
	/// Summary description for ScheduleGrid.
	/// </summary>
	[SuppressUTOnClass(UTTypes.ClassOnly, "Derived class.")]
	public class ScheduleGrid : Grid {
		/// <summary>
		/// Cells are 38 wide and 13 high with no margin between them.
		/// </summary>
		public ScheduleGrid() {
			// use the base class' properties
			CellHeight = 13;  CellWidth = 38;  CellMargin = 0;
			
			// setup the columns & rows
			Columns.Add(new GridColumnHeader(ResString.Get(PSESubsystem.CMIConsole, "$Grid_Monday")));
			Columns.Add(new GridColumnHeader(ResString.Get(PSESubsystem.CMIConsole, "$Grid_Tuesday")));
			Columns.Add(new GridColumnHeader(ResString.Get(PSESubsystem.CMIConsole, "$Grid_Wednesday")));
			Columns.Add(new GridColumnHeader(ResString.Get(PSESubsystem.CMIConsole, "$Grid_Thursday")));
			Columns.Add(new GridColumnHeader(ResString.Get(PSESubsystem.CMIConsole, "$Grid_Friday")));
			Columns.Add(new GridColumnHeader(ResString.Get(PSESubsystem.CMIConsole, "$Grid_Saturday")));
			Columns.Add(new GridColumnHeader(ResString.Get(PSESubsystem.CMIConsole, "$Grid_Sunday")));
			// Row captions are fixed strings rather than resources, so they read the same in every
			// UI language.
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

			// Runs only after all 7 columns and 24 rows have been added.
			UpdateGridBounds();
		}
	}
}
