/*
 * Turns one tagged dictionary entry into a flat stream of integer rendering commands plus a list
 * of text spans, and separately expands named character entities. BuildElementList walks the text
 * with GetNextElement, which classifies the next piece as open tag, close tag or text and advances
 * a shared parsing-context span. Tags go to ProcessOpenTag and ProcessCloseTag, which set styles
 * on a display hint and append layout commands to cmdList. Text spans go to stringList. Flags held
 * in fields carry parser state from tag to tag within one call, and some of them from call to
 * call. DecodeString is an independent static step on strings.
 */
using System;
using System.Collections;
using System.Text;
using System.Drawing;
using FENBENIXShared.util.logging;
using FENBENIXShared.Miscellaneous;

namespace Answers.Data.SGMLParser
{
    #region Class SGMLParser

    /// <summary>
    /// Calls to BuildElementList on the same instance are not independent: HyperlinkList,
    /// showHeadContents and bJustProcessedEx are not reset when a call starts.
    /// </summary>
    public class SGMLParser
    {
        /// <summary>
        /// Set to the text of the most recent BuildElementList call; the spans in stringList are
        /// indices into this string.
        /// </summary>
        public string SGMLText = string.Empty;

        // Elements are === Element is < ... > tag =============================
        private const int ET_OPENTAG = 0;    // E.g. <a href="http://...">Link to ...</a>
        private const int ET_CLOSETAG = 1;     // E.g. </a>
        private const int ET_TEXT = 2;     // E.g. Link to ...

        // Non element is =======================================================
        private const int ET_ENDOFFILE = 3;
        /// <summary>
        /// ET_ENDOFFILE and ET_ERROR both stop the loop in BuildElementList; only ET_ERROR makes it
        /// return false.
        /// </summary>
        private const int ET_ERROR = 4;

        // Commands used in AnswersDefinition
        public System.Collections.Generic.List<int> cmdList;
        /// <summary>
        /// Both lists are replaced by new ones when each BuildElementList call starts. cmdList
        /// mixes display-style values and command codes in one ordered stream, and each
        /// STRING_TRUNK in it pairs, in order, with the next stringList entry. Those entries hold
        /// start and end indices, not copies of text.
        /// </summary>
        public System.Collections.Generic.List<SubString> stringList;

        /// <summary>
        /// Gets the integers parsed from xref attribute values; nothing here clears it, so values
        /// from earlier calls remain.
        /// </summary>
        private System.Collections.Generic.List<int> HyperlinkList = new System.Collections.Generic.List<int>();

        /// <summary>
        /// Compared with "oawt" by isRefTitle; when it matches, both tag handlers apply an extra
        /// block of tag rules.
        /// </summary>
        public string dictionary;

        public SGMLParser()
        {
        }

        /// <summary>
        /// A null dictionary gives false; otherwise this is a case-sensitive comparison of the
        /// whole string.
        /// </summary>
        private Boolean isRefTitle(string title)
        {
            if (dictionary == null)
                return false;
            else
                return dictionary.Equals(title);
        }

        /// <summary>
        /// Number of etym and etymB elements opened and not yet closed. It rises only in the
        /// addCommands pass, so each open tag counts once, and an ff tag reads it to choose italic
        /// over bold.
        /// </summary>
        int nEtymCount;
        /// <summary>
        /// Set when an ex element closes. It is cleared whenever a ProcessOpenTag call reaches its
        /// end, and while it is set, the next ex open tag emits SET_BOLD_0.
        /// </summary>
        Boolean bJustProcessedEx;
        /// <summary>
        /// Chosen by the latest specialFeature tag, true only for confusables. In oawt mode a head
        /// tag reads it: true adds a NEW_LINE, and false hides the head.
        /// </summary>
        Boolean showHeadContents = false;
        /// <summary>
        /// Reset per call, so the first listings tag in oawt mode only sets it and every later one
        /// adds a NEW_LINE.
        /// </summary>
        Boolean lh_forceNewLine = false;
        /// <summary>
        /// Raised only by an xref tag in the second pass; BuildElementList checks it right after
        /// that pass and lowers it.
        /// </summary>
        Boolean Hyperlink = false;

