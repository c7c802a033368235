/*
 * Shows a parsed dictionary or thesaurus definition as a scrollable, owner-drawn control.
 * SetDefinition passes the text to the SGML parser. RenderControl then replays the parser's
 * command list and string list as a small state machine, turning style, colour, indent and symbol
 * commands into rendering-engine calls. Scrolling works by sizing a one-pixel-wide panel to the
 * full rendered height. OnPaint re-measures that height only when the client width changes.
 */
namespace Answers.Controls
{
	using System;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.Windows.Forms;

	using FENBENIXShared.Interfaces;
	using FENBENIXShared.Miscellaneous;
	using Answers.Data;
	using Answers.Data.SGMLParser;

	public class DictionaryDefinitionControl : UserControl, ISupportTabbing
	{
		private System.ComponentModel.Container components = null;

		public Data.SGMLParser.SGMLParser Parser = new Data.SGMLParser.SGMLParser();
		protected Data.DefinitionRenderingEngine Engine = new Data.DefinitionRenderingEngine();
		protected FENBENIXShared.Miscellaneous.DBGraphics memGraphics = new FENBENIXShared.Miscellaneous.DBGraphics();
		protected bool NewWord;
		protected System.Windows.Forms.Panel hiddenPanel = new System.Windows.Forms.Panel();
		/// <summary>
		/// When its width is positive, it replaces the client rectangle as the page for full-height
		/// renders; otherwise the client rectangle is used.
		/// </summary>
		public System.Drawing.Rectangle InitialRenderRectangle = new Rectangle();
		/// <summary>
		/// Chooses the empty-content message, the parser's dictionary key, and whether string runs
		/// are trimmed and joined with single spaces.
		/// </summary>
		protected bool Thesaurus;

		public DictionaryDefinitionControl()
		{
			InitializeComponent();
			hiddenPanel.Location = new System.Drawing.Point( 0, 0 );
			hiddenPanel.Size = new System.Drawing.Size( 1, 0 );
			this.Controls.Add(hiddenPanel);
			this.AutoScroll = true;
		}

		/// <summary>
		/// Left empty so the background is not erased separately; OnPaint fills the whole client
		/// area white itself.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			//Set up the buffer
			memGraphics.CreateDoubleBuffer(e.Graphics, this.ClientRectangle.Width, this.ClientRectangle.Height);

			//Set up the containing graphics object
			Graphics g = e.Graphics;
			// When the buffer cannot be used, drawing goes straight to the screen Graphics and the
			// final copy is skipped.
			if (memGraphics.CanDoubleBuffer())
			{
				g = memGraphics.g;
			}

			g.FillRectangle(Constants.WhiteBrush, 0, 0, this.ClientRectangle.Width, this.ClientRectangle.Height);

			// With no parsed commands, a red message chosen by Thesaurus is drawn centred, 10
			// pixels below the top.
			if (Parser.cmdList == null || Parser.cmdList.Count == 0)
			{
				string message = null;
				if (Thesaurus)
				{
					message = Strings.NotAvailableInThesaurus;
				}
				else
				{
					message = Strings.NotAvailableInDictionary;
				}

				StringFormat format = new StringFormat();
				format.Alignment = StringAlignment.Center;
				Rectangle temp = this.ClientRectangle;
				temp.Y += 10;
				g.DrawString(message, Constants.FontTallBold, Constants.RedBrush, temp, format);
				format.Dispose();
			}
			else
			{
				// At the same width as the last measurement, only the visible part is drawn; a new
				// width triggers a full render to measure the height again.
				if (this.ClientRectangle.Width == this.hiddenPanelWidth)
				{
					RenderControl(g, false);
				}
				else
				{
					this.hiddenPanelWidth = this.ClientRectangle.Width;
					// AutoScrollPosition.Y is zero or negative, so subtracting it adds the
					// scrolled-off distance; e.g. an end position of 500 while scrolled to -300
					// gives a panel height of 800.
					this.hiddenPanel.Size = new Size(1, this.RenderControl(g, true) - this.AutoScrollPosition.Y);
				}
			}

