/*
 * Lays out and paints a chart legend as a grid of label cells inside a docking bar, and maps
 * clicks back to item indexes. The bar drives everything through BarEvent: Attach stores and
 * configures the bar, while Frame, Dock, PrinterChange, BestSize and property setters set the
 * PrepareGeometry bit in state. PrepareGeometry later measures labels and fills the cached cell
 * sizes, item counts and row and column counts, with GetRC choosing the grid shape from the dock
 * position. PaintClient, BestSize, GetCompactDisplay and HitTest all read those cached fields.
 * Subclasses supply the items, scroll position, markers and per-item selection through the
 * abstract hooks.
 */
using System;
using System.Drawing;
using SysaVo.ChartFX.Base;
using System.ComponentModel;
using System.Drawing.Design;
using SysaVo.ChartFX.Design;
using System.Globalization;
using System.Drawing.Text;

namespace SysaVo.ChartFX
{
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public abstract class LegendBoxBase : MarshalByRefObject, IBarClient, IRequiresDisplayInfo, IPersistable, IDisposable, IUIObjPaint
	{
		
		/// <summary>
		/// Expressed in screen units and converted with XScrToPrn. The full value is taken off the
		/// available size, and half of it is used as the inset on each side when painting.
		/// </summary>
		const int MARGIN = 10;

		/// <summary>
		/// Holds the out count from GetNumItems. It is zero when nothing is visible, which makes
		/// GetRC return a 0 by 0 grid.
		/// </summary>
		internal int ItemCount;
		/// <summary>
		/// Holds the return value of GetNumItems. PaintClient stops at whichever of this or
		/// ItemCount, both offset by ScrollPos, it reaches first.
		/// </summary>
		internal int VisibleItemCount;
		/// <summary>
		/// Width of the column beside each label that holds the marker or the number prefix.
		/// </summary>
		internal int LabelWidth;
		internal int ColumnCount;
		internal int RowCount;
		/// <summary>
		/// CellWidth includes LabelWidth, and CellHeight includes BaselineShift (half a font
		/// height).
		/// </summary>
		internal int CellWidth;
		internal int CellHeight;
		internal int BaselineShift;
		/// <summary>
		/// Measured width of "a"; quarter and half fractions of it nudge the markers and prefixes.
		/// </summary>
		internal int CharWidth;
		/// <summary>
		/// Half the font height, used as the marker's offset from the cell origin.
		/// </summary>
		internal int MarkerOffset;

		internal LegendBoxFlag flags;
		internal Color textColor;
		internal ToolAlignment alignment;
		/// <summary>
		/// Pending-work bits: PrepareGeometry asks for a re-measure, and Resize makes the next Dock
		/// event request one.
		/// </summary>
		internal LegendBoxState state;
		internal Color backColor;
		internal Font font;
		internal LabelList labels;
		internal LabelList secondaryLabels;
		/// <summary>
		/// Set only by the Attach bar event; nearly every member dereferences it, so Attach must
		/// come first.
		/// </summary>
		internal IBarImpl bar;
		/// <summary>
		/// Set through SetDisplayInfo; while it is null, PrepareGeometry does nothing and leaves
		/// its flag set.
		/// </summary>
		internal ChartDisplay displayInfo;

		/// <summary>
		/// Client rectangle of the last paint, passed as the area for the context menu.
		/// </summary>
		private Rectangle m_rectClient;

		/// <summary>
		/// These defaults match the defaults given to SerializeSettings, so values equal to them
		/// are treated as defaults.
		/// </summary>
		internal LegendBoxBase()
		{
			flags = LegendBoxFlag.ShowToolTips;
			alignment = ToolAlignment.Center;
		}

		/// <summary>
		/// Subclass hooks: ScrollPos gives the first painted index, and LabelMask formats item
		/// numbers when there are no labels. BeginPaint and EndPaint bracket each paint with a
		/// context that the other hooks receive.
		/// </summary>
		protected abstract int ScrollPos {get;}
		protected abstract string LabelMask {get;}
		protected abstract bool DrawMarkers {get;}
		protected abstract bool Scrolls {get;}
		protected abstract PaintMarkBase BeginPaint(IGraphicsEx gx);
		protected abstract void EndPaint(PaintMarkBase pms);
		protected abstract bool IsInverted(PaintMarkBase pms);
		protected abstract bool SkipLabel(PaintMarkBase pms, int item, string text);
		protected abstract void SelectItem(PaintMarkBase pms, int item);
		protected abstract void DrawMarker(PaintMarkBase pms, int x, int y, int height);
		protected abstract void InitLabelList();
		protected abstract int GetNumItems(out int visibleItems);

		/// <summary>
		/// Runs once on Attach: the bar docks right, autosizes, is compact and borderless, and is
		/// flagged as overlapped.
		/// </summary>
		private void Init()
		{
			bar.DrawingArea = true;
			((IBarClient)bar).Docked = Docked.Right;
			((IBarClient)bar).AutoSize = true;
			bar.Compact = true;
			bar.ToolBorder = ToolBorder.None;
			bar.ExternalGap = 12;
			((IBar)bar).Flags |= BarFlags.Overlapped;			
		}

		void IDisposable.Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// Only the font is released here.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			ChartHelpers.CleanupFont(ref font, false);
		}