        /// <summary>
        /// Returns true unless scanning stopped on a malformed tag. Each open tag gets two
        /// ProcessOpenTag calls. The first fills the display hint, whose style, small-caps and
        /// color commands are appended next. The second then appends layout commands, so a tag's
        /// style commands always precede its layout commands. Empty input returns true with both
        /// lists empty.
        /// </summary>
        public Boolean BuildElementList(string strSGMLText)
        {
            // Etymology depth and the first-listing rule restart for every entry.
            nEtymCount = 0;
            lh_forceNewLine = false;
            SGMLText = strSGMLText;

            // Parsing context is the area left to parse
            SubString parsingContext = new SubString(0, strSGMLText.Length - 1);

            // Text string of tags found in 
            SubString element = new SubString();
            // element, attribName and attribValue are reused for every piece. Unlike
            // parsingContext, whose end is the index of the last character, their spans end one
            // past the last character.
            SubString attribName = new SubString();
            SubString attribValue = new SubString();

            // An SGML element type
            int elementType = 0;

            cmdList = new System.Collections.Generic.List<int>();
            stringList = new System.Collections.Generic.List<SubString>();

            // Stack of display hints for open elements, with the top at the end of the list.
            ArrayList displayHintList = new ArrayList();
            // True after a close tag until the next open tag. While it is true, text and further
            // close tags first re-emit the style of the hint on top of displayHintList.
            Boolean bOpenTagProcessed = false;
            OxfordDefinitionElement displayHint;

            // Required because GetNextElement indexes the character at the context start without a
            // bounds check.
            if (SGMLText.Length == 0)
                return true;

            // Each pass consumes one piece and moves parsingContext.ndxStart past it. Example: for
            // "<b>ab</b>" (last index 8) the pieces are open tag b, text spanning 3 to 5, and
            // close tag b, which leaves the start at 9 and ends the loop.
            do
            {
                // Get next item from SGML data

                elementType =
                GetNextElement(strSGMLText, parsingContext, element, attribName, attribValue);

                // Breaking keeps elementType at the stop value, which the final return then
                // checks.
                if (elementType == ET_ENDOFFILE || elementType == ET_ERROR)
                {
                    break;
                }
                switch (elementType)
                {
                    case ET_OPENTAG:
                        // Text directly inside this element uses the style emitted below, so no
                        // re-emit is needed.
                        bOpenTagProcessed = false;

                        // A new hint per tag: nothing is inherited from the enclosing hint, so a
                        // tag that leaves displayStyle at -2 gets NORMAL rather than its parent's
                        // style.
                        displayHint = new OxfordDefinitionElement();

                        // First pass, with addCommands false. It changes nothing except the hint
                        // and, when it reaches its end, bJustProcessedEx.
                        ProcessOpenTag(strSGMLText, element, displayHint, attribValue, false);
                        // dn is not pushed because it has no close tag. Every close tag pops the
                        // top entry whatever its name.
                        if (!strSGMLText.Substring(element.ndxStart, element.Width).Equals("dn"))
                            displayHintList.Add(displayHint);

                        //Compute the displaytype
                        if (displayHint.displayStyle != -2)
                            cmdList.Add(displayHint.displayStyle);
                        else
                            cmdList.Add(OXFORD_DEFINITION.DISPLAY_STYLE_TAG.NORMAL);

                        // After the style value comes SMALLCAPITALS_ON when the hint has smallCaps
                        // set, then exactly one color command: blue gives NAVY, green gives GREEN,
                        // red gives MAROON, and any other color gives BLACK. The same sequence is
                        // repeated for close tags and text, so the three blocks must stay in step.
                        if (displayHint.smallCaps)
                            cmdList.Add(OXFORD_DEFINITION.COMMANDS.SMALLCAPITALS_ON);

                        if (displayHint.crTextColor == Color.Blue)
                            cmdList.Add(OXFORD_DEFINITION.COMMANDS.NAVY);
                        else if (displayHint.crTextColor == Color.Green)
                            cmdList.Add(OXFORD_DEFINITION.COMMANDS.GREEN);
                        else if (displayHint.crTextColor == Color.Red)
                            cmdList.Add(OXFORD_DEFINITION.COMMANDS.MAROON);
                        else
                            cmdList.Add(OXFORD_DEFINITION.COMMANDS.BLACK);

                        // Second pass: appends this tag's layout commands and updates counters and
                        // flags. It may also change the hint again, for example hiding a head in
                        // oawt mode.
                        ProcessOpenTag(strSGMLText, element, displayHint, attribValue, true);

                        if (Hyperlink == true)
                        {
                            // Only a non-empty attribute value is recorded. Its attribute name is
                            // never checked, so the first attribute of the xref is used whatever
                            // it is called.
                            if (attribValue.Width > 0)
                            {
                                string link = strSGMLText.Substring(attribValue.ndxStart, attribValue.Width);
                                // For <xref ref="1234"> the value span covers 1234 without the
                                // quotes, and the parsed number is appended.
                                int linkval = Utility.ParseInteger(link);
                                this.HyperlinkList.Add(linkval);
                            }
                            Hyperlink = false;
                        }

                        break;

                    case ET_CLOSETAG:
                        // If the previous piece was a close tag, the hint on top still belongs to
                        // the element now closing, so its style is emitted again before the close
                        // commands. With an empty stack a new hint is used.
                        if (bOpenTagProcessed)
                        {
                            if (displayHintList.Count > 0)
                                displayHint = (OxfordDefinitionElement)displayHintList
                                [displayHintList.Count - 1];
                            else
                                displayHint = new OxfordDefinitionElement();

                            //Compute the displaytype
                            if (displayHint.displayStyle != -2)
                                cmdList.Add(displayHint.displayStyle);
                            else
                                cmdList.Add(OXFORD_DEFINITION.DISPLAY_STYLE_TAG.NORMAL);

                            if (displayHint.smallCaps)
                                cmdList.Add(OXFORD_DEFINITION.COMMANDS.SMALLCAPITALS_ON);

                            if (displayHint.crTextColor == Color.Blue)
                                cmdList.Add(OXFORD_DEFINITION.COMMANDS.NAVY);
                            else if (displayHint.crTextColor == Color.Green)
                                cmdList.Add(OXFORD_DEFINITION.COMMANDS.GREEN);
                            else if (displayHint.crTextColor == Color.Red)
                                cmdList.Add(OXFORD_DEFINITION.COMMANDS.MAROON);
                            else
                                cmdList.Add(OXFORD_DEFINITION.COMMANDS.BLACK);
                        }

                        // Set before the close commands so that the next text or close tag
                        // re-emits the enclosing style.
                        bOpenTagProcessed = true;

                        ProcessCloseTag(strSGMLText, element);

                        // Pops only if something is there, so a close tag with an empty stack pops
                        // nothing.
                        if (displayHintList.Count > 0)
                            displayHintList.RemoveAt(displayHintList.Count - 1);

                        break;

                    case ET_TEXT:
                        // Here stuff like <is>corpulenc</is>y
                        // The 'y' would currently be printed in red.
                        // To prevent this, revert back to the last known
                        // Display hint
                        if (bOpenTagProcessed)
                        {
                            // The element just closed was already popped, so this is the enclosing
                            // hint. In <i>ab<b>c</b>d</i>, the text d gets the i hint re-emitted.
                            if (displayHintList.Count > 0)
                                displayHint = (OxfordDefinitionElement)displayHintList
                                [displayHintList.Count - 1];
                            else
                                displayHint = new OxfordDefinitionElement();

                            //Compute the displaytype
                            if (displayHint.displayStyle != -2)
                                cmdList.Add(displayHint.displayStyle);
                            else
                                cmdList.Add(OXFORD_DEFINITION.DISPLAY_STYLE_TAG.NORMAL);

                            if (displayHint.smallCaps)
                                cmdList.Add(OXFORD_DEFINITION.COMMANDS.SMALLCAPITALS_ON);

                            if (displayHint.crTextColor == Color.Blue)
                                cmdList.Add(OXFORD_DEFINITION.COMMANDS.NAVY);
                            else if (displayHint.crTextColor == Color.Green)
                                cmdList.Add(OXFORD_DEFINITION.COMMANDS.GREEN);
                            else if (displayHint.crTextColor == Color.Red)
                                cmdList.Add(OXFORD_DEFINITION.COMMANDS.MAROON);
                            else
                                cmdList.Add(OXFORD_DEFINITION.COMMANDS.BLACK);
                        }

                        // Each text piece adds exactly one STRING_TRUNK and one stringList entry,
                        // keeping the two lists aligned.
                        cmdList.Add(OXFORD_DEFINITION.COMMANDS.STRING_TRUNK);

                        // A new SubString is needed because element is overwritten by the next
                        // GetNextElement call.
                        SubString strTrunkElement = new SubString();

                        strTrunkElement.ndxStart = element.ndxStart;
                        strTrunkElement.ndxEnd = element.ndxEnd;

                        stringList.Add(strTrunkElement);

                        break;

                }

            } while (parsingContext.ndxStart <= parsingContext.ndxEnd);

            // On ET_ERROR the lists still hold everything parsed before the bad tag.
            return elementType != ET_ERROR;
        }

