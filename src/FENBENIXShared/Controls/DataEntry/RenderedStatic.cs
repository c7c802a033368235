using System.Collections.Generic;
using System.Drawing;

using FENBENIXShared.Miscellaneous;

namespace FENBENIXShared.Controls.DataEntry
{
	/// <summary>
	/// A line of text on a RenderedControl: bold like the field labels,
	/// or italic for a hint; wrapped across lines when it does not fit.
	/// </summary>
	public class RenderedStatic
	{
		#region Member Variables

		public int OverrideFieldStart = -1;
		public string Text;
		public StringFormat Format;
		public bool Wrap;
		public bool Italic;
		public Color Color;

		internal Rectangle rc = Rectangle.Empty;
		internal List<string> lines = new List<string>();

		#endregion

		#region Constructors

		public RenderedStatic(string text, StringFormat format, bool wrap, Color color) : this(text, format, wrap, false, color) { }

		public RenderedStatic(string text, StringFormat format, bool wrap, bool italic, Color color)
		{
			Text = text;
			Format = format;
			Wrap = wrap;
			Italic = italic;
			Color = color;
		}

		#endregion

		#region Properties

		internal Font Font
		{
			get { return Italic ? Constants.FontItalic : Constants.FontBold; }
		}

		#endregion
	}
}
