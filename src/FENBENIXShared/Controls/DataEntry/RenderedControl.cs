using System.Windows.Forms;

using FENBENIXShared.Interfaces;

namespace FENBENIXShared.Controls.DataEntry
{
	public class RenderedControl : UserControl, ISupportTabbing
	{
		public bool ShowScrollbars = true;

		public event CustomFormActivateItem CustomFormActivateItem;
		public event CustomFormChangeFocus CustomFormChangeFocus;

		public void AddField(RenderedField field) { }
		public void AddStatic(RenderedStatic field) { }
		public void AddHalfLine() { }
		public void BeginGroup(RenderedGroupBox group) { }
		public void EndGroup() { }
		public void EndEditMode() { }
		public void SaveControlValues() { }
		public void RefreshAllFields() { }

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
