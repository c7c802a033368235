namespace FENBENIXShared.Forms
{
	/// <summary>
	/// The kind of result a search service form returns.
	/// </summary>
	public enum CommonViewType
	{
		Address
	}
}