		/// <summary>
		/// The same call both reads and writes, because each Serialize call returns the value to
		/// keep.
		/// </summary>
		internal void SerializeSettings(bool b, IPersistBase d)
		{
			font = (Font)d.SerializeAsFont("Font", font, ObjFlags.Default);
			alignment = (ToolAlignment)d.Serialize("Alignment", alignment, ToolAlignment.Center);
			// Compact is recomputed here because the Alignment setter is bypassed; Spread turns
			// compact layout off.
			bar.Compact  = alignment != ToolAlignment.Spread;

			flags = (LegendBoxFlag)d.Serialize("Flags", flags, LegendBoxFlag.ShowToolTips);

			d.Serialize("BackColor", ref backColor, Color.Empty);
			d.Serialize("TextColor", ref textColor, Color.Empty);
		}

		void IPersistable.Serialize(bool b, IPersistBase d)
		{
			SerializeSettings(b, d);
		}

		void IRequiresDisplayInfo.SetDisplayInfo(IDisplayInfo b)
		{
			displayInfo = (ChartDisplay)b;
		}

		/// <summary>
		/// Returns 0 for every event except ToolBorder, which returns the external gap.
		/// </summary>
		int IBarClient.BarEvent(BarEvent b, object d)
		{
			switch (b)
			{
				case BarEvent.PrinterChange:
					// Resize makes the next Dock event request a re-measure as well.
					state |= LegendBoxState.PrepareGeometry | LegendBoxState.Resize;
					break;

				case BarEvent.Attach:
					bar = (IBarImpl)d;
					Init();
					break;

				case BarEvent.Frame:
					// A nonzero payload also repaints.
					if ((int)d != 0)
						Invalidate();
					state |= LegendBoxState.PrepareGeometry;
					break;

				case BarEvent.Dock:
					// Re-measures when the payload is true or a printer change left Resize
					// pending, then consumes Resize.
					if((bool)d || (state & LegendBoxState.Resize) != 0)
					{
						state |= LegendBoxState.PrepareGeometry;
						state &= ~LegendBoxState.Resize;
					}
					break;

				case BarEvent.BestSize:
				{
					BarBestSize bs = (BarBestSize)d;

					// Full margin in printer units. It is added to both dimensions, and one
					// BaselineShift is taken off the height, as in GetCompactDisplay.
					int sp = displayInfo.XScrToPrn(MARGIN);

					Rectangle r = new Rectangle(new Point(0,0), bs.sizeAvail);

					// Re-measures against the whole available size, which refreshes the cell size
					// and the grid.
					PrepareGeometry(bs.gx, ref r, bs.bPrint);

					int nc1, nc2;
					// When floating, nc1 is the rows needed with the current columns and nc2 the
					// columns needed with the current rows. With 10 items, 3 columns and 4 rows,
					// that gives nc1 = 4 and nc2 = 3, and the layout adding less extra length is
					// kept.
					if((bs.nDockPos & Docked.Floating) != 0 && (bs.nCurrDockPos & Docked.Floating) != 0)
					{
						nc1 = (ItemCount + ColumnCount - 1) / ColumnCount;
						nc2 = (ItemCount + RowCount - 1) / RowCount;

						if((nc2 - ColumnCount) * CellWidth > (nc1 - RowCount) * CellHeight)
						{
							bs.size.Width = CellWidth * ColumnCount + sp;
							bs.size.Height = CellHeight * nc1 + sp - BaselineShift;
						}
						else
						{
							bs.size.Width = CellWidth * nc2 + sp;
							bs.size.Height = CellHeight * RowCount + sp - BaselineShift;
						}
					}
					else
					{
						// When docked, GetRC picks the grid for the target position without
						// clamping it to what fits.
						Size sz = bs.sizeAvail;
						sz.Width -= sp;
						sz.Height -= sp;
						GetRC(bs.nDockPos, ref sz, out nc1, out nc2, false);

						bs.size.Width = nc2 * CellWidth + sp;
						bs.size.Height = nc1 * CellHeight + sp - BaselineShift;
					}

					// If the proposed grid differs from the cached one, or the legend scrolls,
					// geometry is flagged again for the next paint.
					if(nc1 != RowCount || nc2 != ColumnCount || Scrolls)
					{
						state |= LegendBoxState.PrepareGeometry;
					}
				}
				break;

				case BarEvent.ToolBorder:
					return bar.ExternalGap;

				case BarEvent.ContextHit:
					// The menu appears only when the chart allows context menus and ShowToolTips
					// is set; its commands come back through OnSelectFont.
					if(displayInfo.Chart.ContextMenus && (flags & LegendBoxFlag.ShowToolTips) != 0)
						ChartHelpers.ShowContextMenu(displayInfo.Chart, bar, (Point)d, m_rectClient, new CommandEventHandler(OnSelectFont));
					break;

				case BarEvent.AppPaletteChange:
					if(displayInfo != null)
						ChartHelpers.ResetImageAttributes(d as IGraphicsEx, displayInfo.Chart.Settings.m_nSmoothFlags);
					break;
			}

			return 0;
		}

