/*
 * Draws each list row as its item's ToString() text on a single line, cut with an ellipsis when
 * too long. A separator line runs under every row, the last one included.
 */
using System.Drawing;

using FENBENIXShared.Miscellaneous;

namespace FENBENIXShared.Handler_Support
{
	/// <summary>
	/// A row per item showing the item's text, with a line under each row.
	/// </summary>
	public class DefaultListHandler : BaseListHandler
	{
		public DefaultListHandler()
		{
			// Row height is the normal font height plus 6 scaled pixels, leaving room above and
			// below the vertically centred text.
			_ItemSize = Constants.FontNormalHeight + Configuration.ScaleY(6);
		}

		protected override void OnDrawItem(Graphics g, Rectangle rc, int ndx, int OrigNdx)
		{
			StringFormat strfmt = new StringFormat();
			strfmt.LineAlignment = StringAlignment.Center;
			strfmt.FormatFlags = StringFormatFlags.NoWrap;
			strfmt.Trimming = StringTrimming.EllipsisCharacter;

			// Insets the text 4 pixels on each side, so the width shrinks by 8.
			Rectangle rcText = new Rectangle(rc.X + Configuration.ScaleX(4), rc.Y,
				rc.Width - Configuration.ScaleX(8), rc.Height);
			g.DrawString(_Items[ndx].ToString(), Constants.FontNormal, Constants.BlackBrush, rcText, strfmt);
			g.DrawLine(Constants.SeparatorLinePen, rc.X, rc.Bottom - 1, rc.Right, rc.Bottom - 1);
			strfmt.Dispose();
		}
	}
}
