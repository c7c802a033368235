/*
 * Name and abbreviation pairs for countries and for states, each state tagged with its country.
 */
namespace FENBENIXShared.Data
{
	public class CountryCode
	{
		public string Name;
		public string Abbreviation;

		public CountryCode(string name, string abbreviation)
		{
			Name = name;
			Abbreviation = abbreviation;
		}
	}

	public class StateIdentifier
	{
		public string Name;
		public string Abbreviation;
		public string Country;

		public StateIdentifier(string name, string abbreviation, string country)
		{
			Name = name;
			Abbreviation = abbreviation;
			Country = country;
		}

		/// <summary>
		/// Controls that show items through ToString display the state's name.
		/// </summary>
		public override string ToString()
		{
			return Name;
		}
	}
}
