using System.Windows.Forms;
using FENBENIXShared.Data;

namespace FENBENIXShared.Interfaces
{
	/// <summary>
	/// Map and route services provided by the maps program.
	/// Each returns true when the calling form should close.
	/// </summary>
	public interface IProvideCommonService
	{
		bool MapLocation(Control parent, string address, string countryCode);
		bool MapAll(Control parent, MapAllData data);
		bool DirectionsTo(Control parent, string address, string countryCode);
		bool DirectionsFrom(Control parent, string address, string countryCode);
	}
}
