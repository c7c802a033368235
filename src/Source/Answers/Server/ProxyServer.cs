/*
 * Builds request URLs for two lookup services and parses their token-based replies into result
 * objects and shared settings. Four11ProxyServer picks a p1 query builder from its Type, then adds
 * common, unit and screen-size parameters; its ProcessResults reads tokens from the inherited
 * dataStream into Results, the two MapAllData objects, channel expiration data and LastError.
 * DictionaryProxyServer asks by either an ID or a word, and its ProcessResults writes three word
 * entries and before and after index lists into the static DictionarySettings. Both parsers read
 * fields strictly in order, so each ParseToken call uses up exactly one field and must match the
 * reply's layout.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using FENBENIXShared.Data;
using FENBENIXShared.Interfaces;
using FENBENIXShared.Miscellaneous;
using FENBENIXShared.Server;

namespace Answers.Server
{
	/// <summary>
	/// Search inputs are public fields, and Type chooses which query builder runs. ResetParameters
	/// clears the inputs but not Type, Results or map data, and ProcessResults clears Results but
	/// leaves the inputs alone.
	/// </summary>
	public class Four11ProxyServer : ProxyServerBase
	{
		/// <summary>
		/// Only the first three members have explicit values, so ReverseAddress is 3, ReversePhone
		/// is 4 and YellowPages is 5.
		/// </summary>
		public enum Four11Type
		{
			Person = 0,
			Business = 1,
			Neighbor = 2,
			ReverseAddress,
			ReversePhone,
			YellowPages
		}

		/// <summary>
		/// Passed to ConstructCommonURLComponents for every search type.
		/// </summary>
		protected const string Command = "p_sl";

		protected Four11ProxyServer.Four11Type _Type = Four11ProxyServer.Four11Type.Person;
		/// <summary>
		/// Gives "EQ" when true and "B" when false for the first-name key in person searches and
		/// the business-name key in business searches.
		/// </summary>
		public bool FirstNameExact = false;
		public bool ChannelExpired = false;

		public Four11ProxyServer.Four11Type Type
		{
			set { _Type = value; }
			get { return _Type; }
		}

		/// <summary>
		/// Scans Results in order and returns on the first recommended entry, so an empty list
		/// gives false.
		/// </summary>
		public bool RecommendedResultsExist
		{
			get
			{
				for (int i = 0; i < Results.Count; i++)
				{
					if (Results[i].Recommended)
						return true;
				}
				return false;
			}
		}

		public string FirstName = string.Empty;
		public string LastName = string.Empty;
		/// <summary>
		/// Defaults to true, unlike FirstNameExact, and ResetParameters restores both defaults.
		/// </summary>
		public bool LastNameExact = true;
		public string Address = string.Empty;
		public string City = string.Empty;
		public string State = string.Empty;
		public string Zip = string.Empty;
		public string Country = string.Empty;
		public string Phone = string.Empty;
		public string LatLon = string.Empty;

		/// <summary>
		/// Filled by ProcessSearchResults; the recommended and additional map objects are
		/// overwritten section by section but never cleared here.
		/// </summary>
		public List<Data.Four11Result> Results = new List<Data.Four11Result>();
		public MapAllData MapAllRecommended = new MapAllData();
		public MapAllData MapAllAdditional = new MapAllData();

		/// <summary>
		/// Holds the currentStatus value from an EXPIRED reply, and the value "Purchase" decides
		/// which expiration the channel gets.
		/// </summary>
		public string ExpireStatus = string.Empty;

		public Four11ProxyServer()
		{
			BasePage = "express30_411.php?";
			NoErrorMsg = true;
		}

		public void ResetParameters()
		{
			FirstName = string.Empty;
			FirstNameExact = false;
			LastName = string.Empty;
			LastNameExact = true;
			Address = string.Empty;
			City = string.Empty;
			State = string.Empty;
			Zip = string.Empty;
			Country = string.Empty;
			Phone = string.Empty;
			LatLon = string.Empty;
		}

		/// <summary>
		/// Appends, in order, the base prefix, the common components, p1, an optional metric flag
		/// and the screen size. For example, a 1920x1080 primary screen adds "&amp;ims=1920x1050".
		/// </summary>
		protected override string ConstructURL()
		{
			string p1 = string.Empty;

			switch (Type)
			{
				case Four11ProxyServer.Four11Type.Person:
					p1 = ConstructPersonP1();
					break;
				case Four11ProxyServer.Four11Type.Business:
					p1 = ConstructBusinessP1();
					break;
				case Four11ProxyServer.Four11Type.Neighbor:
					p1 = ConstructNeighborP1();
					break;
				case Four11ProxyServer.Four11Type.ReverseAddress:
					p1 = ConstructReverseAddressP1();
					break;
				case Four11ProxyServer.Four11Type.ReversePhone:
					p1 = ConstructReversePhoneP1();
					break;
				case Four11ProxyServer.Four11Type.YellowPages:
					p1 = ConstructYellowPagesP1();
					break;
			}

			StringBuilder builder = new StringBuilder();
			builder.Append(base.ConstructURL());
			builder.Append(base.ConstructCommonURLComponents(Command));
			builder.Append("&p1=");
			builder.Append(p1);

			// Only the "ME" unit setting adds p3, and any other value sends no unit parameter.
			if (ExpressSettings.DefaultUnits == "ME")
				builder.Append("&p3=metric");
			// The sent height is 30 pixels less than the primary screen's height.
			int screenHeight = Screen.PrimaryScreen.Bounds.Height - 30;

			builder.Append("&ims=");
			builder.Append(Screen.PrimaryScreen.Bounds.Width);
			builder.Append('x');
			builder.Append(screenHeight);

			return builder.ToString();
		}

		/// <summary>
		/// Joins key=value pairs with colons after the type tag, skips empty fields and URL-encodes
		/// the whole string once. For example, FirstName "Ann" (not exact) and City "Reno" give
		/// "type=r:f=Ann:fk=B:c=Reno" before encoding.
		/// </summary>
		protected string ConstructPersonP1()
		{
			StringBuilder result = new StringBuilder();

			result.Append("type=r"); // All search people

			if (FirstName.Length > 0)
			{
				result.Append(":f=");
				result.Append(FirstName); // First name
				result.Append(":fk=");
				result.Append(FirstNameExact ? "EQ" : "B"); // First name is exact
			}

			if (LastName.Length > 0)
			{
				result.Append(":l=");
				result.Append(LastName); // Last name
				result.Append(":lk=");
				result.Append(LastNameExact ? "EQ" : "B"); // Last name is exact
			}

			if (Address.Length > 0)
			{
				result.Append(":addr=");
				result.Append(Address); // Address
			}

			if (City.Length > 0)
			{
				result.Append(":c=");
				result.Append(City); // City
			}

			if (State.Length > 0)
			{
				result.Append(":s=");
				result.Append(State); // State
			}

			if (Zip.Length > 0)
			{
				result.Append(":z=");
				result.Append(Zip); // Zip
			}

			return Utility.EncodeURL(result);
		}

		/// <summary>
		/// FirstName carries the business name here, and LastName is not sent.
		/// </summary>
		protected string ConstructBusinessP1()
		{
			StringBuilder result = new StringBuilder();

			result.Append("type=b"); // Businesses

			if (FirstName.Length > 0)
			{
				result.Append(":b=");
				result.Append(FirstName); // Business name
				result.Append(":bk=");
				result.Append(FirstNameExact ? "EQ" : "B"); // Business Name is exact
			}

			if (Address.Length > 0)
			{
				result.Append(":addr=");
				result.Append(Address); // Address
			}

			if (City.Length > 0)
			{
				result.Append(":c=");
				result.Append(City); // City
			}

			if (State.Length > 0)
			{
				result.Append(":s=");
				result.Append(State); // State
			}

			if (Zip.Length > 0)
			{
				result.Append(":z=");
				result.Append(Zip); // Zip
			}

			return Utility.EncodeURL(result);
		}

		/// <summary>
		/// Sends only location fields; name and phone inputs are ignored.
		/// </summary>
		protected string ConstructNeighborP1()
		{
			StringBuilder result = new StringBuilder();

			result.Append("type=n"); // Neighbors

			if (Address.Length > 0)
			{
				result.Append(":addr=");
				result.Append(Address); // Address
			}

			if (City.Length > 0)
			{
				result.Append(":c=");
				result.Append(City); // City
			}

			if (State.Length > 0)
			{
				result.Append(":s=");
				result.Append(State); // State
			}

			if (Zip.Length > 0)
			{
				result.Append(":z=");
				result.Append(Zip); // Zip
			}

			return Utility.EncodeURL(result);
		}

		/// <summary>
		/// Sends the same fields as the neighbor query and differs only in its type tag.
		/// </summary>
		protected string ConstructReverseAddressP1()
		{
			StringBuilder result = new StringBuilder();

			result.Append("type=a"); // Reverse address

			if (Address.Length > 0)
			{
				result.Append(":addr=");
				result.Append(Address); // Address
			}

			if (City.Length > 0)
			{
				result.Append(":c=");
				result.Append(City); // City
			}

			if (State.Length > 0)
			{
				result.Append(":s=");
				result.Append(State); // State
			}

			if (Zip.Length > 0)
			{
				result.Append(":z=");
				result.Append(Zip); // Zip
			}

			return Utility.EncodeURL(result);
		}

		/// <summary>
		/// An empty Phone leaves just "type=p".
		/// </summary>
		protected string ConstructReversePhoneP1()
		{
			StringBuilder result = new StringBuilder();

			result.Append("type=p"); // Reverse phone

			if (Phone.Length > 0)
			{
				result.Append(":p=");
				result.Append(Phone); // Phone
			}

			return Utility.EncodeURL(result);
		}

		/// <summary>
		/// Uses the same type tag as the business query but different keys: FirstName goes out as
		/// "kw" and Address as "str".
		/// </summary>
		protected string ConstructYellowPagesP1()
		{
			StringBuilder result = new StringBuilder();

			result.Append("type=b"); // Yellow pages

			if (FirstName.Length > 0)
			{
				result.Append(":kw=");
				result.Append(FirstName); // Keyword
			}

			if (Address.Length > 0)
			{
				result.Append(":str=");
				result.Append(Address); // Address
			}

			if (City.Length > 0)
			{
				result.Append(":c=");
				result.Append(City); // City
			}

			if (State.Length > 0)
			{
				result.Append(":s=");
				result.Append(State); // State
			}

			if (Zip.Length > 0)
			{
				result.Append(":z=");
				result.Append(Zip); // Zip
			}

			return Utility.EncodeURL(result);
		}

		/// <summary>
		/// Resets the expiration state and empties Results first, so a failed SkipToStart returns
		/// false with no results. Yellow-pages replies can hold a recommended and an additional
		/// section, while every other type is parsed as one non-recommended section.
		/// </summary>
		public bool ProcessResults()
		{
			ChannelExpired = false;
			ExpireStatus = string.Empty;

			// Clear out existing results
			Results.Clear();

			bool bSuccess = false;
			if (SkipToStart(dataStream))
			{
				if (Type == Four11Type.YellowPages)
				{
					string split = ParseToken(dataStream);
					// An error token is followed by its message token.
					if (split.Equals("error"))
						ProxyServerBase.LastError = ParseToken(dataStream);
					else
					{
						// If the first token is not RECOMMENDED, that token is used up and the
						// next one is checked for ADDITIONAL. The OR means success in either
						// section returns true.
						if (split.Equals("RECOMMENDED"))
							bSuccess = ProcessSearchResults(true, true);

						split = ParseToken(dataStream);
						if (split.Equals("ADDITIONAL"))
							bSuccess |= ProcessSearchResults(true, false);
					}
				}
				else
				{
					bSuccess = ProcessSearchResults(true, false);
				}

				// An error recorded during parsing is dropped once any result exists, and kept
				// when there are none.
				if (Results.Count > 0)
				{
					LastError = string.Empty;
				}
			}

			return bSuccess;
		}

		/// <summary>
		/// The first token picks one of three branches: a "mismatches-N" list, an error, or result
		/// data. Only the data branch returns true, even when it reads zero results or an EXPIRED
		/// block.
		/// </summary>
		protected bool ProcessSearchResults(bool bSupportsMapAll, bool bRecommended)
		{
			bool bSuccess = false;
			string split = ParseToken(dataStream);
			if (split.StartsWith("mismatches-"))
			{
				// The prefix "mismatches-" is 11 characters, so "mismatches-3" reads three groups
				// of four tokens. The second and third token of each group form a line such as
				// "name, region".
				int numMismatches = Utility.ParseInteger(split.Substring(11));
				StringBuilder errorValue = new StringBuilder("CITY NOT FOUND.\n");

				for (int i = 0; i < numMismatches; i++)
				{
					ParseToken(dataStream);
					errorValue.Append(ParseToken(dataStream));
					errorValue.Append(", ");
					errorValue.Append(ParseToken(dataStream));
					errorValue.Append('\n');
					ParseToken(dataStream);
				}
				ProxyServerBase.LastError = errorValue.ToString();
			}
			else if (split.StartsWith("error"))
			{
				ProxyServerBase.LastError = ParseToken(dataStream);
			}
			else
			{
				// Stays 0 in the EXPIRED branch, so no results are read there.
				int numResults = 0;
				if (bSupportsMapAll)
				{
					// An expired reply has three named tokens and then three skipped ones.
					// Clearing bSupportsMapAll stops the trailing MAP block from being read.
					if (split.Equals("EXPIRED"))
					{
						ChannelExpired = true;
						bSupportsMapAll = false;

						string product = ParseToken(dataStream);
						string status = ParseToken(dataStream);
						string expire = ParseToken(dataStream);

						ParseToken(dataStream);
						ParseToken(dataStream);
						ParseToken(dataStream);

						// Each token has the form "name:=value"; only a productAlias of "411" with
						// a known channel updates expirations.
						string[] info = System.Text.RegularExpressions.Regex.Split(product, ":=");
						ChannelItem item = null;
						if (info[0].Equals("productAlias") && info[1].Equals("411"))
						{
							item = ChannelManagement.Instance.GetChannel(info[1]);
							if (item != null)
							{
								info = System.Text.RegularExpressions.Regex.Split(status, ":=");
								if (info[0].Equals("currentStatus"))
									ExpireStatus = info[1];

								info = System.Text.RegularExpressions.Regex.Split(expire, ":=");
								if (info[0].Equals("expDate"))
								{
									// A "Purchase" status stores the purchase expiration ticks and
									// zeroes the trial, and any other status does the reverse.
									if (ExpireStatus.Equals("Purchase"))
									{
										item.PurchaseExpiration = Utility.ParseDateTime(info[1]).Ticks;
										item.TrialExpiration = 0;
									}
									else
									{
										item.TrialExpiration = Utility.ParseDateTime(info[1]).Ticks;
										item.PurchaseExpiration = 0;
									}
								}
							}
						}
					}
					else
					{
						// Otherwise the first token is the map-all ID and the next should be
						// "results-N". The prefix is 8 characters, and without it numResults stays
						// 0.
						if (bRecommended)
							MapAllRecommended.ID = split;
						else
							MapAllAdditional.ID = split;

						split = ParseToken(dataStream);
						if (split.StartsWith("results-"))
							numResults = Utility.ParseInteger(split.Substring(8));
					}
				}
				else
				{
					numResults = Utility.ParseInteger(split);
				}
				// Each result is twelve tokens: the first is discarded and the other eleven fill
				// the fields in this fixed order.
				for (int i = 0; i < numResults; i++)
				{
					Data.Four11Result newResult = new Data.Four11Result();
					split = ParseToken(dataStream);
					newResult.BusinessName = ParseToken(dataStream);
					newResult.FirstName = ParseToken(dataStream);
					newResult.LastName = ParseToken(dataStream);
					newResult.HouseNum = ParseToken(dataStream);
					newResult.Street = ParseToken(dataStream);
					newResult.City = ParseToken(dataStream);
					newResult.State = ParseToken(dataStream);
					newResult.Country = ParseToken(dataStream);
					newResult.Zip = ParseToken(dataStream);
					newResult.Distance = ParseToken(dataStream);
					newResult.Phone = ParseToken(dataStream);
					newResult.Recommended = bRecommended;
					newResult.Units = ExpressSettings.DefaultUnits;

					// A distance of "Unknown" is stored as empty.
					if (newResult.Distance.Equals("Unknown"))
						newResult.Distance = string.Empty;

					Results.Add(newResult);
				}

				// After the results, a MAP token may follow, and then a token holding "start" or
				// "error".
				if (bSupportsMapAll)
				{
					split = ParseToken(dataStream);
					if (split.Equals("MAP"))
					{
						split = ParseToken(dataStream);

						if (split.IndexOf("start") >= 0)
						{
							if (bRecommended)
								ProcessMapAllData(MapAllRecommended);
							else
								ProcessMapAllData(MapAllAdditional);
						}
						else if (split.IndexOf("error") >= 0)
						{
							ProxyServerBase.LastError = ParseToken(dataStream);
						}
					}
				}

				// Set even when the map block reported an error.
				bSuccess = true;
			}
			return bSuccess;
		}

		/// <summary>
		/// Reads nothing unless the first token is "data". It then skips one token, reads the
		/// location, zoom, radius, URL and size tokens and a byte count, and reads that many image
		/// bytes before moving past one delimiter. Any exception is logged and swallowed, which can
		/// leave data partly filled.
		/// </summary>
		protected void ProcessMapAllData(MapAllData data)
		{
			string split = ParseToken(dataStream);
			if (split.Equals("data"))
			{
				try
				{
					split = ParseToken(dataStream);

					data.Latitude = Utility.ParseDouble(ParseToken(dataStream));
					data.Longitude = Utility.ParseDouble(ParseToken(dataStream));
					data.Zoom = Utility.ParseInteger(ParseToken(dataStream));
					data.Radius = Utility.ParseDouble(ParseToken(dataStream));

					string imgURL = ParseToken(dataStream);
					string imgSize = ParseToken(dataStream);
					split = ParseToken(dataStream);

					int mapSize = Utility.ParseInteger(split);
					data.MapImage = ParseImage(dataStream, mapSize);
					dataStream.Position += delimiter.Length;
				}
				catch
				{
					logger.severe("ProcessMapAllData catch {}");
				}
			}
		}
	}

	/// <summary>
	/// ID and Word exclude each other: setting either one resets the other, and an ID of -1 means
	/// the lookup is by word.
	/// </summary>
	public class DictionaryProxyServer : ProxyServerBase
	{
		public int ID
		{
			set
			{
				_id = value;
				_word = string.Empty;
			}
			get { return _id; }
		}

		public string Word
		{
			set
			{
				_word = value;
				_id = -1;
			}
			get { return _word; }
		}

		private int _id = -1;
		private string _word = string.Empty;

		public string Command = "noad_sc";
		/// <summary>
		/// Sent unchanged as p3. GetNext chooses "next" or "prev" for p4.
		/// </summary>
		public string ResultLimit = "20";
		public bool GetNext = true;

		public DictionaryProxyServer()
		{
			BasePage = "express30_oxford.php?";
			// Swaps the inherited token delimiter for a three-character one for this service.
			delimiter = "!@~";
		}

		/// <summary>
		/// Only p2 is URL-encoded. For example, Word "cat" gives
		/// "&amp;p1=word&amp;p2=cat&amp;p3=20&amp;p4=next" after the common components.
		/// </summary>
		protected override string ConstructURL()
		{
			string pattern = string.Empty;
			string curItem = string.Empty;
			if (ID == -1)
			{
				pattern = "word";
				curItem = Word;
			}
			else
			{
				pattern = "id";
				curItem = ID.ToString();
			}

			StringBuilder result = new StringBuilder(base.ConstructURL() + base.ConstructCommonURLComponents(Command));
			result.Append("&p1=");
			result.Append(pattern);
			result.Append("&p2=");
			result.Append(Utility.EncodeURL(new StringBuilder(curItem)));
			result.Append("&p3=");
			result.Append(ResultLimit);
			result.Append("&p4=");
			result.Append(GetNext ? "next" : "prev");
			return result.ToString();
		}

		/// <summary>
		/// The first token is either "error:" followed by a message (6 characters are cut) or the
		/// NOAD word ID. The index lists are cleared only on the non-error path.
		/// </summary>
		public void ProcessResults()
		{
			string split = ParseToken(dataStream);
			if (split.StartsWith("error:"))
			{
				ProxyServerBase.LastError = split.Substring(6);
			}
			else
			{
				Data.DictionarySettings.ItemsAfter.Clear();
				Data.DictionarySettings.ItemsBefore.Clear();

				// An empty ID token becomes -1. The closest word's ID below is parsed with no such
				// check.
				if (split.Length == 0)
					Data.DictionarySettings.NOADWord.ID = -1;
				else
					Data.DictionarySettings.NOADWord.ID = Utility.ParseInteger(split);
				split = ParseToken(dataStream);
				Data.DictionarySettings.NOADWord.Word = Data.SGMLParser.SGMLParser.DecodeString(split);
				split = ParseToken(dataStream);
				Data.DictionarySettings.NOADWord.Definition = Data.SGMLParser.SGMLParser.DecodeString(split);

				split = ParseToken(dataStream);
				if (split.Length == 0)
					Data.DictionarySettings.AWTWord.ID = -1;
				else
					Data.DictionarySettings.AWTWord.ID = Utility.ParseInteger(split);
				split = ParseToken(dataStream);
				Data.DictionarySettings.AWTWord.Word = Data.SGMLParser.SGMLParser.DecodeString(split);
				split = ParseToken(dataStream);
				Data.DictionarySettings.AWTWord.Definition = Data.SGMLParser.SGMLParser.DecodeString(split);

				split = ParseToken(dataStream);
				Data.DictionarySettings.ClosestWord.ID = Utility.ParseInteger(split);
				split = ParseToken(dataStream);
				Data.DictionarySettings.ClosestWord.Word = Data.SGMLParser.SGMLParser.DecodeString(split);

				// Reads "before-N" and then N ID/word pairs. If an "after-" token turns up early,
				// the loop stops and the flag skips the extra read, so that token serves as the
				// after header.
				split = ParseToken(dataStream);
				bool bAfterRead = false;

				if (split.IndexOf("before-") >= 0)
				{
					int numItems = Utility.ParseInteger(split.Substring(split.IndexOf('-') + 1));
					for (int i = 0; i < numItems; i++)
					{
						split = ParseToken(dataStream);
						if (split.IndexOf("after-") == 0)
						{
							bAfterRead = true;
							break;
						}

						int id = Utility.ParseInteger(split);
						split = ParseToken(dataStream);
						Data.DictionaryIndexEntry newEntry = new Data.DictionaryIndexEntry(id, Data.SGMLParser.SGMLParser.DecodeString(split));
						Data.DictionarySettings.ItemsBefore.Add(newEntry);
					}
				}

				if (!bAfterRead)
					split = ParseToken(dataStream);

				// Reads "after-N" and then N ID/word pairs into ItemsAfter.
				if (split.IndexOf("after-") >= 0)
				{
					int numItems = Utility.ParseInteger(split.Substring(split.IndexOf('-') + 1));
					for (int i = 0; i < numItems; i++)
					{
						split = ParseToken(dataStream);
						int id = Utility.ParseInteger(split);
						split = ParseToken(dataStream);

						Data.DictionaryIndexEntry newEntry = new Data.DictionaryIndexEntry(id, Data.SGMLParser.SGMLParser.DecodeString(split));
						Data.DictionarySettings.ItemsAfter.Add(newEntry);
					}
				}
			}
		}
	}
}
