/*
 * A hand-drawn data-entry form. Callers add fields, statics, half lines and group boxes in display
 * order, and the layout turns them into rectangles when a paint, resize, click or key first needs
 * them. One field is the focused one, found by _Index in _Fields. Editing lays a shared text box
 * or drop-down list over that field's value, and a list field's arrow opens a shared history list
 * instead. Keys reach the form through the ISupportTabbing members, which the edit controls also
 * call for Enter, Up and Down. Values and histories persist in one binary settings file keyed by
 * field name, which is rewritten only when some field's state has changed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using FENBENIXShared.Data;
using FENBENIXShared.Interfaces;
using FENBENIXShared.Miscellaneous;

namespace FENBENIXShared.Controls.DataEntry
{
	/// <summary>
	/// A data-entry form drawn by hand: statics, labelled fields and group boxes.
	/// One field has the focus; it is edited in a text box or drop-down list laid over it.
	/// </summary>
	public class RenderedControl : UserControl, ISupportTabbing
	{
		#region Member Variables

		/// <summary>
		/// When false, layout never narrows for a scrollbar and none is drawn, even if the content
		/// is taller than the client area.
		/// </summary>
		public bool ShowScrollbars = true;

		/// <summary>
		/// Raised by BeginEdit after placing the edit control but before showing it. The drop-down
		/// list has just been cleared, so listeners must fill it here.
		/// </summary>
		public event CustomFormActivateItem CustomFormActivateItem;
		/// <summary>
		/// When a listener is attached, focus moves are reported to it instead of being done;
		/// ChangeFocus calls Focus itself only without a listener.
		/// </summary>
		public event CustomFormChangeFocus CustomFormChangeFocus;

		// the fields' values and histories, by field name, for all forms
		private const string FieldsFile = "Fields.dat";
		/// <summary>
		/// The history list is sized for at most this many rows; longer histories scroll inside it.
		/// </summary>
		private const int MaxHistoryShown = 6;

		// markers in the item list besides fields, statics and group boxes (a group box begins a group)
		private static readonly object HalfLine = new object();
		/// <summary>
		/// Sentinels compared by reference; they are never drawn and only change the layout.
		/// </summary>
		private static readonly object EndOfGroup = new object();
		private static readonly Pen _BorderPen = new Pen(Color.Gray);

		/// <summary>
		/// _Items holds everything in display order; _Fields holds only the fields, in the same
		/// order, and _Index counts into _Fields, not _Items.
		/// </summary>
		private List<object> _Items = new List<object>();
		private List<RenderedField> _Fields = new List<RenderedField>();

		/// <summary>
		/// Starts at 0, so the first field added is the focused one; FocusedField yields null while
		/// there are no fields.
		/// </summary>
		private int _Index = 0;
		private bool _HasFocus = false;
		/// <summary>
		/// Cleared by every add and by resizing; LayoutItems recomputes only while this is false.
		/// </summary>
		private bool _LayoutValid = false;
		private int _TotalHeight = 0;
		/// <summary>
		/// Layout rectangles are in content coordinates; Shift subtracts this offset to get client
		/// coordinates for drawing and placing children.
		/// </summary>
		private int _ScrollY = 0;
		private bool _ScrollbarShown = false;

		/// <summary>
		/// At most one of _EditField and _HistoryField is set, because BeginEdit closes the history
		/// and OpenHistory ends the edit. The controls below are created on first use and then
		/// reused.
		/// </summary>
		private RenderedField _EditField = null;
		private ExpressTextBox _TextBox = null;
		private ExpressComboBox _ComboBox = null;
		private RenderedFieldList _HistoryField = null;
		private ListBox _HistoryList = null;

		/// <summary>
		/// Off-screen buffer for flicker-free painting, disposed with this control.
		/// </summary>
		private DBGraphics _DB = new DBGraphics();

		#endregion

		#region Constructors

		public RenderedControl()
		{
			// UserPaint and AllPaintingInWmPaint, with the empty OnPaintBackground, put all
			// drawing in OnPaint; Selectable lets the form itself hold the focus.
			SetStyle(ControlStyles.Selectable | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
			BackColor = Color.White;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				_DB.Dispose();
			base.Dispose(disposing);
		}

		#endregion

		#region Building the form

		public void AddField(RenderedField field)
		{
			_Items.Add(field);
			_Fields.Add(field);
			// Snapshot taken when the field is added, so SaveControlValues writes it only if it
			// changes afterwards.
			field.savedState = FieldState(field);
			InvalidateLayout();
		}

		public void AddStatic(RenderedStatic rs)
		{
			_Items.Add(rs);
			InvalidateLayout();
		}

		public void AddHalfLine()
		{
			_Items.Add(HalfLine);
			InvalidateLayout();
		}

		public void BeginGroup(RenderedGroupBox group)
		{
			_Items.Add(group);
			InvalidateLayout();
		}

		public void EndGroup()
		{
			_Items.Add(EndOfGroup);
			InvalidateLayout();
		}

		#endregion

		#region Layout

		/// <summary>
		/// Also the side of the square drop-arrow box of a list field.
		/// </summary>
		private int FieldHeight
		{
			get { return Constants.FontNormalHeight + Configuration.ScaleY(6); }
		}

		/// <summary>
		/// Width of the thin scrollbar RenderItems draws; it is not a real scroll bar.
		/// </summary>
		private int ScrollbarWidth
		{
			get { return Configuration.ScaleX(4); }
		}

		private RenderedField FocusedField
		{
			get { return _Index >= 0 && _Index < _Fields.Count ? _Fields[_Index] : null; }
		}

		private void InvalidateLayout()
		{
			_LayoutValid = false;
			Invalidate();
		}

		private void LayoutItems()
		{
			if (_LayoutValid)
				return;

			// A 1x1 bitmap gives a Graphics for measuring text without needing the control's
			// handle.
			using (Bitmap bmp = new Bitmap(1, 1))
			using (Graphics g = Graphics.FromImage(bmp))
			{
				_ScrollbarShown = false;
				// The first pass uses the full width. If the content is taller than the client, a
				// second pass leaves room for the bar, which can rewrap statics and change
				// _TotalHeight.
				LayoutItems(g, ClientSize.Width);
				if (ShowScrollbars && _TotalHeight > ClientSize.Height)
				{
					_ScrollbarShown = true;
					LayoutItems(g, ClientSize.Width - ScrollbarWidth);
				}
			}

			_LayoutValid = true;
			// Clamping after the height changes keeps the scroll offset from pointing past the new
			// end.
			ClampScroll();
		}

		/// <summary>
		/// Places every item from the top: labels left, values right of the widest label
		/// (or from OverrideFieldStart), groups indented inside their frame.
		/// </summary>
		private void LayoutItems(Graphics g, int nWidth)
		{
			int nMargin = Configuration.ScaleX(4);
			int nInset = Configuration.ScaleX(6);
			int nGap = Configuration.ScaleX(4);
			int nBoxHeight = FieldHeight;
			int nRowHeight = nBoxHeight + Configuration.ScaleY(3);

			// values of labelled fields start in one column
			int nValueX = 0;
			int nLeft = nMargin;
			foreach (object item in _Items)
			{
				RenderedField field = item as RenderedField;
				if (item is RenderedGroupBox)
					nLeft = nMargin + nInset;
				else if (item == EndOfGroup)
					nLeft = nMargin;
				else if (field != null && field.Label != null && field.Label.Length > 0)
					nValueX = Math.Max(nValueX, nLeft + (int)Math.Ceiling(g.MeasureString(field.Label, Constants.FontBold).Width) + nGap);
			}
			// Capped at half the width so values always keep at least half the row.
			nValueX = Math.Min(nValueX, nWidth / 2);

			int y = Configuration.ScaleY(4);
			int nRight = nWidth - nMargin;
			RenderedGroupBox group = null;
			nLeft = nMargin;

			foreach (object item in _Items)
			{
				if (item is RenderedGroupBox)
				{
					group = (RenderedGroupBox)item;
					// The frame's top is fixed here, but its height is known only at EndOfGroup.
					// The title row's height is reserved below it.
					y += Configuration.ScaleY(2);
					group.rcFrame = new Rectangle(nMargin, y, nWidth - 2 * nMargin, 0);
					y += Constants.FontBoldHeight + Configuration.ScaleY(2);
					nLeft = nMargin + nInset;
					nRight = nWidth - nMargin - nInset;
				}
				else if (item == EndOfGroup)
				{
					// An EndOfGroup with no open group only restores the margins.
					if (group != null)
					{
						y += Configuration.ScaleY(3);
						// The frame encloses everything laid out since its top, plus 3 px.
						group.rcFrame.Height = y - group.rcFrame.Top;
						group = null;
						y += Configuration.ScaleY(4);
					}
					nLeft = nMargin;
					nRight = nWidth - nMargin;
				}
				else if (item == HalfLine)
				{
					// A half line adds half a row of blank space.
					y += nRowHeight / 2;
				}
				else if (item is RenderedStatic)
				{
					RenderedStatic rs = (RenderedStatic)item;
					// OverrideFieldStart is unscaled and -1 means unset. Once scaled, it can never
					// push the item left of the current indent.
					int x = rs.OverrideFieldStart >= 0 ? Math.Max(nLeft, Configuration.ScaleX(rs.OverrideFieldStart)) : nLeft;

					// Wrapped statics are split to fit the width and stack one font height per
					// line; unwrapped ones keep a single line that may be clipped.
					if (rs.Wrap)
						rs.lines = Utility.SegmentStringAcrossLines(g, rs.Font, rs.Text, nRight - x);
					else
						rs.lines = new List<string>(new string[] { rs.Text });

					rs.rc = new Rectangle(x, y, nRight - x, rs.lines.Count * rs.Font.Height);
					y += rs.rc.Height + Configuration.ScaleY(2);
				}
				else
				{
					RenderedField field = (RenderedField)item;
					// Example: inside a group nLeft is 10, and with the column at 64 the value
					// starts at 64, so the label gets 10..64.
					int x = field.OverrideFieldStart >= 0 ? Math.Max(nLeft, Configuration.ScaleX(field.OverrideFieldStart)) : Math.Max(nLeft, nValueX);

					// When the value starts at the indent, the label gets an empty rectangle. It
					// is then neither drawn nor hit by clicks, since Rectangle.Empty contains no
					// point.
					field.rcLabel = x > nLeft ? new Rectangle(nLeft, y, x - nLeft, nBoxHeight) : Rectangle.Empty;
					field.rcValue = new Rectangle(x, y, nRight - x, nBoxHeight);

					RenderedFieldList list = field as RenderedFieldList;
					// The arrow box sits inside the right end of the value rectangle.
					if (list != null)
						list.rcArrow = new Rectangle(nRight - nBoxHeight, y, nBoxHeight, nBoxHeight);

					y += nRowHeight;
				}
			}

			_TotalHeight = y + Configuration.ScaleY(2);
		}

		private Rectangle Shift(Rectangle rc)
		{
			rc.Offset(0, -_ScrollY);
			return rc;
		}

		private void ClampScroll()
		{
			// When the content fits, the upper bound is negative and Max gives 0. Example: a total
			// of 500 in a 300 px client allows offsets 0..200.
			_ScrollY = Math.Max(0, Math.Min(_ScrollY, _TotalHeight - ClientSize.Height));
		}

		private void EnsureVisible()
		{
			LayoutItems();
			RenderedField field = FocusedField;
			if (field == null)
				return;

			int nMargin = Configuration.ScaleY(4);
			// The first field scrolls fully to the top so statics and titles above it show too.
			// Other fields scroll only the minimum needed to bring their value, with a margin,
			// into view.
			if (_Index == 0)
				_ScrollY = 0;
			else if (field.rcValue.Top - nMargin < _ScrollY)
				_ScrollY = field.rcValue.Top - nMargin;
			else if (field.rcValue.Bottom + nMargin > _ScrollY + ClientSize.Height)
				_ScrollY = field.rcValue.Bottom + nMargin - ClientSize.Height;
			ClampScroll();
		}

		/// <summary>
		/// Puts the edit control or the history list back over its field.
		/// </summary>
		private void PlaceEditControls()
		{
			if (_EditField != null)
			{
				Rectangle rc = Shift(_EditField.rcValue);
				// The combo box covers the whole value; the text box stops short of a list field's
				// arrow so the arrow stays clickable.
				if (_EditField is RenderedComboBox)
				{
					_ComboBox.Bounds = rc;
				}
				else
				{
					RenderedFieldList list = _EditField as RenderedFieldList;
					if (list != null)
						rc.Width -= list.rcArrow.Width;
					_TextBox.Bounds = rc;
				}
			}

			if (_HistoryField != null)
			{
				Rectangle rc = Shift(_HistoryField.rcValue);
				// Height covers up to 6 rows plus padding. Example: 20 px items and 10 entries
				// give 6*20+4 = 124.
				int nHeight = _HistoryList.ItemHeight * Math.Min(_HistoryList.Items.Count, MaxHistoryShown) + Configuration.ScaleY(4);
				int y = rc.Bottom;
				// The list opens below the field unless it would pass the bottom edge and fits
				// above.
				if (y + nHeight > ClientSize.Height && rc.Top - nHeight >= 0)
					y = rc.Top - nHeight;
				_HistoryList.Bounds = new Rectangle(rc.Left, y, rc.Width, nHeight);
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// A new width changes wrapping and the label column, so the layout is redone before
			// the children are moved to their new rectangles.
			_LayoutValid = false;
			LayoutItems();
			PlaceEditControls();
			Invalidate();
		}

		#endregion

		#region Drawing

		/// <summary>
		/// Left empty so the background is not erased before painting, which avoids flicker;
		/// RenderItems clears it itself.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			LayoutItems();

			// Draws into the buffer when one can be made, otherwise straight onto the screen.
			if (_DB.CreateDoubleBuffer(e.Graphics, ClientSize.Width, ClientSize.Height) && _DB.CanDoubleBuffer())
			{
				RenderItems(_DB.g);
				_DB.Render(e.Graphics);
			}
			else
			{
				RenderItems(e.Graphics);
			}
		}

		private void RenderItems(Graphics g)
		{
			g.Clear(Color.White);

			foreach (object item in _Items)
			{
				if (item is RenderedGroupBox)
					DrawGroup(g, (RenderedGroupBox)item);
				else if (item is RenderedStatic)
					DrawStatic(g, (RenderedStatic)item);
				else if (item is RenderedField)
					DrawField(g, (RenderedField)item);
			}

			if (_ScrollbarShown && _TotalHeight > 0)
			{
				int nHeight = ClientSize.Height;
				Rectangle rcTrack = new Rectangle(ClientSize.Width - ScrollbarWidth, 0, ScrollbarWidth, nHeight);
				using (Brush brush = new SolidBrush(Constants.ColorInactiveShading))
					g.FillRectangle(brush, rcTrack);
				// Thumb top is _ScrollY*h/total and its length h*h/total, at least 8 scaled
				// pixels. Example: h=300, total=600, scroll=150 gives top 75 and length 150.
				g.FillRectangle(Constants.GrayBrush, rcTrack.X, _ScrollY * nHeight / _TotalHeight,
					ScrollbarWidth, Math.Max(Configuration.ScaleY(8), nHeight * nHeight / _TotalHeight));
			}
		}

		private void DrawGroup(Graphics g, RenderedGroupBox group)
		{
			Rectangle rc = Shift(group.rcFrame);
			// The frame's top line runs through the middle of the title row. The title is later
			// drawn over a white patch that breaks the line.
			int nTop = rc.Top + Constants.FontBoldHeight / 2;

			if (group.Framed)
				g.DrawRectangle(_BorderPen, rc.Left, nTop, rc.Width - 1, rc.Bottom - nTop);

			if (group.Title == null || group.Title.Length == 0)
				return;

			int nPad = Configuration.ScaleX(3);
			int nTitle = (int)Math.Ceiling(g.MeasureString(group.Title, Constants.FontBold).Width);
			int x = rc.Left + Configuration.ScaleX(8);
			// Near alignment, the default, puts the title 8 scaled pixels in from the left.
			if (group.Alignment == StringAlignment.Center)
				x = rc.Left + (rc.Width - nTitle) / 2;
			else if (group.Alignment == StringAlignment.Far)
				x = rc.Right - Configuration.ScaleX(8) - nTitle;

			g.FillRectangle(Constants.WhiteBrush, x - nPad, rc.Top, nTitle + 2 * nPad, Constants.FontBoldHeight);
			g.DrawString(group.Title, Constants.FontBold, Constants.BlackBrush, x, rc.Top);
		}

		private void DrawStatic(Graphics g, RenderedStatic rs)
		{
			Rectangle rc = Shift(rs.rc);
			Font font = rs.Font;
			// Copies the caller's format so adding NoWrap does not alter rs.Format. Each line gets
			// its own rectangle, one font height tall.
			StringFormat sf = new StringFormat(rs.Format != null ? rs.Format : StringFormat.GenericDefault);
			sf.FormatFlags |= StringFormatFlags.NoWrap;

			using (Brush brush = new SolidBrush(rs.Color))
			{
				int y = rc.Top;
				foreach (string strLine in rs.lines)
				{
					g.DrawString(strLine, font, brush, new RectangleF(rc.Left, y, rc.Width, font.Height), sf);
					y += font.Height;
				}
			}
			sf.Dispose();
		}

		private void DrawField(Graphics g, RenderedField field)
		{
			StringFormat sf = new StringFormat();
			sf.LineAlignment = StringAlignment.Center;
			sf.FormatFlags = StringFormatFlags.NoWrap;
			sf.Trimming = StringTrimming.EllipsisCharacter;

			if (!field.rcLabel.IsEmpty)
				g.DrawString(field.Label, Constants.FontBold, Constants.BlackBrush, Shift(field.rcLabel), sf);

			Rectangle rc = Shift(field.rcValue);
			// The shading shows only while this control has the focus and this is the focused
			// field.
			bool bFocused = _HasFocus && field == FocusedField;
			if (bFocused)
			{
				using (Brush brush = new SolidBrush(Constants.ColorShading))
					g.FillRectangle(brush, rc);
			}
			g.DrawRectangle(_BorderPen, rc.X, rc.Y, rc.Width - 1, rc.Height - 1);

			// the drop arrow of a list or combo field
			int nArrow = 0;
			RenderedFieldList list = field as RenderedFieldList;
			if (list != null)
			{
				Rectangle rcArrow = Shift(list.rcArrow);
				g.DrawLine(_BorderPen, rcArrow.Left, rcArrow.Top, rcArrow.Left, rcArrow.Bottom - 1);
				DrawDropArrow(g, rcArrow);
				nArrow = rcArrow.Width;
			}
			else if (field is RenderedComboBox)
			{
				nArrow = rc.Height;
				DrawDropArrow(g, new Rectangle(rc.Right - nArrow, rc.Top, nArrow, rc.Height));
			}

			// While the field is being edited, its text is shown by the edit control, not drawn
			// here.
			if (field != _EditField && field.StrFieldValue != null)
			{
				int nPad = Configuration.ScaleX(3);
				Rectangle rcText = new Rectangle(rc.X + nPad, rc.Y, rc.Width - 2 * nPad - nArrow, rc.Height);
				g.DrawString(field.StrFieldValue, Constants.FontNormal, Constants.BlackBrush, rcText, sf);
			}
			sf.Dispose();
		}

		private void DrawDropArrow(Graphics g, Rectangle rc)
		{
			int cx = rc.Left + rc.Width / 2;
			int cy = rc.Top + rc.Height / 2;
			int n = Configuration.ScaleX(4);
			g.FillPolygon(Constants.BlackBrush, new Point[] {
				new Point(cx - n, cy - n / 2), new Point(cx + n + 1, cy - n / 2), new Point(cx, cy + n / 2 + 1) });
		}

		#endregion

		#region Editing

		/// <summary>
		/// Ends the editing of the field, leaving what was typed or picked in it.
		/// </summary>
		public void EndEditMode()
		{
			// Ends with notify, so the focus returns to this control if the edit control had it.
			CloseHistory(false);
			EndEdit(true);
		}

		private void BeginEdit(RenderedField field)
		{
			// Closes any history and finishes an earlier edit, keeping its text, without
			// refocusing, because the focus moves to the new edit control below.
			CloseHistory(false);
			EndEdit(false);
			// rcValue must be current, since the edit control is placed by it.
			LayoutItems();
			_HasFocus = true;

			Control edit;
			if (field is RenderedComboBox)
			{
				if (_ComboBox == null)
				{
					_ComboBox = new ExpressComboBox();
					_ComboBox.rcParent = this;
					_ComboBox.Font = Constants.FontNormal;
					_ComboBox.Visible = false;
					Controls.Add(_ComboBox);
				}
				// Cleared each time. If no listener fills it, nothing can be selected, and EndEdit
				// keeps the field's old value.
				_ComboBox.Items.Clear();
				edit = _ComboBox;
			}
			else
			{
				if (_TextBox == null)
				{
					_TextBox = new ExpressTextBox();
					_TextBox.RCParent2 = this;
					_TextBox.Font = Constants.FontNormal;
					_TextBox.Visible = false;
					_TextBox.KeyPress += new KeyPressEventHandler(TextBox_KeyPress);
					Controls.Add(_TextBox);
				}
				// A limit of zero or less means the field has none, and the text box gets its own
				// default of 32767.
				_TextBox.MaxLength = field.LimitText > 0 ? field.LimitText : 32767;
				_TextBox.Text = field.StrFieldValue;
				edit = _TextBox;
			}

			// Set before PlaceEditControls, which places the control by this field.
			_EditField = field;
			PlaceEditControls();

			if (CustomFormActivateItem != null)
			{
				CustomFormEventArgs args = new CustomFormEventArgs();
				args.Item = field;
				args.EditableControl = edit;
				CustomFormActivateItem(this, args);
			}

			edit.Visible = true;
			edit.BringToFront();
			ChangeFocus(edit);
			// Caret goes to the end with nothing selected.
			if (edit == _TextBox)
			{
				_TextBox.SelectionStart = _TextBox.Text.Length;
				_TextBox.SelectionLength = 0;
			}
			Invalidate();
		}

		/// <summary>
		/// Takes the edited value into the field and hides the edit control.
		/// bNotify: give the focus back to this control if the edit control had it.
		/// </summary>
		private void EndEdit(bool bNotify)
		{
			RenderedField field = _EditField;
			if (field == null)
				return;

			// Cleared before hiding, so the repaint draws the field's value again.
			_EditField = null;
			Control edit;
			if (field is RenderedComboBox)
			{
				// A combo with nothing selected leaves the field unchanged; otherwise the int
				// value becomes the selected index.
				if (_ComboBox.SelectedItem != null)
				{
					field.StrFieldValue = _ComboBox.SelectedItem.ToString();
					field.IntFieldValue = _ComboBox.SelectedIndex;
				}
				edit = _ComboBox;
			}
			else
			{
				// CleanText drops non-digits pasted into a numeric field and cuts the text to the
				// length limit.
				field.StrFieldValue = field.CleanText(_TextBox.Text);
				edit = _TextBox;
			}

			bool bHadFocus = HideChild(edit);
			if (bNotify && bHadFocus)
				ChangeFocus(this);
			Invalidate();
		}

		/// <summary>
		/// Hides an edit control or the history list; if it had the focus, this control takes it.
		/// A hidden child stays the active control of its container (and keeps the keys)
		/// until it is taken out of the container, so it is taken out and put back.
		/// </summary>
		private bool HideChild(Control c)
		{
			bool bHadFocus = c.ContainsFocus;
			c.Visible = false;
			if (bHadFocus)
			{
				Controls.Remove(c);
				Controls.Add(c);
				Focus();
			}
			return bHadFocus;
		}

		private void TextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			// A numeric field rejects typed non-digits. Control characters such as Backspace still
			// pass, and pasted text is cleaned when the edit ends.
			if (_EditField != null && _EditField.Numeric && !char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
				e.Handled = true;
		}

		private void ChangeFocus(Control item)
		{
			if (CustomFormChangeFocus != null)
			{
				CustomFormChangeFocusArgs args = new CustomFormChangeFocusArgs();
				args.Item = item;
				CustomFormChangeFocus(this, args);
			}
			else if (item.CanFocus)
			{
				item.Focus();
			}
		}

		#endregion

		#region History list

		private void OpenHistory()
		{
			// Only a focused list field has a history; any edit is finished first.
			RenderedFieldList list = FocusedField as RenderedFieldList;
			if (list == null)
				return;

			EndEdit(false);
			LayoutItems();
			_HasFocus = true;

			if (_HistoryList == null)
			{
				_HistoryList = new ListBox();
				_HistoryList.Font = Constants.FontNormal;
				_HistoryList.IntegralHeight = false;
				_HistoryList.Visible = false;
				_HistoryList.Click += new EventHandler(HistoryList_Click);
				_HistoryList.KeyDown += new KeyEventHandler(HistoryList_KeyDown);
				Controls.Add(_HistoryList);
			}

			_HistoryList.Items.Clear();
			// An empty history shows one placeholder row. Picking it does nothing, since
			// SelectHistory rejects index 0 when the history is empty.
			if (list.history.Count == 0)
				_HistoryList.Items.Add(SharedStrings.NoHistory);
			foreach (string strItem in list.history)
				_HistoryList.Items.Add(strItem);
			// The first row is preselected so Enter picks it at once.
			_HistoryList.SelectedIndex = 0;

			_HistoryField = list;
			PlaceEditControls();
			_HistoryList.Visible = true;
			_HistoryList.BringToFront();
			ChangeFocus(_HistoryList);
			Invalidate();
		}

		private void CloseHistory(bool bNotify)
		{
			if (_HistoryField == null)
				return;

			_HistoryField = null;
			HideChild(_HistoryList);
			if (bNotify)
				ChangeFocus(this);
			Invalidate();
		}

		private void PickHistory()
		{
			// Both are read before CloseHistory clears _HistoryField.
			RenderedFieldList list = _HistoryField;
			int ndx = _HistoryList.SelectedIndex;

			CloseHistory(true);
			if (list != null)
				list.SelectHistory(ndx);
			Invalidate();
		}

		private void HistoryList_Click(object sender, EventArgs e)
		{
			PickHistory();
		}

		private void HistoryList_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
				PickHistory();
			else if (e.KeyCode == Keys.Escape)
				CloseHistory(true);
			else
				return;
			e.Handled = true;
		}

		#endregion

		#region Mouse

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			LayoutItems();

			// Adding the scroll offset turns the click into content coordinates.
			Point pt = new Point(e.X, e.Y + _ScrollY);
			for (int i = 0; i < _Fields.Count; i++)
			{
				RenderedField field = _Fields[i];
				// A click on the label counts as a click on its field.
				if (!field.rcValue.Contains(pt) && !field.rcLabel.Contains(pt))
					continue;

				RenderedFieldList list = field as RenderedFieldList;
				bool bArrow = list != null && list.rcArrow.Contains(pt);
				// Clicking the arrow while that field's history is open closes it instead of
				// reopening it.
				bool bWasOpen = _HistoryField == list;

				CloseHistory(false);
				EndEdit(false);
				_Index = i;

				if (bArrow && !bWasOpen)
					OpenHistory();
				else if (bArrow)
					ChangeFocus(this);
				else
					BeginEdit(field);
				return;
			}

			// A click outside every field closes everything and focuses the form, keeping the
			// focused field.
			CloseHistory(false);
			EndEdit(false);
			_HasFocus = true;
			ChangeFocus(this);
			Invalidate();
		}

		#endregion

		#region Saved values

		/// <summary>
		/// Keeps the value and history of each field that changed since it was last
		/// loaded or saved, under the field's name.
		/// </summary>
		public void SaveControlValues()
		{
			// The edit is ended first so the text being typed is counted.
			EndEdit(true);

			// The whole store is read and written back, so entries of other forms' fields are
			// kept.
			Dictionary<string, string[]> store = ReadStore();
			bool bChanged = false;
			foreach (RenderedField field in _Fields)
			{
				string strState = FieldState(field);
				if (strState == field.savedState)
					continue;

				store[field.Name] = FieldValues(field);
				field.savedState = strState;
				bChanged = true;
			}

			// The file is not touched when no field changed.
			if (bChanged)
				WriteStore(store);
		}

		/// <summary>
		/// Gives each field its kept value and history.
		/// </summary>
		public void RefreshAllFields()
		{
			CloseHistory(false);
			EndEdit(true);

			Dictionary<string, string[]> store = ReadStore();
			foreach (RenderedField field in _Fields)
			{
				string[] values;
				if (!store.TryGetValue(field.Name, out values))
					continue;

				// Record layout: [0] the text, [1] the int as invariant text, then the history,
				// newest first. Fields missing from the store keep their values.
				field.StrFieldValue = values[0];
				field.IntFieldValue = Utility.ParseInteger(values[1]);

				RenderedFieldList list = field as RenderedFieldList;
				if (list != null)
				{
					list.history.Clear();
					for (int i = 2; i < values.Length; i++)
						list.history.Add(values[i]);
				}
				// Snapshot so the values just loaded are not saved again unless they change.
				field.savedState = FieldState(field);
			}
			Invalidate();
		}

		/// <summary>
		/// Drops the kept history of the named field, leaving its kept value.
		/// </summary>
		internal static void ClearSavedHistory(string strName)
		{
			Dictionary<string, string[]> store = ReadStore();
			string[] values;
			// Nothing is done when the name is not stored or it has no history entries.
			if (!store.TryGetValue(strName, out values) || values.Length <= 2)
				return;

			store[strName] = new string[] { values[0], values[1] };
			WriteStore(store);
		}

		private static string[] FieldValues(RenderedField field)
		{
			List<string> values = new List<string>();
			values.Add(field.StrFieldValue == null ? string.Empty : field.StrFieldValue);
			values.Add(field.IntFieldValue.ToString(System.Globalization.CultureInfo.InvariantCulture));

			RenderedFieldList list = field as RenderedFieldList;
			if (list != null)
				values.AddRange(list.history);
			return values.ToArray();
		}

		private static string FieldState(RenderedField field)
		{
			// NUL-joined values make one comparable string. Example: "abc", 5 and history "x" give
			// "abc\05\0x".
			return string.Join("\0", FieldValues(field));
		}

		private static Dictionary<string, string[]> ReadStore()
		{
			Dictionary<string, string[]> store = new Dictionary<string, string[]>();
			string strFile = ExpressSettings.SettingsFile(FieldsFile);
			// A missing file reads as an empty store.
			if (!File.Exists(strFile))
				return store;

			using (BinaryReader reader = new BinaryReader(File.OpenRead(strFile)))
			{
				// File format: an Int32 count, then per entry a name, an Int32 value count and the
				// values, as length-prefixed BinaryReader strings; WriteStore writes the same.
				int nCount = reader.ReadInt32();
				for (int i = 0; i < nCount; i++)
				{
					string strName = reader.ReadString();
					string[] values = new string[reader.ReadInt32()];
					for (int j = 0; j < values.Length; j++)
						values[j] = reader.ReadString();
					store[strName] = values;
				}
			}
			return store;
		}

		private static void WriteStore(Dictionary<string, string[]> store)
		{
			// File.Create truncates the file, so every entry is written again.
			using (BinaryWriter writer = new BinaryWriter(File.Create(ExpressSettings.SettingsFile(FieldsFile))))
			{
				writer.Write(store.Count);
				foreach (KeyValuePair<string, string[]> pair in store)
				{
					writer.Write(pair.Key);
					writer.Write(pair.Value.Length);
					foreach (string strValue in pair.Value)
						writer.Write(strValue);
				}
			}
		}

		#endregion

		#region ISupportTabbing Members

		public bool MoveDown()
		{
			// While the history is open, Up and Down move its selection, stopping at the ends, and
			// report the key as handled.
			if (_HistoryField != null)
			{
				if (_HistoryList.SelectedIndex < _HistoryList.Items.Count - 1)
					_HistoryList.SelectedIndex++;
				return true;
			}

			bool bEditing = _EditField != null;
			EndEdit(false);
			// At the last field it returns false so the caller can move on. If an edit was just
			// ended, the focus still comes back here.
			if (_Index >= _Fields.Count - 1)
			{
				if (bEditing)
					ChangeFocus(this);
				return false;
			}

			_Index++;
			EnsureVisible();
			ChangeFocus(this);
			Invalidate();
			return true;
		}

		public bool MoveUp()
		{
			if (_HistoryField != null)
			{
				if (_HistoryList.SelectedIndex > 0)
					_HistoryList.SelectedIndex--;
				return true;
			}

			bool bEditing = _EditField != null;
			EndEdit(false);
			if (_Index <= 0)
			{
				if (bEditing)
					ChangeFocus(this);
				return false;
			}

			_Index--;
			EnsureVisible();
			ChangeFocus(this);
			Invalidate();
			return true;
		}

		public bool MoveLeft(bool bRocker)
		{
			if (_HistoryField != null)
			{
				// Left only closes an open history.
				CloseHistory(true);
				return true;
			}
			return false;
		}

		public bool MoveRight(bool bRocker)
		{
			// While the history is open, Right is swallowed; on an unedited list field it opens
			// the history.
			if (_HistoryField != null)
				return true;

			if (_EditField == null && FocusedField is RenderedFieldList)
			{
				OpenHistory();
				return true;
			}
			return false;
		}

		public bool Action()
		{
			// Enter picks the history row, or finishes the edit, or starts editing the focused
			// field. It returns false only when there are no fields.
			if (_HistoryField != null)
			{
				PickHistory();
				return true;
			}

			if (_EditField != null)
			{
				EndEdit(false);
				ChangeFocus(this);
				return true;
			}

			RenderedField field = FocusedField;
			if (field == null)
				return false;

			BeginEdit(field);
			return true;
		}

		public bool SetFocus()
		{
			// Only shows the focus shading; no editing starts.
			_HasFocus = true;
			Invalidate();
			return true;
		}

		public bool LoseFocus()
		{
			// The history is dropped without picking, and typed text is kept without refocusing.
			CloseHistory(false);
			EndEdit(false);
			_HasFocus = false;
			Invalidate();
			return true;
		}

		/// <summary>
		/// A printable key on a focused text field starts editing it with that character.
		/// </summary>
		public bool HandleKey(KeyEventArgs e)
		{
			RenderedField field = FocusedField;
			// Not for combo fields, nor while an edit or the history is open.
			if (field == null || field is RenderedComboBox || _EditField != null || _HistoryField != null)
				return false;

			char c = KeyChar(e);
			// Numeric fields start only on a digit.
			if (c == '\0' || (field.Numeric && !char.IsDigit(c)))
				return false;

			BeginEdit(field);
			// Replaces the text BeginEdit put in, so typing overwrites the old value.
			_TextBox.Text = field.CleanText(c.ToString());
			_TextBox.SelectionStart = _TextBox.Text.Length;
			_TextBox.SelectionLength = 0;
			return true;
		}

		private static char KeyChar(KeyEventArgs e)
		{
			// Maps only letters, digits, keypad digits and space; Caps Lock is not considered.
			// Example: Shift+A gives 'A', and Shift+1 gives '\0', so no edit starts.
			if (e.Control || e.Alt)
				return '\0';

			Keys key = e.KeyCode;
			if (key >= Keys.A && key <= Keys.Z)
			{
				char c = (char)('a' + (key - Keys.A));
				return e.Shift ? char.ToUpper(c) : c;
			}
			if (key >= Keys.D0 && key <= Keys.D9 && !e.Shift)
				return (char)('0' + (key - Keys.D0));
			if (key >= Keys.NumPad0 && key <= Keys.NumPad9)
				return (char)('0' + (key - Keys.NumPad0));
			if (key == Keys.Space)
				return ' ';
			return '\0';
		}

		#endregion
	}
}
