// Stand-in for the Answers proxy server's 411 directory (express30_411.php, command p_sl),
// answering from listings.txt, cities.txt and subscription.txt. Wire format: AnswersServer.cs.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Text;

namespace ProxyServerStub
{
	/// <summary>
	/// Finds listings by name, keyword, address or phone, with their distance from the searched place.
	/// </summary>
	public class Directory411
	{
		private class Listing
		{
			public string ID, Business, First, Last, House, Street, City, State, Zip, Phone;
			public double Latitude, Longitude;
			public bool Sponsored;
			public string[] Keywords;
		}

		private class City
		{
			public string Name, State;
			public string[] Zips;
			public double Latitude, Longitude;
		}

		private List<Listing> _Listings = new List<Listing>();
		private List<City> _Cities = new List<City>();
		private string[] _Subscription = DataFile.Lines("subscription.txt");
		private int _MapCount = 0;

		public bool Paid = false;

		public Directory411()
		{
			string[] lines = DataFile.Lines("listings.txt");
			for (int i = 0; i < lines.Length; i++)
			{
				string[] f = lines[i].Split('|');
				Listing l = new Listing();
				l.ID = (i + 1).ToString();
				l.Business = f[0]; l.First = f[1]; l.Last = f[2]; l.House = f[3]; l.Street = f[4];
				l.City = f[5]; l.State = f[6]; l.Zip = f[7]; l.Phone = f[8];
				l.Latitude = ParseDouble(f[9]);
				l.Longitude = ParseDouble(f[10]);
				l.Sponsored = f[11] == "Y";
				l.Keywords = f[12].Split(',');
				_Listings.Add(l);
			}

			foreach (string line in DataFile.Lines("cities.txt"))
			{
				string[] f = line.Split('|');
				City c = new City();
				c.Name = f[0]; c.State = f[1]; c.Zips = f[2].Split(' ');
				c.Latitude = ParseDouble(f[3]);
				c.Longitude = ParseDouble(f[4]);
				_Cities.Add(c);
			}
		}

		#region Answer

		public void Answer(NameValueCollection query, AnswerWriter w)
		{
			w.Token("START");

			Dictionary<string, string> p = ParseP1(query["p1"]);
			string type = Value(p, "type");
			bool bYellowPages = type == "b" && p.ContainsKey("kw");
			string reason = query["cmd"] != "p_sl" ? "Unknown command." : Check(type, p, bYellowPages);
			if (reason != null)
			{
				w.Token("error").Token(reason);
				return;
			}

			string city = Value(p, "c");
			if (city.Length > 0 && FindCity(city, Value(p, "s")) == null)
			{
				if (bYellowPages)
					w.Token("RECOMMENDED");
				Mismatches(city, Value(p, "s"), w);
				return;
			}

			bool bMetric = query["p3"] == "metric";
			string ims = query["ims"] ?? string.Empty;
			double[] location = Locate(p, Value(p, bYellowPages ? "str" : "addr"));
			List<Listing> found = Search(type, p, bYellowPages);
			found.Sort(delegate(Listing a, Listing b)
			{
				if (location != null)
					return Distance(location, a, bMetric).CompareTo(Distance(location, b, bMetric));
				return string.Compare(SortName(a), SortName(b), StringComparison.OrdinalIgnoreCase);
			});

			if (bYellowPages)
			{
				w.Token("RECOMMENDED");
				Results(found.FindAll(delegate(Listing l) { return l.Sponsored; }), location, bMetric, ims, w);
				w.Token("ADDITIONAL");
				if (Paid)
					Results(found.FindAll(delegate(Listing l) { return !l.Sponsored; }), location, bMetric, ims, w);
				else
					Expired(w);
			}
			else if (Paid)
				Results(found, location, bMetric, ims, w);
			else
				Expired(w);
		}

		private string Check(string type, Dictionary<string, string> p, bool bYellowPages)
		{
			switch (type)
			{
				case "":
					return "The search parameters are missing.";
				case "r":
					return Value(p, "l").Length == 0 ? "Last name is required." : null;
				case "b":
					if (bYellowPages)
						return Value(p, "kw").Length == 0 ? "Enter what to find." : null;
					return Value(p, "b").Length == 0 ? "Business name is required." : null;
				case "n":
				case "a":
					if (SplitAddress(Value(p, "addr"))[1].Length == 0)
						return "Address is required.";
					return Value(p, "s").Length == 0 ? "State is required." : null;
				case "p":
					return Digits(Value(p, "p")).Length < 10 ? "A phone number needs 10 digits." : null;
				default:
					return "Unknown search type: " + type + ".";
			}
		}

