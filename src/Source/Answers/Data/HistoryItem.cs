/*
 * Captures one state of a word lookup so it can be saved to a binary stream and moved to or from
 * the static DictionarySettings. The state is the ItemsBefore and ItemsAfter lists, the search
 * word, and the ClosestWord, NOADWord and AWTWord entries. CopyToSettings and LoadFromSettings
 * copy field by field in opposite directions, creating new list entries so the two never share
 * list elements. Serialize and Deserialize must keep the same field order.
 */
namespace Answers.Data
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Windows.Forms;


	public class HistoryItem : FENBENIXShared.Interfaces.ISerializable
	{
		public List<DictionaryIndexEntry> ItemsBefore = new List<DictionaryIndexEntry>();
		public List<DictionaryIndexEntry> ItemsAfter = new List<DictionaryIndexEntry>();
		public string SearchWord = String.Empty;
		/// <summary>
		/// These start with ID -1 and empty strings, so an item never holds a null entry.
		/// </summary>
		public DictionaryDefinitionEntry ClosestWord = new DictionaryDefinitionEntry(-1, String.Empty, String.Empty);
		public DictionaryDefinitionEntry NOADWord = new DictionaryDefinitionEntry(-1, String.Empty, String.Empty);
		public DictionaryDefinitionEntry AWTWord = new DictionaryDefinitionEntry(-1, String.Empty, String.Empty);

		public void CopyToSettings()
		{
			DictionarySettings.ItemsBefore.Clear();
			DictionarySettings.ItemsAfter.Clear();

			foreach(DictionaryIndexEntry entry in this.ItemsBefore)
			{
				DictionaryIndexEntry newEntry = new DictionaryIndexEntry(entry.ID, entry.Word);
				DictionarySettings.ItemsBefore.Add(newEntry);
			}

			foreach(DictionaryIndexEntry entry in this.ItemsAfter)
			{
				DictionaryIndexEntry newEntry = new DictionaryIndexEntry(entry.ID, entry.Word);
				DictionarySettings.ItemsAfter.Add(newEntry);
			}


			DictionarySettings.SearchWord = this.SearchWord;			
			// The three definition entries are updated in place rather than replaced, so the
			// settings keep their own objects and only the values change.
			DictionarySettings.ClosestWord.ID = this.ClosestWord.ID;
			DictionarySettings.ClosestWord.Word = this.ClosestWord.Word;
			DictionarySettings.ClosestWord.Definition = this.ClosestWord.Definition;

			DictionarySettings.NOADWord.ID = this.NOADWord.ID;
			DictionarySettings.NOADWord.Word = this.NOADWord.Word;
			DictionarySettings.NOADWord.Definition = this.NOADWord.Definition;

			DictionarySettings.AWTWord.ID = this.AWTWord.ID;
			DictionarySettings.AWTWord.Word = this.AWTWord.Word;
			DictionarySettings.AWTWord.Definition = this.AWTWord.Definition;
		}

		public void LoadFromSettings()
		{
			this.ItemsBefore.Clear();
			this.ItemsAfter.Clear();

			foreach(DictionaryIndexEntry entry in DictionarySettings.ItemsBefore)
			{
				DictionaryIndexEntry newEntry = new DictionaryIndexEntry(entry.ID, entry.Word);
				this.ItemsBefore.Add(newEntry);
			}

			foreach(DictionaryIndexEntry entry in DictionarySettings.ItemsAfter)
			{
				DictionaryIndexEntry newEntry = new DictionaryIndexEntry(entry.ID, entry.Word);
				this.ItemsAfter.Add(newEntry);
			}


			this.SearchWord = DictionarySettings.SearchWord;
			// An empty saved search word falls back to NOADWord's word; e.g. SearchWord "" with
			// NOADWord.Word "apple" gives "apple".
			if (this.SearchWord.Length == 0)
			{
				this.SearchWord = DictionarySettings.NOADWord.Word;
			}

			this.ClosestWord.ID = DictionarySettings.ClosestWord.ID;
			this.ClosestWord.Word = DictionarySettings.ClosestWord.Word;
			this.ClosestWord.Definition = DictionarySettings.ClosestWord.Definition;

			this.NOADWord.ID = DictionarySettings.NOADWord.ID;
			this.NOADWord.Word = DictionarySettings.NOADWord.Word;
			this.NOADWord.Definition = DictionarySettings.NOADWord.Definition;

			this.AWTWord.ID = DictionarySettings.AWTWord.ID;
			this.AWTWord.Word = DictionarySettings.AWTWord.Word;
			this.AWTWord.Definition = DictionarySettings.AWTWord.Definition;
		}

		/// <summary>
		/// Layout is the ItemsBefore count and entries, the ItemsAfter count and entries, the
		/// search word, then ClosestWord, NOADWord and AWTWord, each through its own Serialize.
		/// </summary>
		public bool Serialize(BinaryWriter writer)
		{
			writer.Write(ItemsBefore.Count);
			foreach(DictionaryIndexEntry entry in this.ItemsBefore)
			{
				entry.Serialize(writer);
			}

			writer.Write(ItemsAfter.Count);
			foreach(DictionaryIndexEntry entry in this.ItemsAfter)
			{
				entry.Serialize(writer);
			}

			writer.Write(this.SearchWord);
			this.ClosestWord.Serialize(writer);
			this.NOADWord.Serialize(writer);
			this.AWTWord.Serialize(writer);

			return true;
		}

		public bool Deserialize(BinaryReader reader, string version)
		{
			// Entries are appended without clearing the lists, so this expects a fresh item; each
			// is read as a plain index entry with ID and word only.
			int count = reader.ReadInt32();
			for(int i = 0; i < count; i++)
			{
				DictionaryIndexEntry entry = new DictionaryIndexEntry();
				entry.Deserialize(reader, version);
				this.ItemsBefore.Add(entry);
			}

			count = reader.ReadInt32();
			for(int i = 0; i < count; i++)
			{
				DictionaryIndexEntry entry = new DictionaryIndexEntry();
				entry.Deserialize(reader, version);
				this.ItemsAfter.Add(entry);
			}

			this.SearchWord = reader.ReadString();
			this.ClosestWord.Deserialize(reader, version);
			this.NOADWord.Deserialize(reader, version);
			this.AWTWord.Deserialize(reader, version);
			return true;
		}

	}
}
