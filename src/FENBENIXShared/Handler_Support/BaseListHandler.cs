using System.Collections.Generic;
using System.Drawing;

using FENBENIXShared.Data;

namespace FENBENIXShared.Handler_Support
{
	public class BaseListHandler
	{
		protected int _Index = 0;
		protected int _ItemSize = 20;
		protected List<object> _Items = new List<object>();
		protected Advertisement AdItem = null;

		protected virtual void GetNextAd() { }
		protected bool ShowAd() { return AdItem != null; }
		public virtual int GetItemSize(int ndx) { return _ItemSize; }
		public virtual int GetTotalHeight() { return 0; }
		protected virtual void OnDrawItem(Graphics g, Rectangle rc, int ndx, int OrigNdx) { }
		public void AddItem(object item) { _Items.Add(item); }
		public void Clear() { _Items.Clear(); }
		public object GetItem(int ndx) { return null; }
		public object GetSelectedItem() { return null; }
		public int GetSelectedIndex() { return _Index; }
		public void SetSelectedIndex(int ndx) { _Index = ndx; }
		public int GetNumItems() { return _Items.Count; }
	}

	public class DefaultListHandler : BaseListHandler
	{
	}

	public class PopupMenuHandler : BaseListHandler
	{
		public bool DrawItemSeparators = true;
	}

	public class ImageListHandlerItem
	{
		public string Name;
		public Font Font;
		public Image Icon;
	}

	public class TypeASimpleSelectorHandler
	{
	}
}
