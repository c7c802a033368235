using System.Drawing;

using FENBENIXShared.Controls.DataEntry;

namespace FENBENIXShared.Controls
{
	public delegate void ListItemSelected(object sender, RenderedListEventArgs e);
	public delegate void ListItemChanged(object sender, RenderedListEventArgs e);
	public delegate void CustomFormClickedNC(object sender);
	public delegate void SelectorItemSelected(object sender, int newIndex);
	public delegate void RenderedListItemSelected(object sender, RenderedListEventArgs e);
	public delegate void CustomFormActivateItem(object sender, CustomFormEventArgs e);
	public delegate void CustomFormChangeFocus(object sender, CustomFormChangeFocusArgs e);

	/// <summary>
	/// The item of a list that was selected or moved to, its index and where it was clicked.
	/// </summary>
	public class RenderedListEventArgs
	{
		public object Item;
		public int SelectedIndex;
		public Point pt;

		public RenderedListEventArgs(object item, int selectedIndex, Point pt)
		{
			Item = item;
			SelectedIndex = selectedIndex;
			this.pt = pt;
		}
	}
}
