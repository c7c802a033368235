/*
 * Static helpers for the Express programs: loading embedded images, drawing with white as
 * transparent, wrapping text by measured width, parsing numbers and dates with the invariant
 * culture, and finding countries and US or Canadian states. The static constructor fills States
 * from two flat name and abbreviation arrays before any member is used. CountryCodeFromState falls
 * back to ExpressSettings.CountryCode when FindState finds no match. Dial and AddContact pass
 * their arguments straight to the device's phone and contacts.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Text;

using FENBENIXShared.Data;
using FENBENIXShared.Interfaces;

namespace FENBENIXShared.Miscellaneous
{
	/// <summary>
	/// Helpers shared by the Express programs.
	/// </summary>
	public class Utility
	{
		// map and route services, handed in by the program's start
		public static IProvideCommonService CommonService = null;

		/// <summary>
		/// FindCountry matches an entry on either its abbreviation or its name, ignoring case.
		/// </summary>
		private static CountryCode[] Countries = new CountryCode[]
		{
			new CountryCode("United States", "US"),
			new CountryCode("Canada", "CA")
		};

		public static List<StateIdentifier> States = new List<StateIdentifier>();

		static Utility()
		{
			// The entries come in name-then-abbreviation pairs, and the loops below step by two,
			// so each array must have an even length.
			string[] us = { "Alabama", "AL", "Alaska", "AK", "Arizona", "AZ", "Arkansas", "AR", "California", "CA",
				"Colorado", "CO", "Connecticut", "CT", "Delaware", "DE", "District of Columbia", "DC", "Florida", "FL",
				"Georgia", "GA", "Hawaii", "HI", "Idaho", "ID", "Illinois", "IL", "Indiana", "IN", "Iowa", "IA",
				"Kansas", "KS", "Kentucky", "KY", "Louisiana", "LA", "Maine", "ME", "Maryland", "MD",
				"Massachusetts", "MA", "Michigan", "MI", "Minnesota", "MN", "Mississippi", "MS", "Missouri", "MO",
				"Montana", "MT", "Nebraska", "NE", "Nevada", "NV", "New Hampshire", "NH", "New Jersey", "NJ",
				"New Mexico", "NM", "New York", "NY", "North Carolina", "NC", "North Dakota", "ND", "Ohio", "OH",
				"Oklahoma", "OK", "Oregon", "OR", "Pennsylvania", "PA", "Rhode Island", "RI", "South Carolina", "SC",
				"South Dakota", "SD", "Tennessee", "TN", "Texas", "TX", "Utah", "UT", "Vermont", "VT",
				"Virginia", "VA", "Washington", "WA", "West Virginia", "WV", "Wisconsin", "WI", "Wyoming", "WY" };
			string[] ca = { "Alberta", "AB", "British Columbia", "BC", "Manitoba", "MB", "New Brunswick", "NB",
				"Newfoundland and Labrador", "NL", "Nova Scotia", "NS", "Ontario", "ON", "Prince Edward Island", "PE",
				"Quebec", "QC", "Saskatchewan", "SK" };

			// FindState returns the first match and the US entries are added first, so the text
			// "CA" finds California, and CountryCodeFromState("CA") gives "US".
			for (int i = 0; i < us.Length; i += 2)
				States.Add(new StateIdentifier(us[i], us[i + 1], "US"));
			for (int i = 0; i < ca.Length; i += 2)
				States.Add(new StateIdentifier(ca[i], ca[i + 1], "CA"));
		}

		#region Images

		public static Image LoadImage(string resourceName)
		{
			// If no embedded resource has exactly this name, the result is null rather than an
			// exception.
			Stream stream = typeof(Utility).Assembly.GetManifestResourceStream(resourceName);
			if (stream == null)
				return null;
			return new Bitmap(stream);
		}

		public static void DrawImageTransparent(Graphics g, Image image, int x, int y)
		{
			ImageAttributes attr = new ImageAttributes();
			// With white as both the low and high key, only pure white pixels are left undrawn.
			attr.SetColorKey(Color.White, Color.White);
			g.DrawImage(image, new Rectangle(x, y, image.Width, image.Height), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attr);
			attr.Dispose();
		}

		#endregion

		#region Strings

		public static List<string> SegmentStringAcrossLines(Graphics g, Font font, string text, int width)
		{
			List<string> lines = new List<string>();
			string line = string.Empty;

			// Splits on single spaces only, and breaks a line only when it already holds text, so
			// a word wider than the width still gets a line of its own. For example, if "a bb"
			// fits but "a bb cc" does not, the lines are "a bb" and "cc".
			foreach (string word in text.Split(' '))
			{
				string test = line.Length == 0 ? word : line + " " + word;
				if (line.Length > 0 && g.MeasureString(test, font).Width > width)
				{
					lines.Add(line);
					line = word;
				}
				else
				{
					line = test;
				}
			}
			// The last line is always added, so empty text gives one empty line.
			lines.Add(line);

			return lines;
		}

		// draws the text wrapped in the rectangle's width; returns the bottom of the last line
		public static int WrapString(Graphics g, string text, Rectangle rc, Font font)
		{
			// Each line moves down by font.Height. For example, 3 lines of a 14-pixel font drawn
			// from y 10 return 52.
			int y = rc.Y;
			foreach (string line in SegmentStringAcrossLines(g, font, text, rc.Width))
			{
				g.DrawString(line, font, Constants.BlackBrush, rc.X, y);
				y += font.Height;
			}
			return y;
		}

		public static bool IsAlphaNumeric(string text)
		{
			if (text.Length == 0)
				return false;

			// A space or any punctuation makes the result false, so "ab 1" is not alphanumeric.
			foreach (char c in text)
			{
				if (!char.IsLetterOrDigit(c))
					return false;
			}
			return true;
		}

		public static string EncodeURL(StringBuilder text)
		{
			return Uri.EscapeDataString(text.ToString());
		}

		public static int ParseInteger(string text)
		{
			int value;
			// The TryParse result is ignored, so text that does not parse gives 0. Both "abc" and
			// "12.5" give 0 here.
			int.TryParse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
			return value;
		}

		public static double ParseDouble(string text)
		{
			double value;
			// A failed parse also gives 0. The invariant culture makes the dot the decimal
			// separator whatever the device's culture, so "1.5" gives 1.5.
			double.TryParse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
			return value;
		}

		public static DateTime ParseDateTime(string text)
		{
			DateTime value;
			// DateTime.MinValue marks text that does not parse.
			if (!DateTime.TryParse(text.Trim(), CultureInfo.InvariantCulture, DateTimeStyles.None, out value))
				value = DateTime.MinValue;
			return value;
		}

		#endregion

		#region Countries and states

		public static CountryCode FindCountry(string text)
		{
			foreach (CountryCode c in Countries)
			{
				if (string.Compare(c.Abbreviation, text, true) == 0 || string.Compare(c.Name, text, true) == 0)
					return c;
			}
			return null;
		}

		public static string CountryCodeFromState(string state)
		{
			int index;
			StateIdentifier id = FindState(state, out index);
			return id != null ? id.Country : ExpressSettings.CountryCode;
		}

		public static StateIdentifier FindState(string text, out int index)
		{
			// Text is trimmed first, so " ny " finds New York. The index is the match's position
			// in States, or -1 when nothing matches.
			text = text.Trim();
			for (index = 0; index < States.Count; index++)
			{
				StateIdentifier id = States[index];
				if (string.Compare(id.Abbreviation, text, true) == 0 || string.Compare(id.Name, text, true) == 0)
					return id;
			}
			index = -1;
			return null;
		}

		#endregion

		#region Phone and contacts

		public static void Dial(string phone)
		{
			DevicePhone.Talk(phone);
		}

		public static void AddContact(string business, string last, string first, string address1,
			string city, string state, string zip, string phone)
		{
			DeviceContacts.Add(business, last, first, address1, city, state, zip, phone);
		}

		#endregion
	}
}
