using System.Collections.Generic;
using System.Drawing;

using FENBENIXShared.Data;
using FENBENIXShared.Miscellaneous;

namespace FENBENIXShared.Handler_Support
{
	/// <summary>
	/// The items of a RenderedListControl, the selected row and how each row is drawn.
	/// While an ad is shown it is the first row, so rows count the ad row.
	/// </summary>
	public class BaseListHandler
	{
		#region Member Variables

		protected int _Index = 0;
		protected int _ItemSize = 20;
		protected List<object> _Items = new List<object>();
		protected Advertisement AdItem = null;

		#endregion

		#region Ads

		/// <summary>
		/// Fetches the ad to show on top; lists without ads leave AdItem empty.
		/// </summary>
		protected virtual void GetNextAd() { }

		/// <summary>
		/// True while the ad row is shown on top of the items.
		/// </summary>
		protected bool ShowAd()
		{
			return (AdItem != null) && ExpressSettings.ShowSearchAds;
		}

		/// <summary>
		/// Draws the ad row: the ad's image in the middle of the row.
		/// </summary>
		protected virtual void OnDrawAd(Graphics g, Rectangle rc)
		{
			if (AdItem.Image != null)
			{
				int nLeft = rc.X + ((rc.Width - AdItem.Image.Width) / 2);
				int nTop = rc.Y + ((rc.Height - AdItem.Image.Height) / 2);
				g.DrawImage(AdItem.Image, nLeft, nTop);
			}
			g.DrawLine(Constants.SeparatorLinePen, rc.X, rc.Bottom - 1, rc.Right, rc.Bottom - 1);
		}

		#endregion

		#region Layout and Drawing

		/// <summary>
		/// The height of row ndx.
		/// </summary>
		public virtual int GetItemSize(int ndx)
		{
			return _ItemSize;
		}

		/// <summary>
		/// The height of all rows; lays the rows out.
		/// </summary>
		public virtual int GetTotalHeight()
		{
			int nRes = 0;
			int nRows = GetNumRows();

			for (int i = 0; i < nRows; i++)
			{
				nRes += GetItemSize(i);
			}

			return nRes;
		}

		/// <summary>
		/// The number of rows: the items and the ad row while it is shown.
		/// </summary>
		public int GetNumRows()
		{
			return _Items.Count + (ShowAd() ? 1 : 0);
		}

		/// <summary>
		/// Draws row OrigNdx in rc: the ad row, or the item it stands for.
		/// </summary>
		public void DrawItem(Graphics g, Rectangle rc, int OrigNdx)
		{
			int ndx = OrigNdx;

			if (ShowAd())
			{
				if (OrigNdx == 0)
				{
					OnDrawAd(g, rc);
					return;
				}
				ndx--;
			}

			if ((ndx >= 0) && (ndx < _Items.Count))
			{
				OnDrawItem(g, rc, ndx, OrigNdx);
			}
		}

		/// <summary>
		/// Draws item ndx (index into the items) in row OrigNdx.
		/// </summary>
		protected virtual void OnDrawItem(Graphics g, Rectangle rc, int ndx, int OrigNdx) { }

		#endregion

		#region Items

		public void AddItem(object item)
		{
			_Items.Add(item);
		}

		public void Clear()
		{
			_Items.Clear();
		}

		/// <summary>
		/// Item ndx, or null out of range.
		/// </summary>
		public object GetItem(int ndx)
		{
			if ((ndx < 0) || (ndx >= _Items.Count))
				return null;

			return _Items[ndx];
		}

		/// <summary>
		/// The item of the selected row; null for the ad row.
		/// </summary>
		public object GetSelectedItem()
		{
			return GetItem(ShowAd() ? _Index - 1 : _Index);
		}

		public int GetSelectedIndex()
		{
			return _Index;
		}

		public void SetSelectedIndex(int ndx)
		{
			_Index = ndx;
		}

		public int GetNumItems()
		{
			return _Items.Count;
		}

		#endregion
	}
}