			//Copy buffer to the screen
			if (memGraphics.CanDoubleBuffer())
			{
				memGraphics.Render(e.Graphics);
			}
		}
		protected int hiddenPanelWidth;

		/// <summary>
		/// Replays the command list through the engine and returns the engine's final CurY. When
		/// bRenderEntireContents is false, it stops once drawing passes the client bottom. When it
		/// is true, it runs to the end so the result can size the scroll panel.
		/// </summary>
		protected int RenderControl(Graphics g, bool bRenderEntireContents)
		{
			this.Engine.Initialize(g);
			this.Engine.XMargin = 2;
			Rectangle r = this.ClientRectangle;
			if (bRenderEntireContents && this.InitialRenderRectangle.Width > 0)
			{
				r = this.InitialRenderRectangle;
			}
			this.Engine.SetNewPage(r, true, 8, this.AutoScrollPosition.Y);

			string message = String.Empty;
			// State carried between commands: qNumber is the next list number, count is the index
			// of the next stringList entry, and the flags apply to the runs that follow.
			int qNumber = 1;
			int count = 0;
			int indentLevel = -1;
			int curStyle = OXFORD_DEFINITION.DISPLAY_STYLE_TAG.ROMAN;
			bool capFlag = false;
			bool newLineFlag = false;
			bool phoneticFlag = false;
			bool hidden = false;

			for(int i = 0; i < Parser.cmdList.Count; i++)
			{
				if (this.Engine.CurY > this.ClientRectangle.Bottom && !bRenderEntireContents)
				{
					break;
				}
				int cmd = Parser.cmdList[i];
				switch(cmd)
				{
					// Hidden suppresses drawing only; hidden runs still advance count and still
					// honour a pending new line.
					case OXFORD_DEFINITION.DISPLAY_STYLE_TAG.HIDDEN:
						hidden = true;
						break;
					case OXFORD_DEFINITION.DISPLAY_STYLE_TAG.NORMAL:
						hidden = false;
						break;
					case 0:
						curStyle = cmd;
						break;
					case OXFORD_DEFINITION.DISPLAY_STYLE_TAG.ROMAN:
						curStyle = cmd;
						break;
					case OXFORD_DEFINITION.DISPLAY_STYLE_TAG.ITALIC:
						curStyle = cmd;
						break;
					case OXFORD_DEFINITION.DISPLAY_STYLE_TAG.BOLD:
						curStyle = cmd;
						break;
					case 4:
						curStyle = cmd;
						break;
					case 5:
						curStyle = cmd;
						break;
					case OXFORD_DEFINITION.DISPLAY_STYLE_TAG.BOLD_UNDERLINE:
						curStyle = cmd;
						break;
					case OXFORD_DEFINITION.DISPLAY_STYLE_TAG.ITALIC_COPY:

						// Starts phonetic text: later runs pass through DecodePronunciation in
						// roman style until command 33 clears the flag.
						phoneticFlag = true;
						curStyle = OXFORD_DEFINITION.DISPLAY_STYLE_TAG.ROMAN;
						break;
					case 33:

						phoneticFlag = false;
						break;
					case OXFORD_DEFINITION.COMMANDS.ENUMERATE_OL_LOWERCASE:
						qNumber = 1;
						break;
					case OXFORD_DEFINITION.COMMANDS.INDENT_FIRST_LEVEL:
						indentLevel++;
						break;	
					case 35:
						indentLevel--;
						break;	
					case OXFORD_DEFINITION.COMMANDS.STRING_TRUNK: 
					{
						// The Nth STRING_TRUNK command takes stringList[N], so count must advance
						// on every trunk, drawn or not, to stay in step with the parser.
						Data.SGMLParser.SubString strTrunk = Parser.stringList[count];
						count++;
						message = this.Parser.SGMLText.Substring(strTrunk.ndxStart, strTrunk.Width);

						if (!this.Thesaurus)
						{
							// Outside the thesaurus, trailing whitespace is cut and one space
							// added, so "word  " becomes "word ".
							message = message.TrimEnd(null);
							message += " ";
						}

						if (capFlag)
						{
							message = message.ToUpper();
						}

						if (phoneticFlag)
						{
							message = this.DecodePronunciation(message);
						}

						if (!hidden)
						{
							switch(curStyle)
							{
								case 0:
									this.Engine.DrawTallBold(message);
									break;
								case OXFORD_DEFINITION.DISPLAY_STYLE_TAG.ITALIC:
									this.Engine.DrawItalic(message);
									break;
								case OXFORD_DEFINITION.DISPLAY_STYLE_TAG.BOLD:
									this.Engine.DrawBold(message);
									break;
								case 5:
									this.Engine.DrawNormal(message);
									break;
								case OXFORD_DEFINITION.DISPLAY_STYLE_TAG.BOLD_UNDERLINE:
									this.Engine.DrawBoldUnderline(message);
									break;
								case 8:
									this.Engine.DrawNormalUnderline(message);
									break;
								default:
									this.Engine.DrawNormal(message);
									break;
							}
						}

						// Set by NEW_LINE_AFTER; after this one run, a full line and a half line
						// are forced, then the flag clears.
						if (newLineFlag)
						{
							this.Engine.ForceNewLine(false);
							this.Engine.ForceHalfLine(false);
							newLineFlag = false;
						}
					}
						break;
					case OXFORD_DEFINITION.COMMANDS.NEW_LINE_AFTER:
						newLineFlag = true;
						this.Engine.CurX = 2;
						break;
					case OXFORD_DEFINITION.COMMANDS.NEW_LINE_IF_NEEDED:
						this.Engine.ForceNewLine(true);
						break;
					case OXFORD_DEFINITION.COMMANDS.NEW_LINE:
						this.Engine.ForceNewLine(false);
						break;
					case OXFORD_DEFINITION.COMMANDS.NEW_LINE_BEFORE:
						this.Engine.ForceNewLine(true);
						// Breaks the line, draws a blue rule, and leaves half a line of space
						// before the next text.
						this.Engine.DrawLine(Color.Blue);
						this.Engine.ForceHalfLine(false);
						break;
					case OXFORD_DEFINITION.COMMANDS.ENUMERATE_OL_DIGIT:
						// Numbering restarts at 1 after ENUMERATE_OL_LOWERCASE; three digit
						// commands then draw 1, 2 and 3 in bold, each followed by a 5-pixel gap.
						message = qNumber.ToString();
						qNumber++;
						this.Engine.DrawBold(message);
						this.Engine.CurX += 5;
						break;
					case OXFORD_DEFINITION.COMMANDS.SET_BOLD_0: 
					{
						// Draws a black " | " separator, then restores the colour that was in use
						// before it.
						Color temp = this.Engine.TextColor;
						this.Engine.TextColor = Color.Black;
						this.Engine.DrawNormal(" | ");
						this.Engine.SetTextColor(temp);
					}
						break;
					case OXFORD_DEFINITION.COMMANDS.ENUMERATE_UL_ASCENDING_TYPE2:
						message = '•'.ToString();
						this.Engine.DrawNormal(message);
						break;
					case OXFORD_DEFINITION.COMMANDS.ENUMERATE_UL_ASCENDING_TYPE3:
						message = '▪'.ToString();
						this.Engine.DrawNormal(message);
						break;
					case OXFORD_DEFINITION.COMMANDS.AWT_LIST_HEADWORD:
						this.Engine.DrawNormal("* ");
						break;
					case OXFORD_DEFINITION.COMMANDS.BLACK:
						this.Engine.SetTextColor(Color.Black);
						break;
					case OXFORD_DEFINITION.COMMANDS.NAVY:
						this.Engine.SetTextColor(Color.Blue);
						break;
					case OXFORD_DEFINITION.COMMANDS.GREEN:
						this.Engine.SetTextColor(Color.DarkGreen);
						break;
					case OXFORD_DEFINITION.COMMANDS.MAROON:
						this.Engine.SetTextColor(Color.Red);
						break;
					case OXFORD_DEFINITION.COMMANDS.SMALLCAPITALS_ON:
						capFlag = true;
						break;
					case OXFORD_DEFINITION.COMMANDS.SMALLCAPITALS_OFF:
						capFlag = false;
						break;
					case OXFORD_DEFINITION.COMMANDS.NEW_LINE_SET_INDENT113:
						this.Engine.CurX = 0;
						break;
				}

				//Do any Symbol Substitutions
				if (cmd >= 50 && cmd <= 71)
				{
					// Runs after the main switch for each command from 50 to 71; values in that
					// range with no case below leave text empty and draw nothing.
					string text = string.Empty;
					switch(cmd)
					{
						case OXFORD_DEFINITION.COMMANDS.FORCE_WHITESPACE:
							text = " ";
							break;
						case OXFORD_DEFINITION.COMMANDS.INDENT_QUOTE:
							text = "'";
							break;
						case OXFORD_DEFINITION.COMMANDS.NEW_LINE_SET_INDENT14:
							text = ")";
							break;
						case 51:
							text = "]";
							break;
						case OXFORD_DEFINITION.COMMANDS.INDENT_IG:
							text = "(";
							break;
						case OXFORD_DEFINITION.COMMANDS.NEW_LINE_IF_NEEDED_SET_INDENT2:
							text = "[";
							break;
						case 56:
							text = "/";
							break;

						case OXFORD_DEFINITION.COMMANDS.NEW_LINE_SET_INDENT02_RESTORE:
							text = Strings.DashOrigin;
							break;
						case OXFORD_DEFINITION.COMMANDS.NEW_LINE_SET_INDENT1:
							text = Strings.DashDerivatives;
							break;
						case OXFORD_DEFINITION.COMMANDS.INDENT_PARA_RUNIN:
							text = Strings.PhrasalVerbs;
							break;
						case OXFORD_DEFINITION.COMMANDS.INDENT_PARA_SENSE:
							text = Strings.Phrases;
							break;
						case OXFORD_DEFINITION.COMMANDS.NEW_LINE_SET_INDENTx_SAVE:
							text = Strings.SquareOrigin;
							break;
						case OXFORD_DEFINITION.COMMANDS.INDENT_SECOND_LEVEL:
							text = Strings.Usage;
							break;

						default:
							break;
					}

					if (!hidden && text.Length > 0)
					{
						// Uses a shorter style mapping than string runs: styles without a case
						// here, underlined normal among them, draw as normal text.
						switch(curStyle)
						{
							case 0:
								this.Engine.DrawTallBold(text);
								break;
							case OXFORD_DEFINITION.DISPLAY_STYLE_TAG.ITALIC:
								this.Engine.DrawItalic(text);
								break;
							case OXFORD_DEFINITION.DISPLAY_STYLE_TAG.BOLD:
								this.Engine.DrawBold(text);
								break;
							case OXFORD_DEFINITION.DISPLAY_STYLE_TAG.BOLD_UNDERLINE:
								this.Engine.DrawBoldUnderline(text);
								break;
							default:
								this.Engine.DrawNormal(text);
								break;
						}
					}
				}

			}

			if (bRenderEntireContents)
			{
				this.Engine.ForceNewLine();
				this.Engine.ForceNewLine();
			}

			return this.Engine.CurY;
		}

