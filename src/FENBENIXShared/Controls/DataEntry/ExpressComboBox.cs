using System.Windows.Forms;

using FENBENIXShared.Interfaces;

namespace FENBENIXShared.Controls.DataEntry
{
	/// <summary>
	/// A drop-down list; Enter, while the list is closed, goes to the control it edits for.
	/// </summary>
	public class ExpressComboBox : ComboBox
	{
		internal ISupportTabbing rcParent;

		public ExpressComboBox()
		{
			DropDownStyle = ComboBoxStyle.DropDownList;
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == Keys.Enter && rcParent != null && !DroppedDown)
			{
				rcParent.Action();
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}
	}
}
