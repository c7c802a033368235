/*
 * Static drawing resources built once, when the class is first used, and shared by every control:
 * six 9-point sans-serif fonts and one 11-point bold font, their pixel heights, solid brushes,
 * pens and two shading colours.
 */
using System.Drawing;

namespace FENBENIXShared.Miscellaneous
{
	/// <summary>
	/// Fonts, brushes and colours shared by the controls.
	/// </summary>
	public class Constants
	{
		public static Font FontNormal = new Font(FontFamily.GenericSansSerif, 9, FontStyle.Regular);
		public static Font FontBold = new Font(FontFamily.GenericSansSerif, 9, FontStyle.Bold);
		public static Font FontTallBold = new Font(FontFamily.GenericSansSerif, 11, FontStyle.Bold);
		public static Font FontItalic = new Font(FontFamily.GenericSansSerif, 9, FontStyle.Italic);
		public static Font FontBoldItalic = new Font(FontFamily.GenericSansSerif, 9, FontStyle.Bold | FontStyle.Italic);
		public static Font FontNormalUnderline = new Font(FontFamily.GenericSansSerif, 9, FontStyle.Underline);
		public static Font FontBoldUnderline = new Font(FontFamily.GenericSansSerif, 9, FontStyle.Bold | FontStyle.Underline);

		/// <summary>
		/// The heights are read from the fonts once, at type initialization, so assigning a new
		/// font to a field later leaves its height field unchanged.
		/// </summary>
		public static int FontNormalHeight = FontNormal.Height;
		public static int FontBoldHeight = FontBold.Height;
		public static int FontTallHeight = FontTallBold.Height;

		/// <summary>
		/// Each brush and pen is one shared object, so a caller uses it without disposing it.
		/// </summary>
		public static Brush WhiteBrush = new SolidBrush(Color.White);
		public static Brush BlackBrush = new SolidBrush(Color.Black);
		public static Brush RedBrush = new SolidBrush(Color.Red);
		public static Brush GrayBrush = new SolidBrush(Color.Gray);

		public static Pen BlackPen = new Pen(Color.Black);
		public static Pen SeparatorLinePen = new Pen(Color.FromArgb(204, 204, 204));

		public static Color ColorShading = Color.FromArgb(153, 204, 255);
		public static Color ColorInactiveShading = Color.FromArgb(221, 221, 221);
	}
}
