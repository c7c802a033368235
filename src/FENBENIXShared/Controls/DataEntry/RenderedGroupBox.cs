using System.Drawing;

namespace FENBENIXShared.Controls.DataEntry
{
	/// <summary>
	/// A frame with a title drawn around the items between BeginGroup and EndGroup.
	/// </summary>
	public class RenderedGroupBox
	{
		#region Member Variables

		public string Title;
		public StringAlignment Alignment;
		public bool Framed;

		internal Rectangle rcFrame = Rectangle.Empty;

		#endregion

		#region Constructors

		public RenderedGroupBox(string title, string name, StringAlignment alignment, bool framed)
		{
			Title = title;
			Alignment = alignment;
			Framed = framed;
		}

		#endregion
	}
}
