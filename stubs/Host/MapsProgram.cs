// Stand-in for the maps program that provides IProvideCommonService:
// prints what it was asked to show and leaves the calling form open.
using System;
using System.Globalization;
using System.Windows.Forms;

using FENBENIXShared.Data;
using FENBENIXShared.Interfaces;

namespace Answers
{
	public class MapsProgram : IProvideCommonService
	{
		public bool MapLocation(Control parent, string address, string countryCode)
		{
			Console.WriteLine("maps: map {0} ({1})", address, countryCode);
			return false;
		}

		public bool MapAll(Control parent, MapAllData data)
		{
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "maps: map all {0} at {1},{2} zoom {3} radius {4}",
				data.ID, data.Latitude, data.Longitude, data.Zoom, data.Radius));
			return false;
		}

		public bool DirectionsTo(Control parent, string address, string countryCode)
		{
			Console.WriteLine("maps: directions to {0} ({1})", address, countryCode);
			return false;
		}

		public bool DirectionsFrom(Control parent, string address, string countryCode)
		{
			Console.WriteLine("maps: directions from {0} ({1})", address, countryCode);
			return false;
		}
	}
}