		private void Mismatches(string city, string state, AnswerWriter w)
		{
			List<City> near = new List<City>(_Cities);
			near.Sort(delegate(City a, City b) { return Rank(a, city, state).CompareTo(Rank(b, city, state)); });
			int nCount = Math.Min(3, near.Count);

			w.Token("mismatches-" + nCount);
			for (int i = 0; i < nCount; i++)
				w.Token(i + 1).Token(near[i].Name).Token(near[i].State).Token(near[i].Zips[0]);
		}

		private void Expired(AnswerWriter w)
		{
			w.Token("EXPIRED");
			foreach (string line in _Subscription)
				w.Token(line);
		}

		private void Results(List<Listing> found, double[] location, bool bMetric, string ims, AnswerWriter w)
		{
			string mapID = "map" + (++_MapCount);
			w.Token(mapID).Token("results-" + found.Count);
			foreach (Listing l in found)
			{
				string distance = location == null ? "Unknown" : Format(Distance(location, l, bMetric), "0.0");
				w.Token(l.ID).Token(l.Business).Token(l.First).Token(l.Last).Token(l.House).Token(l.Street)
					.Token(l.City).Token(l.State).Token("US").Token(l.Zip).Token(distance).Token(l.Phone);
			}

			w.Token("MAP");
			if (found.Count == 0)
			{
				w.Token("none");
				return;
			}

			double[] centre = new double[2];
			foreach (Listing l in found)
			{
				centre[0] += l.Latitude / found.Count;
				centre[1] += l.Longitude / found.Count;
			}
			double radius = 0.5;
			foreach (Listing l in found)
				radius = Math.Max(radius, Distance(centre, l, bMetric));
			int zoom = radius < 1 ? 15 : radius < 5 ? 13 : radius < 25 ? 11 : radius < 100 ? 9 : 7;

			int nWidth = 240, nHeight = 290;
			string[] size = ims.Split('x');
			if (size.Length == 2 && int.TryParse(size[0], out nWidth) && int.TryParse(size[1], out nHeight))
			{
				nWidth = Math.Max(1, Math.Min(nWidth, 2000));
				nHeight = Math.Max(1, Math.Min(nHeight, 2000));
			}
			else
			{
				nWidth = 240;
				nHeight = 290;
			}
			byte[] png = MapImage(nWidth, nHeight);

			w.Token("start").Token("data").Token(mapID).Token(Format(centre[0], "0.0000")).Token(Format(centre[1], "0.0000"))
				.Token(zoom).Token(Format(radius, "0.0")).Token("inline").Token(nWidth + "x" + nHeight).Token(png.Length);
			w.Raw(png);
		}

		// a blank placeholder for the map of all results
		private static byte[] MapImage(int nWidth, int nHeight)
		{
			using (Bitmap bmp = new Bitmap(nWidth, nHeight))
			using (MemoryStream stream = new MemoryStream())
			{
				using (Graphics g = Graphics.FromImage(bmp))
					g.Clear(Color.FromArgb(232, 232, 224));
				bmp.Save(stream, ImageFormat.Png);
				return stream.ToArray();
			}
		}

		#endregion

		#region Search

		private List<Listing> Search(string type, Dictionary<string, string> p, bool bYellowPages)
		{
			List<Listing> found = new List<Listing>();
			string[] addr = SplitAddress(Value(p, "addr"));
			string phone = Digits(Value(p, "p"));

			foreach (Listing l in _Listings)
			{
				bool bMatch;
				switch (type)
				{
					case "r":
						bMatch = l.Business.Length == 0 && NameMatches(l.Last, Value(p, "l"), Value(p, "lk"))
							&& NameMatches(l.First, Value(p, "f"), Value(p, "fk"));
						break;
					case "b":
						bMatch = l.Business.Length > 0 && (bYellowPages ? KeywordMatches(l, Value(p, "kw"))
							: NameMatches(l.Business, Value(p, "b"), Value(p, "bk")));
						break;
					case "n":
						bMatch = Same(l.Street, addr[1]) && l.House != addr[0];
						break;
					case "a":
						bMatch = Same(l.Street, addr[1]) && l.House == addr[0];
						break;
					default:
						bMatch = phone.EndsWith(l.Phone);
						break;
				}
				if (bMatch && (type == "p" || InPlace(l, p)))
					found.Add(l);
			}
			return found;
		}

		private static bool NameMatches(string name, string wanted, string kind)
		{
			if (wanted.Length == 0)
				return true;
			if (kind == "EQ")
				return Same(name, wanted);
			return name.StartsWith(wanted, StringComparison.OrdinalIgnoreCase);
		}

		private static bool KeywordMatches(Listing l, string keyword)
		{
			foreach (string k in l.Keywords)
			{
				if (k.StartsWith(keyword, StringComparison.OrdinalIgnoreCase))
					return true;
			}
			return l.Business.IndexOf(keyword, StringComparison.OrdinalIgnoreCase) >= 0;
		}

