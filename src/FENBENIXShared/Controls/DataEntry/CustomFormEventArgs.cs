using System.Windows.Forms;

namespace FENBENIXShared.Controls.DataEntry
{
	/// <summary>
	/// The field whose editing starts and the control it is edited in.
	/// </summary>
	public class CustomFormEventArgs
	{
		public RenderedField Item;
		public Control EditableControl;
	}
}