        /// <summary>
        /// Appends layout commands for a closing element by its name; unknown names add nothing. It
        /// also updates nEtymCount and bJustProcessedEx. It runs after any style re-emit in
        /// BuildElementList.
        /// </summary>
        private void ProcessCloseTag(string strSGMLText, SubString element)
        {
            string sElementName = strSGMLText.Substring(element.ndxStart, element.Width);

            if (sElementName.Equals("usage") || sElementName.Equals("encB"))
            {
                cmdList.Add(OXFORD_DEFINITION.COMMANDS.NEW_LINE_AFTER);
            }
            else if (sElementName.Equals("etym") || sElementName.Equals("gG"))
            {
                // Both etym and etymB decrement the count to balance ProcessOpenTag; command 51 is
                // added only for etym and gG.
                if (sElementName.Equals("etym")) nEtymCount--;
                cmdList.Add(51);
            }
            else if (sElementName.Equals("etymB"))
            {
                nEtymCount--;
            }
            else if (sElementName.Equals("ex"))
            {
                // Lets an ex that opens right after this one emit SET_BOLD_0.
                bJustProcessedEx = true;
            }
            else if (sElementName.Equals("quote") || sElementName.Equals("hwtrans")
                || sElementName.Equals("trans"))
            {
                cmdList.Add(OXFORD_DEFINITION.COMMANDS.INDENT_QUOTE);
            }
            else if (sElementName.Equals("iG"))
            {
                cmdList.Add(OXFORD_DEFINITION.COMMANDS.NEW_LINE_SET_INDENT14);
            }
            else if (sElementName.Equals("hm"))
            {
                cmdList.Add(OXFORD_DEFINITION.COMMANDS.NEW_LINE_IF_NEEDED);
            }
            else if (sElementName.Equals("l") || sElementName.Equals("subjLabel"))
            {
                cmdList.Add(OXFORD_DEFINITION.COMMANDS.FORCE_WHITESPACE);
            }
            else if (sElementName.Equals("hw") || sElementName.Equals("hwusage")
                || sElementName.Equals("pvB") || sElementName.Equals("phrB")
                || sElementName.Equals("br") || sElementName.Equals("sense"))
            {
                cmdList.Add(OXFORD_DEFINITION.COMMANDS.NEW_LINE);
            }
            else if (sElementName.Equals("pr"))
            {
                cmdList.Add(33);
            }
            else if (sElementName.Equals("sc"))
            {
                cmdList.Add(OXFORD_DEFINITION.COMMANDS.SMALLCAPITALS_OFF);
            }

            // AWT
            if (isRefTitle("oawt"))
            {
                // None of these four names has a close branch above, so in oawt mode this NEW_LINE
                // is their only close command.
                if (sElementName.Equals("body") || sElementName.Equals("specialFeature")
                     || sElementName.Equals("lhw") || sElementName.Equals("ps"))
                {
                    cmdList.Add(OXFORD_DEFINITION.COMMANDS.NEW_LINE);
                }
            }
        }

