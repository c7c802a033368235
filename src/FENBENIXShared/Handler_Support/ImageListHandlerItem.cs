using System.Drawing;

namespace FENBENIXShared.Handler_Support
{
	/// <summary>
	/// A list item shown as its icon and its name in its own font.
	/// </summary>
	public class ImageListHandlerItem
	{
		public string Name;
		public Font Font;
		public Image Icon;
	}
}
