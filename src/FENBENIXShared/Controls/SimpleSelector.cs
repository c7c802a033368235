using System.Windows.Forms;

using FENBENIXShared.Handler_Support;
using FENBENIXShared.Interfaces;

namespace FENBENIXShared.Controls
{
	public class SimpleSelector : UserControl, ISupportTabbing
	{
		public TypeASimpleSelectorHandler SupportSimpleSelector;

		public event SelectorItemSelected SelectorItemSelected;

		public void AddItem(string text) { }
		public void SelectIndex(int index) { }
		public int GetSelectedIndex() { return 0; }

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