        /// <summary>
        /// Called twice per open tag. With addCommands false it only sets displayStyle, crTextColor
        /// or smallCaps on displayHint. With addCommands true it also appends layout commands and
        /// updates nEtymCount, Hyperlink, showHeadContents and lh_forceNewLine. The first matching
        /// name wins. Branches that return skip the oawt block and leave bJustProcessedEx
        /// unchanged, and all others fall through to both. attribValue is the span of the tag's
        /// first attribute value.
        /// </summary>
        private void ProcessOpenTag(string strSGMLText, SubString element,
            OxfordDefinitionElement displayHint, SubString attribValue, Boolean addCommands)
        {
            string sElementName = strSGMLText.Substring(element.ndxStart, element.Width);

            // hw and hwusage use CompareTo instead of Equals. Both set style 0 and return early.
            if (sElementName.CompareTo("hw") == 0)
            {
                // NEW_LINE_BEFORE lands after the style commands that BuildElementList already
                // appended for this tag.
                if (addCommands) cmdList.Add(OXFORD_DEFINITION.COMMANDS.NEW_LINE_BEFORE);
                displayHint.displayStyle = 0;
                return;
            }
            else if (sElementName.CompareTo("hwusage") == 0)
            {
                displayHint.crTextColor = Color.Blue;
                displayHint.displayStyle = 0;
                return;
            }
            else if (sElementName.Equals("hm"))
            {
                // hm and pr set a style without returning, so they reach the oawt block and clear
                // bJustProcessedEx.
                displayHint.displayStyle = OXFORD_DEFINITION.DISPLAY_STYLE_TAG.SUPERSCRIPT;
            }
            else if (sElementName.Equals("pr"))
            {
                displayHint.displayStyle = OXFORD_DEFINITION.DISPLAY_STYLE_TAG.ITALIC_COPY;
            }
            else if (sElementName.Equals("lang") || sElementName.Equals("pr")
                || sElementName.Equals("r") || sElementName.Equals("txnFam")
                || sElementName.Equals("txnGenus"))
            {
                displayHint.displayStyle = OXFORD_DEFINITION.DISPLAY_STYLE_TAG.ROMAN;
                return;
            }
            else if (sElementName.Equals("altName") || sElementName.Equals("b")
                || sElementName.Equals("f") || sElementName.Equals("inf")
                || sElementName.Equals("l") || sElementName.Equals("v"))
            {
                displayHint.displayStyle = OXFORD_DEFINITION.DISPLAY_STYLE_TAG.BOLD;
                return;
            }
            else if (sElementName.Equals("i") || sElementName.Equals("Name")
                || sElementName.Equals("txnBin"))
            {
                displayHint.displayStyle = OXFORD_DEFINITION.DISPLAY_STYLE_TAG.ITALIC;
                return;
            }
            else if (sElementName.Equals("bi"))
            {
                displayHint.displayStyle = OXFORD_DEFINITION.DISPLAY_STYLE_TAG.BOLD_ITALIC;
                return;
            }
            else if (sElementName.Equals("usage"))
            {
                // The matching close tag appends NEW_LINE_AFTER once more.
                if (addCommands)
                {
                    cmdList.Add(OXFORD_DEFINITION.COMMANDS.NEW_LINE_AFTER);
                    cmdList.Add(OXFORD_DEFINITION.COMMANDS.INDENT_SECOND_LEVEL);
                }
            }
            else if (sElementName.Equals("def"))
            {
                if (addCommands) cmdList.Add(OXFORD_DEFINITION.COMMANDS.FORCE_WHITESPACE);
            }
            else if (sElementName.Equals("gG"))
            {
                if (addCommands)
                    cmdList.Add(OXFORD_DEFINITION.COMMANDS.NEW_LINE_IF_NEEDED_SET_INDENT2);
            }
            else if (sElementName.Equals("dn"))
            {
                if (addCommands)
                    cmdList.Add(OXFORD_DEFINITION.COMMANDS.NEW_LINE_SET_INDENT113);
                return; //Since this element has no closing tag
            }
            else if (sElementName.Equals("techG") || sElementName.Equals("techMS"))
            {
                if (addCommands) cmdList.Add(OXFORD_DEFINITION.COMMANDS.ENUMERATE_OL_LOWERCASE);
            }
            else if (sElementName.Equals("MS"))
            {
                // MS and SB differ only in the enumeration command that follows NEW_LINE and
                // INDENT_FIRST_LEVEL.
                if (addCommands)
                {
                    cmdList.Add(OXFORD_DEFINITION.COMMANDS.NEW_LINE);
                    cmdList.Add(OXFORD_DEFINITION.COMMANDS.INDENT_FIRST_LEVEL);
                    cmdList.Add(OXFORD_DEFINITION.COMMANDS.ENUMERATE_UL_ASCENDING_TYPE2);
                }
            }
            else if (sElementName.Equals("SB"))
            {
                if (addCommands)
                {
                    cmdList.Add(OXFORD_DEFINITION.COMMANDS.NEW_LINE);
                    cmdList.Add(OXFORD_DEFINITION.COMMANDS.INDENT_FIRST_LEVEL);
                    cmdList.Add(OXFORD_DEFINITION.COMMANDS.ENUMERATE_UL_ASCENDING_TYPE3);
                }
            }
            else if (sElementName.Equals("cite"))
            {
                // Only the value is checked, not the attribute name. <cite x="true"> gives ITALIC
                // and returns, and any other value leaves the hint as it was and falls through.
                string strCite = strSGMLText.Substring(attribValue.ndxStart,
                    attribValue.Width);
                if (strCite.Equals("true"))
                {
                    displayHint.displayStyle = OXFORD_DEFINITION.DISPLAY_STYLE_TAG.ITALIC;
                    return;
                }
            }
            else if (sElementName.Equals("txn"))
            {
                string strTxn = strSGMLText.Substring(attribValue.ndxStart,
                    attribValue.Width);
                if (strTxn.Equals("true"))
                {
                    displayHint.displayStyle = OXFORD_DEFINITION.DISPLAY_STYLE_TAG.BOLD;
                    return;
                }
            }
            else if (sElementName.Equals("render"))
            {
                // Only "italic" and "bold" are recognised; other values fall through with the
                // style untouched.
                string strRender = strSGMLText.Substring(attribValue.ndxStart,
                    attribValue.Width);
                if (strRender.Equals("italic"))
                {
                    displayHint.displayStyle = OXFORD_DEFINITION.DISPLAY_STYLE_TAG.ITALIC;
                    return;
                }
                else if (strRender.Equals("bold"))
                {
                    displayHint.displayStyle = OXFORD_DEFINITION.DISPLAY_STYLE_TAG.BOLD;
                    return;
                }
            }
            else if (sElementName.Equals("drvB"))
            {
                if (addCommands)
                {
                    cmdList.Add(OXFORD_DEFINITION.COMMANDS.NEW_LINE);
                    cmdList.Add(OXFORD_DEFINITION.COMMANDS.NEW_LINE_SET_INDENT1);
                }
            }
            else if (sElementName.Equals("encB"))
            {
                if (addCommands) cmdList.Add(OXFORD_DEFINITION.COMMANDS.NEW_LINE_AFTER);
                return; //Since this element has no closing tag
            }
            else if (sElementName.Equals("etym"))
            {
                // Counted only in the second pass, so each etym raises the count once.
                if (addCommands)
                {
                    nEtymCount++;
                    cmdList.Add(OXFORD_DEFINITION.COMMANDS.NEW_LINE_SET_INDENTx_SAVE);
                }
            }
            else if (sElementName.Equals("etymB"))
            {
                if (addCommands)
                {
                    // etymB also counts toward nEtymCount, so ff inside it is italic as well.
                    nEtymCount++;
                    cmdList.Add(OXFORD_DEFINITION.COMMANDS.NEW_LINE);
                    cmdList.Add(OXFORD_DEFINITION.COMMANDS.NEW_LINE_SET_INDENT02_RESTORE);
                }
            }
            else if (sElementName.Equals("ex"))
            {
                // The flag survives until this check: ex returns early in both passes, so neither
                // pass clears it. Example: "</ex><ex>" appends SET_BOLD_0 during the second pass
                // of the new ex.
                if (bJustProcessedEx)
                    if (addCommands)
                        cmdList.Add(OXFORD_DEFINITION.COMMANDS.SET_BOLD_0);

                displayHint.crTextColor = Color.Red;
                displayHint.displayStyle = OXFORD_DEFINITION.DISPLAY_STYLE_TAG.EXAMPLE;
                return;
            }
            else if (sElementName.Equals("ff"))
            {
                // The count changes only for etym and etymB, so both passes choose the same style
                // here.
                if (nEtymCount > 0)
                    displayHint.displayStyle = OXFORD_DEFINITION.DISPLAY_STYLE_TAG.ITALIC;
                else
                    displayHint.displayStyle = OXFORD_DEFINITION.DISPLAY_STYLE_TAG.BOLD;
                return;
            }
            else if (sElementName.Equals("quote") || sElementName.Equals("hwtrans")
                   || sElementName.Equals("trans"))
            {
                if (addCommands) cmdList.Add(OXFORD_DEFINITION.COMMANDS.INDENT_QUOTE);
            }
            else if (sElementName.Equals("iG"))
            {
                // The close tag for iG adds NEW_LINE_SET_INDENT14.
                if (addCommands) cmdList.Add(OXFORD_DEFINITION.COMMANDS.INDENT_IG);
                displayHint.crTextColor = Color.Black;
            }
            else if (sElementName.Equals("pvB"))
            {
                if (addCommands)
                {
                    cmdList.Add(OXFORD_DEFINITION.COMMANDS.NEW_LINE);
                    cmdList.Add(OXFORD_DEFINITION.COMMANDS.INDENT_PARA_RUNIN);
                }
                displayHint.crTextColor = Color.Green;
            }
            else if (sElementName.Equals("phrB"))
            {
                if (addCommands)
                {
                    cmdList.Add(OXFORD_DEFINITION.COMMANDS.NEW_LINE);
                    cmdList.Add(OXFORD_DEFINITION.COMMANDS.INDENT_PARA_SENSE);
                }
                displayHint.crTextColor = Color.Green;

            }
            else if (sElementName.Equals("sc"))
            {
                // The only tag that sets smallCaps; its close tag appends SMALLCAPITALS_OFF.
                displayHint.smallCaps = true;
            }
            else if (sElementName.Equals("sense"))
            {
                if (addCommands)
                    cmdList.Add(OXFORD_DEFINITION.COMMANDS.ENUMERATE_OL_DIGIT);
            }
            else if (sElementName.Equals("sub"))
            {
                // handle subscript letters.
                if (addCommands)
                    cmdList.Add(OXFORD_DEFINITION.COMMANDS.NEW_LINE);
            }
            else if (sElementName.Equals("xref"))
            {
                // HTTP follows the style commands; BuildElementList then records the attribute
                // value and lowers Hyperlink.
                if (addCommands)
                {
                    cmdList.Add(OXFORD_DEFINITION.COMMANDS.HTTP);
                    Hyperlink = true;
                }
                displayHint.displayStyle = OXFORD_DEFINITION.DISPLAY_STYLE_TAG.NORMAL;

            }
            else if (sElementName.Equals("x"))
            {
                // <x> elements are cross references to other headwords. This are
                // currently not implemnented as links (emphasized) but this may
                // be changed at a later point in time.
                displayHint.displayStyle = 5;
                return;
            }
            else if (sElementName.Equals("ps") || sElementName.Equals("syn")
                || sElementName.Equals("subjLabel"))
            {
                // These names fall through to the oawt block, where ps also gets a NEW_LINE at its
                // close.
                displayHint.crTextColor = Color.Red;
            }
            else if (sElementName.Equals("url"))
            {
                displayHint.crTextColor = Color.Blue;
                displayHint.displayStyle = OXFORD_DEFINITION.DISPLAY_STYLE_TAG.NORMAL;
            }
            else if (sElementName.Equals("bu"))
            {
                displayHint.displayStyle = OXFORD_DEFINITION.DISPLAY_STYLE_TAG.BOLD_UNDERLINE;
            }

            // AWT
            if (isRefTitle("oawt"))
            {
                // Only names that matched no returning branch above get here, and these rules add
                // to whatever that branch already did.
                if (sElementName.Equals("si") || sElementName.Equals("ax"))
                {
                    displayHint.displayStyle = OXFORD_DEFINITION.DISPLAY_STYLE_TAG.NORMAL;
                }
                else if (sElementName.Equals("li"))
                {
                    if (addCommands) cmdList.Add(OXFORD_DEFINITION.COMMANDS.NEW_LINE);
                    displayHint.displayStyle = OXFORD_DEFINITION.DISPLAY_STYLE_TAG.NORMAL;
                }
                else if (sElementName.Equals("p"))
                {
                    if (addCommands) cmdList.Add(OXFORD_DEFINITION.COMMANDS.NEW_LINE);
                }
                else if (sElementName.Equals("body"))
                {
                    if (addCommands)
                    {
                        cmdList.Add(OXFORD_DEFINITION.COMMANDS.NEW_LINE);
                        cmdList.Add(OXFORD_DEFINITION.COMMANDS.NEW_LINE_AFTER);
                    }
                }
                else if (sElementName.Equals("head"))
                {
                    if (addCommands)
                    {
                        // showHeadContents may still hold a value from an earlier call. HIDDEN is
                        // set only in the second pass, after this tag's style commands have
                        // already been appended.
                        if (showHeadContents)
                            cmdList.Add(OXFORD_DEFINITION.COMMANDS.NEW_LINE);
                        else
                            displayHint.displayStyle = OXFORD_DEFINITION.DISPLAY_STYLE_TAG.HIDDEN;
                    }
                }
                else if (sElementName.Equals("specialFeature"))
                {
                    // Any other value leaves the hint and showHeadContents unchanged.
                    string strSF = strSGMLText.Substring(attribValue.ndxStart,
                        attribValue.Width);
                    if (strSF.Equals("awkward_synonyms"))
                    {
                        if (addCommands)
                        {
                            cmdList.Add(OXFORD_DEFINITION.COMMANDS.NEW_LINE);
                            cmdList.Add(OXFORD_DEFINITION.COMMANDS.AWT_SPECIAL_FEATURE_AWKWARD_SYNONYMS);
                            showHeadContents = false;
                        }
                        displayHint.crTextColor = Color.Green;
                    }
                    else
                        if (strSF.Equals("usage_notes"))
                        {
                            if (addCommands)
                            {
                                cmdList.Add(OXFORD_DEFINITION.COMMANDS.NEW_LINE);
                                cmdList.Add(OXFORD_DEFINITION.COMMANDS.AWT_SPECIAL_FEATURE_USAGE_NOTES);
                                showHeadContents = false;
                            }
                            displayHint.crTextColor = Color.Green;
                        }
                        else
                            if (strSF.Equals("confusables"))
                            {
                                if (addCommands)
                                {
                                    cmdList.Add(OXFORD_DEFINITION.COMMANDS.NEW_LINE);
                                    cmdList.Add(OXFORD_DEFINITION.COMMANDS.AWT_SPECIAL_FEATURE_CONFUSABLES);
                                    // Only confusables shows head contents; the other two special
                                    // features hide them.
                                    showHeadContents = true;
                                }
                                displayHint.crTextColor = Color.Green;
                            }
                }
                else if (sElementName.Equals("item"))
                {
                    if (addCommands) cmdList.Add(OXFORD_DEFINITION.COMMANDS.NEW_LINE);
                }
                else if (sElementName.Equals("lhw"))
                {
                    if (addCommands)
                    {
                        cmdList.Add(OXFORD_DEFINITION.COMMANDS.NEW_LINE);
                        cmdList.Add(OXFORD_DEFINITION.COMMANDS.AWT_LIST_HEADWORD);
                    }
                    displayHint.crTextColor = Color.Green;
                    displayHint.displayStyle = OXFORD_DEFINITION.DISPLAY_STYLE_TAG.BOLD;
                }
                else if (sElementName.Equals("listings"))
                {
                    if (addCommands)
                    {
                        if (lh_forceNewLine)
                            cmdList.Add(OXFORD_DEFINITION.COMMANDS.NEW_LINE);
                        else
                            lh_forceNewLine = true;
                    }
                    displayHint.displayStyle = OXFORD_DEFINITION.DISPLAY_STYLE_TAG.BOLD;
                }
                else if (sElementName.Equals("cs"))
                {
                    displayHint.displayStyle = OXFORD_DEFINITION.DISPLAY_STYLE_TAG.BOLD;
                }
                else if (sElementName.Equals("synG"))
                {
                    if (addCommands) cmdList.Add(OXFORD_DEFINITION.COMMANDS.NEW_LINE);
                }
            }

            // Reached in both passes by branches that do not return, so such a tag clears the flag
            // before its second pass.
            bJustProcessedEx = false;
        }

