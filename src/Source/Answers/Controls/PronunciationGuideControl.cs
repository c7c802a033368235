/*
 * Shows a pronunciation key one symbol per page, each page painted as a two-column table of the
 * symbol and example words with their transcriptions. Navigation methods change PageNumber and
 * request a repaint. OnPaint then clears the client area, resets the shared text engine for a new
 * page, draws the heading, and picks one of 45 hard-coded page bodies from PageNumber. The heading
 * records the two column X positions that every page body reads, so it must run before the body in
 * each paint. Drawing goes to an off-screen bitmap when one can be made, and that bitmap is copied
 * to the screen at the end.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using FENBENIXShared.Interfaces;
using FENBENIXShared.Miscellaneous;
using Answers.Data;

namespace Answers.Controls
{
	/// <summary>
	/// Implements ISupportTabbing so that left and right move between pages while up and down are
	/// declined.
	/// </summary>
	public class PronunciationGuideControl : System.Windows.Forms.UserControl, ISupportTabbing
	{
		#region Member Variables

		/// <summary>
		/// Designer container, created in InitializeComponent and released only on the explicit
		/// dispose path.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Horizontal gap, in the same units as engine.CurX, added after the end of the underlined
		/// symbol header to place the example column; if that header ends at x=40, examples start
		/// at x=70.
		/// </summary>
		private int COLSEP_GAP = 30;
		/// <summary>
		/// Both are set by DrawHeading on every paint: CharStartX is where the title began and
		/// Col2StartX is where example words start, so page methods may only use them after
		/// DrawHeading has run.
		/// </summary>
		private int CharStartX, Col2StartX;
		/// <summary>
		/// Shown in the heading and used by OnPaint to choose the page body; MoveLeft and MoveRight
		/// keep it within 1 to 45.
		/// </summary>
		private int PageNumber = 1;
		/// <summary>
		/// Reused for the right-aligned page number; DrawHeading reassigns both alignments before
		/// each use.
		/// </summary>
		private StringFormat sf = new StringFormat();
		/// <summary>
		/// Text cursor shared by the heading and the page methods; each draw call without
		/// coordinates continues from where the previous call left CurX and CurY.
		/// </summary>
		private TextRenderingEngine engine = new TextRenderingEngine();

		/// <summary>
		/// Holds the off-screen bitmap; Dispose releases it and sets it to null.
		/// </summary>
		public DBGraphics memGraphics = new DBGraphics();

		#endregion


		#region Constructors

		public PronunciationGuideControl()
		{
			InitializeComponent();
		}

		#endregion

		
		#region Destructor

		/// <summary>
		/// memGraphics is released whether or not disposing is true, and nulling it makes a
		/// repeated call skip it; the container is released only when disposing is true.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (memGraphics != null)
			{
				memGraphics.Dispose();
				memGraphics = null;
			}

			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion


		#region Component Designer generated code

		/// <summary>
		/// Only creates the container and sets inherited autoscaling; the control has no child
		/// controls because everything on it is painted.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
		}

		#endregion

		
		#region Paint Methods

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// NOTE: Deliberately overriding the background erase or else flicker occurs.
			//		We draw a white background when we paint the page anyway.
		}

		/// <summary>
		/// Redraws the whole page on every repaint; no page content is kept between paints.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			// The buffer is requested at the current client size on each paint, so a resized
			// control gets a bitmap that matches its new size.
			memGraphics.CreateDoubleBuffer(e.Graphics, this.ClientRectangle.Width, this.ClientRectangle.Height);
			Graphics g = e.Graphics;								// first try just drawing normally
			// When buffering isn't possible, g stays as the screen graphics, everything below
			// draws straight to the screen, and the final copy is skipped.
			if (memGraphics.CanDoubleBuffer() == true)
			{
				g = memGraphics.g;									// but if possible, draw to memory bitmap
			}

			// Fill in the back of the current window
			g.FillRectangle(Constants.WhiteBrush, 0, 0, this.ClientRectangle.Width, this.ClientRectangle.Height);

			// Setup engine.  NOTE: We set it up each time because font sizes may
			//		change, especially on devices.
			engine.LineSize = Constants.FontBoldHeight;
			engine.Initialize(g);		// must do this before use (also if screen resized)
			engine.XMargin = 2;
			// Puts the cursor back at the top of the client area; this must come before
			// DrawHeading, which takes the current CurX as the left column position.
			engine.SetNewPage(this.ClientRectangle, true, 2, 2);

			DrawHeading(g);				// this will advance to line after heading

			// Values 2 to 45 select their own page; 1 and any value outside that range fall to the
			// default and draw page 1, while the heading still shows the raw number.
			switch (PageNumber)
			{
				case 2:
					DrawPage2();
					break;
				case 3:
					DrawPage3();
					break;
				case 4:
					DrawPage4();
					break;
				case 5:
					DrawPage5();
					break;
				case 6:
					DrawPage6();
					break;
				case 7:
					DrawPage7();
					break;
				case 8:
					DrawPage8();
					break;
				case 9:
					DrawPage9();
					break;
				case 10:
					DrawPage10();
					break;
				case 11:
					DrawPage11();
					break;
				case 12:
					DrawPage12();
					break;
				case 13:
					DrawPage13();
					break;
				case 14:
					DrawPage14();
					break;
				case 15:
					DrawPage15();
					break;
				case 16:
					DrawPage16();
					break;
				case 17:
					DrawPage17();
					break;
				case 18:
					DrawPage18();
					break;
				case 19:
					DrawPage19();
					break;
				case 20:
					DrawPage20();
					break;
				case 21:
					DrawPage21();
					break;
				case 22:
					DrawPage22();
					break;
				case 23:
					DrawPage23();
					break;
				case 24:
					DrawPage24();
					break;
				case 25:
					DrawPage25();
					break;
				case 26:
					DrawPage26();
					break;
				case 27:
					DrawPage27();
					break;
				case 28:
					DrawPage28();
					break;
				case 29:
					DrawPage29();
					break;
				case 30:
					DrawPage30();
					break;
				case 31:
					DrawPage31();
					break;
				case 32:
					DrawPage32();
					break;
				case 33:
					DrawPage33();
					break;
				case 34:
					DrawPage34();
					break;
				case 35:
					DrawPage35();
					break;
				case 36:
					DrawPage36();
					break;
				case 37:
					DrawPage37();
					break;
				case 38:
					DrawPage38();
					break;
				case 39:
					DrawPage39();
					break;
				case 40:
					DrawPage40();
					break;
				case 41:
					DrawPage41();
					break;
				case 42:
					DrawPage42();
					break;
				case 43:
					DrawPage43();
					break;
				case 44:
					DrawPage44();
					break;
				case 45:
					DrawPage45();
					break;
				default:
					DrawPage1();
					break;
			}

			// Copy the memory bitmap straight to the screen
			if (memGraphics.CanDoubleBuffer() == true)
			{
				memGraphics.Render(e.Graphics);
			}
		}

		/// <summary>
		/// Draws the title with the page number on the right, then the underlined column headers,
		/// and derives the column positions from where the cursor lands. If the cursor starts at
		/// x=2, CharStartX is 2; if the Symb header then ends at x=40, Col2StartX is 70.
		/// </summary>
		public void DrawHeading(Graphics g)
		{
			string str = string.Empty;

			CharStartX = engine.CurX;
			engine.DrawBold(Strings.PronunciationGuide);

			Rectangle r = this.ClientRectangle;				// write the page number right-aligned on the heading line
			r.X = engine.CurX;
			r.Y = engine.CurY;
			r.Height = engine.LineSize;
			// The width becomes the client width minus (CurX + 2), so the box runs from just after
			// the title to 2 short of the right edge; a width of 240 with CurX 120 gives 118,
			// spanning x=120 to 238.
			r.Width -= engine.CurX + 2;						// 2 for margin

			str = string.Format(Strings.PageFormat, PageNumber);
			// Far alignment right-justifies the number inside that box, and Center places it in
			// the middle of the one-line height.
			sf.Alignment = StringAlignment.Far;
			sf.LineAlignment = StringAlignment.Center;
			g.DrawString(str, Constants.FontNormal, Constants.GrayBrush, r, sf);

			// Moves below the title, then adds a further half-line call, before the column headers
			// are drawn.
			engine.ForceNewLine();
			engine.ForceHalfLine(false);
			engine.DrawBoldUnderline(Strings.Symb);

			// Column 2 is placed from the rendered width of the Symb header, so a wider header
			// text shifts every example to the right on all pages.
			Col2StartX = engine.CurX + COLSEP_GAP;
			engine.CurX = Col2StartX;
			engine.DrawBoldUnderline(Strings.Example);

			engine.ForceNewLine();
			engine.CurY += 2;								// slightly less than blank line
		}

		#endregion


		#region Member Methods

		/// <summary>
		/// The upper bound 45 matches the last case in OnPaint's switch; adding a page means
		/// changing both.
		/// </summary>
		public bool CanMoveNext()
		{
			return (PageNumber < 45);
		}

		public bool CanMovePrev()
		{
			return (PageNumber > 1);
		}

		/// <summary>
		/// Invalidate followed by Update repaints at once, synchronously, instead of waiting for
		/// the paint message to be processed later.
		/// </summary>
		public void MoveFirst()
		{
			PageNumber = 1;

			this.Invalidate();
			this.Update();
		}

		/// <summary>
		/// PageNumber is not limited here, so check CanMoveNext first; a value of 46 or more paints
		/// page 1's body under the out-of-range number.
		/// </summary>
		public void MoveNext()
		{
			PageNumber++;

			this.Invalidate();
			this.Update();
		}

		/// <summary>
		/// Also not limited, so check CanMovePrev first; 0 or less paints page 1's body.
		/// </summary>
		public void MovePrevious()
		{
			PageNumber--;

			this.Invalidate();
			this.Update();
		}

		#endregion


		#region Draw Pages

		#region Page1

		/// <summary>
		/// Every page uses the same layout: the symbol goes at CharStartX and the first example at
		/// Col2StartX on the line below the headers, and each further example starts after
		/// ForceNewLine. The bold word and its normal-weight transcription are drawn one after the
		/// other from the cursor.
		/// </summary>
		private void DrawPage1()
		{
			engine.DrawNormal(CharStartX, -1, "a");

			// Each bold word ends with a space so that the transcription drawn next is set apart
			// from it.
			engine.DrawBold(Col2StartX, -1, "hat ");
			engine.DrawNormal("/hat/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "fashion ");
			engine.DrawNormal("/'faSHən/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "carry ");
			engine.DrawNormal("/'karē/");
		}

		#endregion

		#region Page2

		private void DrawPage2()
		{
			engine.DrawNormal(CharStartX, -1, "ā");

			engine.DrawBold(Col2StartX, -1, "day ");
			engine.DrawNormal("/dā/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "rate ");
			engine.DrawNormal("/rāt/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "maid ");
			engine.DrawNormal("/mād/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "prey ");
			engine.DrawNormal("/prā/");
		}

		#endregion

		#region Page3

		private void DrawPage3()
		{
			engine.DrawNormal(CharStartX, -1, "ä");

			engine.DrawBold(Col2StartX, -1, "lot ");
			engine.DrawNormal("/lät/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "father ");
			// The transcription is split into three runs so that only TH is underlined, which
			// matches the underlined TH symbol on page 35.
			engine.DrawNormal("/'fä");
			engine.DrawNormalUnderline("TH");
			engine.DrawNormal("ər/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "barnyard ");
			engine.DrawNormal("/'bärnﻸyärd/");
		}

		#endregion

		#region Page4

		private void DrawPage4()
		{
			engine.DrawNormal(CharStartX, -1, "b");

			engine.DrawBold(Col2StartX, -1, "big ");
			engine.DrawNormal("/big/");
		}

		#endregion

		#region Page5

		private void DrawPage5()
		{
			// A symbol of more than one letter is drawn as one string in the symbol column.
			engine.DrawNormal(CharStartX, -1, "CH");

			engine.DrawBold(Col2StartX, -1, "church ");
			engine.DrawNormal("/CHərCH/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "picture ");
			engine.DrawNormal("/'pikCHər/");
		}

		#endregion

		#region Page6

		private void DrawPage6()
		{
			engine.DrawNormal(CharStartX, -1, "d");

			engine.DrawBold(Col2StartX, -1, "dog ");
			engine.DrawNormal("/dôg/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "bed ");
			engine.DrawNormal("/bed/");
		}

		#endregion

		#region Page7

		private void DrawPage7()
		{
			engine.DrawNormal(CharStartX, -1, "e");

			engine.DrawBold(Col2StartX, -1, "men ");
			engine.DrawNormal("/men/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "bet ");
			engine.DrawNormal("/bet/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "ferry ");
			engine.DrawNormal("/'");
			engine.DrawNormal("ferē/");
		}

		#endregion

		#region Page8

		private void DrawPage8()
		{
			engine.DrawNormal(CharStartX, -1, "ē");

			engine.DrawBold(Col2StartX, -1, "feet ");
			engine.DrawNormal("/fēt/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "receive ");
			engine.DrawNormal("/ri'sēv/");
		}

		#endregion

		#region Page9

		private void DrawPage9()
		{
			// The parentheses belong to the symbol string itself and are drawn in the same single
			// run.
			engine.DrawNormal(CharStartX, -1, "e(ə)r");

			engine.DrawBold(Col2StartX, -1, "air ");
			engine.DrawNormal("/e(ə)r/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "care ");
			engine.DrawNormal("/ke(ə)r/");
		}

		#endregion

		#region Page10

		private void DrawPage10()
		{
			engine.DrawNormal(CharStartX, -1, "ə");

			engine.DrawBold(Col2StartX, -1, "about ");
			engine.DrawNormal("/ə'bout/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "soda ");
			engine.DrawNormal("/'sōdə/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "mother ");
			// Uses the same three-run split as page 3, so that only TH is underlined.
			engine.DrawNormal("/'mə");
			engine.DrawNormalUnderline("TH");
			engine.DrawNormal("ər/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "person ");
			engine.DrawNormal("/'pərsən/");
		}

		#endregion

		#region Page11

		private void DrawPage11()
		{
			engine.DrawNormal(CharStartX, -1, "f");

			engine.DrawBold(Col2StartX, -1, "free ");
			engine.DrawNormal("/frē/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "graph ");
			engine.DrawNormal("/graf/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "tough ");
			engine.DrawNormal("/təf/");
		}

		#endregion

		#region Page12

		private void DrawPage12()
		{
			engine.DrawNormal(CharStartX, -1, "g");

			engine.DrawBold(Col2StartX, -1, "get ");
			engine.DrawNormal("/get/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "exist ");
			engine.DrawNormal("/ig'zist/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "egg ");
			engine.DrawNormal("/eg/");
		}

		#endregion

		#region Page13

		private void DrawPage13()
		{
			engine.DrawNormal(CharStartX, -1, "h");

			engine.DrawBold(Col2StartX, -1, "her ");
			engine.DrawNormal("/hər/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "behave ");
			engine.DrawNormal("/bi'hāv/");
		}

		#endregion

		#region Page14

		private void DrawPage14()
		{
			engine.DrawNormal(CharStartX, -1, "i");

			engine.DrawBold(Col2StartX, -1, "fit ");
			engine.DrawNormal("/fit/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "guild ");
			engine.DrawNormal("/gild/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "women ");
			engine.DrawNormal("/'wimin/");
		}

		#endregion

		#region Page15

		private void DrawPage15()
		{
			engine.DrawNormal(CharStartX, -1, "ī");

			engine.DrawBold(Col2StartX, -1, "time ");
			engine.DrawNormal("/tīm/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "guide ");
			engine.DrawNormal("/gīd/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "hire ");
			engine.DrawNormal("/hī(ə)r/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "sky ");
			engine.DrawNormal("/skī/");
		}

		#endregion

		#region Page16

		private void DrawPage16()
		{
			engine.DrawNormal(CharStartX, -1, "(ə)r");

			engine.DrawBold(Col2StartX, -1, "ear ");
			engine.DrawNormal("/i(ə)r/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "beer ");
			engine.DrawNormal("/bi(ə)r/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "pierce ");
			engine.DrawNormal("/pi(ə)rs/");
		}

		#endregion

		#region Page17

		private void DrawPage17()
		{
			engine.DrawNormal(CharStartX, -1, "j");

			engine.DrawBold(Col2StartX, -1, "judge ");
			engine.DrawNormal("/jəj/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "carriage ");
			engine.DrawNormal("/'karij/");
		}

		#endregion

		#region Page18

		private void DrawPage18()
		{
			engine.DrawNormal(CharStartX, -1, "k");

			engine.DrawBold(Col2StartX, -1, "kettle ");
			engine.DrawNormal("/'ketl/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "cut ");
			engine.DrawNormal("/kət/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "quick ");
			engine.DrawNormal("/kwik/");
		}

		#endregion

		#region Page19

		private void DrawPage19()
		{
			engine.DrawNormal(CharStartX, -1, "l");

			engine.DrawBold(Col2StartX, -1, "lap ");
			engine.DrawNormal("/lap/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "cellar ");
			engine.DrawNormal("/'selər/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "cradle ");
			engine.DrawNormal("/'krādl/");
		}

		#endregion

		#region Page20

		private void DrawPage20()
		{
			engine.DrawNormal(CharStartX, -1, "m");

			engine.DrawBold(Col2StartX, -1, "main ");
			engine.DrawNormal("/mān/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "dam ");
			engine.DrawNormal("/dam/");
		}

		#endregion

		#region Page21

		private void DrawPage21()
		{
			engine.DrawNormal(CharStartX, -1, "n");

			engine.DrawBold(Col2StartX, -1, "need ");
			engine.DrawNormal("/nēd/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "honor ");
			engine.DrawNormal("/'änər/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "maiden ");
			engine.DrawNormal("/'mādn/");
		}

		#endregion

		#region Page22

		private void DrawPage22()
		{
			engine.DrawNormal(CharStartX, -1, "NG");

			engine.DrawBold(Col2StartX, -1, "sing ");
			engine.DrawNormal("/siNG/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "anger ");
			engine.DrawNormal("/'aNGgər/");
		}

		#endregion

		#region Page23

		private void DrawPage23()
		{
			engine.DrawNormal(CharStartX, -1, "ō");

			engine.DrawBold(Col2StartX, -1, "go ");
			engine.DrawNormal("/gō/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "promote ");
			engine.DrawNormal("/prə'mōt/");
		}

		#endregion

		#region Page24

		private void DrawPage24()
		{
			engine.DrawNormal(CharStartX, -1, "ô");

			engine.DrawBold(Col2StartX, -1, "law ");
			engine.DrawNormal("/lô/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "thought ");
			engine.DrawNormal("/THôt/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "lore ");
			engine.DrawNormal("/lôr/");
		}

		#endregion

		#region Page25

		private void DrawPage25()
		{
			engine.DrawNormal(CharStartX, -1, "oi");

			engine.DrawBold(Col2StartX, -1, "boy ");
			engine.DrawNormal("/boi/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "noisy ");
			engine.DrawNormal("/'noizē/");
		}

		#endregion

		#region Page26

		private void DrawPage26()
		{
			engine.DrawNormal(CharStartX, -1, "ﻹ");

			engine.DrawBold(Col2StartX, -1, "wood ");
			engine.DrawNormal("/wﻹd/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "football ");
			engine.DrawNormal("/'fﻹtﻸbôl/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "sure ");
			engine.DrawNormal("/SHﻹr/");
		}

		#endregion

		#region Page27

		private void DrawPage27()
		{
			engine.DrawNormal(CharStartX, -1, "ﻷ");

			engine.DrawBold(Col2StartX, -1, "food ");
			engine.DrawNormal("/fﻷd/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "music ");
			engine.DrawNormal("/'myﻷzik/");
		}

		#endregion

		#region Page28

		private void DrawPage28()
		{
			engine.DrawNormal(CharStartX, -1, "ou");

			engine.DrawBold(Col2StartX, -1, "mouse ");
			engine.DrawNormal("/mous/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "coward ");
			engine.DrawNormal("/'kou(ə)rd/");
		}

		#endregion

		#region Page29

		private void DrawPage29()
		{
			engine.DrawNormal(CharStartX, -1, "p");

			engine.DrawBold(Col2StartX, -1, "put ");
			engine.DrawNormal("/pﻹt/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "cap ");
			engine.DrawNormal("/kap/");
		}

		#endregion

		#region Page30

		private void DrawPage30()
		{
			engine.DrawNormal(CharStartX, -1, "r");

			engine.DrawBold(Col2StartX, -1, "run ");
			engine.DrawNormal("/rən/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "fur ");
			engine.DrawNormal("/fər/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "spirit ");
			engine.DrawNormal("/'spirit/");
		}

		#endregion

		#region Page31

		private void DrawPage31()
		{
			engine.DrawNormal(CharStartX, -1, "s");

			engine.DrawBold(Col2StartX, -1, "sit ");
			engine.DrawNormal("/sit/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "lesson ");
			engine.DrawNormal("/'lesən/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "face ");
			engine.DrawNormal("/fās/");
		}

		#endregion

		#region Page32

		private void DrawPage32()
		{
			engine.DrawNormal(CharStartX, -1, "SH");

			engine.DrawBold(Col2StartX, -1, "shut ");
			engine.DrawNormal("/SHət/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "social ");
			engine.DrawNormal("/'sōSHəl/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "action ");
			engine.DrawNormal("/'akSHən/");
		}

		#endregion

		#region Page33

		private void DrawPage33()
		{
			engine.DrawNormal(CharStartX, -1, "t");

			engine.DrawBold(Col2StartX, -1, "top ");
			engine.DrawNormal("/täp/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "seat ");
			engine.DrawNormal("/sēt/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "forty ");
			engine.DrawNormal("/'fôrtē/");
		}

		#endregion

		#region Page34

		private void DrawPage34()
		{
			engine.DrawNormal(CharStartX, -1, "TH");

			engine.DrawBold(Col2StartX, -1, "thin ");
			engine.DrawNormal("/THin/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "truth ");
			engine.DrawNormal("/trﻷTH/");
		}

		#endregion

		#region Page35

		private void DrawPage35()
		{
			// The symbol itself is underlined here, which tells it apart from the plain TH on page
			// 34.
			engine.DrawNormalUnderline(CharStartX, -1, "TH");

			engine.DrawBold(Col2StartX, -1, "then ");
			engine.DrawNormal("/");
			engine.DrawNormalUnderline("TH");
			engine.DrawNormal("en/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "father ");
			engine.DrawNormal("/'fä");
			engine.DrawNormalUnderline("TH");
			engine.DrawNormal("ər/");
		}

		#endregion

		#region Page36

		private void DrawPage36()
		{
			engine.DrawNormal(CharStartX, -1, "v");

			engine.DrawBold(Col2StartX, -1, "never ");
			engine.DrawNormal("/'nevər/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "very ");
			engine.DrawNormal("/'verē/");
		}

		#endregion

		#region Page37

		private void DrawPage37()
		{
			engine.DrawNormal(CharStartX, -1, "w");

			engine.DrawBold(Col2StartX, -1, "wait ");
			engine.DrawNormal("/wāt/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "quit ");
			engine.DrawNormal("/kwit/");
		}

		#endregion

		#region Page38

		private void DrawPage38()
		{
			engine.DrawNormal(CharStartX, -1, "(h)w");

			engine.DrawBold(Col2StartX, -1, "when ");
			engine.DrawNormal("/(h)wen/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "which ");
			engine.DrawNormal("/(h)wiCH/");
		}

		#endregion

		#region Page39

		private void DrawPage39()
		{
			engine.DrawNormal(CharStartX, -1, "y");

			engine.DrawBold(Col2StartX, -1, "yet ");
			engine.DrawNormal("/yet/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "accuse ");
			engine.DrawNormal("/ə'kyﻷz/");
		}

		#endregion

		#region Page40

		private void DrawPage40()
		{
			engine.DrawNormal(CharStartX, -1, "z");

			engine.DrawBold(Col2StartX, -1, "zipper ");
			engine.DrawNormal("/'zipər/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "musician ");
			engine.DrawNormal("/myﻷ'ziSHən/");
		}

		#endregion

		#region Page41

		private void DrawPage41()
		{
			engine.DrawNormal(CharStartX, -1, "ZH");

			engine.DrawBold(Col2StartX, -1, "measure ");
			engine.DrawNormal("/'meZHər/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "vision ");
			engine.DrawNormal("/'viZHən/");
		}

		#endregion

		#region Page42

		private void DrawPage42()
		{
			engine.DrawNormal(CharStartX, -1, "KH");

			engine.DrawBold(Col2StartX, -1, "Bach ");
			engine.DrawNormal("/bäKH/");

			// Two line breaks in a row leave a blank line between the examples and the explanation
			// below them.
			engine.ForceNewLine();
			engine.ForceNewLine();
			// The subheading goes back to the left column at CharStartX.
			engine.DrawBoldUnderline(CharStartX, -1, "Foreign Sound");

			engine.ForceNewLine();
			// The explanation is a chain of normal and italic runs that continue from the cursor,
			// so the italic words sit inside the sentence around them.
			engine.DrawNormal("A fricative consonant pronounced with the tongue in the same position as for /k/, as in German ");
			engine.DrawItalic("Buch");
			engine.DrawNormal(" and ");
			engine.DrawItalic("ich");
			engine.DrawNormal(", or Scottish ");
			engine.DrawItalic("loch");
			engine.DrawNormal(".");
		}

		#endregion

		#region Page43

		private void DrawPage43()
		{
			engine.DrawNormal(CharStartX, -1, "N");

			engine.DrawBold(Col2StartX, -1, "en route ");
			engine.DrawNormal("/äN 'rﻷt/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "Rodin ");
			engine.DrawNormal("/rō'");
			engine.DrawNormal("daN/");

			engine.ForceNewLine();
			// Same blank-line gap and explanation section as page 42.
			engine.ForceNewLine();
			engine.DrawBoldUnderline(CharStartX, -1, "Foreign Sound");

			engine.ForceNewLine();
			engine.DrawNormal("The /N/ does not represent a consonant; it indicates that the preceding vowel is nasalized, as in French ");
			engine.DrawItalic("bon");
			engine.DrawNormal(" (bon voyage) and ");
			engine.DrawItalic("en");
			engine.DrawNormal(" (en route).");
		}

		#endregion

		#region Page44

		private void DrawPage44()
		{
			engine.DrawNormal(CharStartX, -1, "œ");

			engine.DrawBold(Col2StartX, -1, "hors d'oeuvre ");
			engine.DrawNormal("/ôr 'dœvrə/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "Goethe ");
			engine.DrawNormal("/'gœtə/");

			engine.ForceNewLine();
			// Same blank-line gap and explanation section as page 42, with four italic words
			// placed inside the sentence.
			engine.ForceNewLine();
			engine.DrawBoldUnderline(CharStartX, -1, "Foreign Sound");

			engine.ForceNewLine();
			engine.DrawNormal("A vowel made by rounding the lips as with /ô/ while saying /e/ or /ā/, as in French ");
			engine.DrawItalic("boeuf");
			engine.DrawNormal(" and ");
			engine.DrawItalic("feu");
			engine.DrawNormal(", or German ");
			engine.DrawItalic("Hölle");
			engine.DrawNormal(" and ");
			engine.DrawItalic("Höhle");
			engine.DrawNormal(".");
		}

		#endregion

		#region Page45

		private void DrawPage45()
		{
			engine.DrawNormal(CharStartX, -1, "Y");

			engine.DrawBold(Col2StartX, -1, "Lully ");
			engine.DrawNormal("/lY'lē/");

			engine.ForceNewLine();
			engine.DrawBold(Col2StartX, -1, "Utrecht ");
			engine.DrawNormal("/'YﻸtreKHt/");

			engine.ForceNewLine();
			// Same blank-line gap and explanation section as page 42.
			engine.ForceNewLine();
			engine.DrawBoldUnderline(CharStartX, -1, "Foreign Sound");

			engine.ForceNewLine();
			engine.DrawNormal("A vowel made by rounding the lips as with /ﻹ/ or /ﻷ/ while saying /i/ or /ē/, as in French ");
			engine.DrawItalic("rue");
			engine.DrawNormal(" or German ");
			engine.DrawItalic("fühlen");
			engine.DrawNormal(".");
		}

		#endregion

		#endregion


		#region ISupportTabbing Members

		/// <summary>
		/// Vertical movement is declined, and the page stays the same.
		/// </summary>
		public bool MoveDown()
		{
			return false;
		}

		public bool MoveUp()
		{
			return false;
		}

		/// <summary>
		/// Steps back one page and stops at 1, returning true even when nothing changed. Invalidate
		/// alone queues the repaint; it does not paint at once as MovePrevious does.
		/// </summary>
		public bool MoveLeft(bool bRocker)
		{
			if (PageNumber > 1)
				PageNumber--;

			Invalidate();

			return true;
		}

		/// <summary>
		/// CanMoveNext stops the count at 45, so repeated right presses never go past the last
		/// page.
		/// </summary>
		public bool MoveRight(bool bRocker)
		{
			if (CanMoveNext())
				PageNumber++;

			Invalidate();

			return true;
		}

		/// <summary>
		/// Action, the focus calls and key handling change nothing and each reports true.
		/// </summary>
		public bool Action()
		{		
			return true;
		}

		public bool SetFocus()
		{
			return true;
		}

		public bool LoseFocus()
		{
			return true;
		}
		
		public bool HandleKey(System.Windows.Forms.KeyEventArgs e)
		{
			return true;
		}
		
		#endregion
	}
}
