/*
 * Checks parts of the program that need no form. These are the texts a result or a definition
 * hands to sharing by text message and email, the reading back of word history and near history
 * after the settings folder changes, and the dictionary parser's command list. Rendered replays
 * that command list as plain text, so the tests can see which words show, which are hidden, and
 * whether brackets and quotes pair up.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Answers.Data;
using Answers.Data.SGMLParser;
using FENBENIXShared.Data;
using Xunit;

namespace Answers.Tests
{
	public class FoundationTests
	{
		[Fact]
		public void ShareTextsCarryTheItemsFields()
		{
			Four11Result r = new Four11Result();
			r.BusinessName = "Joe's Diner";
			r.HouseNum = "12";
			r.Street = "Main St";
			r.City = "Springfield";
			r.State = "IL";
			r.Zip = "62701";
			r.Phone = "2175550100";
			// The text message joins the fields with " - " on one line: name, address, city with
			// state and zip, then phone, set between the <Name> and <Message> placeholders.
			Assert.Equal("<Name> has sent you a Pocket Express Search Result: Joe's Diner - 12 Main St Springfield, IL 62701 - 2175550100 - <Message>" + SharedStrings.SMSTagLine, r.ProvideSmsMessage());
			// Contains, not Equal, so only this tail of the email body is pinned, with one field
			// per line.
			Assert.Contains("Joe's Diner\n12 Main St\nSpringfield, IL 62701\n2175550100\n\n" + SharedStrings.EmailTagLine, r.ProvideEmailBody());

			DictionaryDefinitionEntry d = new DictionaryDefinitionEntry(7, "cat", "a small animal");
			// The text message for a definition carries the definition, not the word; the word
			// appears only in the email body.
			Assert.Equal("<Name> has sent you a Pocket Express Word Search Result: a small animal - <Message>" + SharedStrings.SMSTagLine, d.ProvideSmsMessage());
			Assert.Contains("Word:cat\n\na small animal\n\n" + SharedStrings.EmailTagLine, d.ProvideEmailBody());
			Assert.Equal("Pocket Express Word Search Result", d.ProvideEmailSubject());
		}

		[Fact]
		public void HistoryAndNearHistoryAreReadBackFromDisk()
		{
			// The returned folder is kept so the test can switch back to it and make the program
			// read from disk.
			string folder = TestSettings.NewFolder();
			HistoryItem item = new HistoryItem();
			item.SearchWord = "cat";
			item.NOADWord = new DictionaryDefinitionEntry(3, "cat", "<hw>cat</hw>");
			item.ItemsBefore.Add(new DictionaryIndexEntry(2, "bat"));
			item.ItemsAfter.Add(new DictionaryIndexEntry(4, "dog"));
			History.Add(item);
			// The same item is added twice, and the reload below finds only one.
			History.Add(item);

			Type nearType = typeof(HistoryItem).Assembly.GetType("Answers.Controls.NearHistoryItem");
			// The type is not public, so it is created by name through its non-public constructor;
			// registering it lets the cache turn stored text back into such an item.
			IDeserializeAnything near = (IDeserializeAnything)Activator.CreateInstance(nearType, true);
			AnythingCache.Instance.AddDataFormat(near);
			object stored = near.DeserializeThis("Springfield|Illinois|62701");
			AnythingCache.Instance.Replace("12 Main St", stored);

			// A fresh folder shows neither the history nor the cache entry, so both belong to the
			// folder in use.
			TestSettings.NewFolder();
			Assert.Equal(0, History.GetItemCount());
			Assert.Null(AnythingCache.Instance.Retrieve("12 Main St", "NearHistoryItem"));
			// Setting the folder back reloads the history and the cache from what was written
			// there.
			ExpressSettings.SettingsFolder = folder;

			Assert.Equal(1, History.GetItemCount());
			HistoryItem back = History.GetItemAt(0);
			Assert.Equal("cat", back.SearchWord);
			Assert.Equal(3, back.NOADWord.ID);
			Assert.Equal("<hw>cat</hw>", back.NOADWord.Definition);
			Assert.Equal("bat", back.ItemsBefore[0].Word);
			Assert.Equal(4, back.ItemsAfter[0].ID);
			// Asking for an index past the last item gives null instead of throwing.
			Assert.Null(History.GetItemAt(1));

			object read = AnythingCache.Instance.Retrieve("12 Main St", "NearHistoryItem");
			Assert.Equal("Springfield|Illinois|62701", read.ToString());
			Assert.Null(AnythingCache.Instance.Retrieve("13 Main St", "NearHistoryItem"));
		}

		// the texts the renderer shows, in order, with its symbols; hidden pieces left out
		private static string Rendered(string sgml, bool thesaurus)
		{
			SGMLParser parser = new SGMLParser();
			parser.dictionary = thesaurus ? "oawt" : "noad";
			parser.BuildElementList(sgml);

			Dictionary<int, string> symbols = new Dictionary<int, string>();
			symbols[51] = "]"; symbols[52] = "'"; symbols[53] = ")"; symbols[55] = "["; symbols[58] = "[";
			symbols[60] = "("; symbols[56] = "/"; symbols[50] = " ";

			StringBuilder sb = new StringBuilder();
			bool hidden = false;
			int count = 0;
			// Command -1 starts hiding and 7 ends it. Command 10 takes the next entry of the
			// string list, each code in the table adds its character, and other commands add
			// nothing.
			foreach (int cmd in parser.cmdList)
			{
				if (cmd == -1)
					hidden = true;
				else if (cmd == 7)
					hidden = false;
				else if (cmd == 10)
				{
					// The index moves on even while text is hidden, so each later string still
					// lines up with its own command.
					SubString s = parser.stringList[count++];
					if (!hidden)
						sb.Append(parser.SGMLText.Substring(s.ndxStart, s.Width));
				}
				else if (symbols.ContainsKey(cmd) && !hidden)
					sb.Append(symbols[cmd]);
			}
			return sb.ToString();
		}

		private static void AssertPaired(string text)
		{
			// Brackets must close in the reverse order of opening, and single quotes must come in
			// pairs: "(a [b])" passes, while "(a [b)]" fails at the ')'.
			Stack<char> open = new Stack<char>();
			int quotes = 0;
			foreach (char c in text)
			{
				if (c == '[' || c == '(')
					open.Push(c);
				else if (c == ']')
					Assert.Equal('[', open.Pop());
				else if (c == ')')
					Assert.Equal('(', open.Pop());
				else if (c == '\'')
					quotes++;
			}
			Assert.Empty(open);
			Assert.Equal(0, quotes % 2);
		}

		[Fact]
		public void DefinitionsShowTheirTextWithPairedBrackets()
		{
			string noad = "<entry><hw>cat</hw> <pr>kat</pr> <ps>noun</ps> <iG>pl. cats</iG> <sense><def>a small furry animal</def> " +
				"<ex>the cat sat</ex> <ex>a cat nap</ex></sense><sense><gG>informal</gG> <def>a person</def></sense> " +
				"<quote>curiosity killed the cat</quote> <etym>Old English catt</etym><drvB><ff>catlike</ff></drvB></entry>";
			string text = Rendered(noad, false);
			foreach (string s in new string[] { "cat", "kat", "noun", "pl. cats", "a small furry animal", "the cat sat",
				"a cat nap", "informal", "a person", "curiosity killed the cat", "Old English catt", "catlike" })
				Assert.Contains(s, text);
			// The parser adds the marks around these elements: parentheses round the <iG> text,
			// square brackets round the <gG> text, and single quotes round the <quote> text.
			Assert.Contains("(pl. cats)", text);
			Assert.Contains("[informal]", text);
			Assert.Contains("'curiosity killed the cat'", text);
			AssertPaired(text);

			// <dn> has no closing tag and </sense> here none opening: the text after each keeps the style around it
			SGMLParser parser = new SGMLParser();
			parser.BuildElementList("<ex><dn>2</ex>tail");
			Assert.Equal(OXFORD_DEFINITION.COMMANDS.BLACK, parser.cmdList[parser.cmdList.Count - 2]);
			// An unmatched closing </sense> must not drop the text after it.
			Assert.EndsWith("cat end", Rendered("<hw>cat</hw></sense> end", false));

			string oawt = "<entry><hw>cat</hw> <ps>noun</ps> <synG><syn>kitten</syn>, <syn>moggy</syn></synG>" +
				"<specialFeature type=\"usage_notes\"><head><b>Note</b> Title to hide</head><p>say puss</p></specialFeature></entry>";
			text = Rendered(oawt, true);
			foreach (string s in new string[] { "cat", "noun", "kitten", "moggy", "say puss" })
				Assert.Contains(s, text);
			// The heading inside the usage note is left out, while the note's paragraph is shown.
			Assert.DoesNotContain("Title to hide", text);
			AssertPaired(text);
		}
	}
}
