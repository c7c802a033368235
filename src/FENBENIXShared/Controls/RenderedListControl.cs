using System.Windows.Forms;

using FENBENIXShared.Handler_Support;
using FENBENIXShared.Interfaces;

namespace FENBENIXShared.Controls
{
	public class RenderedListControl : UserControl, ISupportTabbing
	{
		public BaseListHandler SupportRenderedListHandler;
		public bool MenuControl;
		public bool SupportScrolling;

		public event ListItemSelected ListItemSelected;
		public event ListItemChanged ListItemChanged;
		public event CustomFormClickedNC CustomFormClickedNC;

		public bool MoveDown() { return false; }
		public bool MoveUp() { return false; }
		public bool MoveLeft(bool bRocker) { return false; }
		public bool MoveRight(bool bRocker) { return false; }
		public bool Action() { return false; }
		public bool SetFocus() { return false; }
		public bool LoseFocus() { return false; }
		public bool HandleKey(KeyEventArgs e) { return false; }
	}
}
