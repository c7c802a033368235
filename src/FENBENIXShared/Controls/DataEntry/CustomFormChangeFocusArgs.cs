using System.Windows.Forms;

namespace FENBENIXShared.Controls.DataEntry
{
	/// <summary>
	/// The control that should now have the keyboard focus.
	/// </summary>
	public class CustomFormChangeFocusArgs
	{
		public Control Item;
	}
}
