// Stand-in for the Answers proxy server's dictionary (express30_oxford.php, command noad_sc),
// answering from dictionary.txt (NOAD and thesaurus SGML). Wire format: AnswersServer.cs.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace ProxyServerStub
{
	/// <summary>
	/// Looks a word up by spelling or by id, with the index entries around it.
	/// </summary>
	public class OxfordDictionary
	{
		private class Entry
		{
			public int ID;
			public string Word, ThesaurusID, Definition, Thesaurus;
		}

		// in alphabetical order
		private List<Entry> _Words = new List<Entry>();

		public OxfordDictionary()
		{
			foreach (string line in DataFile.Lines("dictionary.txt"))
			{
				string[] f = line.Split('\t');
				Entry e = new Entry();
				e.ID = int.Parse(f[0]);
				e.Word = f[1];
				e.ThesaurusID = f[2];
				e.Definition = f[3];
				e.Thesaurus = f.Length > 4 ? f[4] : string.Empty;
				_Words.Add(e);
			}
		}

		public void Answer(NameValueCollection query, AnswerWriter w)
		{
			string pattern = query["p1"] ?? string.Empty;
			string value = (query["p2"] ?? string.Empty).Trim();
			int nLimit = 0;
			string reason = null;
			if (query["cmd"] != "noad_sc")
				reason = "Unknown command.";
			else if (pattern != "word" && pattern != "id")
				reason = "Look up by word or by id.";
			else if (value.Length == 0)
				reason = "Enter a word to look up.";
			else if (!int.TryParse(query["p3"], out nLimit) || nLimit < 1)
				reason = "The number of index entries is missing.";
			else if (query["p4"] != "next" && query["p4"] != "prev")
				reason = "Ask for the next or the previous entries.";
			if (reason != null)
			{
				w.Token("error:" + reason);
				return;
			}

			// where the word stands (or would stand) in the index
			int nPos = 0, nID = 0;
			if (pattern == "id" && !int.TryParse(value, out nID))
				nID = int.MaxValue;
			while (nPos < _Words.Count && (pattern == "id" ? _Words[nPos].ID < nID
				: string.Compare(_Words[nPos].Word, value, StringComparison.OrdinalIgnoreCase) < 0))
				nPos++;
			bool bFound = nPos < _Words.Count && (pattern == "id" ? _Words[nPos].ID == nID
				: string.Compare(_Words[nPos].Word, value, StringComparison.OrdinalIgnoreCase) == 0);
			if (nPos == _Words.Count)
				nPos--;
			Entry e = _Words[nPos];

			if (bFound)
			{
				w.Token(e.ID).Token(e.Word).Token(e.Definition);
				bool bThesaurus = e.ThesaurusID.Length > 0;
				w.Token(e.ThesaurusID).Token(bThesaurus ? e.Word : string.Empty).Token(e.Thesaurus);
			}
			else
			{
				for (int i = 0; i < 6; i++)
					w.Token(string.Empty);
			}
			w.Token(e.ID).Token(e.Word);

			int nFirst = Math.Max(0, nPos - nLimit);
			w.Token("before-" + (nPos - nFirst));
			for (int i = nFirst; i < nPos; i++)
				w.Token(_Words[i].ID).Token(_Words[i].Word);

			int nLast = Math.Min(_Words.Count, nPos + 1 + nLimit);
			w.Token("after-" + (nLast - nPos - 1));
			for (int i = nPos + 1; i < nLast; i++)
				w.Token(_Words[i].ID).Token(_Words[i].Word);
		}
	}
}