		/// <summary>
		/// Every command first goes through Commands.Issue with the Legend hit type, and is dropped
		/// if that returns false. The font dialog result goes through the Font setter, so the old
		/// font is cleaned up and the layout recalculated.
		/// </summary>
		void OnSelectFont(object o, CommandsEventArgs e)
		{
			if(!displayInfo.Chart.Commands.Issue(e, HitType.Legend, this))
				return;

			switch ((CommandID)e.nID)
			{
				case CommandID.FONT_DLG:
					Font = ChartHelpers.ShowFontDlg(Font);
					break;

				case CommandID.MENU_SELECTION:
					ChartHelpers.OnMenuSelect(bar, e.nID2);
					break;

				default:
					displayInfo.Chart.Commands.Fire(o, e);
					break;
			}
		}

		/// <summary>
		/// Re-measures if needed, then walks items from ScrollPos row by row. Each cell gets its
		/// label and, beside it, either a marker or a number or secondary-label prefix.
		/// </summary>
		bool IBarClient.PaintClient(PaintBar b, ref PaintInfo d)
		{
			bool bInvert;
			int iItem, iEqvIndex;
			int iBlockX;
			int iItemCountResult;
			int iBlockColn = 0, iBlockRow = 0;
			int nMarkerCy;

			DT dtText;
			Rectangle rectReduced, rectExtent;
			string szLabel;
			string szFormat = null;

			bool bPrinting;

			IGraphicsEx gx = d.gx;
			// Any print bit counts as printing, which affects unit scaling in PrepareGeometry.
			bPrinting = (((int)b & (int)(PaintBar.PrintRectangle | PaintBar.PrintPart))!= 0);
			m_rectClient = rectReduced = d.rClient;

			// Geometry is rebuilt only on a normal paint; d.rMain is passed so that a print can
			// enter the chart reader with it.
			if((state & LegendBoxState.PrepareGeometry) != 0 && (b & PaintBar.Normal) != 0)
				PrepareGeometry(gx, ref rectReduced, bPrinting, ref d.rMain);

			// No grid means nothing to draw.
			if(RowCount == 0 && ColumnCount == 0)
				return true;

			ChartHelpers.ResetImageAttributes(gx, displayInfo.Chart.Settings.m_nSmoothFlags);

			bool bRTLReading;
			// A right-to-left culture forces RTL reading, whatever the flag says.
			if(ChartHelpers.IsRTL(displayInfo.Chart.Culture))
				bRTLReading = true;
			else
				bRTLReading = (flags & LegendBoxFlag.RTLReading) != 0;

			Font font = CurrentFont;
			int iYIncrement, iXIncrement;
			int iRightMarginPrn = displayInfo.XScrToPrn(MARGIN/2);

			rectReduced.Inflate(-iRightMarginPrn, -iRightMarginPrn);

			iYIncrement = CellHeight;
			// Horizontal docking or Spread stretches rows to fill the height. With a height of
			// 200, 4 rows and CellHeight 30, each row becomes 50.
			if((((IBarClient)bar).Docked & Docked.Horizontal) != 0 || alignment == ToolAlignment.Spread)
				iYIncrement = Math.Max(iYIncrement, rectReduced.Height / RowCount);

			iXIncrement = CellWidth;
			if((((IBarClient)bar).Docked & Docked.Vertical) != 0 || alignment == ToolAlignment.Spread)
				iXIncrement = Math.Max(iXIncrement, rectReduced.Width / ColumnCount);

			// iEnd and iEndMin both include the scroll offset, so they are absolute item indexes.
			iItemCountResult = ScrollPos;
			int iEnd = ItemCount + iItemCountResult;
			int iEndMin = VisibleItemCount + iItemCountResult;

			dtText = bRTLReading ? DT.Right : DT.Left;
			if((flags & LegendBoxFlag.UnitLeft) != 0)
				dtText |= DT.Top;
			else
				dtText |= DT.VCenter;

			rectExtent = new Rectangle();
			Rectangle rect90 = new Rectangle();

			rectExtent.X = rectReduced.X;
			rectExtent.Y = rectReduced.Y;
			// Left to right, the text starts LabelWidth in and the prefix column sits on its left;
			// in RTL the column goes to the text's right.
			if((dtText & DT.Right) == 0)
			{
				rectExtent.X += LabelWidth;
			}
			rectExtent.Height = Math.Min(iYIncrement, rectReduced.Bottom - rectExtent.Y);
			if(alignment == ToolAlignment.Spread && (flags & LegendBoxFlag.UnitLeft) == 0)
			{
				// In Spread rows, the text is centred vertically in the stretched row unless
				// UnitLeft pins it to the top.
				rectExtent.Y += (iYIncrement - CellHeight) / 2;
			}
			rect90.Y = rectExtent.Y;
			rect90.Height = rectExtent.Height;

			if(labels.Count == 0)
				szFormat = LabelMask;

			// painting
			PaintContext pms = (PaintContext)BeginPaint(gx);
			CultureInfo ci = pms != null ? pms.m_cultureInfo : CultureInfo.CurrentCulture;

			string numFormat;
			// Builds a padded number format sized to the digits of iEnd. For iEnd 120, the result
			// is "{0,-3:G}:", or ":{0,-3:G}" in RTL.
			if(secondaryLabels.Count == 0)
			{
				szLabel = iEnd.ToString(ci);
				int lenX = szLabel.Length;
				if((dtText & DT.Right) != 0)
					numFormat = String.Format(ci, ":{0}0,-{1}:G{2}", "{", lenX, "}");
				else
					numFormat = String.Format(ci, "{0}0,-{1}:G{2}:", "{", lenX, "}");
			}
			else
				numFormat = "";

			iItem = iItemCountResult;
			// The inverted order starts at the far end and steps by -1; otherwise it steps by +1.
			bInvert = IsInverted(pms);
			if(bInvert)
			{
				iItem += iEndMin - 1;
				iEqvIndex = -1;
			}
			else
				iEqvIndex = +1;

			// The LEGND chart type forces black text, ignoring TextColor.
			Color c = displayInfo.Chart.HasChartTypeEx(ChartTypeEx.LEGND) ? Color.Black : TextColor;

			DrawText dtLeft = DrawText.FromDT(c, dtText);
			DrawText dtRight = new DrawText(c, StringAlignment.Near, StringAlignment.Near);
			int ii = iItemCountResult;
			while(ii < iEnd)
			{
				// Stops once rows pass the bottom edge or the item index reaches iEndMin.
				if(rectExtent.Y > rectReduced.Bottom || iItem == iEndMin)
					break;

				if(labels.Count != 0)
					szLabel = labels[iItem];
				else
					szLabel = String.Format(ci, szFormat, iItem + 1);

				// Skipped items move neither ii nor the cell position, so they leave no gap in the
				// grid.
				if(SkipLabel(pms, iItem, szLabel))
				{
					iItem += iEqvIndex;
					continue;
				}

				if((dtText & DT.Right) != 0)
				{
					// The text width is the cell width minus the prefix column, clipped to the
					// right edge.
					rectExtent.Width = Math.Min(iXIncrement, rectReduced.Right - rectExtent.X) - LabelWidth + 1;
				}
				else
				{
					rectExtent.Width = Math.Min(iXIncrement - LabelWidth, rectReduced.Right - rectExtent.X) + 1;
				}
				SelectItem(pms, iItem);
				dtLeft.DrawString(gx, font, szLabel, ref rectExtent);

				// Paint markers for set items
				if(DrawMarkers)
				{
					if((dtText & DT.Right) != 0)
					{
						// In RTL the marker goes just past the text's right edge; otherwise it
						// goes in the column on the text's left.
						iBlockX = Math.Max(rectExtent.Right + CharWidth, rectReduced.X) + MarkerOffset - CharWidth / 4;
					}
					else
					{
						iBlockX = rectExtent.X - LabelWidth + MarkerOffset + CharWidth / 4;
					}
					nMarkerCy = rectExtent.Y + MarkerOffset;

					DrawMarker(pms, iBlockX, nMarkerCy, iYIncrement);
				}
				else
				{
					// Without markers, the prefix is the secondary label with a colon, or the
					// padded item number.
					if(secondaryLabels.Count != 0)
					{
						if((dtText & DT.Right) != 0)
							szLabel = ":" + secondaryLabels[iItem];
						else
							szLabel = secondaryLabels[iItem] + ":";
					}
					else
					{
						szLabel = String.Format(ci, numFormat, iItem + 1);
					}

					if((dtText & DT.Right) != 0)
					{
						rect90.X = rectExtent.Right + CharWidth;
						rect90.Width = Math.Min(LabelWidth, rectReduced.Right - rect90.X) - 1 - CharWidth / 4;
					}
					else
					{
						rect90.X = rectExtent.Left - LabelWidth + CharWidth / 4;
						rect90.Width = Math.Min(LabelWidth, rectReduced.Right - rect90.X) - 1;
					}
					dtRight.DrawString(gx, font, szLabel, ref rect90);
				}

				// After ColumnCount cells the position wraps to the next row, and painting stops
				// after RowCount rows.
				if(++iBlockColn >= ColumnCount)
				{
					rectExtent.X = rectReduced.X;
					if((dtText & DT.Right) == 0)
					{
						rectExtent.X += LabelWidth;
					}
					rectExtent.Y += iYIncrement;
					rectExtent.Height = Math.Min(iYIncrement, rectReduced.Bottom - rectExtent.Y);

					rect90.Y = rectExtent.Y;
					rect90.Height = rectExtent.Height;

					iBlockColn = 0;
					if(++iBlockRow >= RowCount)
						break;
				}
				else
				{
					rectExtent.X += iXIncrement;
				}

				iItem += iEqvIndex;				
				ii++;
			}
			// The 3D paint context is closed before the subclass EndPaint, and the text drawers
			// are disposed afterwards.
			if(pms != null)
				pms.m_px3D.EndPaint(gx);
			EndPaint(pms);

			dtLeft.Dispose();
			dtRight.Dispose();
			return true;
		}

		

