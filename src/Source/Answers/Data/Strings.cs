/*
 * Constant display texts for the Answers program's dictionary, thesaurus, pronunciation guide and
 * directory search screens. Because they are constants, their values are compiled into the code
 * that uses them, so changing a text means rebuilding its users.
 */
using FENBENIXShared.Data;

namespace Answers.Data
{
	/// <summary>
	/// Texts of the Answers program; message ids come from MessageStrings.
	/// </summary>
	public class Strings : MessageStrings
	{
		// dictionary
		public const string EnterNewWord = "Enter a word to look up:";
		public const string Word = "Word:";
		public const string Thesaurus = "Thesaurus";
		public const string Index = "Index";
		/// <summary>
		/// The trailing space lets the searched word be appended directly.
		/// </summary>
		public const string ResultsFor = "Results for: ";
		/// <summary>
		/// The 20 is only part of the label; nothing in this class ties it to a page size.
		/// </summary>
		public const string Previous20 = "Previous 20";
		public const string Next20 = "Next 20";
		public const string Pronounce = "Pronounce";
		public const string NotAvailableInThesaurus = "Not available in the thesaurus";
		public const string NotAvailableInDictionary = "Not available in the dictionary";
		/// <summary>
		/// The section markers keep their trailing space, and SquareOrigin its opening bracket, so
		/// the section text can follow straight after.
		/// </summary>
		public const string DashOrigin = "- ORIGIN ";
		public const string DashDerivatives = "- DERIVATIVES ";
		public const string PhrasalVerbs = "PHRASAL VERBS ";
		public const string Phrases = "PHRASES ";
		public const string SquareOrigin = "[ORIGIN ";
		public const string Usage = "USAGE ";

		// pronunciation guide
		public const string PronunciationGuide = "Pronunciation Guide";
		/// <summary>
		/// A string.Format pattern: {0} takes the current page number, while the total of 45 is
		/// fixed in the text, so "Page 3 of 45" comes from the value 3.
		/// </summary>
		public const string PageFormat = "Page {0} of 45";
		public const string Symb = "Symb.";
		public const string Example = "Example";

		// directories
		public const string KilometersFormat = "{0} km";
		/// <summary>
		/// Like KilometersFormat, {0} takes the distance; the caller picks the unit by choosing
		/// which format to use.
		/// </summary>
		public const string MilesFormat = "{0} mi";
		public const string Recommended = "Recommended";
		public const string AddToAddressBook = "Add to Address Book";
		public const string Directories = "Directories";
		public const string BeginsWith = "Begins with";
		public const string Exactly = "Exactly";
		public const string LastNameRequired = "Last name is required.";
		public const string NameRequired = "Name is required.";
		public const string AddressRequired = "Address is required.";
		public const string StateRequired = "State is required.";
		public const string PhoneNumberRequired = "Phone number is required.";
		public const string AtLeast10Digits = "Enter at least 10 digits.";
		public const string FindRequired = "Enter what to find.";
		public const string FindPerson = "Find Person";
		public const string FindBusiness = "Find Business";
		public const string FindNeighbor = "Find Neighbor";
		public const string ReverseAddress = "Reverse Address";
		public const string ReversePhone = "Reverse Phone";
		public const string YellowPages = "Yellow Pages";
		public const string First = "First";
		public const string Last = "Last";
		public const string Find = "Find";
		public const string SampleEntries1 = "e.g. pizza, dentist, hotel";
		/// <summary>
		/// SampleEntries2 and SampleEntries3 together hold the hint of SampleEntries1 split over
		/// two lines, with one more example added.
		/// </summary>
		public const string SampleEntries2 = "e.g. pizza, dentist,";
		public const string SampleEntries3 = "hotel, Joe's Diner";
		public const string AddressIntersectionAirportCode = "Address, intersection or airport code";
	}
}
