/*
 * Builds eight small filled shapes around a rectangle, squares at the corners and triangles at the
 * middle of each side, then paints them, hit-tests points against them and picks a resize cursor.
 * Each shape is a GraphicsPath kept in handleArray at the index of its SizeHandle value, so the
 * code relies on the eight handles having the values 0 to 7. CalcHandles must run first; until
 * then the paths are empty, nothing is drawn and no point hits.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Collections;
namespace SolvoTro.IxsaVex.Charting {
	public class SizeHandles {
		private const int magicNumber = 5;
		private ArrayList handleArray = new ArrayList();

		public SizeHandles() {
			handleArray = new ArrayList();
			for (int i = 0; i <= 7; i++) {
				handleArray.Add(new GraphicsPath());
			}
		}

		/// <summary>
		/// For p = (10, 20) and s = (100, 50), the corner centres are (12, 22), (107, 22), (107,
		/// 67) and (12, 67). The side centres are Top (59, 21), Bottom (59, 69), Left (11, 44) and
		/// Right (109, 44).
		/// </summary>
		public void CalcHandles(Point p, Size s) {
			Point tempP = new Point(p.X + 2, p.Y + 2);
			CreatePath(tempP, SizeHandle.UpperLeft);

			tempP.X += s.Width - magicNumber;
			CreatePath(tempP, SizeHandle.UpperRight);

			tempP.Y += s.Height - magicNumber;
			CreatePath(tempP, SizeHandle.LowerRight);

			tempP.X -= s.Width - magicNumber;
			CreatePath(tempP, SizeHandle.LowerLeft);

			// Now do the side handles.
			tempP.X = p.X + 2 + (s.Width - magicNumber) / 2;
			tempP.Y = p.Y + 2 - 1;
			CreatePath(tempP, SizeHandle.Top);

			tempP.Y += s.Height - magicNumber + 3;
			CreatePath(tempP, SizeHandle.Bottom);

			tempP.X = p.X + 2 - 1;
			tempP.Y = p.Y + 2 + (s.Height - magicNumber) / 2;
			CreatePath(tempP, SizeHandle.Left);

			tempP.X += s.Width - magicNumber + 3;
			CreatePath(tempP, SizeHandle.Right);

		}

		private void CreatePath(Point p, SizeHandle h) {
			GraphicsPath path = (GraphicsPath)handleArray[(int)h];
			// Reset lets the same path be rebuilt on every CalcHandles call instead of adding to
			// the old shape.
			path.Reset();

			switch (h) {
				case SizeHandle.UpperLeft:
				case SizeHandle.UpperRight:
				case SizeHandle.LowerRight:
				case SizeHandle.LowerLeft:
				// Three edges plus CloseFigure make a square 2 × magicNumber wide centred on p,
				// which is 10 pixels.
				path.AddLine(p.X - magicNumber, p.Y - magicNumber, p.X + magicNumber, p.Y - magicNumber);
				path.AddLine(p.X + magicNumber, p.Y - magicNumber, p.X + magicNumber, p.Y + magicNumber);
				path.AddLine(p.X + magicNumber, p.Y + magicNumber, p.X - magicNumber, p.Y + magicNumber);
					break;

				// Arrow pointed up....
				case SizeHandle.Top:
				path.AddLine(p.X, p.Y - magicNumber - 2, p.X + magicNumber, p.Y + magicNumber);
				path.AddLine(p.X + magicNumber, p.Y + magicNumber, p.X - magicNumber, p.Y + magicNumber);
					break;

				// Arrow pointed down...
				case SizeHandle.Bottom:
				path.AddLine(p.X, p.Y + magicNumber + 2, p.X - magicNumber, p.Y - magicNumber);
				path.AddLine(p.X - magicNumber, p.Y - magicNumber, p.X + magicNumber, p.Y - magicNumber);
					break;

				// Arrow pointed right...
				case SizeHandle.Right:
				path.AddLine(p.X + magicNumber + 2, p.Y, p.X - magicNumber, p.Y + magicNumber);
				path.AddLine(p.X - magicNumber, p.Y + magicNumber, p.X - magicNumber, p.Y - magicNumber);
					break;

				// Arrow pointed left...
				case SizeHandle.Left:
				path.AddLine(p.X - magicNumber - 2, p.Y, p.X + magicNumber, p.Y + magicNumber);
				path.AddLine(p.X + magicNumber, p.Y + magicNumber, p.X + magicNumber, p.Y - magicNumber);
					break;
			}
			path.CloseFigure();

		}

		public void Paint(Graphics g, PaintEventArgs e) {
			// Create a solid brush.
			using (Brush b = new SolidBrush(Color.Black)) {
				for (int i = 0; i <= 7; i++) {
					g.FillPath(b, (GraphicsPath)handleArray[i]);
				}
			}
		}

		public Cursor GetCursor(Point p) {
			SizeHandle h = IsPointInHandle(p);

			if ((h != SizeHandle.None)) {
				if ((h == SizeHandle.UpperLeft) || (h == SizeHandle.UpperRight) || (h == SizeHandle.LowerRight) || (h == SizeHandle.LowerLeft)) {
					return Cursors.SizeAll;
				} else if ((h == SizeHandle.Top) || (h == SizeHandle.Bottom)) {
					return Cursors.SizeNS;
				} else if ((h == SizeHandle.Left) || (h == SizeHandle.Right)) {
					return Cursors.SizeWE;
				}
			}
			return null;
		}

		public SizeHandle IsPointInHandle(Point p) {
			for (int i = 0; i <= 7; i++) {
				// The first path in index order that contains the point wins, so a corner handle
				// beats a side handle where they overlap.
				if (((GraphicsPath)handleArray[i]).IsVisible(p)) return (SizeHandle)i;
			}
			return SizeHandle.None;
		}
	}
}
