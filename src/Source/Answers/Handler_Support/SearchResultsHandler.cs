/*
 * Draws the directory results of one tab as list rows. Reset keeps only the results whose
 * Recommended flag matches the tab, adds them to the base list and sets the selection back to the
 * first row. OnDrawItem paints the result at index ndx into rc on two lines: the bold name with
 * the distance right-aligned beside it, then the joined address. The row height set in the
 * constructor covers those two lines and the padding around them.
 */
using System.Collections.Generic;
using System.Drawing;

using FENBENIXShared.Handler_Support;
using FENBENIXShared.Miscellaneous;
using Answers.Data;

namespace Answers.Handler_Support
{
	/// <summary>
	/// The directory results of one tab (recommended or the others): a row per
	/// result with its name in bold, its address and its distance.
	/// </summary>
	public class SearchResultsHandler : BaseListHandler
	{
		public SearchResultsHandler()
		{
			// The height is one bold line plus one normal line plus 6 scaled pixels: 2 at the top
			// (nTop in OnDrawItem) and the rest below the address.
			_ItemSize = Constants.FontBoldHeight + Constants.FontNormalHeight + Configuration.ScaleY(6);
		}

		/// <summary>
		/// Keeps the results whose Recommended equals recommended and selects the first.
		/// </summary>
		public void Reset(List<Four11Result> results, bool recommended)
		{
			// The list is cleared and the index reset before the null check, so a null list leaves
			// an empty tab.
			Clear();
			_Index = 0;

			if (results == null)
				return;

			foreach (Four11Result result in results)
			{
				if (result.Recommended == recommended)
					AddItem(result);
			}
		}

		protected override void OnDrawItem(Graphics g, Rectangle rc, int ndx, int OrigNdx)
		{
			Four11Result item = _Items[ndx] as Four11Result;
			if (item == null)
				return;

			StringFormat strfmt = new StringFormat();
			strfmt.FormatFlags = StringFormatFlags.NoWrap;
			strfmt.Trimming = StringTrimming.EllipsisCharacter;

			int nLeft = rc.X + Configuration.ScaleX(4);
			int nWidth = rc.Width - Configuration.ScaleX(8);
			int nTop = rc.Y + Configuration.ScaleY(2);

			// distance on the right of the name
			int nDistance = 0;
			if (item.Distance.Length > 0)
			{
				// Units "ME" picks the kilometres format; any other value, including an empty one,
				// picks miles.
				string measure = item.Units.Equals("ME") ? Strings.KilometersFormat : Strings.MilesFormat;
				string strDistance = string.Format(measure, item.Distance);
				// The measured width plus a 4-pixel gap is taken off the name's rectangle, so a
				// long name ends in an ellipsis before the distance. For example, a 40-pixel
				// distance shortens the name by 44 pixels.
				nDistance = (int)g.MeasureString(strDistance, Constants.FontNormal).Width + Configuration.ScaleX(4);

				StringFormat fmtRight = new StringFormat();
				fmtRight.Alignment = StringAlignment.Far;
				fmtRight.FormatFlags = StringFormatFlags.NoWrap;
				g.DrawString(strDistance, Constants.FontNormal, Constants.BlackBrush,
					new Rectangle(nLeft, nTop, nWidth, Constants.FontBoldHeight), fmtRight);
				fmtRight.Dispose();
			}

			g.DrawString(item.Name, Constants.FontBold, Constants.BlackBrush,
				new Rectangle(nLeft, nTop, nWidth - nDistance, Constants.FontBoldHeight), strfmt);
			nTop += Constants.FontBoldHeight;

			// The ", " goes in only when both parts are non-empty, so an empty Address1 with
			// "Suite 2" gives just "Suite 2".
			string strAddress = item.Address1;
			if (item.Address2.Length > 0)
			{
				if (strAddress.Length > 0)
					strAddress += ", ";
				strAddress += item.Address2;
			}

			g.DrawString(strAddress, Constants.FontNormal, Constants.BlackBrush,
				new Rectangle(nLeft, nTop, nWidth, Constants.FontNormalHeight), strfmt);
			// The line is drawn at rc.Bottom - 1 so it stays inside this row's rectangle.
			g.DrawLine(Constants.SeparatorLinePen, rc.X, rc.Bottom - 1, rc.Right, rc.Bottom - 1);
			strfmt.Dispose();
		}
	}
}