		/// <summary>
		/// Measures the full content height outside a paint event, using a temporary control only
		/// to obtain a Graphics; layout still uses this control's rectangles.
		/// </summary>
		protected int CalcTotalHeight()
		{
			int retVal = 0;
			using(Control ControlHandle = new Control())
			{
				Graphics g = ControlHandle.CreateGraphics();
				retVal = RenderControl(g, true);
				g.Dispose();
			}
			return retVal;
		}

		/// <summary>
		/// Maps phonetic code letters and symbols to display characters by plain string
		/// replacement, applied in the order listed.
		/// </summary>
		public string DecodePronunciation(string strA)
		{
			System.Text.StringBuilder strB = new System.Text.StringBuilder(strA);
			// TH is swapped out first and restored last, so the later T replacement leaves it
			// intact; e.g. "TH" survives while a lone "T" is replaced.
			strB = strB.Replace("TH","<<th>>");
			strB = strB.Replace("J","ñ");
			strB = strB.Replace("n4", "ṇ");
			strB = strB.Replace("l4", "L");
			strB = strB.Replace("Q", "ﻻ");
			strB = strB.Replace("&","æ");
			strB = strB.Replace("\"","'");
			strB = strB.Replace("%","\u0082");
			strB = strB.Replace("@","ê");
			strB = strB.Replace("A","α");
			strB = strB.Replace("B","β");
			strB = strB.Replace("D","ð");
			strB = strB.Replace("G","γ");
			strB = strB.Replace("N","ŋ");
			strB = strB.Replace("O","ﻼ");
			strB = strB.Replace("S","∫");
			strB = strB.Replace("T","θ");
			strB = strB.Replace("V","Λ");
			strB = strB.Replace("Z","ζ");
			strB = strB.Replace("<<th>>","TH");
			return strB.ToString();
		}

