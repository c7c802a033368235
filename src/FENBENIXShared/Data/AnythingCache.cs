/*
 * Stores items as text under their type name and a key, in a binary file in the settings folder.
 * Instance reloads the cache when the file path changes. Retrieve needs a format added for the
 * type name to turn the text back into an item.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace FENBENIXShared.Data
{
	/// <summary>
	/// Keeps any item as its text under its type's name and a key, across runs.
	/// The item comes back through the format registered for its type.
	/// </summary>
	public class AnythingCache
	{
		private static AnythingCache instance = null;

		private string file;
		private Dictionary<string, IDeserializeAnything> formats = new Dictionary<string, IDeserializeAnything>();
		private Dictionary<string, string> items = new Dictionary<string, string>();

		public static AnythingCache Instance
		{
			get
			{
				string name = ExpressSettings.SettingsFile("AnythingCache.dat");
				// A new file path reloads the items but keeps the registered formats.
				if (instance == null || instance.file != name)
				{
					AnythingCache cache = new AnythingCache(name);
					if (instance != null)
						cache.formats = instance.formats;
					instance = cache;
				}
				return instance;
			}
		}

		private AnythingCache(string name)
		{
			file = name;
			if (!File.Exists(file))
				return;

			using (BinaryReader reader = new BinaryReader(File.OpenRead(file)))
			{
				// The file holds an Int32 count followed by that many key and value string pairs.
				int count = reader.ReadInt32();
				for (int i = 0; i < count; i++)
				{
					string key = reader.ReadString();
					items[key] = reader.ReadString();
				}
			}
		}

		public void AddDataFormat(IDeserializeAnything format)
		{
			// Keyed by the format's own class name, so Retrieve's typeName has to match that name.
			formats[format.GetType().Name] = format;
		}

		public object Retrieve(string key, string typeName)
		{
			string data;
			IDeserializeAnything format;
			// Null when either the stored text or a format for typeName is missing.
			if (!items.TryGetValue(typeName + "|" + key, out data) || !formats.TryGetValue(typeName, out format))
				return null;
			return format.DeserializeThis(data);
		}

		public void Replace(string key, object item)
		{
			// The item's ToString is what gets stored, and the whole file is rewritten on each
			// call.
			items[item.GetType().Name + "|" + key] = item.ToString();

			using (BinaryWriter writer = new BinaryWriter(File.Create(file)))
			{
				writer.Write(items.Count);
				foreach (KeyValuePair<string, string> pair in items)
				{
					writer.Write(pair.Key);
					writer.Write(pair.Value);
				}
			}
		}
	}
}
