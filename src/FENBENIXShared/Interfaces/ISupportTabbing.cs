using System.Windows.Forms;

namespace FENBENIXShared.Interfaces
{
	/// <summary>
	/// Lets a view take the device's arrow, action and other keys.
	/// Each Move returns true when the control used the key itself,
	/// false to pass the focus on.
	/// </summary>
	public interface ISupportTabbing
	{
		bool MoveDown();
		bool MoveUp();
		bool MoveLeft(bool bRocker);
		bool MoveRight(bool bRocker);
		bool Action();
		bool SetFocus();
		bool LoseFocus();
		bool HandleKey(KeyEventArgs e);
	}
}