		/// <summary>
		/// Sets the mode and the parser's dictionary key, parses def, scrolls to the top, then
		/// measures the full height. Recording the current width first lets the next OnPaint draw
		/// only the visible part.
		/// </summary>
		public void SetDefinition(String def, bool thesaurus)
		{
			this.Thesaurus = thesaurus;
			NewWord = true;
			Parser.dictionary = thesaurus ? "oawt" : "noad";
			Parser.BuildElementList(def);
			this.AutoScrollPosition = new System.Drawing.Point(0,0);
			this.hiddenPanelWidth = this.ClientRectangle.Width;
			this.hiddenPanel.Size = new Size(1, this.CalcTotalHeight());
		}

		/// <summary>
		/// Scrolls down half a client height and reports whether the position changed; at the
		/// bottom the value is clamped, so it returns false. The getter's Y is negative, hence
		/// Math.Abs before setting; e.g. height 200 at Y -100 sets 200, read back as -200.
		/// </summary>
		public bool MoveDown()
		{
			int oldValue;
			oldValue = this.AutoScrollPosition.Y;

			int newValue = Math.Abs(this.AutoScrollPosition.Y);
			newValue += (this.ClientRectangle.Height /2);
			this.AutoScrollPosition = new System.Drawing.Point(this.AutoScrollPosition.X, newValue);

			return (!(this.AutoScrollPosition.Y == oldValue));
		}