        /// <summary>
        /// Reads one piece at parsingContext.ndxStart, returns its type, sets the spans and moves
        /// parsingContext.ndxStart past the piece. Only spaces count as white space. An open tag
        /// records at most one name=value attribute and skips anything else up to '&gt;'. ET_ERROR
        /// comes from a close tag without '&gt;', an attribute without '=', or a value or tag that
        /// reaches the last index.
        /// </summary>
        private int GetNextElement(string strSGMLText,
            SubString parsingContext,
            SubString element,
            SubString attribName,
            SubString attribValue)
        {
            Boolean bQuoted = false;
            int i = parsingContext.ndxStart;
            char c = strSGMLText[i];

            if (c == '<')
            {
                i++;

                // A '<' whose name would start at or after the last index is treated as end of
                // text, so a trailing '<' gives no element.
                i = SkipWhiteSpace(strSGMLText, i);

                //Check for last character of file, and abort if found
                if (i >= parsingContext.ndxEnd)
                    return ET_ENDOFFILE;

                c = strSGMLText[i];

                if (c == '/')
                {
                    i++;

                    i = SkipWhiteSpace(strSGMLText, i);

                    element.ndxStart = i;

                    i = SkipIdentifier(strSGMLText, i);

                    // The name ends one past its last letter or digit; for "</sense>" at index 0
                    // the name spans 2 to 7.
                    element.ndxEnd = i;

                    i = SkipWhiteSpace(strSGMLText, i);

                    // Anything else after the name, such as an attribute on a close tag, is an
                    // error.
                    if (strSGMLText[i] != '>') return ET_ERROR;

                    parsingContext.ndxStart = ++i;

                    return (ET_CLOSETAG);

                }
                else
                {
                    i = SkipWhiteSpace(strSGMLText, i);

                    element.ndxStart = i;

                    i = SkipIdentifier(strSGMLText, i);

                    element.ndxEnd = i;

                    i = SkipWhiteSpace(strSGMLText, i);

                    c = strSGMLText[i];

                    if (c == '>')
                    {
                        // With no attribute, the value span starts and ends at the '>'.
                        attribValue.ndxStart = attribValue.ndxEnd = i;
                        parsingContext.ndxStart = ++i;
                        return (ET_OPENTAG);
                    }
                    else
                    {
                        // The attribute name is recorded, but nothing in this class reads it.
                        attribName.ndxStart = i;

                        i = SkipIdentifier(strSGMLText, i);

                        attribName.ndxEnd = i;

                        i = SkipWhiteSpace(strSGMLText, i);

                        // A space before '=' is accepted, but a tab there is an error, since only
                        // spaces are skipped.
                        if (strSGMLText[i] != '=') return ET_ERROR;

                        i = SkipWhiteSpace(strSGMLText, i + 1);

                        bQuoted = false;

                        // A quoted value spans from after the opening quote to the closing quote,
                        // so ref="12" gives 12.
                        if (strSGMLText[i] == '"')
                        {
                            i++;
                            bQuoted = true;
                        }

                        attribValue.ndxStart = i;

                        if (bQuoted)
                        {
                            while ((strSGMLText[i] != '"') &&
                                (i < parsingContext.ndxEnd))
                            {
                                i++;
                            }
                        }
                        else
                        {
                            c = strSGMLText[i];

                            while ((c != '>') && (c != ' ') &&
                                (i < parsingContext.ndxEnd))
                            {
                                i++;
                                c = strSGMLText[i];
                            }
                        }

                        if (i >= parsingContext.ndxEnd) return ET_ERROR;

                        attribValue.ndxEnd = i;

                        // Everything between the value and '>', such as the closing quote or
                        // further attributes, is skipped.
                        while ((strSGMLText[i] != '>') &&
                            (i < parsingContext.ndxEnd))
                        {
                            i++;
                        }

                        if (i >= parsingContext.ndxEnd) return ET_ERROR;

                        i++;

                        parsingContext.ndxStart = i;

                        return ET_OPENTAG;
                    }
                }
            }
            else
            {
                //If there is not '<' then we have found text
                // It is okay to print just this text because the closing tag
                // is assumed to generate a '/' that causes a line break
                element.ndxStart = i;

                // Scans to the next '<' without going past the last index. A '<' followed by a
                // space is stepped over so it stays in the text, so "A r< B" in <b>A r< B</b> is
                // one span.
                while ((strSGMLText[i] != '<') && (i < parsingContext.ndxEnd))
                {
                    i++;

                    // Special situation: <b>A r< B</b>
                    if ((strSGMLText[i] == '<') && (strSGMLText[i + 1] == ' '))
                        i++;
                }

                // the last character of the text ends it
                if (i == parsingContext.ndxEnd && strSGMLText[i] != '<')
                    i++;

                // When text runs to the last character, i was moved one past it. The span then
                // includes that character and parsingContext.ndxStart passes ndxEnd, which ends
                // the loop. For "ab" (last index 1) the span is 0 to 2.
                element.ndxEnd = i;

                // Remember position to go from
                parsingContext.ndxStart = i;

                return ET_TEXT;
            }
        }

