using System.Drawing;
using System.Windows.Forms;

namespace FENBENIXShared.Controls.DataEntry
{
	public class RenderedField
	{
		public string Name;
		public string Label;
		public int IntFieldValue;
		public bool Required;
		public bool Numeric;
		public int LimitText;
		public int OverrideFieldStart = -1;
		protected string strFieldValue;

		public RenderedField(string name, string value, int intValue, string label)
		{
			Name = name;
			strFieldValue = value;
			IntFieldValue = intValue;
			Label = label;
		}

		public virtual string StrFieldValue
		{
			get { return strFieldValue; }
			set { strFieldValue = value; }
		}
	}

	public class RenderedFieldList : RenderedField
	{
		public event RenderedListItemSelected RenderedListItemSelected;

		public RenderedFieldList(string name, string value, int intValue, string label) : base(name, value, intValue, label) { }

		public void AppendHistory(int max) { }
		public void ClearHistory() { }
	}

	public class RenderedComboBox : RenderedField
	{
		public RenderedComboBox(string name, string value, int intValue, string label) : base(name, value, intValue, label) { }
	}

	public class RenderedGroupBox
	{
		public RenderedGroupBox(string title, string name, StringAlignment alignment, bool b) { }
	}

	public class RenderedStatic
	{
		public int OverrideFieldStart = -1;

		public RenderedStatic(string text, StringFormat format, bool b, Color color) { }
		public RenderedStatic(string text, StringFormat format, bool b, bool b2, Color color) { }
	}

	public class CustomFormEventArgs
	{
		public RenderedField Item;
		public Control EditableControl;
	}

	public class CustomFormChangeFocusArgs
	{
		public Control Item;
	}

	public class ExpressTextBox : TextBox
	{
		public Control RCParent2;
	}

	public class ExpressComboBox : ComboBox
	{
	}
}