		/// <summary>
		/// Tooltip text is never supplied.
		/// </summary>
		bool IBarClient.ShowToolTips()
		{
			return false;
		}

		bool IBarClient.GetToolTipText(Point pt, ref string strTip)
		{
			return false;
		}

		object IBarClient.HitTest(bool bClip, int x, int y, ref object pAnyInfo, ref HitType htCode)
		{
			htCode = HitType.Legend;
			Point pt = new Point(0, 0);

			Rectangle rcClient = bar.PaintRectangle;
			// The hit point becomes an item index counted row by row. With ColumnCount 4, a
			// point in column 1, row 2 gives 2*4 + 1 = 9, returned in the Y of pAnyInfo.
			x -= rcClient.Left;
			y -= rcClient.Top;

			int iRn = 0;
			// An axis with a single cell adds nothing, so a one-row legend uses only x.
			if(ColumnCount > 1)
				iRn += x / CellWidth;
			if(RowCount > 1)
				iRn += y / CellHeight * ColumnCount;

			pt.Y = iRn;
			pAnyInfo = pt;
			return this;
		}

		void IUIObjPaint.GetPaintLocation(out object d, out Rectangle r)
		{
			d = bar.Control;
			r = bar.PaintRectangle;
		}

		/// <summary>
		/// Uses an empty best rectangle, so the chart reader is entered without one.
		/// </summary>
		private void PrepareGeometry(IGraphicsEx gx, ref Rectangle rectClient, bool bPrinting)
		{
			Rectangle rect1 = Rectangle.Empty;
			PrepareGeometry(gx, ref rectClient, bPrinting, ref rect1);
		}

