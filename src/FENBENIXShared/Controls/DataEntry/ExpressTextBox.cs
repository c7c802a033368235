using System.Windows.Forms;

using FENBENIXShared.Interfaces;

namespace FENBENIXShared.Controls.DataEntry
{
	/// <summary>
	/// A text box that hands Enter, Up and Down to the control it edits for (RCParent2).
	/// </summary>
	public class ExpressTextBox : TextBox
	{
		public Control RCParent2;

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			ISupportTabbing parent = RCParent2 as ISupportTabbing;
			if (parent != null)
			{
				switch (keyData)
				{
					case Keys.Enter:
						parent.Action();
						return true;
					case Keys.Up:
						parent.MoveUp();
						return true;
					case Keys.Down:
						parent.MoveDown();
						return true;
				}
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}
	}
}
