/*
 * Fixed texts, labels and a format string, shared by the forms as compile-time constants.
 */
namespace FENBENIXShared.Data
{
	/// <summary>
	/// Texts shared by the Express programs.
	/// </summary>
	public class SharedStrings
	{
		public const string SMSTagLine = "Sent with Pocket Express";
		public const string EmailTagLine = "Sent with Pocket Express, answers on your phone.";
		public const string NoHistory = "No history";
		public const string Dictionary = "Dictionary";
		public const string Back = "Back";
		public const string PageOne = "Page One";
		public const string Search = "Search";
		public const string All = "All";
		public const string Purchase = "Purchase";
		public const string Call = "Call";
		public const string Map = "Map";
		public const string DirectionsTo = "Directions To";
		public const string DirectionsFrom = "Directions From";
		/// <summary>
		/// The {0} placeholder takes a single argument through string.Format.
		/// </summary>
		public const string AddedToContactsFormat = "{0} was added to your contacts.";
		public const string Near = "Near";
		public const string City = "City";
		public const string State = "State";
		public const string ZIP = "ZIP";
		public const string Address = "Address";
		public const string PhoneNumber = "Phone Number";
		public const string Name = "Name";
	}
}
