using System;
using System.Drawing;

namespace SolvoTro.IxsaVex.Charting {

	/// <summary>
	/// Contains information for property changed events.
	/// </summary>
	public class PropertyEventArgs : EventArgs {

		/// <summary>
		/// By default a change repaints only this object. A whole-chart repaint or a layout
		/// recalculation must be asked for explicitly.
		/// </summary>
		internal bool propInvalidate = true;
		internal bool propInvalidateChart = false;
		internal bool propRecalcLayout = false;
		/// <summary>
		/// Unless a sender sets it, this keeps the default Rectangle value.
		/// </summary>
		internal Rectangle propInvalidateRect;

		/// <summary>
		/// Retrieves or sets the Invalidate property. If set to true, then we should refresh ourselves.
		/// </summary>
		public bool Invalidate {
			get {
				return propInvalidate;
			}
			set {
				propInvalidate = value;
			}
		}

		/// <summary>
		/// Retrieves or sets the InvalidateChart property. If set to true, then we should refresh the chart.
		/// </summary>
		public bool InvalidateChart {
			get {
				return propInvalidateChart;
			}
			set {
				propInvalidateChart = value;
			}
		}

		/// <summary>
		/// Retrieves or sets the InvalidateRect property. This represents the area to invalidate.
		/// </summary>
		public Rectangle InvalidateRect {
			get {
				return propInvalidateRect;
			}
			set {
				propInvalidateRect = value;
			}
		}

		/// <summary>
		/// Retrieves or sets the RecalcLayout property. If set to true, then we should recalculate our layout.
		/// </summary>
		public bool RecalcLayout {
			get {
				return propRecalcLayout;
			}
			set {
				propRecalcLayout = value;
			}
		}

	}  // End PropertyEventArgs

}  // End namespace