		private void PrepareGeometry(IGraphicsEx gx, ref Rectangle rCtrl, bool bPrinting, ref Rectangle rBest)
		{
			string strMask;
			int cx, cy1, cy2;
			Font font;
			Size size;
			int cx1, cy;
			Size secondarySize;
			int dx;
			bool bFlag1, flag2;
			bool bMem = false;

			if(displayInfo == null)
				return;

			// The flag is cleared before the early return below, so an empty legend is not
			// re-measured on every paint.
			state &= ~LegendBoxState.PrepareGeometry;

			CultureInfo ci = displayInfo.Chart.FormatCulture;

			if(bPrinting && !rBest.IsEmpty)
				displayInfo.Chart.EnterReader(gx, bPrinting, ref rBest);
			else
				displayInfo.Chart.EnterReader(gx, bPrinting);

			InitLabelList();

			int nVisible;
			int n = GetNumItems(out nVisible);

			// With nothing visible, only ItemCount is reset; the other cached measures keep their
			// previous values.
			if(nVisible == 0)
			{
				ItemCount = 0;
				return;
			}

			// Without a caller's graphics, a temporary one is created from the bar and disposed at
			// the end.
			if(gx == null)
			{
				gx = new GraphicsEx(bar.CreateGraphics());
				bMem = true;
			}

			font = this.CurrentFont;

			SizeF szfText = gx.MeasureString("a", font);
			size = szfText.ToSize();

			CharWidth = size.Width;
			cy = cy2 = gx.GetFontHeight(font);

			Rectangle rectClient;
			// An empty rectangle means the bar's own display rectangle is used.
			if(rCtrl.IsEmpty)
				rectClient = bar.DisplayRectangle;
			else
				rectClient = rCtrl;

			int scaledMargin = displayInfo.XScrToPrn(MARGIN);
			Size rectCtrl = new Size(rectClient.Width - scaledMargin, rectClient.Height - scaledMargin);
			// Widths of the widest labels. Unless either extent call sets its out flag, printing
			// converts these widths to printer units.
			size = labels.GetTextExtent(gx, font, false, out bFlag1);
			cx = size.Width;
			cy1 = Math.Max(cy2, size.Height);

			secondarySize = secondaryLabels.GetTextExtent(gx, font, false, out flag2);
			bFlag1 |= flag2;
			cx1 = secondarySize.Width;

			// When only secondary labels exist, they become the main labels and no separate prefix
			// column is needed.
			if(secondaryLabels.Count != 0 && labels.Count == 0)
			{
				// no "n:" strings, simple numbers
				labels = secondaryLabels;
				secondaryLabels = LabelList.CreateEmpty();
				cx = cx1;
				cx1 = 0;
			}

			// With no labels, the width is measured from the mask formatted with the visible
			// count.
			if(labels.Count == 0)
			{
				strMask = LabelMask;
				size = gx.MeasureString(String.Format(ci, strMask, nVisible), font).ToSize();
				cx = size.Width;
			}
			else if(bPrinting && !bFlag1)
			{
				cx = displayInfo.XScrToPrn(cx);
				cx1 = displayInfo.XScrToPrn(cx1);
			}

			BaselineShift = cy2 / 2;
			cy1 += BaselineShift;

			// The prefix column fits either the widest "N:" for the chart's max points or a
			// secondary label plus ":". With markers it is one font height wide. Example: label
			// 60, font 14, char 6 with markers gives LabelWidth 17 and CellWidth 77.
			if(!DrawMarkers)
			{
				if(secondaryLabels.Count == 0)
					size = gx.MeasureString(String.Format(ci,"{0}:",displayInfo.Chart.Data.MaxPoints), font).ToSize();
				else
					size = gx.MeasureString(":", font).ToSize();
				cx1 += size.Width;
				dx = cx1;
			}
			else
				dx = cy;
			dx += CharWidth / 2;
			cx += dx;

			ItemCount = nVisible;
			CellWidth = cx;
			CellHeight = cy1;

			Docked uDockPos = ((IBarClient)bar).Docked;
			// Fitting is on here, so the grid never exceeds the cells that fit the client area.
			GetRC(uDockPos, ref rectCtrl, out RowCount, out ColumnCount, true);

			LabelWidth = dx;
			MarkerOffset = cy / 2;
			VisibleItemCount = n;
			if(bMem)
				gx.Dispose();
		}

