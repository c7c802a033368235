using System.IO;

namespace FENBENIXShared.Interfaces
{
	/// <summary>
	/// An item that is kept across runs in a binary settings file.
	/// </summary>
	public interface ISerializable
	{
		bool Serialize(BinaryWriter writer);
		bool Deserialize(BinaryReader reader, string version);
	}
}
