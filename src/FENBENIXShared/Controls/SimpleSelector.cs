/*
 * Keeps a list of tab texts and the selected tab, and leaves drawing and tab hit-testing to
 * SupportSimpleSelector. A mouse click picks the tab whose horizontal span holds the point.
 * MoveLeft and MoveRight step one tab. All three go through ChooseIndex, which raises
 * SelectorItemSelected. The focus flag only changes how the tabs are drawn.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using FENBENIXShared.Handler_Support;
using FENBENIXShared.Interfaces;
using FENBENIXShared.Miscellaneous;

namespace FENBENIXShared.Controls
{
	/// <summary>
	/// A row of tabs drawn by SupportSimpleSelector. A tab clicked, or moved to
	/// with Left/Right, raises SelectorItemSelected; SelectIndex selects quietly.
	/// </summary>
	public class SimpleSelector : UserControl, ISupportTabbing
	{
		#region Member Variables

		public TypeASimpleSelectorHandler SupportSimpleSelector;

		public event SelectorItemSelected SelectorItemSelected;

		private List<string> _Items = new List<string>();
		/// <summary>
		/// Starts at 0 even while there are no items.
		/// </summary>
		private int _Selected = 0;
		private bool _HasFocus = false;
		private DBGraphics memGraphics = new DBGraphics();

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (memGraphics != null)
			{
				memGraphics.Dispose();
				memGraphics = null;
			}
			base.Dispose(disposing);
		}

		#region Items

		public void AddItem(string text)
		{
			_Items.Add(text);
			Invalidate();
		}

		/// <summary>
		/// Selects a tab without raising SelectorItemSelected.
		/// </summary>
		public void SelectIndex(int index)
		{
			// An index out of range is ignored and the selection stays.
			if ((index >= 0) && (index < _Items.Count))
			{
				_Selected = index;
				Invalidate();
			}
		}

		public int GetSelectedIndex()
		{
			return _Selected;
		}

		/// <summary>
		/// Selects a tab and tells the listeners.
		/// </summary>
		private void ChooseIndex(int index)
		{
			SelectIndex(index);

			if (SelectorItemSelected != null)
			{
				// Raised even when the chosen tab was already selected, e.g. a click on the
				// current tab.
				SelectorItemSelected(this, _Selected);
			}
		}

		#endregion

		#region Drawing and Mouse

		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			memGraphics.CreateDoubleBuffer(e.Graphics, ClientRectangle.Width, ClientRectangle.Height);

			Graphics g = e.Graphics;
			if (memGraphics.CanDoubleBuffer())
				g = memGraphics.g;

			if (SupportSimpleSelector != null)
				SupportSimpleSelector.Draw(g, ClientRectangle, _Items, _Selected, _HasFocus);
			else
				g.FillRectangle(Constants.WhiteBrush, ClientRectangle);

			if (memGraphics.CanDoubleBuffer())
				memGraphics.Render(e.Graphics);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			Invalidate();
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);

			// With no handler, no items or a zero-width control, clicks are ignored.
			if ((SupportSimpleSelector == null) || (_Items.Count == 0) || (ClientRectangle.Width <= 0))
				return;

			for (int i = 0; i < _Items.Count; i++)
			{
				Rectangle rc = SupportSimpleSelector.GetTabRect(ClientRectangle, _Items.Count, i);
				// Only X is tested, since the tabs lie side by side; the first tab whose span
				// holds the click wins.
				if ((e.X >= rc.Left) && (e.X < rc.Right))
				{
					ChooseIndex(i);
					break;
				}
			}
		}

		#endregion

		#region ISupportTabbing Members

		public bool MoveDown()
		{
			return false;
		}

		public bool MoveUp()
		{
			return false;
		}

		public bool MoveLeft(bool bRocker)
		{
			// At the first tab returns false; otherwise, e.g. from tab 2, selects tab 1 and raises
			// the event.
			if (_Selected <= 0)
				return false;

			ChooseIndex(_Selected - 1);
			return true;
		}

		public bool MoveRight(bool bRocker)
		{
			// At the last tab, e.g. tab 3 of 4, returns false.
			if (_Selected >= _Items.Count - 1)
				return false;

			ChooseIndex(_Selected + 1);
			return true;
		}

		public bool Action()
		{
			return false;
		}

		public bool SetFocus()
		{
			_HasFocus = true;
			Invalidate();
			return true;
		}

		public bool LoseFocus()
		{
			_HasFocus = false;
			Invalidate();
			return true;
		}

		public bool HandleKey(KeyEventArgs e)
		{
			return false;
		}

		#endregion
	}
}
