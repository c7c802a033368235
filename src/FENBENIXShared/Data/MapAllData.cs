using System.Drawing;

namespace FENBENIXShared.Data
{
	/// <summary>
	/// Where the server centred the map of all results, and the map itself.
	/// </summary>
	public class MapAllData
	{
		public string ID = string.Empty;
		public double Latitude;
		public double Longitude;
		public double Radius;
		public int Zoom;
		public Image MapImage;
	}
}