		/// <summary>
		/// Sets the rectangle's length along the dock axis to the grid plus margin and returns
		/// unchanged if that does not fit. It then places the rectangle by alignment; Spread has no
		/// case and leaves it in place. Example: X 0, width 500, grid 300 gives width 300 and X 100
		/// when centred.
		/// </summary>
		void IBarClient.GetCompactDisplay(Docked dockPos, ref Rectangle rect, ref Size matchSize, ref Size size)
		{
			int x, y;
			int sz = displayInfo.XScrToPrn(MARGIN);
			if((state & LegendBoxState.PrepareGeometry) != 0)
				PrepareGeometry(null, ref rect, false);

			if((dockPos & Docked.Horizontal) != 0)
			{
				x = ColumnCount * CellWidth + sz;
				if(x > rect.Width)
					return;
				y = rect.Right;
				rect.Width = x;
			}
			else
			{
				x = RowCount * CellHeight + sz - BaselineShift;
				if(x > rect.Height)
					return;
				y = rect.Bottom;
				rect.Height = x;
			}

			switch (alignment)
			{
				case ToolAlignment.Near:
					if((dockPos & Docked.Horizontal) != 0)
						rect.X += matchSize.Width;
					else
						rect.Y += matchSize.Height;
					break;

				case ToolAlignment.Center:
					if((dockPos & Docked.Horizontal) != 0)
						rect.X += (y - rect.X - x) / 2;
					else
						rect.Y += (y - rect.Y - x) / 2;
					break;

				case ToolAlignment.Far:
					if((dockPos & Docked.Horizontal) != 0)
						rect.X = y - x - size.Width;
					else
						rect.Y = y - x - size.Height;
					break;
			}
		}

