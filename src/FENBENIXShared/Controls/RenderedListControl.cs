/*
 * Draws a list whose rows come from a BaseListHandler and keeps its selection in step with mouse
 * and key input. LayoutList sums the handler's row heights into the vertical scroll range and
 * keeps the selected index among the rows. EnsureVisible scrolls the selected row into view.
 * RenderItems draws the rows through a double buffer when one is available. A mouse click or the
 * ISupportTabbing calls go through MoveTo, which selects and scrolls, then raise ListItemChanged
 * and ListItemSelected. A click below the last row raises CustomFormClickedNC instead.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using FENBENIXShared.Handler_Support;
using FENBENIXShared.Interfaces;
using FENBENIXShared.Miscellaneous;

namespace FENBENIXShared.Controls
{
	/// <summary>
	/// A list drawn row by row by its handler, the selected row shaded.
	/// Up/Down move the selection, Enter or a click on a row selects it;
	/// it scrolls when the rows are taller than the control.
	/// </summary>
	public class RenderedListControl : UserControl, ISupportTabbing
	{
		#region Member Variables

		private BaseListHandler _Handler = null;
		/// <summary>
		/// When true, the selection is shaded in the active colour even without focus, and a black
		/// frame is drawn if BorderStyle is None.
		/// </summary>
		public bool MenuControl;
		/// <summary>
		/// When false, AutoScroll is turned off, so EnsureVisible does nothing and rows past the
		/// bottom are cut off.
		/// </summary>
		public bool SupportScrolling;

		public event ListItemSelected ListItemSelected;
		public event ListItemChanged ListItemChanged;
		public event CustomFormClickedNC CustomFormClickedNC;

		private bool _HasFocus = false;
		/// <summary>
		/// The handler's total row height at the last layout; RenderItems lays the list out again
		/// when the handler reports a different total.
		/// </summary>
		private int _TotalHeight = 0;
		private DBGraphics memGraphics = new DBGraphics();

		#endregion

		public RenderedListControl()
		{
			SupportScrolling = true;
			BackColor = Color.White;
		}

		protected override void Dispose(bool disposing)
		{
			if (memGraphics != null)
			{
				memGraphics.Dispose();
				memGraphics = null;
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The items and how they are drawn; setting it lays the list out anew.
		/// </summary>
		public BaseListHandler SupportRenderedListHandler
		{
			get { return _Handler; }
			set
			{
				_Handler = value;
				LayoutList();
				EnsureVisible();
				Invalidate();
			}
		}

		#region Layout

		/// <summary>
		/// Measures the rows, keeps the selection among them and sets the scroll range.
		/// </summary>
		private void LayoutList()
		{
			_TotalHeight = 0;

			if (_Handler != null)
			{
				_TotalHeight = _Handler.GetTotalHeight();

				int nRows = _Handler.GetNumRows();
				// Pulls the selection back when the rows shrank, e.g. 5 rows with index 7 selected
				// gives index 4; an empty list leaves the index as it is.
				if ((nRows > 0) && (_Handler.GetSelectedIndex() >= nRows))
					_Handler.SetSelectedIndex(nRows - 1);
			}

			if (SupportScrolling)
			{
				AutoScroll = true;
				// A width of 0 gives vertical scrolling only.
				AutoScrollMinSize = new Size(0, _TotalHeight);
			}
			else
			{
				AutoScroll = false;
			}
		}

		/// <summary>
		/// The top of row ndx, without scrolling.
		/// </summary>
		private int GetRowTop(int ndx)
		{
			int nTop = 0;

			for (int i = 0; i < ndx; i++)
			{
				// Sums the heights of the rows above ndx, e.g. rows of 20 and ndx 3 give 60.
				nTop += _Handler.GetItemSize(i);
			}

			return nTop;
		}

		/// <summary>
		/// The row at y (client coordinates), or -1 below the rows.
		/// </summary>
		private int GetRowAt(int y)
		{
			if (_Handler == null)
				return -1;

			// AutoScrollPosition.Y is 0 or negative once scrolled, so starting from it gives row
			// tops in client coordinates; e.g. scrolled 40 down with rows of 20, y 5 finds row 2.
			int nTop = AutoScrollPosition.Y;
			int nRows = _Handler.GetNumRows();

			for (int i = 0; i < nRows; i++)
			{
				int nHeight = _Handler.GetItemSize(i);
				if ((y >= nTop) && (y < nTop + nHeight))
					return i;
				nTop += nHeight;
			}

			return -1;
		}

		/// <summary>
		/// Scrolls the selected row into view.
		/// </summary>
		private void EnsureVisible()
		{
			if ((_Handler == null) || !AutoScroll)
				return;

			int ndx = _Handler.GetSelectedIndex();
			if ((ndx < 0) || (ndx >= _Handler.GetNumRows()))
				return;

			int nTop = GetRowTop(ndx);
			int nBottom = nTop + _Handler.GetItemSize(ndx);
			int nOffset = -AutoScrollPosition.Y;
			int nView = ClientRectangle.Height;

			// E.g. row 5 with rows of 20 spans 100 to 120; in an 80-high view at offset 0 its
			// bottom is past 80, so the offset becomes 40; a row above the view is aligned to the
			// top instead.
			if (nTop < nOffset)
				nOffset = nTop;
			else if (nBottom > nOffset + nView)
				nOffset = nBottom - nView;

			if (nOffset != -AutoScrollPosition.Y)
			{
				// The setter takes a positive offset while the getter reports it negated.
				AutoScrollPosition = new Point(0, nOffset);
				Invalidate();
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			LayoutList();
			EnsureVisible();
			Invalidate();
		}

		protected override void OnScroll(ScrollEventArgs se)
		{
			base.OnScroll(se);
			Invalidate();
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			Invalidate();
		}

		#endregion

		#region Drawing

		/// <summary>
		/// Left empty because RenderItems fills the whole client area itself.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// When memGraphics can double buffer, the rows are drawn through it and then rendered
			// to e.Graphics; otherwise they are drawn to e.Graphics directly.
			memGraphics.CreateDoubleBuffer(e.Graphics, ClientRectangle.Width, ClientRectangle.Height);

			Graphics g = e.Graphics;
			if (memGraphics.CanDoubleBuffer())
				g = memGraphics.g;

			RenderItems(g);

			if (memGraphics.CanDoubleBuffer())
				memGraphics.Render(e.Graphics);
		}

		/// <summary>
		/// Draws the visible rows, the selected one shaded, and a menu's frame.
		/// </summary>
		private void RenderItems(Graphics g)
		{
			g.FillRectangle(Constants.WhiteBrush, ClientRectangle);

			if (_Handler != null)
			{
				// Catches items added or removed since the last layout, so the scroll range and
				// the selection stay right.
				if (_Handler.GetTotalHeight() != _TotalHeight)
					LayoutList();

				Color color = (_HasFocus || MenuControl) ? Constants.ColorShading : Constants.ColorInactiveShading;
				int nWidth = DisplayRectangle.Width;
				int nTop = AutoScrollPosition.Y;
				int nRows = _Handler.GetNumRows();
				int ndxSelected = _Handler.GetSelectedIndex();

				// The loop stops at the first row that starts below the view; rows above it are
				// skipped but still advance nTop.
				for (int i = 0; (i < nRows) && (nTop < ClientRectangle.Height); i++)
				{
					Rectangle rc = new Rectangle(0, nTop, nWidth, _Handler.GetItemSize(i));
					nTop += rc.Height;

					if (rc.Bottom <= 0)
						continue;

					if (i == ndxSelected)
					{
						using (SolidBrush brush = new SolidBrush(color))
							g.FillRectangle(brush, rc);
					}

					_Handler.DrawItem(g, rc, i);
				}
			}

			if (MenuControl && (BorderStyle == BorderStyle.None))
				g.DrawRectangle(Constants.BlackPen, 0, 0, ClientRectangle.Width - 1, ClientRectangle.Height - 1);
		}

		#endregion

		#region Events

		private RenderedListEventArgs NewEventArgs(Point pt)
		{
			// For the ad row the item is null, while the index still counts the ad row.
			return new RenderedListEventArgs(_Handler.GetSelectedItem(), _Handler.GetSelectedIndex(), pt);
		}

		private void OnListItemChanged()
		{
			if (ListItemChanged != null)
				ListItemChanged(this, NewEventArgs(Point.Empty));
		}

		private void OnListItemSelected(Point pt)
		{
			if (ListItemSelected != null)
				ListItemSelected(this, NewEventArgs(pt));
		}

		/// <summary>
		/// Selects row ndx, shows it and tells the listeners when it moved.
		/// </summary>
		private void MoveTo(int ndx)
		{
			// Compared before SetSelectedIndex, so ListItemChanged fires only on a real move; the
			// row is still scrolled into view and repainted either way.
			bool bChanged = ndx != _Handler.GetSelectedIndex();

			_Handler.SetSelectedIndex(ndx);
			EnsureVisible();
			Invalidate();

			if (bChanged)
				OnListItemChanged();
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);

			int ndx = GetRowAt(e.Y);

			// A click below the last row, or with no handler, selects nothing.
			if (ndx < 0)
			{
				if (CustomFormClickedNC != null)
					CustomFormClickedNC(this);
				return;
			}

			MoveTo(ndx);
			// A click on a row raises ListItemChanged if it moved the selection, then
			// ListItemSelected with the click point.
			OnListItemSelected(new Point(e.X, e.Y));
		}

		#endregion

		#region ISupportTabbing Members

		public bool MoveDown()
		{
			// At the last row, e.g. index 2 of 3 rows, returns false and keeps the selection.
			if ((_Handler == null) || (_Handler.GetSelectedIndex() >= _Handler.GetNumRows() - 1))
				return false;

			MoveTo(_Handler.GetSelectedIndex() + 1);
			return true;
		}

		public bool MoveUp()
		{
			if ((_Handler == null) || (_Handler.GetSelectedIndex() <= 0))
				return false;

			MoveTo(_Handler.GetSelectedIndex() - 1);
			return true;
		}

		public bool MoveLeft(bool bRocker)
		{
			return false;
		}

		public bool MoveRight(bool bRocker)
		{
			return false;
		}

		public bool Action()
		{
			if ((_Handler == null) || (_Handler.GetNumRows() == 0))
				return false;

			int ndx = _Handler.GetSelectedIndex();
			// With no click, the point is x 0 and the selected row's top in client coordinates.
			OnListItemSelected(new Point(0, AutoScrollPosition.Y + GetRowTop(ndx)));
			return true;
		}

		public bool SetFocus()
		{
			// Taking the focus lays the list out again, shows the selection and switches the
			// shading to the active colour.
			_HasFocus = true;
			LayoutList();
			EnsureVisible();
			Invalidate();
			return true;
		}

		public bool LoseFocus()
		{
			_HasFocus = false;
			Invalidate();
			return true;
		}

		public bool HandleKey(KeyEventArgs e)
		{
			return false;
		}

		#endregion
	}
}