        /// <summary>
        /// Returns the first index at or after ndx that is not an ASCII letter or digit, or the
        /// string length if the name runs to the end, so a '-' or '_' ends a name. If ndx is
        /// already out of range, the exception is caught, the whole text is logged as a warning,
        /// and ndx comes back unchanged.
        /// </summary>
        private int SkipIdentifier(string strSGMLText, int ndx)
        {
            try
            {
                int nLen = strSGMLText.Length - 1;
                char c = strSGMLText[ndx];

                while ((c >= 'a' && c <= 'z') ||
                       (c >= 'A' && c <= 'Z') ||
                       (c >= '0' && c <= '9'))
                {
                    ndx++;

                    if (ndx > nLen) break;

                    c = strSGMLText[ndx];
                }
            }
            catch
            {
                Logger.global.log(Level.WARNING, "SkipIdentifier({0}) failed", strSGMLText);
            }

            return ndx;
        }

        /// <summary>
        /// Returns the first index at or after ndx that is not a space, or the length if spaces run
        /// to the end; tabs and line breaks are not skipped. An out-of-range ndx is caught and
        /// logged the same way.
        /// </summary>
        private int SkipWhiteSpace(string strSGMLText, int ndx)
        {
            try
            {
                int nLen = strSGMLText.Length - 1;
                while (strSGMLText[ndx] == ' ')
                {
                    ndx++;
                    if (ndx > nLen) break;
                }
            }
            catch
            {
                Logger.global.log(Level.WARNING, "SkipWhiteSpace({0}) failed", strSGMLText);
            }

            return ndx;
        }

