/*
 * Looks up a fixed message text by number.
 */
namespace FENBENIXShared.Data
{
	/// <summary>
	/// The message table that MessageWindowControl shows its MessageID from.
	/// </summary>
	public class MessageStrings
	{
		public enum Strings
		{
			FourOneOne_SentRequestMake,
			FourOneOne_FreeTimeLimitedSubscriptionExpired,
			FourOneOne_PaidSubscriptionExpired
		}

		private static string[] Messages = new string[]
		{
			"No listings were found. Check the spelling or make the search wider.",
			"Your free trial of Directories has expired. Purchase a subscription to see all listings.",
			"Your Directories subscription has expired. Renew it to see all listings."
		};

		public static string GetMessage(int id)
		{
			// Any id outside 0 to 2, e.g. -1 or 3, gives an empty string, as does an unknown
			// MessageID in MessageWindowControl.
			if (id >= 0 && id < Messages.Length)
				return Messages[id];
			return string.Empty;
		}
	}
}