		public bool MoveUp()
		{
				// At the top, this returns false; otherwise it scrolls up half a client height and
				// returns true.
				if (this.AutoScrollPosition.Y != 0)
				{
					int newValue = Math.Abs(this.AutoScrollPosition.Y);
					newValue -= (this.ClientRectangle.Height /2);
					this.AutoScrollPosition = new System.Drawing.Point(this.AutoScrollPosition.X, newValue);
					return true;
				}
				return false;
		}

		public bool MoveLeft(bool bRocker)
		{
			return false;
		}

		public bool MoveRight(bool bRocker)
		{
			return false;
		}

		public bool Action()
		{
			return false;
		}

		public bool SetFocus()
		{
			return true;
		}

		public bool LoseFocus()
		{
			return true;
		}

		public bool HandleKey(KeyEventArgs e)
		{
			return false;
		}

		private void DictionaryDefinitionControl_Click(object sender, EventArgs e)
		{
		}

		protected override void Dispose( bool disposing )
		{
			// The buffer is released whether or not disposing is true, and is set to null so a
			// second Dispose skips it.
			if (memGraphics!=null)
			{
				memGraphics.Dispose();
				memGraphics = null;
			}

			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// DictionaryDefinitionControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Name = "DictionaryDefinitionControl";
			this.Click += new System.EventHandler(this.DictionaryDefinitionControl_Click);
			this.ResumeLayout(false);

		}
	}
}
