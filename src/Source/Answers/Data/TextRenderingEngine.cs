/*
 * Lays out and draws runs of text onto a Graphics surface, using a shared cursor (CurX, CurY) that
 * each draw moves forward so successive calls flow left to right and wrap inside a page area.
 * Callers first call Initialize to supply the Graphics, then SetNewPage to set the area, start
 * point and wrap mode, then any mix of Draw* calls. Each Draw* variant picks a font and passes its
 * text to DrawText, which measures, wraps and paints. DrawNormal also scans for code values
 * registered in MapSpecialCharacters and sends each match to DrawSpecialCharacter, which overlays
 * two glyphs or paints an embedded image. Text whose row lies above 0 or below the area's bottom
 * is measured and moves the cursor but is not painted.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using FENBENIXShared.Miscellaneous;
using FENBENIXShared.Data;

namespace Answers.Data
{
	/// <summary>
	/// Summary description for TextRenderingEngine.
	/// </summary>
	public class TextRenderingEngine
	{
		#region Unicode to decimal chart
		/// <summary>
		/// Named code values. A character of a string gets special drawing only when its code is
		/// registered as a key in InitializeSpecialCharacters; the other constants here are only
		/// names and change no output.
		/// </summary>
		public const int A_CARON 					= 0xFEEF;
		public const int AE_MACRON 					= 0xFEF4;
		public const int A_MACRON_TILDE 			= 0xFEE6;
		public const int C_BREVE 					= 0xFEEB;
		public const int E_TILDE 					= 0x1EBD;
		public const int G_CARON 					= 0x01E7;
		public const int O_MACRON 					= 0x00D5;
		public const int D_DOTUNDER 				= 0x1E0D;
		public const int G_DOTUNDER 				= 0xFEF6;
		public const int G_MACRON 					= 0x1E21;
		public const int H_CAPS_DOTUNDER 			= 0x1E24;
		public const int H_DOTUNDER 				= 0x1E25;
		public const int I_BAR						= 0xFEE8;
		public const int I_CARON 					= 0xFEF0;
		public const int K_DOTUNDER 				= 0x1E33;
		public const int L_DOTUNDER 				= 0x1E37;
		public const int M_DOTOVER 					= 0x1E41;
		public const int M_BREVE 					= 0xFEED;
		public const int M_DOTUNDER 				= 0x1E43;
		public const int N_DOTOVER					= 0x1E45;
		public const int N_DOTUNDER 				= 0x1E47;
		public const int O_CARON 					= 0xFEF1;
		public const int R_DOTOVER 					= 0x1E59;
		public const int R_DOTUNDER 				= 0x1E5B;
		public const int P_MACRON 					= 0xFEF5;
		public const int S_CAPS_DOTUNDER 			= 0x1E62;
		public const int S_BREVE 					= 0xFEEC;
		public const int S_DOTUNDER 				= 0x1E63;
		public const int T_DOTUNDER					= 0x1E6D;
		public const int U_CARON 					= 0xFEEE;
		public const int DOUBLEO_MACRON 			= 0xFEF7;
		public const int SECONDARY_STRESS 			= 0xFEF8;
		public const int DOUBLEO_BREVE 				= 0xFEF9;
		public const int A_MACRON_ACCENT 			= 0xFEFA;
		public const int A_UPSIDEDOWN				= 0xFEFB;
		public const int C_UPSIDEDOWN				= 0xFEFC;
		public const int Z_DOTOVER 					= 0x017C;
		public const int Z_DOTUNDER 				= 0x1E93;
		public const int U_CAPS_DOTUNDER 			= 0x1EE4;
		public const int AYIN					 	= 0x05E2;
		public const int PAUSE 						= 0xFEE4;
		public const int NATURAL 					= 0xFEE7;
		public const int FLAT 						= 0xFEEA;
		public const int DOUBLESHARP 				= 0xFEE9;
		public const int SCHWA_ACCENT				= 0x00EB;
		public const int O_MACRON_ACCENT			= 0x1E53;
		public const int DOUBLEO_BREVE_ACCENT		= 0x00D1;
		public const int DOUBLEA_ACCENT				= 0x00c1;
		public const int DOUBLEO_MACRON_ACCENT		= 0x00d3;
		public const int O_UMLAUT_ACCENT			= 0x00d4;
		public const int DOUBLEE_ACCENT				= 0x00d9;
		public const int UNDERLINE_KH				= 0x00fd;
		public const int UNDERLINE_ZH				= 0x00ff;
		public const int E_MACRON					= 0x00DA;
		public const int E_MACRON_ACCENT			= 0x00DB;
		public const int I_MACRON					= 0x00DE;
		public const int I_MACRON_ACCENT			= 0x00DF;
		public const int UNDERLINE_TH				= 0xfef2;
		public const int Y_MACRON					= 0xfef3;
		public const int SQUARE_BULLET				= 0x008e;
		public const int SQUARE_BULLET2				= 0x017d;
		public const int OE							= 0x009c;
		public const int UPSIDEDOWN_TRIANGLE		= 0xFEE5;
		public const int SCHWA_ALTERNATE			= 399;
		public const int SCHWA						= 0x0259;


		public const int GREEK_alpha				= 945;
		public const int GREEK_zeta					= 950;
		public const int GREEK_gamma				= 947;

		public const int EUROSIGN					= 0x20ac;
		public const int GREEK_THETA				=952;
		public const int SINGLELOWQUOTATIONMARK		=0x201a;
		public const int fHOOK						=0x0192;
		public const int LATIN_esh					=0x0283;
		public const int INTEGRAL					=0x222b;
		public const int HORIZONTALELLIPSIS			=0x2026;
		public const int DAGGER						=0x2020;
		public const int DOUBLEDAGGER				=0x2021;
		public const int LATIN_eng					=0x014b;
		public const int nLEFTHOOK					=0x0272;
		public const int SCARON						=0x0160;
		public const int SINGLELEFTPOINTINGANGLEQUOTATIONMARK =0x2039;
		public const int LIGATUREOE					=0x0152;
		public const int LATIN_gamma				=0x0263;
		public const int nDOTBELOW					=0x1e47;
		public const int LATIN_OPENo				=0xfefc;
		public const int LATIN_TURNEDa				=0xfefb;
		public const int REVERSEDPRIME				=0x2035;
		public const int PRIME						=0x2032;
		public const int REVERSEDDOUBLEPRIME		=0x2036;
		public const int DOUBLEPRIME				=0x2033;
		public const int SQUAREBULLET				=0x1111;
		public const int ENDASH						=0x2013;
		public const int EMDASH						=0x2014;
		public const int SMALLTILDE					=0x2dc;
		public const int TRADEMARKSIGN				=0x2122;
		public const int sCARON						=0x0161;
		public const int SINGLERIGHTPOINTINGANGLEQUOTATIONMARK =0x203a;
		public const int LIGATUREoe					=0x0153;
		public const int GREEK_LAMBDA				=923;
		public const int LATIN_schwa				=0x00ea;
		public const int YDIAERESIS					=0x0178;
		public const int NOBREAKSPACE				=0x00a0;
		public const int INVERTEDEXCLAMATIONMARK	=0x00a1;
		public const int CENTSIGN					=0x00a2;
		public const int POUNDSIGN					=0x00a3;
		public const int CURRENCYSIGN				=0x00a4;
		public const int YENSIGN					=0x00a5;
		public const int BROKENBAR					=0x00a6;
		public const int SECTIONSIGN				=0x00a7;
		public const int TRIANGULARBULLET			=0x2023;
		public const int COPYRIGHTSIGN				=0x00a9;
		public const int FEMININEORDINAL			=0x00aa;
		public const int LEFTPOINTINGDOUBLEANGLEQUOTATIONMARK=0x00ab;
		public const int GREEK_beta					=946;
		public const int SOFTHYPHEN					=0x00ad;
		public const int REGISTERED					=0x00ae;
		public const int MACRON						=0x00af;
		public const int DEGREE						=0x00b0;
		public const int PLUSMINUS					=0x00b1;
		public const int SUPERSCRIPTTWO				=0x00b2;
		public const int SUPERSCRIPTTHREE			=0x00b3;
		public const int ACUTE						=0x00b4;
		public const int MICROSIGN					=0x00b5;
		public const int PILCROWSIGN				=0x00b6;
		public const int MIDDLEDOT					=0x00b7;
		public const int CEDILLA					=0x00b8;
		public const int SUPERSCRIPTONE				=0x00b9;
		public const int MASCULINEORDINALINDICATOR	=0x00ba;
		public const int RIGHTPOINTINGDOUBLEANGLEQUOTATIONMARK	=0x00bb;
		public const int VULGARFRACTIONONEQUARTER	=0x00bc;
		public const int VULGARFRACTIONONEHALF		=0x00bd;
		public const int VULGARFRACTIONTHREEQUARTERS =0x00be;
		public const int INVERTEDQUESTIONMARK		=0x00bf;
		public const int AGRAVE						=0x00c0;
		public const int AACUTE						=0x00c1;
		public const int ACIRCUMFLEX				=0x00c2;
		public const int ATILDE						=0x00c3;
		public const int ADIAERESIS					=0x00c4;
		public const int ARING						=0x00c5;
		public const int LATIN_AE					=0x00c6;
		public const int CCEDILLA					=0x00c7;
		public const int EGRAVE						=0x00c8;
		public const int EACUTE						=0x00c9;
		public const int ECIRCUMFLEX				=0x00ca;
		public const int EDIAERESIS					=0x00cb;
		public const int IGRAVE						=0x00cc;
		public const int IACUTE						=0x00cd;
		public const int ICIRCUMFLEX				=0x00ce;
		public const int IDIAERESIS					=0x00cf;
		public const int LATIN_ETH					=0x00d0;
		public const int NTILDE						=0x00d1;
		public const int OGRAVE						=0x00d2;
		public const int OACUTE						=0x00d3;
		public const int OCIRCUMFLEX				=0x00d4;
		public const int OTILDE						=0x00d5;
		public const int ODIAERESIS					=0x00d6;
		public const int MULTIPLICATION				=0x00d7;
		public const int OSTROKE					=0x00d8;
		public const int UGRAVE						=0x00d9;
		public const int UACUTE						=0x00da;
		public const int UCIRCUMFLEX				=0x00db;
		public const int UDIAERESIS					=0x00dc;
		public const int YACUTE						=0x00dd;
		public const int LATIN_THORN				=0x00de;
		public const int LATIN_sharpS				=0x00df;
		public const int aGRAVE						=0x00e0;
		public const int aACUTE						=0x00e1;
		public const int aCIRCUMFLEX				=0x00e2;
		public const int aTILDE						=0x00e3;
		public const int aDIAERESIS					=0x00e4;
		public const int aRING						=0x00e5;
		public const int LATIN_ae					=0x00e6;
		public const int cCEDILLA					=0x00e7;
		public const int eGRAVE						=0x00e8;
		public const int eACUTE						=0x00e9;
		public const int eCIRCUMFLEX				=0x00ea;
		public const int eDIAERESIS					=0x00eb;
		public const int iGRAVE						=0x00ec;
		public const int iACUTE						=0x00ed;
		public const int iCIRCUMFLEX				=0x00ee;
		public const int iDIAERESIS					=0x00ef;
		public const int LATIN_eth					=0x00f0;
		public const int nTILDE						=0x00f1;
		public const int oGRAVE						=0x00f2;
		public const int oACUTE						=0x00f3;
		public const int oCIRCUMFLEX				=0x00f4;
		public const int oTILDE						=0x00f5;
		public const int oDIAERESIS					=0x00f6;
		public const int DIVISION					=0x00f7;
		public const int oSTROKE					=0x00f8;
		public const int uGRAVE						=0x00f9;
		public const int uACUTE						=0x00fa;
		public const int uCIRCUMFLEX				=0x00fb;
		public const int uDIAERESIS					=0x00fc;
		public const int yACUTE						=0x00fd;
		public const int LATIN_thorn				=0x00fe;
		public const int yDIAERESIS					=0x00ff;
		#endregion
		/// <summary>
		/// Drawing cursor, moved forward by every draw; CurY may go negative or past the area's
		/// bottom, and text there is laid out but not painted.
		/// </summary>
		public int CurX;
		public int CurY;
		/// <summary>
		/// Left edge that ForceNewLine and ForceHalfLine send CurX back to; set from startX in
		/// SetNewPage.
		/// </summary>
		public int XMargin;
		/// <summary>
		/// Space taken off the right of the area in wrap mode, so wrapping starts before the real
		/// right edge.
		/// </summary>
		private int	WRAP_GAP						= Configuration.ScaleX(5);
		/// <summary>
		/// Keyed by character code; DrawNormal checks every character of its text against these
		/// keys.
		/// </summary>
		private Dictionary<int, SpecialCharacter> MapSpecialCharacters = new Dictionary<int, SpecialCharacter>();
		/// <summary>
		/// Only read in DrawText, never changed here, so wrapping at a space is always tried first.
		/// </summary>
		private bool WrapOnSpace					= true;
		private Graphics g;
		/// <summary>
		/// Size of the most recent measurement; DrawText sets it and the UpdateXFromSize and
		/// UpdateYFromSize methods read it, so they refer to whatever was measured last.
		/// </summary>
		private Size Sz								= Size.Empty;
		private Rectangle Area						= Rectangle.Empty;
		public int LineSize							= Constants.FontNormalHeight;
		/// <summary>
		/// DrawText switches this off briefly while it finishes a line that starts with a
		/// punctuation mark, then turns it back on.
		/// </summary>
		private bool WrapMode						= true;
		/// <summary>
		/// Set by each font-specific draw and kept afterwards, so DrawText(string, int) calls made
		/// from DrawSpecialCharacter use the font of the last draw.
		/// </summary>
		private Font currentFont					= Constants.FontNormal;
		public Color TextColor						= Color.Black;
		private Color BkgColor						= Color.White;

		/// <summary>
		/// Each instance builds its own special-character map.
		/// </summary>
		public TextRenderingEngine()
		{
			InitializeSpecialCharacters();
		}

		/// <summary>
		/// Must follow Initialize and come before drawing a page; it resets the cursor and margin,
		/// so text is laid out again from startX, startY.
		/// </summary>
		public void SetNewPage(Rectangle rc, bool wrapMode, int startX, int startY)
		{
			Area = rc;
			CurX = startX;
			CurY = startY;
			XMargin = startX;
			WrapMode = wrapMode;

			// Example: an area 200 wide with WRAP_GAP of 5 leaves 195 for text.
			if (wrapMode)
				Area.Width -= WRAP_GAP;
		}
		public void ForceNewLine()
		{
			ForceNewLine(false);
		}
		public void ForceNewLine(bool onlyIfNecessary)
		{
			// With onlyIfNecessary set, nothing happens when the cursor is still at the margin, so
			// a line is not skipped twice in a row.
			if (onlyIfNecessary && CurX <= XMargin)
				return;
			
			CurX = XMargin;
			CurY += LineSize;
		}
		public void ForceHalfLine(bool onlyIfNecessary)
		{
			if (onlyIfNecessary && CurX <= XMargin)
				return;
			
			CurX = XMargin;
			// The half step is truncated: a LineSize of 15 moves CurY by 7.
			CurY += (int)(LineSize * .5);
		}
		/// <summary>
		/// Draws one run at the cursor and moves CurX past it. When the run would reach the area's
		/// right edge, it splits at the first space after index 0 and draws each piece through this
		/// same method, so every piece is checked again and only the piece that overflows wraps.
		/// Example: "hello world" near the edge splits into "hello" and " world"; if "hello" fits
		/// it stays on the line, and " world" moves down with its leading space trimmed. Initialize
		/// must have supplied the Graphics first, because this overload does not check it.
		/// </summary>
		public void DrawText(string strText, int xAppendSpace)
		{
			Sz = g.MeasureString(strText, currentFont).ToSize();

			
			// Wrap check
			if (WrapMode)
			{
				if (Sz.Width + CurX >= Area.Right)
				{
					// The search starts at index 1, so a space at the very start of the run is not
					// used as a split point.
					int pos = strText.Length > 0 ? strText.IndexOf(' ', 1) : -1;

					// If we are wrapping on a space and there is atleast one space,
					// wrap on the space
					if (WrapOnSpace && pos != -1)
					{
						string line1 = strText.Substring(0, pos);
						DrawText(line1, xAppendSpace);
						line1 = strText.Substring(pos);
						DrawText(line1, xAppendSpace);
						return;
					}

					// First remove any beginning spaces
					strText = strText.TrimStart();
					
					if (strText.Length > 0)
					{
						// Check if we have a punctuation mark, then wrap on it
						switch (strText[0])
						{
							// A run starting with a punctuation mark draws its first word on the
							// current line, with wrapping off, so the mark stays with the word
							// before it; the rest of the run goes to the next line.
							case ',':
							case '.':
							case ';':
							case '?':
							case ')':
								string line2;
								pos = strText.IndexOf(' ');
								if (pos != -1)
								{
									line2 = strText.Substring(0, pos);
									strText = strText.Substring(pos);
								}
								else
								{
									line2 = strText;
									strText = string.Empty;
								}
									
								// Temporarily turn off wrap mode to complete this line
								WrapMode = false;
								DrawText(line2, xAppendSpace);
								WrapMode = true;
								break;
						}
					}

					// Starts the next line for whatever text is left, which may be empty after the
					// punctuation branch.
					ForceNewLine();
				}
			}

			// If we are at the beginning of a line remove any preceeding spaces
			if (WrapMode && CurX == XMargin)
				strText = strText.TrimStart();

			// The width is measured again because trimming may have changed the text; the extra
			// spacing is added so the cursor step includes it.
			Sz = g.MeasureString(strText, currentFont).ToSize();
			Sz.Width += xAppendSpace;

			Rectangle rc = new Rectangle(CurX, CurY, Area.Right, Sz.Height);

			// Off-screen rows are not painted, but the cursor still moves so the layout stays the
			// same.
			if (CurY >= 0 && CurY <= Area.Bottom)
			{
				// Trailing spaces are trimmed only for painting; Sz was measured before the trim,
				// so they still move the cursor and keep the gap before the next run.
				strText = strText.TrimEnd();

				using (SolidBrush brush = new SolidBrush(TextColor))
					g.DrawString(strText, currentFont, brush, rc);
			}

			UpdateXFromSize(xAppendSpace);
		}
		/// <summary>
		/// Passing -1 for x or y keeps the current cursor coordinate. This returns quietly when
		/// Initialize has not supplied a Graphics yet.
		/// </summary>
		public void DrawText(Font font, string strText, 
								int x, int y, int xAppendSpace)
		{
			if (g == null)
				return;
			
			if (x != -1)
				CurX = x;
			
			if (y != -1)
				CurY = y;
			
			currentFont = font;

			DrawText(strText, xAppendSpace);
		}

		public void DrawBoldUnderline(string strText)
		{
			DrawBoldUnderline(-1, -1, strText);
		}
		public void DrawBoldUnderline(int x, int y, string strText)
		{
			DrawText(Constants.FontBoldUnderline, strText, x, y, 0);
		}
		public void DrawNormalUnderline(string strText)
		{
			DrawNormalUnderline(-1, -1, strText);
		}
		public void DrawNormalUnderline(int x, int y, string strText)
		{
			DrawText(Constants.FontNormalUnderline, strText, x, y, 0);
		}
		public void DrawNormal(string strText)
		{
			DrawNormal(-1, -1, strText);
		}
		/// <summary>
		/// Unlike the other Draw* variants, this one splits the text at each registered special
		/// character. Example: with S a registered code, "aSb" draws "a", then S through
		/// DrawSpecialCharacter, then "b", searching only what remains after each match.
		/// </summary>
		public void DrawNormal(int x, int y, string strText)
		{
			if (x != -1)
				CurX = x;
			
			if (y != -1)
				CurY = y;

			currentFont = Constants.FontNormal;

			// Find all special characters
			int pos = ContainsSpecialCharacters(strText);
			while (pos >= 0)
			{
				// Draw the string up to the special character
				if (pos != 0)
				{
					string leftStr = strText.Substring(0, pos);
					DrawText(Constants.FontNormal, leftStr, -1, -1, 0);
				}

				// Draw the special character
				DrawSpecialCharacter(MapSpecialCharacters[strText[pos]], false);
				
				strText = strText.Substring(pos+1);

				pos = ContainsSpecialCharacters(strText);
			}

			DrawText(Constants.FontNormal, strText, -1, -1, 0);
		}
		public void DrawBold(string strText)
		{
			DrawBold(-1, -1, strText);
		}
		public void DrawBold(int x, int y, string strText)
		{
			DrawText(Constants.FontBold, strText, x, y, 0);
		}
		public void DrawBoldItalic(string strText)
		{
			DrawBoldItalic(-1, -1, strText);
		}
		public void DrawBoldItalic(int x, int y, string strText)
		{
			DrawText(Constants.FontBoldItalic, strText, x, y, 0);
		}
		public void DrawItalic(string strText)
		{
			DrawItalic(-1, -1, strText);
		}
		public void DrawItalic(int x, int y, string strText)
		{
			DrawText(Constants.FontItalic, strText, x, y, 0);
		}
		public void DrawTallBold(string strText)
		{
			DrawTallBold(-1, -1, strText);
		}
		public void DrawTallBold(int x, int y, string strText)
		{
			DrawText(Constants.FontTallBold, strText, x, y, 0);
		}
		/// <summary>
		/// Adds the last measured width and height to the cursor, using the shared Sz from the most
		/// recent DrawText.
		/// </summary>
		public void UpdateLocationFromSize()
		{
			UpdateXFromSize(0);
			UpdateYFromSize();
		}
		public void UpdateXFromSize(int xAppendSpace)
		{
			CurX += (Sz.Width + xAppendSpace);
		}
		public void UpdateYFromSize()
		{
			CurY += Sz.Height;
		}
		public void SetTextColor(Color clr)
		{
			TextColor = clr;
		}
		public void SetBkgColor(Color clr)
		{
			BkgColor = clr;
		}
		public void Initialize(Graphics g)
		{
			this.g = g;
		}
		/// <summary>
		/// Dictionary.Add throws on a repeated key, and the constructor already calls this method,
		/// so calling it again on the same instance throws. Entries built with two characters are
		/// drawn as overlaid glyphs; entries built with a resource name draw an embedded image.
		/// </summary>
		public void InitializeSpecialCharacters()
		{
			// Modifiers first
			MapSpecialCharacters.Add(A_CARON, 
						new SpecialCharacter(A_CARON, 'ˇ', 'a'));
			MapSpecialCharacters.Add(AE_MACRON, 
						new SpecialCharacter(AE_MACRON, 'ˉ', (char)0x00e6));
			MapSpecialCharacters.Add(A_MACRON_TILDE, 
						new SpecialCharacter(A_MACRON_TILDE, 'ˉ', (char)0x00e3));
			MapSpecialCharacters.Add(C_BREVE, 
						new SpecialCharacter(C_BREVE, '˘', 'c'));
			MapSpecialCharacters.Add(E_TILDE, 
						new SpecialCharacter(E_TILDE, '˜', 'e'));
			MapSpecialCharacters.Add(G_CARON, 
						new SpecialCharacter(G_CARON, 'ˇ', 'g'));
			MapSpecialCharacters.Add(O_MACRON, 
						new SpecialCharacter(O_MACRON, 'ˉ', 'o'));
			MapSpecialCharacters.Add(D_DOTUNDER, 
						new SpecialCharacter(D_DOTUNDER, '.', 'd'));
			// The offsets move the first character away from the letter's position when
			// DrawSpecialCharacter draws it; with y increasing downward, 3 draws the dot below its
			// base letter.
			MapSpecialCharacters[D_DOTUNDER].YOffset = 3;
			MapSpecialCharacters.Add(G_DOTUNDER, 
						new SpecialCharacter(G_DOTUNDER, '.', 'g'));
			MapSpecialCharacters[G_DOTUNDER].YOffset = 5;
			MapSpecialCharacters.Add(G_MACRON, 
						new SpecialCharacter(G_MACRON, 'ˉ', 'g'));
			MapSpecialCharacters.Add(H_CAPS_DOTUNDER, 
						new SpecialCharacter(H_CAPS_DOTUNDER, '.', 'H'));
			MapSpecialCharacters[H_CAPS_DOTUNDER].YOffset = 3;
			MapSpecialCharacters.Add(H_DOTUNDER, 
						new SpecialCharacter(H_DOTUNDER, '.', 'h'));
			// This entry also shifts the dot left by 2 as well as down.
			MapSpecialCharacters[H_DOTUNDER].XOffset = -2;
			MapSpecialCharacters[H_DOTUNDER].YOffset = 3;
			MapSpecialCharacters.Add(I_BAR, 
						new SpecialCharacter(I_BAR, '-', 'i'));
			MapSpecialCharacters.Add(I_CARON, 
						new SpecialCharacter(I_CARON, 'ˇ', 'i'));
			MapSpecialCharacters.Add(K_DOTUNDER, 
						new SpecialCharacter(K_DOTUNDER, '.', 'k'));
			MapSpecialCharacters[K_DOTUNDER].YOffset = 3;
			MapSpecialCharacters.Add(L_DOTUNDER, 
						new SpecialCharacter(L_DOTUNDER, '.', 'l'));
			MapSpecialCharacters[L_DOTUNDER].YOffset = 3;
			MapSpecialCharacters.Add(M_DOTOVER, 
						new SpecialCharacter(M_DOTOVER, '˙', 'm'));
			MapSpecialCharacters.Add(M_BREVE, 
						new SpecialCharacter(M_BREVE, '˘', 'm'));
			MapSpecialCharacters.Add(M_DOTUNDER, 
						new SpecialCharacter(M_DOTUNDER, '.', 'm'));
			MapSpecialCharacters[M_DOTUNDER].YOffset = 3;
			MapSpecialCharacters.Add(N_DOTOVER, 
						new SpecialCharacter(N_DOTOVER, '˙', 'n'));
			MapSpecialCharacters.Add(nDOTBELOW, 
						new SpecialCharacter(nDOTBELOW, '.', 'n'));
			MapSpecialCharacters[nDOTBELOW].YOffset = 3;
			MapSpecialCharacters.Add(O_CARON, 
						new SpecialCharacter(O_CARON, 'ˇ', 'o'));
			MapSpecialCharacters.Add(R_DOTOVER, 
						new SpecialCharacter(R_DOTOVER, '˙', 'r'));
			MapSpecialCharacters.Add(R_DOTUNDER, 
						new SpecialCharacter(R_DOTUNDER, '.', 'r'));
			MapSpecialCharacters[R_DOTUNDER].YOffset = 3;
			MapSpecialCharacters.Add(P_MACRON, 
						new SpecialCharacter(P_MACRON, 'ˉ', 'p'));
			MapSpecialCharacters.Add(S_CAPS_DOTUNDER, 
						new SpecialCharacter(S_CAPS_DOTUNDER, '.', 'S'));
			MapSpecialCharacters[S_CAPS_DOTUNDER].YOffset = 3;
			MapSpecialCharacters.Add(S_BREVE, 
						new SpecialCharacter(S_BREVE, '˘', 's'));
			MapSpecialCharacters.Add(S_DOTUNDER, 
						new SpecialCharacter(S_DOTUNDER, '.', 's'));
			MapSpecialCharacters[S_DOTUNDER].YOffset = 3;
			MapSpecialCharacters.Add(T_DOTUNDER, 
						new SpecialCharacter(T_DOTUNDER, '.', 't'));
			MapSpecialCharacters[T_DOTUNDER].YOffset = 3;
			MapSpecialCharacters.Add(U_CARON, 
						new SpecialCharacter(U_CARON, 'ˇ', 'u'));
			MapSpecialCharacters.Add(U_CAPS_DOTUNDER, 
						new SpecialCharacter(U_CAPS_DOTUNDER, '.', 'U'));
			MapSpecialCharacters[U_CAPS_DOTUNDER].YOffset = 3;
			MapSpecialCharacters.Add(Y_MACRON, 
						new SpecialCharacter(Y_MACRON, 'ˉ', 'y'));
			MapSpecialCharacters.Add(Z_DOTOVER, 
						new SpecialCharacter(Z_DOTOVER, '˙', 'z'));
			MapSpecialCharacters.Add(Z_DOTUNDER, 
						new SpecialCharacter(Z_DOTUNDER, '.', 'z'));
			MapSpecialCharacters[Z_DOTUNDER].YOffset = 3;

			// Now image based characters
			MapSpecialCharacters.Add(SCHWA, 
						new SpecialCharacter(SCHWA, @"ExpressResources.Answers.schwa.png"));
			// Two keys share one image: this entry is stored under SCHWA_ALTERNATE but built with
			// the SCHWA code.
			MapSpecialCharacters.Add(SCHWA_ALTERNATE, 
						new SpecialCharacter(SCHWA, @"ExpressResources.Answers.schwa.png"));
			MapSpecialCharacters.Add(UPSIDEDOWN_TRIANGLE, 
						new SpecialCharacter(UPSIDEDOWN_TRIANGLE, @"ExpressResources.Answers.upsidedown_triangle.png"));
			MapSpecialCharacters.Add(PAUSE, 
						new SpecialCharacter(PAUSE, @"ExpressResources.Answers.pause.png"));
			MapSpecialCharacters.Add(NATURAL, 
						new SpecialCharacter(NATURAL, @"ExpressResources.Answers.natural.png"));
			MapSpecialCharacters.Add(AYIN, 
						new SpecialCharacter(AYIN, @"ExpressResources.Answers.ayin.png"));
			MapSpecialCharacters.Add(FLAT, 
						new SpecialCharacter(FLAT, @"ExpressResources.Answers.flat.png"));
			MapSpecialCharacters.Add(DOUBLESHARP, 
						new SpecialCharacter(DOUBLESHARP, @"ExpressResources.Answers.double_sharp.png"));
			MapSpecialCharacters.Add(SCHWA_ACCENT, 
						new SpecialCharacter(SCHWA_ACCENT, @"ExpressResources.Answers.schwa_accent.png"));
			MapSpecialCharacters.Add(O_MACRON_ACCENT, 
						new SpecialCharacter(O_MACRON_ACCENT, @"ExpressResources.Answers.o_macron_accent.png"));
			MapSpecialCharacters.Add(DOUBLEO_BREVE, 
						new SpecialCharacter(DOUBLEO_BREVE, @"ExpressResources.Answers.doubleo_breve.png"));
			MapSpecialCharacters.Add(DOUBLEO_BREVE_ACCENT, 
						new SpecialCharacter(DOUBLEO_BREVE_ACCENT, @"ExpressResources.Answers.doubleo_breve_accent.png"));
			MapSpecialCharacters.Add(DOUBLEO_MACRON, 
						new SpecialCharacter(DOUBLEO_MACRON, @"ExpressResources.Answers.doubleo_macron.png"));
			MapSpecialCharacters.Add(DOUBLEA_ACCENT, 
						new SpecialCharacter(DOUBLEA_ACCENT, @"ExpressResources.Answers.doublea_accent.png"));
			MapSpecialCharacters.Add(DOUBLEO_MACRON_ACCENT, 
						new SpecialCharacter(DOUBLEO_MACRON_ACCENT, @"ExpressResources.Answers.doubleo_macron_accent.png"));
			MapSpecialCharacters.Add(O_UMLAUT_ACCENT, 
						new SpecialCharacter(O_UMLAUT_ACCENT, @"ExpressResources.Answers.o_umlaut_accent.png"));
			MapSpecialCharacters.Add(DOUBLEE_ACCENT, 
						new SpecialCharacter(DOUBLEE_ACCENT, @"ExpressResources.Answers.doublee_accent.png"));
			MapSpecialCharacters.Add(UNDERLINE_KH, 
						new SpecialCharacter(UNDERLINE_KH, @"ExpressResources.Answers.underline_kh.png"));
			MapSpecialCharacters.Add(UNDERLINE_TH, 
						new SpecialCharacter(UNDERLINE_TH, @"ExpressResources.Answers.underline_th.png"));
			MapSpecialCharacters.Add(UNDERLINE_ZH, 
						new SpecialCharacter(UNDERLINE_ZH, @"ExpressResources.Answers.underline_zh.png"));
			MapSpecialCharacters.Add(I_MACRON, 
						new SpecialCharacter(I_MACRON, @"ExpressResources.Answers.i_macron.png"));
			MapSpecialCharacters.Add(I_MACRON_ACCENT, 
						new SpecialCharacter(I_MACRON_ACCENT, @"ExpressResources.Answers.i_macron_accent.png"));
			MapSpecialCharacters.Add(A_MACRON_ACCENT, 
						new SpecialCharacter(A_MACRON_ACCENT, @"ExpressResources.Answers.a_macron_accent.png"));
			MapSpecialCharacters.Add(E_MACRON_ACCENT, 
						new SpecialCharacter(E_MACRON_ACCENT, @"ExpressResources.Answers.e_macron_accent.png"));
			MapSpecialCharacters.Add(E_MACRON, 
						new SpecialCharacter(E_MACRON, @"ExpressResources.Answers.e_macron.png"));
			MapSpecialCharacters.Add(SQUARE_BULLET, 
						new SpecialCharacter(SQUARE_BULLET, @"ExpressResources.Answers.square_bullett.png"));
			MapSpecialCharacters.Add(LATIN_OPENo, 
						new SpecialCharacter(LATIN_OPENo, @"ExpressResources.Answers.c_upside.png"));
			MapSpecialCharacters.Add(SECONDARY_STRESS, 
						new SpecialCharacter(SECONDARY_STRESS, @"ExpressResources.Answers.secondarystress.png"));
			MapSpecialCharacters.Add(OE, 
						new SpecialCharacter(OE, @"ExpressResources.Answers.oe.png"));
		}
		/// <summary>
		/// Draws a horizontal rule at the current row, from CurX to 5 short of the area's right
		/// edge, and skips rows outside 0 to Area.Bottom; the cursor does not move.
		/// </summary>
		public void DrawLine(Color clr)
		{
			if (CurY < 0)
				return;

			if (CurY > Area.Bottom)
				return;

			Pen p = new Pen(clr);

			g.DrawLine(p, CurX, CurY, Area.Right - 5, CurY);

			p.Dispose();
		}
		/// <summary>
		/// Returns the index of the first character whose code is a map key, or -1; an empty string
		/// gives -1.
		/// </summary>
		public int ContainsSpecialCharacters(string str)
		{
			for (int i = 0; i < str.Length; ++i)
			{
				if (MapSpecialCharacters.ContainsKey(str[i]))
					return i;
			}

			return -1;
		}
		/// <summary>
		/// Handles the three kinds of entry, and a null entry draws nothing.
		/// </summary>
		public void DrawSpecialCharacter(SpecialCharacter specialChar, bool italics)
		{
			if (specialChar == null)
				return;

			if (specialChar.Type == SpecialCharacter.eType.Image)
			{
				// The width is added only when the image is actually painted; an off-screen row or
				// a missing image leaves CurX where it was.
				int x = 0;
				if (CurY >= 0 && CurY <= Area.Bottom)
				{
					if (specialChar.Img != null)
					{
						g.DrawImage(specialChar.Img, CurX, CurY);
						x = specialChar.Img.Width;
					}
				}

				CurX += x;
			}
			else if (specialChar.Type == SpecialCharacter.eType.Double)
			{
				// The first glyph is drawn at the offset position and the cursor is then put back,
				// so the second glyph lands on the same spot. Only the second glyph's width moves
				// the cursor on.
				int oldX = CurX;
				int oldY = CurY;

				CurX += specialChar.XOffset;
				CurY += specialChar.YOffset;

				// Italic text takes an extra horizontal shift so the mark lines up with the
				// slanted letter.
				if (italics)
					CurX += (int)specialChar.ItalicOffset;

				DrawText(specialChar.Char1.ToString(), 0);

				CurX = oldX;
				CurY = oldY;

				DrawText(specialChar.Char2.ToString(), 0);
			}
			else if (specialChar.Type == SpecialCharacter.eType.CharPlusImage)
			{
				// Display the image
				if (CurY >= 0 && CurY <= Area.Bottom)
				{
					if (specialChar.Img != null)
						g.DrawImage(specialChar.Img, CurX, CurY);
				}
				DrawText(specialChar.Char1.ToString(), 0);
			}
		}
	}
}
