using System;
using System.Configuration;
using System.IO;

namespace FENBENIXShared.Data
{
	/// <summary>
	/// The user's settings for the Express programs.
	/// </summary>
	public class ExpressSettings
	{
		public static bool ShowSearchAds = true;
		public static string DefaultUnits = "US";
		public static string CountryCode = "US";
		public static bool ShowToolbar = true;
		public static bool AllowAlphaNumericPostalCodes = false;

		// the proxy server, from the program's .config file
		public static string ServerAddress = ConfigurationManager.AppSettings["ServerAddress"] ?? "http://127.0.0.1:8411/";

		// the folder the settings files are kept in
		public static string SettingsFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "PocketExpress");

		public static string SettingsFile(string name)
		{
			Directory.CreateDirectory(SettingsFolder);
			return Path.Combine(SettingsFolder, name);
		}
	}
}
