/*
 * Keeps the last 20 looked-up words in History.dat in the settings folder, newest first. The file
 * is loaded lazily on first access, and all of it is rewritten on every Add.
 */
using System.Collections.Generic;
using System.IO;

using FENBENIXShared.Data;

namespace Answers.Data
{
	/// <summary>
	/// The words looked up, newest first, kept across runs.
	/// </summary>
	public class History
	{
		private const string Version = "1";
		private const int MaxItems = 20;

		private static List<HistoryItem> items = null;
		private static string file = null;

		private static List<HistoryItem> Items
		{
			get
			{
				string name = ExpressSettings.SettingsFile("History.dat");
				// The list is reloaded whenever the settings file path differs from the one it was
				// read from.
				if (items == null || file != name)
				{
					file = name;
					items = new List<HistoryItem>();
					if (File.Exists(file))
					{
						using (BinaryReader reader = new BinaryReader(File.OpenRead(file)))
						{
							string version = reader.ReadString();
							int count = reader.ReadInt32();
							for (int i = 0; i < count; i++)
							{
								HistoryItem item = new HistoryItem();
								item.Deserialize(reader, version);
								items.Add(item);
							}
						}
					}
				}
				return items;
			}
		}

		public static void Add(HistoryItem item)
		{
			List<HistoryItem> list = Items;
			// An item with the same NOADWord ID is removed before the insert, so looking a word up
			// again moves it to the front instead of duplicating it.
			list.RemoveAll(delegate(HistoryItem old) { return old.NOADWord.ID == item.NOADWord.ID; });
			list.Insert(0, item);
			// A single insert can push the list at most one item over the limit, so removing index
			// 20 brings it back to 20.
			if (list.Count > MaxItems)
				list.RemoveAt(MaxItems);

			// file was set by the Items call above, so Add writes back to the same path it read
			// from.
			using (BinaryWriter writer = new BinaryWriter(File.Create(file)))
			{
				writer.Write(Version);
				writer.Write(list.Count);
				foreach (HistoryItem entry in list)
					entry.Serialize(writer);
			}
		}

		public static int GetItemCount()
		{
			return Items.Count;
		}

		public static HistoryItem GetItemAt(int index)
		{
			if (index < 0 || index >= Items.Count)
				return null;
			return Items[index];
		}
	}
}
