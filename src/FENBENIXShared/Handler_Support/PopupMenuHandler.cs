/*
 * Lays out popup menu rows a little tighter than the default list. Row height is the font height
 * plus 4, text stays on one line without an ellipsis, and the separator under the last item is
 * left out.
 */
using System.Drawing;

using FENBENIXShared.Miscellaneous;

namespace FENBENIXShared.Handler_Support
{
	/// <summary>
	/// The items of a popup menu: each item's text, with separators between
	/// the items when DrawItemSeparators is set.
	/// </summary>
	public class PopupMenuHandler : BaseListHandler
	{
		public bool DrawItemSeparators = true;

		public PopupMenuHandler()
		{
			_ItemSize = Constants.FontNormalHeight + Configuration.ScaleY(4);
		}

		protected override void OnDrawItem(Graphics g, Rectangle rc, int ndx, int OrigNdx)
		{
			StringFormat strfmt = new StringFormat();
			strfmt.LineAlignment = StringAlignment.Center;
			strfmt.FormatFlags = StringFormatFlags.NoWrap;

			// Only the left edge is inset; the width shrinks by the same 5 pixels, so the text may
			// run up to the right edge of the row.
			Rectangle rcText = new Rectangle(rc.X + Configuration.ScaleX(5), rc.Y,
				rc.Width - Configuration.ScaleX(5), rc.Height);
			g.DrawString(_Items[ndx].ToString(), Constants.FontNormal, Constants.BlackBrush, rcText, strfmt);
			strfmt.Dispose();

			// ndx counts items, not rows, so an ad row on top does not shift which row loses its
			// separator.
			if (DrawItemSeparators && (ndx < _Items.Count - 1))
			{
				g.DrawLine(Constants.SeparatorLinePen, rc.X + Configuration.ScaleX(2), rc.Bottom - 1,
					rc.Right - Configuration.ScaleX(3), rc.Bottom - 1);
			}
		}
	}
}
