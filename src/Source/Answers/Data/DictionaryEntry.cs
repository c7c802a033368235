/*
 * Holds headwords with numeric IDs, plus full entries that add definition text, in a form that can
 * be written to and read from a binary stream and shared by SMS or email. The definition entry
 * extends the index entry, writing the base fields first and its definition after them.
 */
namespace Answers.Data
{
	using System;
	using System.IO;
	using System.Text;
	using System.Windows.Forms;

	using FENBENIXShared.Data;
	using FENBENIXShared.Interfaces;
	using FENBENIXShared.Miscellaneous;

	public class DictionaryIndexEntry : FENBENIXShared.Interfaces.ISerializable
	{
		public int ID = -1;
		protected string _word = String.Empty;
		
		public string Word
		{
			get
			{
				return _word;
			}
			set
			{
				// Strips every middle-dot character, so "dic·tion·ary" is stored as "dictionary";
				// the constructors and Deserialize go through this setter too. A null value
				// throws.
				_word = value.Replace('·'.ToString(), String.Empty);
			}
		}

		public DictionaryIndexEntry()
		{
			ID = -1;
			Word = String.Empty;
		}

		public DictionaryIndexEntry(int id, string word)
		{
			this.ID = id;
			this.Word = word;
		}

		public override string ToString()
		{
			return this.Word;
		}

		/// <summary>
		/// Writes the ID as a 32-bit integer, then the word as a length-prefixed string;
		/// Deserialize must read them in the same order.
		/// </summary>
		public virtual bool Serialize(BinaryWriter writer)
		{
			writer.Write(ID);
			writer.Write(Word);
			return true;
		}

		public virtual bool Deserialize(BinaryReader reader, string version)
		{
			ID = reader.ReadInt32();
			Word = reader.ReadString();
			return true;
		}
	}

	public class DictionaryDefinitionEntry: DictionaryIndexEntry, FENBENIXShared.Interfaces.ISerializable, FENBENIXShared.Interfaces.ISupportShareContent
	{
		public string Definition = String.Empty;

		public DictionaryDefinitionEntry( int id, string word, string definition ) : base(id, word)
		{
			this.Definition = definition;
		}


		/// <summary>
		/// Definition follows the base fields, so readers must deserialize the base first.
		/// </summary>
		public override bool Serialize(BinaryWriter writer)
		{
			base.Serialize(writer);
			writer.Write(Definition);
			return true;
		}

		public override bool Deserialize(BinaryReader reader, string version)
		{
			base.Deserialize(reader, version);
			Definition = reader.ReadString();
			return true;
		}


        #region ISupportShareContent Members

        public string ProvideSmsMessage()
		{
			StringBuilder text = new StringBuilder();
			text.Append("<Name> has sent you a Pocket Express Word Search Result: ");
			text.Append(this.Definition);
			text.Append(" - <Message>");
			text.Append(SharedStrings.SMSTagLine);
			return text.ToString();
		}

		public string ProvideEmailSubject()
		{
			return "Pocket Express Word Search Result";
		}

		public string ProvideEmailBody()
		{
			StringBuilder text = new StringBuilder();
			text.Append("<Name> has sent you a Pocket Express Word Search Result: ");
			text.Append("\n\n\n");
			text.Append("<Message>");
			text.Append("\n\n");
			text.Append("Word:");
			text.Append(this.Word);
			text.Append("\n\n");
			text.Append(this.Definition);
			text.Append("\n\n");
			text.Append(SharedStrings.EmailTagLine);
			return text.ToString();
		}

		#endregion
	}
}
