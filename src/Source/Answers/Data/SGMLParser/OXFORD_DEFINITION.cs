/*
 * Declares the integer codes of a parsed definition: DISPLAY_STYLE_TAG holds the text style values
 * and COMMANDS the layout, colour, indent and enumeration values. All are const ints, so their
 * values are compiled into the code that reads them. Several names share one value, and any code
 * comparing values cannot tell those names apart.
 */
namespace Answers.Data.SGMLParser
{
	/// <summary>
	/// The commands SGMLParser writes into its command list for
	/// DictionaryDefinitionControl to render.
	/// </summary>
	public class OXFORD_DEFINITION
	{
		// text styles of an element's contents
		public class DISPLAY_STYLE_TAG
		{
			/// <summary>
			/// The only negative style; every other style value is positive.
			/// </summary>
			public const int HIDDEN = -1;
			public const int NORMAL = 7;			// shown, in the style around it
			/// <summary>
			/// ROMAN and SUPERSCRIPT share 1, ITALIC and EXAMPLE share 2, and BOLD and BOLD_ITALIC
			/// share 3, so each pair yields the same style.
			/// </summary>
			public const int ROMAN = 1;
			public const int SUPERSCRIPT = 1;
			public const int ITALIC = 2;
			public const int EXAMPLE = 2;
			public const int BOLD = 3;
			public const int BOLD_ITALIC = 3;
			public const int BOLD_UNDERLINE = 6;
			public const int ITALIC_COPY = 32;		// pronunciation, ended by 33 at </pr>
		}

		public class COMMANDS
		{
			public const int STRING_TRUNK = 10;
			public const int NEW_LINE_IF_NEEDED = 11;
			public const int NEW_LINE_AFTER = 12;
			public const int NEW_LINE_BEFORE = 13;
			public const int ENUMERATE_OL_DIGIT = 14;
			public const int SET_BOLD_0 = 15;		// " | " between examples
			public const int ENUMERATE_UL_ASCENDING_TYPE2 = 16;
			public const int ENUMERATE_UL_ASCENDING_TYPE3 = 17;
			public const int AWT_LIST_HEADWORD = 18;
			/// <summary>
			/// Colour codes run from 19 to 22; NAVY and HTTP are the same code.
			/// </summary>
			public const int BLACK = 19;
			public const int NAVY = 20;
			public const int HTTP = 20;
			public const int GREEN = 21;
			public const int MAROON = 22;
			public const int SMALLCAPITALS_ON = 30;
			public const int NEW_LINE_SET_INDENT113 = 31;
			public const int INDENT_FIRST_LEVEL = 34;
			public const int ENUMERATE_OL_LOWERCASE = 36;
			public const int NEW_LINE = 37;
			public const int SMALLCAPITALS_OFF = 38;
			public const int FORCE_WHITESPACE = 50;
			public const int INDENT_QUOTE = 52;			// ' ... ' closed by 52
			public const int NEW_LINE_SET_INDENT14 = 53;	// ( ... ) opened by INDENT_IG
			/// <summary>
			/// INDENT_SECOND_LEVEL and AWT_SPECIAL_FEATURE_USAGE_NOTES share 54.
			/// </summary>
			public const int INDENT_SECOND_LEVEL = 54;
			public const int AWT_SPECIAL_FEATURE_USAGE_NOTES = 54;
			public const int NEW_LINE_IF_NEEDED_SET_INDENT2 = 55;	// [ ... ] closed by 51
			public const int NEW_LINE_SET_INDENT1 = 57;
			public const int NEW_LINE_SET_INDENTx_SAVE = 58;	// [ORIGIN ... ] closed by 51
			public const int NEW_LINE_SET_INDENT02_RESTORE = 59;
			public const int INDENT_IG = 60;
			public const int INDENT_PARA_RUNIN = 70;
			public const int INDENT_PARA_SENSE = 71;
			/// <summary>
			/// These two names equal NEW_LINE_BEFORE, 13.
			/// </summary>
			public const int AWT_SPECIAL_FEATURE_AWKWARD_SYNONYMS = 13;
			public const int AWT_SPECIAL_FEATURE_CONFUSABLES = 13;
		}
	}
}
