/*
 * Holds static fields shared across the whole process: two lists of index entries, one search
 * string and three definition entries, each entry starting with -1 and two empty strings. The
 * constructor does nothing, so all of this state lives in the static fields.
 */
using System;
using System.Collections.Generic;
using Answers.Data;

namespace Answers.Data
{
    public class DictionarySettings
    {
        public DictionarySettings()
        {
        }
        public static List<DictionaryIndexEntry> ItemsBefore = new List<DictionaryIndexEntry>();
        public static List<DictionaryIndexEntry> ItemsAfter = new List<DictionaryIndexEntry>();
        public static String SearchWord = string.Empty;
        public static DictionaryDefinitionEntry ClosestWord = new DictionaryDefinitionEntry(-1, string.Empty, string.Empty);
        public static DictionaryDefinitionEntry NOADWord = new DictionaryDefinitionEntry(-1, string.Empty, string.Empty);
        public static DictionaryDefinitionEntry AWTWord = new DictionaryDefinitionEntry(-1, string.Empty, string.Empty);
    }
}
