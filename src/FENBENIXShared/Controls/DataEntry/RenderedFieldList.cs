using System.Collections.Generic;
using System.Drawing;

namespace FENBENIXShared.Controls.DataEntry
{
	/// <summary>
	/// A text field with a drop arrow that lists its earlier values.
	/// </summary>
	public class RenderedFieldList : RenderedField
	{
		#region Member Variables

		public event RenderedListItemSelected RenderedListItemSelected;

		// newest first
		internal List<string> history = new List<string>();
		internal Rectangle rcArrow = Rectangle.Empty;

		#endregion

		#region Constructors

		public RenderedFieldList(string name, string value, int intValue, string label) : base(name, value, intValue, label) { }

		#endregion

		#region Member Methods

		/// <summary>
		/// Puts the current value first in the history, keeping at most max values.
		/// </summary>
		public void AppendHistory(int max)
		{
			string strValue = StrFieldValue;
			if (strValue == null || strValue.Trim().Length == 0)
				return;

			history.Remove(strValue);
			history.Insert(0, strValue);
			if (history.Count > max)
				history.RemoveRange(max, history.Count - max);
		}

		public void ClearHistory()
		{
			history.Clear();
			RenderedControl.ClearSavedHistory(Name);
		}

		/// <summary>
		/// Takes the history value at ndx as the field's value and tells the listeners.
		/// </summary>
		internal void SelectHistory(int ndx)
		{
			if (ndx < 0 || ndx >= history.Count)
				return;

			string strItem = history[ndx];
			StrFieldValue = strItem;
			if (RenderedListItemSelected != null)
				RenderedListItemSelected(this, new RenderedListEventArgs(strItem, ndx, Point.Empty));
		}

		#endregion
	}
}
