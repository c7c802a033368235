using System.Drawing;

namespace FENBENIXShared.Controls.DataEntry
{
	/// <summary>
	/// A labelled value on a RenderedControl; edited in a text box over the field.
	/// </summary>
	public class RenderedField
	{
		#region Member Variables

		public string Name;
		public string Label;
		public int IntFieldValue;
		public bool Required;
		public bool Numeric;
		public int LimitText;
		public int OverrideFieldStart = -1;
		protected string strFieldValue;

		// where the owning control laid the label and the value out
		internal Rectangle rcLabel = Rectangle.Empty;
		internal Rectangle rcValue = Rectangle.Empty;

		// the value as last loaded or saved, so only changed fields are saved
		internal string savedState;

		#endregion

		#region Constructors

		public RenderedField(string name, string value, int intValue, string label)
		{
			Name = name;
			strFieldValue = value;
			IntFieldValue = intValue;
			Label = label;
		}

		#endregion

		#region Properties

		public virtual string StrFieldValue
		{
			get { return strFieldValue; }
			set { strFieldValue = value == null ? string.Empty : value; }
		}

		#endregion

		#region Member Methods

		/// <summary>
		/// The value as typed, less what a numeric or limited field does not take.
		/// </summary>
		internal string CleanText(string text)
		{
			if (Numeric)
			{
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				foreach (char c in text)
				{
					if (char.IsDigit(c))
						sb.Append(c);
				}
				text = sb.ToString();
			}
			if (LimitText > 0 && text.Length > LimitText)
				text = text.Substring(0, LimitText);
			return text;
		}

		#endregion
	}
}
