using System.Xml.Serialization;

namespace Obrotro.ObtaNo.Web.ReportingServices
{
	/// <summary>
	///  The months of the year on which a <see cref="RPSchedule" /> runs.
	/// </summary>
	public class RPMonthsOfYearSelector
	{
		/// <summary>
		/// The April month of the year.
		/// </summary>
		private bool _april;
		
		/// <summary>
		/// The August month of the year.
		/// </summary>
		private bool _august;
		
		/// <summary>
		/// The February month of the year.
		/// </summary>
		private bool _february;
		
		/// <summary>
		/// The December month of the year.
		/// </summary>
		private bool _december;
		
		/// <summary>
		/// The January month of the year.
		/// </summary>
		private bool _january;
		
		/// <summary>
		/// The July month of the year.
		/// </summary>
		private bool _july;
		
		/// <summary>
		/// The June month of the year.
		/// </summary>
		private bool _june;
		
		/// <summary>
		/// The March month of the year.
		/// </summary>
		private bool _march;
		
		/// <summary>
		/// The May month of the year.
		/// </summary>
		private bool _may;
		
		/// <summary>
		/// The November month of the year.
		/// </summary>
		private bool _november;
		
		/// <summary>
		/// The October month of the year.
		/// </summary>
		private bool _october;
		
		/// <summary>
		/// The September month of the year.
		/// </summary>
		private bool _september;

		/// <summary>
		/// Retrieves or sets whether the <see cref="RPSchedule"/> runs on the April month of the year.
		/// </summary>
		public bool April
		{
			// Each month is an independent flag, and any combination is allowed. Members are in
			// alphabetical order, not calendar order.
			get { return _april; }
			// A new selector has every month false, and nothing requires at least one month to be
			// set.
			set { _april = value; }
		}

		/// <summary>
		/// Retrieves or sets whether the <see cref="RPSchedule"/> runs on the August month of the year.
		/// </summary>
		public bool August
		{
			get { return _august; }
			set { _august = value; }
		}

		/// <summary>
		/// Retrieves or sets whether the <see cref="RPSchedule"/> runs on the February month of the year.
		/// </summary>
		public bool February
		{
			get { return _february; }
			set { _february = value; }
		}

		/// <summary>
		/// Retrieves or sets whether the <see cref="RPSchedule"/> runs on the December month of the year.
		/// </summary>
		public bool December
		{
			get { return _december; }
			set { _december = value; }
		}

		/// <summary>
		/// Retrieves or sets whether the <see cref="RPSchedule"/> runs on the January month of the year.
		/// </summary>
		public bool January
		{
			// Setting one month never clears another; callers must reset unwanted months
			// themselves.
			get { return _january; }
			set { _january = value; }
		}

		/// <summary>
		/// Retrieves or sets whether the <see cref="RPSchedule"/> runs on the July month of the year.
		/// </summary>
		public bool July
		{
			get { return _july; }
			set { _july = value; }
		}

		/// <summary>
		/// Retrieves or sets whether the <see cref="RPSchedule"/> runs on the June month of the year.
		/// </summary>
		public bool June
		{
			get { return _june; }
			set { _june = value; }
		}

		/// <summary>
		/// Retrieves or sets whether the <see cref="RPSchedule"/> runs on the March month of the year.
		/// </summary>
		public bool March
		{
			get { return _march; }
			set { _march = value; }
		}

		/// <summary>
		/// Retrieves or sets whether the <see cref="RPSchedule"/> runs on the May month of the year.
		/// </summary>
		public bool May
		{
			get { return _may; }
			set { _may = value; }
		}

		/// <summary>
		/// Retrieves or sets whether the <see cref="RPSchedule"/> runs on the November month of the year.
		/// </summary>
		public bool November
		{
			get { return _november; }
			set { _november = value; }
		}

		/// <summary>
		/// Retrieves or sets whether the <see cref="RPSchedule"/> runs on the October month of the year.
		/// </summary>
		public bool October
		{
			get { return _october; }
			set { _october = value; }
		}

		/// <summary>
		/// Retrieves or sets whether the <see cref="RPSchedule"/> runs on the September month of the 
		/// year.
		/// </summary>
		public bool September
		{
			get { return _september; }
			set { _september = value; }
		}
	}
}