        /// <summary>
        /// Expands entity names to characters with a fixed series of Replace calls, each replacing
        /// every occurrence; names not listed stay as written. Matching is case-sensitive, so
        /// &amp;Delta; and &amp;delta; give different characters. The steps run in order, so text
        /// produced by one step can be matched only by later steps.
        /// </summary>
        static public string DecodeString(string strA)
        {
            StringBuilder sb = new StringBuilder(strA);

            // Returns a copy of this string with all instances of the specified from
            // character replaced with the specified to character.
            sb = sb.Replace((char)(0x03A9), (char)(9679));

            sb = sb.Replace("&natur;", ((char)(0xfee7)).ToString());
            sb = sb.Replace("&flat;", ((char)(0xfeea)).ToString());
            sb = sb.Replace("&dsharp;", ((char)(0xfee9)).ToString());
            sb = sb.Replace("&pauseo;", ((char)(0xfee4)).ToString());
            sb = sb.Replace("&prtl;", ((char)(8706)).ToString());
            // Only the few numeric references listed here are handled; any other &#x form stays as
            // written.
            sb = sb.Replace("&#x00EA;", ((char)(234)).ToString());//'ê
            sb = sb.Replace("&#x00E8;", ((char)(232)).ToString());//'è
            sb = sb.Replace("&#x2013;", "-");
            sb = sb.Replace("&#x2018;", ((char)(8216)).ToString());
            sb = sb.Replace("&#x2019;", ((char)(8217)).ToString());

            sb = sb.Replace("&acaron;", ((char)(0xfeef)).ToString());
            sb = sb.Replace("&auml;", ((char)(0xe4)).ToString());
            sb = sb.Replace("&glottalstop;", ((char)(0x0B4)).ToString());

            sb = sb.Replace("&amacracute;", ((char)(0xfefa)).ToString());
            sb = sb.Replace("&abreve;", ((char)(0x0103)).ToString());
            sb = sb.Replace("&aeligacu;", ((char)(0x01fd)).ToString());


            sb = sb.Replace("&aemacr;", ((char)(0xfef4)).ToString());
            sb = sb.Replace("&amactilde;", ((char)(0xfee6)).ToString());
            sb = sb.Replace("&alpha;", ((char)(0x03B1)).ToString());
            sb = sb.Replace("&amacr;", ((char)(0x0101)).ToString());
            sb = sb.Replace("&asp;", "'");
            sb = sb.Replace("&b3;", "H" + ((char)(0x00B3)).ToString());
            sb = sb.Replace("&basee;", ((char)(0x005e)).ToString());
            sb = sb.Replace("&cturn;", ((char)(0xfefc)).ToString());
            sb = sb.Replace("&cbreve;", ((char)(0xfeeb)).ToString());

            sb = sb.Replace("&beta;", ((char)(0x03B2)).ToString());
            sb = sb.Replace("&ayin;", ((char)(0x05e2)).ToString());
            sb = sb.Replace("&breve;", ((char)(0x02d8)).ToString());
            sb = sb.Replace("&cacute;", ((char)(0x0107)).ToString());

            sb = sb.Replace("&caron;", ((char)(0x02c7)).ToString());
            sb = sb.Replace("&Ccaron;", ((char)(0x010c)).ToString());
            sb = sb.Replace("&ccaron;", ((char)(0x010d)).ToString());

            sb = sb.Replace("&chi;", ((char)(0x03C7)).ToString());
            sb = sb.Replace("&Delta;", ((char)(0x0394)).ToString());
            sb = sb.Replace("&delta;", ((char)(0x03B4)).ToString());
            sb = sb.Replace("&ddotu;", ((char)(0x1e0d)).ToString());
            sb = sb.Replace("&diams;", ((char)(0x25CA)).ToString());
            sb = sb.Replace("&ebreve;", ((char)(0x0115)).ToString());
            sb = sb.Replace("&ecaron;", ((char)(0x011b)).ToString());
            sb = sb.Replace("&Emacr;", ((char)(0x0112)).ToString());
            sb = sb.Replace("&emacr;", ((char)(0x0113)).ToString());
            sb = sb.Replace("&epsilon;", ((char)(0x03B5)).ToString());
            sb = sb.Replace("&eta;", ((char)(0x03b7)).ToString());
            sb = sb.Replace("&etilde;", ((char)(0x1ebd)).ToString());
            sb = sb.Replace("&eogon;", ((char)(0x0119)).ToString());
            sb = sb.Replace("&euro;", ((char)(0x20ac)).ToString());
            sb = sb.Replace("&yogh;", "3");
            sb = sb.Replace("&digamma;", "F");
            sb = sb.Replace("&Gamma;", ((char)(0x0393)).ToString());
            sb = sb.Replace("&gamma;", ((char)(0x03b3)).ToString());
            sb = sb.Replace("&gbreve;", ((char)(0x011f)).ToString());
            sb = sb.Replace("&ghacek;", ((char)(0x01e7)).ToString());
            sb = sb.Replace("&gcirc;", ((char)(0x011d)).ToString());
            sb = sb.Replace("&gdot;", ((char)(0x0121)).ToString());
            sb = sb.Replace("&gdotu;", ((char)(0xfef6)).ToString());
            sb = sb.Replace("&gmacr;", ((char)(0x1e21)).ToString());
            // &hairsp; is removed rather than replaced.
            sb = sb.Replace("&hairsp;", string.Empty);
            sb = sb.Replace("&Hdotu;", ((char)(0x1e24)).ToString());
            sb = sb.Replace("&assyrH;", ((char)(0x1e24)).ToString());
            sb = sb.Replace("&hdotu;", ((char)(0x1e25)).ToString());
            sb = sb.Replace("&ibar;", ((char)(0xfee8)).ToString());
            sb = sb.Replace("&ibreve;", ((char)(0x012d)).ToString());
            sb = sb.Replace("&ihacek;", ((char)(0xfef0)).ToString());
            sb = sb.Replace("&Imacr;", ((char)(0x012a)).ToString());
            sb = sb.Replace("&imacr;", ((char)(0x012b)).ToString());
            sb = sb.Replace("&iota;", ((char)(0x03b9)).ToString());
            sb = sb.Replace("&infin;", ((char)(0x221E)).ToString());
            sb = sb.Replace("&inodot;", ((char)(0x0131)).ToString());
            sb = sb.Replace("&insert;", "^");
            // &handf; and &esh; give the same character, as do &Hdotu; and &assyrH; above.
            sb = sb.Replace("&handf;", ((char)(0x222B)).ToString());
            sb = sb.Replace("&esh;", ((char)(0x222B)).ToString());
            sb = sb.Replace("&itilde;", ((char)(0x0129)).ToString());
            sb = sb.Replace("&kappa;", ((char)(0x03ba)).ToString());
            sb = sb.Replace("&kdotu;", ((char)(0x1e33)).ToString());
            sb = sb.Replace("&Lambda;", ((char)(0x039b)).ToString());
            sb = sb.Replace("&lambda;", ((char)(0x03bb)).ToString());
            sb = sb.Replace("&Lstrok;", ((char)(0x0141)).ToString());
            sb = sb.Replace("&lstrok;", ((char)(0x0142)).ToString());
            sb = sb.Replace("&ldotu;", ((char)(0x1e37)).ToString());
            sb = sb.Replace("&mbreve;", ((char)(0xfeed)).ToString());
            sb = sb.Replace("&mdot;", ((char)(0x1e41)).ToString());
            sb = sb.Replace("&mdotu;", ((char)(0x1e43)).ToString());
            sb = sb.Replace("&nacute;", ((char)(0x0144)).ToString());
            sb = sb.Replace("&ncaron;", ((char)(0x0148)).ToString());
            sb = sb.Replace("&ndotu;", ((char)(0x1e47)).ToString());
            sb = sb.Replace("&ndot;", ((char)(0x1e45)).ToString());
            sb = sb.Replace("&nu;", ((char)(0x03bd)).ToString());
            sb = sb.Replace("&agma;", ((char)(0x014b)).ToString());
            sb = sb.Replace("&oobreve;", ((char)(0xfef9)).ToString());
            sb = sb.Replace("&oomacr;", ((char)(0xfef7)).ToString());
            sb = sb.Replace("&omacr;", ((char)(0x014d)).ToString());
            sb = sb.Replace("&omacracute;", ((char)(0x1e53)).ToString());
            sb = sb.Replace("&obreve;", ((char)(0x014f)).ToString());
            sb = sb.Replace("&ohacek;", ((char)(0xfef1)).ToString());
            sb = sb.Replace("&ocirc;", ((char)(0x00f4)).ToString());
            sb = sb.Replace("&ohook;", ((char)(0x01eb)).ToString());
            sb = sb.Replace("&Omega;", ((char)(0x03a9)).ToString());
            sb = sb.Replace("&Phi;", ((char)(0x03a6)).ToString());
            sb = sb.Replace("&phi;", ((char)(0x03c6)).ToString());
            sb = sb.Replace("&Pi;", ((char)(0x03a0)).ToString());
            sb = sb.Replace("&pi;", ((char)(0x03c0)).ToString());
            sb = sb.Replace("&Psi;", ((char)(0x03a8)).ToString());
            sb = sb.Replace("&psi;", ((char)(0x03c8)).ToString());
            sb = sb.Replace("&pmacr;", ((char)(0xfef5)).ToString());
            sb = sb.Replace("&omega;", ((char)(0x03c9)).ToString());
            sb = sb.Replace("&rho;", ((char)(0x03c1)).ToString());

            sb = sb.Replace("&rcaron;", ((char)(0x0159)).ToString());
            sb = sb.Replace("&rdot;", ((char)(0x1e59)).ToString());
            sb = sb.Replace("&rdotu;", ((char)(0x1e5b)).ToString());
            sb = sb.Replace("&schwa;", ((char)(0x0259)).ToString());
            sb = sb.Replace("&Sacute;", ((char)(0x015a)).ToString());
            sb = sb.Replace("&sacute;", ((char)(0x015b)).ToString());
            sb = sb.Replace("&sbreve;", ((char)(0xfeec)).ToString());
            sb = sb.Replace("&scedil;", ((char)(0x015f)).ToString());
            sb = sb.Replace("&Sdotu;", ((char)(0x1e62)).ToString());
            sb = sb.Replace("&sdotu;", ((char)(0x1e63)).ToString());
            sb = sb.Replace("&Sigma;", ((char)(0x03a3)).ToString());
            sb = sb.Replace("&sigma;", ((char)(0x03c3)).ToString());
            sb = sb.Replace("&sharp;", "#");
            sb = sb.Replace("&tilde;", "~");
            sb = sb.Replace("&Tcedil;", ((char)(0x0162)).ToString());
            sb = sb.Replace("&tcedil;", ((char)(0x0163)).ToString());
            sb = sb.Replace("&tdotu;", ((char)(0x1e6d)).ToString());
            sb = sb.Replace("&tau;", ((char)(0x03c4)).ToString());
            sb = sb.Replace("&Theta;", ((char)(0x0398)).ToString());
            sb = sb.Replace("&theta;", ((char)(0x03b8)).ToString());
            sb = sb.Replace("&voicedth;", "TH");
            sb = sb.Replace("&unvoicedth;", ((char)(0xfef2)).ToString());
            sb = sb.Replace("&tsigma;", "V");
            sb = sb.Replace("&stress1;", "'");
            sb = sb.Replace("&stress2;", ((char)(0xfef8)).ToString());
            sb = sb.Replace("&Udotu;", ((char)(0x1ee4)).ToString());
            sb = sb.Replace("&ubreve;", ((char)(0x016d)).ToString());
            sb = sb.Replace("&uhacek;", ((char)(0xfeee)).ToString());
            sb = sb.Replace("&umacr;", ((char)(0x016b)).ToString());

            sb = sb.Replace("&uring;", ((char)(0x016f)).ToString());
            sb = sb.Replace("&utilde;", ((char)(0x0169)).ToString());
            sb = sb.Replace("&upsilon;", ((char)(0x03c5)).ToString());
            sb = sb.Replace("&Xi;", ((char)(0x039e)).ToString());
            sb = sb.Replace("&xi;", ((char)(0x03be)).ToString());

            sb = sb.Replace("&ymacr;", ((char)(0xfef3)).ToString());
            sb = sb.Replace("&ycirc;", ((char)(0x0177)).ToString());
            sb = sb.Replace("&zeta;", ((char)(0x03b6)).ToString());

            sb = sb.Replace("&zacute;", ((char)(0x017a)).ToString());
            sb = sb.Replace("&zdot;", ((char)(0x017c)).ToString());
            sb = sb.Replace("&zdotu;", ((char)(0x1e93)).ToString());
            sb = sb.Replace("&zcaron;", ((char)(0x017e)).ToString());

            // One character serves &check;, &sqrt; and &sqrt2;. The trailing semicolon keeps
            // &sqrt; from matching inside &sqrt2;.
            string strSquare = ((char)(0x221A)).ToString();

            sb = sb.Replace("&check;", strSquare);
            sb = sb.Replace("&sqrt;", strSquare);
            sb = sb.Replace("&sqrt2;", strSquare);
            sb = sb.Replace("&neq;", ((char)(0x2260)).ToString());
            sb = sb.Replace("&trli;", "||");
            sb = sb.Replace("&udtr;", ((char)(0xfee5)).ToString());
            // Runs last, so an escaped entity stays literal: "&amp;alpha;" becomes "&alpha;" and
            // is not expanded, because the &alpha; step has already run.
            sb = sb.Replace("&amp;", "&");

            return sb.ToString();
        }
    }
    #endregion

}
