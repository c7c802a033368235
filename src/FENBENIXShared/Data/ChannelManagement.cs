using System;
using System.Collections.Generic;

namespace FENBENIXShared.Data
{
	/// <summary>
	/// A subscription channel: when its purchase or its trial ends (ticks).
	/// </summary>
	public class ChannelItem
	{
		public long PurchaseExpiration = 0;
		public long TrialExpiration = 0;
	}

	/// <summary>
	/// The subscriptions the user holds. A channel launches only while
	/// its purchase or its trial has not expired.
	/// </summary>
	public class ChannelManagement
	{
		public static ChannelManagement Instance = new ChannelManagement();

		private Dictionary<string, ChannelItem> channels = new Dictionary<string, ChannelItem>();

		private ChannelManagement()
		{
			channels["411"] = new ChannelItem();
		}

		public ChannelItem GetChannel(string alias)
		{
			ChannelItem item;
			channels.TryGetValue(alias, out item);
			return item;
		}

		public static bool CanLaunch(string alias)
		{
			ChannelItem item = Instance.GetChannel(alias);
			if (item == null)
				return false;

			long now = DateTime.Now.Ticks;
			return item.PurchaseExpiration > now || item.TrialExpiration > now;
		}
	}
}
