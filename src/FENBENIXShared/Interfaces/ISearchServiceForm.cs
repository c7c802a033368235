using FENBENIXShared.Forms;

namespace FENBENIXShared.Interfaces
{
	/// <summary>
	/// A form other programs call to search, returning what the user picked.
	/// </summary>
	public interface ISearchServiceForm
	{
		CommonViewType GetReturnType();
		string Search();
	}
}
