using System.Collections.Generic;
using System.Drawing;

using FENBENIXShared.Miscellaneous;

namespace FENBENIXShared.Handler_Support
{
	/// <summary>
	/// Draws a SimpleSelector as a row of tabs of equal width over a base line:
	/// the selected tab open to the page below, shaded while the selector has the focus.
	/// </summary>
	public class TypeASimpleSelectorHandler
	{
		/// <summary>
		/// Where tab ndx of nCount lies in rc.
		/// </summary>
		public Rectangle GetTabRect(Rectangle rc, int nCount, int ndx)
		{
			// Without this guard a count of zero would divide by zero below.
			if (nCount <= 0)
				return Rectangle.Empty;

			// Multiplying before dividing spreads the leftover pixels over the tabs, so they tile
			// rc with no gap: width 100 over 3 tabs gives edges 0, 33, 66 and 100.
			int nLeft = rc.X + (ndx * rc.Width / nCount);
			int nRight = rc.X + ((ndx + 1) * rc.Width / nCount);
			// Tabs start 2 scaled pixels below rc so the selected tab can rise above the others.
			int nTop = rc.Y + Configuration.ScaleY(2);

			return new Rectangle(nLeft, nTop, nRight - nLeft, rc.Bottom - nTop);
		}

		/// <summary>
		/// Draws the tabs in rc.
		/// </summary>
		public void Draw(Graphics g, Rectangle rc, List<string> items, int nSelected, bool bFocused)
		{
			g.FillRectangle(Constants.WhiteBrush, rc);

			StringFormat strfmt = new StringFormat();
			strfmt.Alignment = StringAlignment.Center;
			strfmt.LineAlignment = StringAlignment.Center;
			strfmt.FormatFlags = StringFormatFlags.NoWrap;
			strfmt.Trimming = StringTrimming.EllipsisCharacter;

			using (SolidBrush brushInactive = new SolidBrush(Constants.ColorInactiveShading))
			using (SolidBrush brushActive = new SolidBrush(Constants.ColorShading))
			using (Pen penTab = new Pen(Color.FromArgb(112, 112, 111)))
			{
				for (int i = 0; i < items.Count; i++)
				{
					Rectangle rcTab = GetTabRect(rc, items.Count, i);
					Font font = Constants.FontNormal;

					if (i == nSelected)
					{
						// The selected tab is raised by the same 2 scaled pixels, back to the top
						// of rc.
						rcTab.Y -= Configuration.ScaleY(2);
						rcTab.Height += Configuration.ScaleY(2);
						g.FillRectangle(bFocused ? brushActive : Constants.WhiteBrush, rcTab);
						font = Constants.FontBold;
					}
					else
					{
						g.FillRectangle(brushInactive, rcTab);
					}

					g.DrawLine(penTab, rcTab.X, rcTab.Bottom - 1, rcTab.X, rcTab.Y);
					g.DrawLine(penTab, rcTab.X, rcTab.Y, rcTab.Right - 1, rcTab.Y);
					g.DrawLine(penTab, rcTab.Right - 1, rcTab.Y, rcTab.Right - 1, rcTab.Bottom - 1);
					// The selected tab gets no bottom edge, so it stays open to the page below.
					if (i != nSelected)
					{
						g.DrawLine(penTab, rcTab.X, rcTab.Bottom - 1, rcTab.Right - 1, rcTab.Bottom - 1);
					}

					g.DrawString(items[i], font, Constants.BlackBrush, rcTab, strfmt);
				}
			}
			strfmt.Dispose();
		}
	}
}
