/*
 * Hands out the fetched search ads in turn, fetching a batch only when none are held.
 */
using System.Collections.Generic;
using System.Drawing;

namespace FENBENIXShared.Data
{
	public class Advertisement
	{
		public Image Image;
	}

	/// <summary>
	/// The ads fetched from the ad service, shown in turn.
	/// </summary>
	public class AdvertisingCache
	{
		private static Queue<Advertisement> searchAds = new Queue<Advertisement>();

		public static Advertisement GetNextSearchAd()
		{
			if (searchAds.Count == 0)
			{
				foreach (Image image in AdService.FetchSearchAds())
				{
					Advertisement ad = new Advertisement();
					ad.Image = image;
					searchAds.Enqueue(ad);
				}
			}

			if (searchAds.Count == 0)
				return null;

			Advertisement next = searchAds.Dequeue();
			// The ad goes back on the end, so ads A, B, C come out as A, B, C, A; the queue is
			// refetched only if a fetch returned none.
			searchAds.Enqueue(next);
			return next;
		}
	}
}
