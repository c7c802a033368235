using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using FENBENIXShared.Miscellaneous;

namespace FENBENIXShared.Controls
{
	/// <summary>
	/// A command of the command bar: its text and the id it raises.
	/// </summary>
	public class TuxedoCommandBarItem
	{
		public string Text;
		public int ID;

		public TuxedoCommandBarItem(string text, int id)
		{
			Text = text;
			ID = id;
		}
	}

	/// <summary>
	/// A row of commands along the bottom of the screen; a click raises the
	/// command's id through ItemClicked (the sender is the item).
	/// </summary>
	public class TuxedoCommandBar : Control
	{
		private List<TuxedoCommandBarItem> items = new List<TuxedoCommandBarItem>();

		public event EventHandler ItemClicked;

		public TuxedoCommandBar()
		{
			Dock = DockStyle.Bottom;
			Height = Constants.FontNormalHeight + Configuration.ScaleY(8);
		}

		public void Clear()
		{
			items.Clear();
			Invalidate();
		}

		public void AddItem(TuxedoCommandBarItem item)
		{
			items.Add(item);
			Invalidate();
		}

		public TuxedoCommandBarItem GetItemAt(int x)
		{
			if (items.Count == 0 || Width <= 0)
				return null;
			// The bar is split into equal slots. With a width of 240 and 3 items, x=170 gives
			// 170·3/240 = 2.
			int ndx = x * items.Count / Width;
			return (ndx >= 0 && ndx < items.Count) ? items[ndx] : null;
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			TuxedoCommandBarItem item = GetItemAt(e.X);
			// The sender is the clicked item, not the bar.
			if (item != null && ItemClicked != null)
				ItemClicked(item, EventArgs.Empty);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.FillRectangle(Constants.WhiteBrush, ClientRectangle);
			g.DrawLine(Constants.SeparatorLinePen, 0, 0, Width, 0);

			StringFormat sf = new StringFormat();
			sf.Alignment = StringAlignment.Center;
			sf.LineAlignment = StringAlignment.Center;
			for (int i = 0; i < items.Count; i++)
			{
				// Slot positions and widths use integer division, so a few pixels may be left at
				// the right.
				Rectangle rc = new Rectangle(i * Width / items.Count, 1, Width / items.Count, Height - 1);
				g.DrawString(items[i].Text, Constants.FontNormal, Constants.BlackBrush, rc, sf);
				if (i > 0)
					g.DrawLine(Constants.SeparatorLinePen, rc.X, 2, rc.X, Height - 2);
			}
			sf.Dispose();
		}
	}
}
