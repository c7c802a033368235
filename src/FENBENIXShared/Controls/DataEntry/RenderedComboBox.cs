namespace FENBENIXShared.Controls.DataEntry
{
	/// <summary>
	/// A field picked from a list; the list is filled by the control's
	/// CustomFormActivateItem listeners when editing starts.
	/// </summary>
	public class RenderedComboBox : RenderedField
	{
		public RenderedComboBox(string name, string value, int intValue, string label) : base(name, value, intValue, label) { }
	}
}