		/// <summary>
		/// sCount and rCount are the columns and rows that fit, each clamped to the range 1 to
		/// ItemCount.
		/// </summary>
		private void GetRC(Docked uDockPos, ref Size rectCtrl, out int nRows, out int nColumns, bool bFit)
		{
			if(ItemCount == 0)
			{
				nRows = nColumns = 0;
				return;
			}

			double x;

			int sCount = Math.Min(ItemCount, Math.Max(1, rectCtrl.Width / CellWidth));
			int rCount = Math.Min(ItemCount, Math.Max(1, (rectCtrl.Height + BaselineShift) / CellHeight));
			// Floating aims for a square grid: 10 items give ceil(sqrt 10) = 4 rows and 3 columns.
			if((uDockPos & Docked.Floating) != 0)
			{
				x = Math.Sqrt(ItemCount);
				nRows = (int)Math.Ceiling(x);
				nColumns = (ItemCount + nRows - 1) / nRows;

				if(bFit && (sCount < nColumns || rCount < nRows))
				{
					nColumns = sCount;
					nRows = (ItemCount + nColumns - 1) / nColumns;
				}
			}
			else if((uDockPos & Docked.Vertical) != 0)
			{
				// Vertical docking fills columns of rCount rows. With 10 items and rCount 4, that
				// gives 3 columns, then 4 rows.
				nColumns = (ItemCount + rCount - 1) / rCount;

				if(nColumns <= sCount)
					nRows = (ItemCount + nColumns - 1) / nColumns;
				else
					nRows = Math.Min(ItemCount, rCount);
			}
			else 
			{
				// Horizontal docking fills rows of sCount columns, the same method with the axes
				// swapped.
				nRows = (ItemCount + sCount - 1) / sCount;

				if(nRows <= rCount)
					nColumns = (ItemCount + nRows - 1) / nRows;
				else
					nColumns = Math.Min(ItemCount, sCount);
			}
			nRows = Math.Max(nRows, 1);
			nColumns = Math.Max(nColumns, 1);

			// With fitting, the grid is clamped to what fits, so PaintClient paints at most
			// RowCount times ColumnCount cells.
			if(bFit)
			{
				nRows = Math.Min(nRows, rCount);
				nColumns = Math.Min(nColumns, sCount);
			}
			
		}

		/// <summary>
		/// Determines whether the bar sizes the legend box to its contents.
		/// </summary>
		[DefaultValue(true), NotifyParentProperty(true), SfxDescription("LegendBoxBase.AutoSize")]
		public bool AutoSize
		{
			// These bar-backed properties pass straight through to the attached bar.
			get {return ((IBarClient)bar).AutoSize;}
			set {((IBarClient)bar).AutoSize = value;}
		}

		/// <summary>
		/// The docking position of the legend box.
		/// </summary>
		[DefaultValue(Docked.Right),
		 NotifyParentProperty(true),
		 SfxDescription("LegendBoxBase.Docked")]
		public Docked Docked
		{
			get {return ((IBarClient)bar).Docked;}
			set {((IBarClient)bar).Docked = value;}
		}

		///<summary>
		///The background color of the legend.
		/// </summary>
		[NotifyParentProperty(true),
		 SfxDescription("LegendBoxBase.BackColor")]
		public Color BackColor
		{ 
			// The stored color is passed through the display's element-color lookup; the setter
			// stores the raw value and repaints.
			get {return ((IDisplayInfo)displayInfo).GetElementColor(ElementColor.LegendBack, backColor);}
			set
			{
				backColor = value;
				Invalidate();
			}
		}

		///<summary>
		///The width of the legend box--see Docking and Autosize.
		/// </summary>
		[SfxDescription("LegendBoxBase.Width"), NotifyParentProperty(true)]
		public int Width
		{
			get {return ((IBarClient)bar).Width;}
			set {((IBarClient)bar).Width = value;}
		}
		///<summary>
		///The height of the legend box--see Docking and Autosize.
		/// </summary>
		[NotifyParentProperty(true), SfxDescription("LegendBoxBase.Height")]
		public int Height
		{
			get {return ((IBarClient)bar).Height;}
			set {((IBarClient)bar).Height = value;}
		}
		///<summary>
		///The visibility of the legend box.
		/// </summary>
		[Browsable(false),
		 SfxDescription("LegendBoxBase.Visible"),
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		 DefaultValue(false)]
		public bool Visible
		{
			get {return ((IBarClient)bar).Visible;}
			set {((IBarClient)bar).Visible = value;}
		}

		/// <summary>
		/// Determines whether the legend box is treated as a drawing area.
		/// </summary>

