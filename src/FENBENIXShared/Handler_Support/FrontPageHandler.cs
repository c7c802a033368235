/*
 * Lays out and draws a front-page list whose first row can be an advertisement, followed by one
 * row per item with an optional icon and a name. GetTotalHeight measures every row, stores the
 * heights in ItemHeights and returns their sum, and GetItemSize reads those stored heights, so
 * GetTotalHeight has to run before row sizes mean anything. The constructor fetches an ad first
 * and sets the starting index from whether that ad is shown.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using FENBENIXShared.Miscellaneous;

namespace FENBENIXShared.Handler_Support
{
    // =======================================================================
    public class FrontPageHandler : BaseListHandler
    {
        /// <summary>
        /// Per-row heights in display order, rebuilt by each GetTotalHeight call; when an ad is
        /// shown, entry 0 is the ad's height and item heights follow it.
        /// </summary>
        protected List<int> ItemHeights = new List<int>();
        
        // -------------------------------------------------------------------
        public FrontPageHandler()
        {
            // The ad has to be fetched before ShowAd() is checked, so the starting index below
            // reflects the ad that was just loaded.
            GetNextAd();

            // With an ad shown the starting index is 1, which skips row 0, the row GetTotalHeight
            // gives to the ad.
            if (ShowAd())
            {
                _Index = 1; 
            }
            else
            {
                _Index = 0;
            }
        }

        // -------------------------------------------------------------------
        public override string ToString()
        {
            return "FrontPageHandler";
        }

        // -------------------------------------------------------------------
        protected override void GetNextAd()
        {
            // AdItem is replaced only when search ads are enabled; otherwise it keeps whatever
            // value it already had.
            if (Data.ExpressSettings.ShowSearchAds)
            {
                AdItem = Data.AdvertisingCache.GetNextSearchAd();
            }
        }

        // -------------------------------------------------------------------
        public override int GetItemSize(int ndx)
        {
            // Indexes outside the cached list fall back to the fixed _ItemSize, for example before
            // GetTotalHeight has ever been called, when the list is still empty.
            if ((ndx >= 0) && (ndx < ItemHeights.Count))
            {
                return ItemHeights[ndx];
            }

            return _ItemSize;
        }

        // -------------------------------------------------------------------
        public override int GetTotalHeight()
        {
            // The cache is cleared first so the indexes of a fresh measurement don't mix with
            // heights from an earlier item set.
            ItemHeights.Clear();
            int nRes = 0;

            if (ShowAd())
            {
                // An ad row with no image is one bold text line plus ScaleY(8); an image replaces
                // that with the image's own height.
                int nHeight = Constants.FontBoldHeight + Configuration.ScaleY(8);

                if (AdItem.Image != null)
                {
                    nHeight = AdItem.Image.Height;
                }

                ItemHeights.Add(nHeight);

                nRes = nHeight;
            }
            
            for (int i = 0; i < _Items.Count; i++)
            {
                ImageListHandlerItem item = _Items[i] as FENBENIXShared.Handler_Support.ImageListHandlerItem;
                int htItem = 0;

                if (item.Icon != null)
                {
                    // A row with a 16-pixel icon measures 16 + ScaleY(4); a row without an icon
                    // uses the normal font height plus the same padding.
                    htItem = item.Icon.Height + Configuration.ScaleY(4);
                }
                else
                {
                    htItem = Constants.FontNormalHeight + Configuration.ScaleY(4);
                }

                ItemHeights.Add(htItem);
                nRes += htItem;
            }

            return nRes;
        }

        // -------------------------------------------------------------------
        protected override void OnDrawItem(Graphics g, Rectangle rc,
                                           int ndx,
                                           int OrigNdx)
        {
            ImageListHandlerItem item = _Items[ndx] as FENBENIXShared.Handler_Support.ImageListHandlerItem;
            if (item == null) { return; }

            string strValue = item.Name;
            Font font = item.Font;
            Image image = item.Icon;
            int nOffset = 0;

            if (image != null)
            {
                rc.X += Configuration.ScaleX(2);
                rc.Width -= Configuration.ScaleX(2);
                // The icon is centred vertically: for a row at Y=100 that is 40 high with a
                // 16-high icon, nTop = 100 + 20 - 8 = 112.
                int nTop = rc.Y + ((rc.Height / 2) - (image.Height / 2));
                nOffset = image.Width;
                Utility.DrawImageTransparent(g, image, rc.X, nTop);
            }

            StringFormat strfmt = new StringFormat();
            strfmt.Alignment = StringAlignment.Near;
            strfmt.LineAlignment = StringAlignment.Center;
            // Text starts 5 pixels past the icon's width; with no icon nOffset is 0, so the text
            // sits 5 pixels in from the row edge.
            rc.X += nOffset + 5;
            rc.Width -= nOffset + 5;
            g.DrawString(strValue, font, Constants.BlackBrush, rc, strfmt);
            strfmt.Dispose();
            // X and Width change by equal amounts above, so rc.Right stays at the row's original
            // right edge and the separator runs across the full row.
            g.DrawLine(Constants.SeparatorLinePen, 0, rc.Bottom - 1, rc.Right, rc.Bottom - 1);
        }
    }
}
