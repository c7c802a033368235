// Stand-in for the ad service: serves one blank placeholder banner.
using System.Collections.Generic;
using System.Drawing;

namespace FENBENIXShared.Data
{
	public class AdService
	{
		public static List<Image> FetchSearchAds()
		{
			List<Image> ads = new List<Image>();
			Bitmap banner = new Bitmap(240, 30);
			using (Graphics g = Graphics.FromImage(banner))
				g.Clear(Color.White);
			ads.Add(banner);
			return ads;
		}
	}
}