		[DefaultValue(true), 
		 SfxDescription("LegendBoxBase.DrawingArea"),
		 Browsable(false),
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool DrawingArea
		{
			set
			{
				// Changing whether this is a drawing area triggers a chart relayout.
				bar.DrawingArea = value;
				SizeToFit();
			}
			get
			{
				return bar.DrawingArea;
			}
		}

		/// <summary>
		/// Asks the chart to recalculate its layout.
		/// </summary>
		public virtual void SizeToFit()
		{
			displayInfo.SetProp(SetPropFlag.Layout | SetPropFlag.Resize);
		}

		/// <summary>
		/// Invalidate causes the control to redraw itself. 
		/// </summary>
		public void Invalidate()
		{
			((IBarClient)bar).Invalidate();
		}

		IBarImpl IBarClient.Bar 
		{
			get {return bar;}
		}

		#region Serialization

		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeBackColor()
		{
			return backColor != Color.Empty;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeWidth()
		{
			// Width and height are persisted only when AutoSize is off.
			return !((IBarClient) bar).AutoSize;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeHeight()
		{
			return !((IBarClient) bar).AutoSize;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeFont()
		{
			// Only an explicitly set font is persisted; otherwise CurrentFont falls back to the
			// chart's label font or the default font.
			return font != null;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeTextColor()
		{
			return textColor != Color.Empty;
		}

		private Font CurrentFont
		{
			get
			{
				// font for working painting
				if(font != null)
					return font;
				else if(displayInfo != null)
					return displayInfo.Chart.LabelFont;
				else
					return ChartHelpers.DefaultFont();
			}
		}
		#endregion

		#region Properties
		[Editor("SysaVo.ChartFX.Designer.CfxCollectionEditor,ChartFX.Designer, Version=6.0.839.0", typeof(UITypeEditor))]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TitleCollection Titles
		{
			get
			{
				return (TitleCollection)bar.TitleCollection;
				
			}
		}
	
		/// <summary>
		///	Controls the font used to draw the legend.  May be set to null, in which case
		///	the font is instead determined from the chart's labels font.
		/// </summary>
		[Browsable(false)]
		public Font Font
		{
			get
			{
				return CurrentFont;
			}
			set
			{
				// The previous font is cleaned up before replacing it. A null value falls back
				// through CurrentFont, and the frame layout is recalculated.
				ChartHelpers.CleanupFont(ref font, false);
				font = value;
				bar.RecalcFrameLayout(true);
			}
		}

		/// <summary>
		/// Collection of flags for customizing the LegendBox.
		/// </summary>
		[DefaultValue(LegendBoxFlag.ShowToolTips),
		 Editor("SysaVo.ChartFX.Designer.ExternalEditor,ChartFX.Designer, Version=6.0.839.0", typeof(UITypeEditor)),
		 SfxDescription("LegendBoxBase.Flags"),
		 NotifyParentProperty(true)]
		public LegendBoxFlag Flags
		{
			get
			{
				return flags;
			}
			set
			{
				// Changing flags only repaints; it does not flag geometry.
				flags = value;
				Invalidate();
			}
		}

		/// <summary>
		/// The alignment of the legend box (see Docked property).
		/// </summary>
		[SfxDescription("LegendBoxBase.Alignment"),
		 DefaultValue(ToolAlignment.Center),
		 NotifyParentProperty(true)]
		public ToolAlignment Alignment
		{
			get
			{
				return alignment;
			}
			set
			{
				// Alignment affects both the compact setting and the cell stretching, so geometry
				// is flagged before repainting.
				alignment = value;
				bar.Compact  = alignment != ToolAlignment.Spread;
				state |= LegendBoxState.PrepareGeometry;
				((IBarClient)bar).Invalidate();
			}
		}

		/// <summary>
		/// The border style of the legend box.
		/// </summary>
		[
			SfxDescription("LegendBoxBase.ToolBorder"),
			DefaultValue(ToolBorder.None), 
			NotifyParentProperty(true)]	
		public ToolBorder ToolBorder
		{
			get { return  bar.ToolBorder; }

			set 
			{ 
				bar.ToolBorder =  value;
				// A border change alters the frame, so the layout is recalculated rather than only
				// repainted.
				bar.RecalcFrameLayout(true);
			}
		}

		/// <summary>
		/// The color of the text in the legend box.
		/// </summary>
		[SfxDescription("LegendBoxBase.TextColor"),
		 NotifyParentProperty(true)]
		public Color TextColor
		{
    		get 
			{ 
				// Resolved through the display's element-color lookup; PaintClient ignores it for
				// LEGND charts.
				return displayInfo.GetElementColor(ElementColor.LegendText, textColor);
			}
			set 
			{ 
				textColor = value;
				((IBarClient)bar).Invalidate();
			}
		}
		#endregion

	}
}
