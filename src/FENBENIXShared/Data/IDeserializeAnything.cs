namespace FENBENIXShared.Data
{
	/// <summary>
	/// Turns the text an item of AnythingCache was kept as back into the item.
	/// </summary>
	public interface IDeserializeAnything
	{
		object DeserializeThis(string data);
	}
}