		private static bool InPlace(Listing l, Dictionary<string, string> p)
		{
			string city = Value(p, "c"), state = Value(p, "s"), zip = Value(p, "z");
			return (city.Length == 0 || Same(l.City, city)) && (state.Length == 0 || Same(l.State, state))
				&& (zip.Length == 0 || l.Zip == zip);
		}

		// where the search is made from: the address, else the ZIP's or the city's centre; null when none is given
		private double[] Locate(Dictionary<string, string> p, string address)
		{
			string[] addr = SplitAddress(address);
			if (addr[1].Length > 0)
			{
				Listing best = null;
				foreach (Listing l in _Listings)
				{
					if (Same(l.Street, addr[1]) && InPlace(l, p)
						&& (best == null || HouseGap(l, addr[0]) < HouseGap(best, addr[0])))
						best = l;
				}
				if (best != null)
					return new double[] { best.Latitude, best.Longitude };
			}

			string zip = Value(p, "z");
			foreach (City c in _Cities)
			{
				if (zip.Length > 0 && Array.IndexOf(c.Zips, zip) >= 0)
					return new double[] { c.Latitude, c.Longitude };
			}

			City city = Value(p, "c").Length > 0 ? FindCity(Value(p, "c"), Value(p, "s")) : null;
			return city != null ? new double[] { city.Latitude, city.Longitude } : null;
		}

		private City FindCity(string name, string state)
		{
			foreach (City c in _Cities)
			{
				if (Same(c.Name, name) && (state.Length == 0 || Same(c.State, state)))
					return c;
			}
			return null;
		}

		#endregion

		#region Helpers

		private static Dictionary<string, string> ParseP1(string p1)
		{
			Dictionary<string, string> p = new Dictionary<string, string>();
			foreach (string pair in (p1 ?? string.Empty).Split(':'))
			{
				int n = pair.IndexOf('=');
				if (n > 0)
					p[pair.Substring(0, n).Trim()] = pair.Substring(n + 1).Trim();
			}
			return p;
		}

		private static string Value(Dictionary<string, string> p, string key)
		{
			string value;
			return p.TryGetValue(key, out value) ? value : string.Empty;
		}

		// "1200 NW Lovejoy St" -> { "1200", "NW Lovejoy St" }
		private static string[] SplitAddress(string address)
		{
			address = address.Trim();
			int n = address.IndexOf(' ');
			if (n > 0 && char.IsDigit(address[0]))
				return new string[] { address.Substring(0, n), address.Substring(n + 1).Trim() };
			return new string[] { string.Empty, address };
		}

		private static int HouseGap(Listing l, string house)
		{
			int a, b;
			if (int.TryParse(l.House, out a) && int.TryParse(house, out b))
				return Math.Abs(a - b);
			return int.MaxValue;
		}

		private static string SortName(Listing l)
		{
			return l.Business.Length > 0 ? l.Business : l.Last + " " + l.First;
		}

		private static bool Same(string a, string b)
		{
			return string.Compare(a, b, StringComparison.OrdinalIgnoreCase) == 0;
		}

		private static string Digits(string text)
		{
			StringBuilder sb = new StringBuilder();
			foreach (char c in text)
			{
				if (char.IsDigit(c))
					sb.Append(c);
			}
			return sb.ToString();
		}

		// known cities in the given state first, then by how close the spelling is
		private static int Rank(City c, string city, string state)
		{
			return (Same(c.State, state) ? 0 : 1000) + EditDistance(c.Name.ToLowerInvariant(), city.ToLowerInvariant());
		}

		private static int EditDistance(string a, string b)
		{
			int[] row = new int[b.Length + 1];
			for (int j = 0; j <= b.Length; j++)
				row[j] = j;
			for (int i = 1; i <= a.Length; i++)
			{
				int diag = row[0];
				row[0] = i;
				for (int j = 1; j <= b.Length; j++)
				{
					int up = row[j];
					row[j] = Math.Min(Math.Min(row[j] + 1, row[j - 1] + 1), diag + (a[i - 1] == b[j - 1] ? 0 : 1));
					diag = up;
				}
			}
			return row[b.Length];
		}

		// great-circle distance in miles, or km when metric
		private static double Distance(double[] from, Listing to, bool bMetric)
		{
			double rad = Math.PI / 180;
			double dLat = (to.Latitude - from[0]) * rad, dLon = (to.Longitude - from[1]) * rad;
			double a = Math.Pow(Math.Sin(dLat / 2), 2)
				+ Math.Cos(from[0] * rad) * Math.Cos(to.Latitude * rad) * Math.Pow(Math.Sin(dLon / 2), 2);
			return 2 * (bMetric ? 6371.0 : 3958.8) * Math.Asin(Math.Sqrt(a));
		}

		private static double ParseDouble(string text)
		{
			return double.Parse(text, CultureInfo.InvariantCulture);
		}

		private static string Format(double value, string format)
		{
			return value.ToString(format, CultureInfo.InvariantCulture);
		}

		#endregion
	}
}
