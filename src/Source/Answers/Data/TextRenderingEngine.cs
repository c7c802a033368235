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
		public const int A_CARON 					= (int)0xFEEF;
		public const int AE_MACRON 					= (int)0xFEF4;
		public const int A_MACRON_TILDE 			= (int)0xFEE6;
		public const int C_BREVE 					= (int)0xFEEB;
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
		public const int SECONDARY_STRESS 			= (int)0xFEF8;
		public const int DOUBLEO_BREVE 				= (int)0xFEF9;
		public const int A_MACRON_ACCENT 			= (int)0xFEFA;
		public const int A_UPSIDEDOWN				= (int)0xFEFB;
		public const int C_UPSIDEDOWN				= (int)0xFEFC;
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
		public const int UPSIDEDOWN_TRIANGLE		= (int)0xFEE5;
		public const int SCHWA_ALTERNATE			= 399;
		public const int SCHWA						= 0x0259;


		public const int GREEK_alpha				= (int)945;
		public const int GREEK_zeta					= (int)950;
		public const int GREEK_gamma				= (int)947;

		public const int EUROSIGN					= (int)0x20ac;
		public const int GREEK_THETA				=(int)952;
		public const int SINGLELOWQUOTATIONMARK		=(int)0x201a;
		public const int fHOOK						=(int)0x0192;
		public const int LATIN_esh					=(int)0x0283;
		public const int INTEGRAL					=(int)0x222b;
		public const int HORIZONTALELLIPSIS			=(int)0x2026;
		public const int DAGGER						=(int)0x2020;
		public const int DOUBLEDAGGER				=(int)0x2021;
		public const int LATIN_eng					=(int)0x014b;
		public const int nLEFTHOOK					=(int)0x0272;
		public const int SCARON						=(int)0x0160;
		public const int SINGLELEFTPOINTINGANGLEQUOTATIONMARK =(int)0x2039;
		public const int LIGATUREOE					=(int)0x0152;
		public const int LATIN_gamma				=(int)0x0263;
		public const int nDOTBELOW					=(int)0x1e47;
		public const int LATIN_OPENo				=(int)0xfefc;
		public const int LATIN_TURNEDa				=(int)0xfefb;
		public const int REVERSEDPRIME				=(int)0x2035;
		public const int PRIME						=(int)0x2032;
		public const int REVERSEDDOUBLEPRIME		=(int)0x2036;
		public const int DOUBLEPRIME				=(int)0x2033;
		public const int SQUAREBULLET				=(int)0x1111;
		public const int ENDASH						=(int)0x2013;
		public const int EMDASH						=(int)0x2014;
		public const int SMALLTILDE					=(int)0x2dc;
		public const int TRADEMARKSIGN				=(int)0x2122;
		public const int sCARON						=(int)0x0161;
		public const int SINGLERIGHTPOINTINGANGLEQUOTATIONMARK =(int)0x203a;
		public const int LIGATUREoe					=(int)0x0153;
		public const int GREEK_LAMBDA				=(int)923;
		public const int LATIN_schwa				=(int)0x00ea;
		public const int YDIAERISIS					=(int)0x0178;
		public const int NOBREAKSPACE				=(int)0x00a0;
		public const int INVERTEDEXCLAMATIONMARK	=(int)0x00a1;
		public const int CENTSIGN					=(int)0x00a2;
		public const int POUNDSIGN					=(int)0x00a3;
		public const int CURRENCYSIGN				=(int)0x00a4;
		public const int YENSIGN					=(int)0x00a5;
		public const int BROKENBAR					=(int)0x00a6;
		public const int SECTIONSIGN				=(int)0x00a7;
		public const int TRIANGULARBULLET			=(int)0x2023;
		public const int COPYRIGHTSIGN				=(int)0x00a9;
		public const int FEMININEORDINAL			=(int)0x00aa;
		public const int LEFTPOINTINGDOUBLEANGLEQUOTATIONMARK=(int)0x00ab;
		public const int GREEK_beta					=(int)946;
		public const int SOFTHYPHEN					=(int)0x00ad;
		public const int REGISTERED					=(int)0x00ae;
		public const int MACRON						=(int)0x00af;
		public const int DEGREE						=(int)0x00b0;
		public const int PLUSMINUS					=(int)0x00b1;
		public const int SUPERSCRIPTTWO				=(int)0x00b2;
		public const int SUPERSCRIPTTHREE			=(int)0x00b3;
		public const int ACUTE						=(int)0x00b4;
		public const int MICROSIGN					=(int)0x00b5;
		public const int PILCROWSIGN				=(int)0x00b6;
		public const int MIDDLEDOT					=(int)0x00b7;
		public const int CEDILLA					=(int)0x00b8;
		public const int SUPERSCRIPTONE				=(int)0x00b9;
		public const int MASCULINEORDINALINDICATOR	=(int)0x00ba;
		public const int RIGHTPOINTINGDOUBLEANGLEQUOTATIONMARK	=(int)0x00bb;
		public const int VULGARFRACTIONONEQUARTER	=(int)0x00bc;
		public const int VULGARFRACTIONONEHALF		=(int)0x00bd;
		public const int VULGARFRACTIONTHREEQUARTERS =(int)0x00be;
		public const int INVERTEDQUESTIONMARK		=(int)0x00bf;
		public const int AGRAVE						=(int)0x00c0;
		public const int AACUTE						=(int)0x00c1;
		public const int ACIRCUMFLEX				=(int)0x00c2;
		public const int ATILDE						=(int)0x00c3;
		public const int ADIAERESIS					=(int)0x00c4;
		public const int ARING						=(int)0x00c5;
		public const int LATIN_AE					=(int)0x00c6;
		public const int CCEDILLA					=(int)0x00c7;
		public const int EGRAVE						=(int)0x00c8;
		public const int EACUTE						=(int)0x00c9;
		public const int ECIRCUMFLEX				=(int)0x00ca;
		public const int EDIAERESIS					=(int)0x00cb;
		public const int IGRAVE						=(int)0x00cc;
		public const int IACUTE						=(int)0x00cd;
		public const int ICIRCUMFLEX				=(int)0x00ce;
		public const int IDIAERESIS					=(int)0x00cf;
		public const int LATIN_ETH					=(int)0x00d0;
		public const int NTILDE						=(int)0x00d1;
		public const int OGRAVE						=(int)0x00d2;
		public const int OACUTE						=(int)0x00d3;
		public const int OCIRCUMFLEX				=(int)0x00d4;
		public const int OTILDE						=(int)0x00d5;
		public const int ODIAERESIS					=(int)0x00d6;
		public const int MULTIPLICATION				=(int)0x00d7;
		public const int OSTROKE					=(int)0x00d8;
		public const int UGRAVE						=(int)0x00d9;
		public const int UACUTE						=(int)0x00da;
		public const int UCIRCUMFLEX				=(int)0x00db;
		public const int UDIAERESIS					=(int)0x00dc;
		public const int YACUTE						=(int)0x00dd;
		public const int LATIN_THORN				=(int)0x00de;
		public const int LATIN_sharpS				=(int)0x00df;
		public const int aGRAVE						=(int)0x00e0;
		public const int aACUTE						=(int)0x00e1;
		public const int aCIRCUMFLEX				=(int)0x00e2;
		public const int aTILDE						=(int)0x00e3;
		public const int aDIAERESIS					=(int)0x00e4;
		public const int aRING						=(int)0x00e5;
		public const int LATIN_ae					=(int)0x00e6;
		public const int cCEDILLA					=(int)0x00e7;
		public const int eGRAVE						=(int)0x00e8;
		public const int eACUTE						=(int)0x00e9;
		public const int eCIRCUMFLEX				=(int)0x00ea;
		public const int eDIAERESIS					=(int)0x00eb;
		public const int iGRAVE						=(int)0x00ec;
		public const int iACUTE						=(int)0x00ed;
		public const int iCIRCUMFLEX				=(int)0x00ee;
		public const int iDIAERESIS					=(int)0x00ef;
		public const int LATIN_eth					=(int)0x00f0;
		public const int nTILDE						=(int)0x00f1;
		public const int oGRAVE						=(int)0x00f2;
		public const int oACUTE						=(int)0x00f3;
		public const int oCIRCUMFLEX				=(int)0x00f4;
		public const int oTILDE						=(int)0x00f5;
		public const int oDIAERESIS					=(int)0x00f6;
		public const int DIVISION					=(int)0x00f7;
		public const int oSTROKE					=(int)0x00f8;
		public const int uGRAVE						=(int)0x00f9;
		public const int uACUTE						=(int)0x00fa;
		public const int uCIRCUMFLEX				=(int)0x00fb;
		public const int uDIAERESIS					=(int)0x00fc;
		public const int yACUTE						=(int)0x00fd;
		public const int LATIN_thorn				=(int)0x00fe;
		public const int yDIAERISIS					=(int)0x00ff;
		#endregion
		public int CurX;
		public int CurY;
		public int XMargin;
		private int	WRAP_GAP						= Configuration.ScaleX(5);
		private Dictionary<int, SpecialCharacter> MapSpecialCharacters = new Dictionary<int, SpecialCharacter>();
		private bool WrapOnSpace					= true;
		private Graphics g;
		private Size Sz								= Size.Empty;
		private Rectangle Area						= Rectangle.Empty;
		public int LineSize							= Constants.FontNormalHeight;
		private bool WrapMode						= true;
		private Font currentFont					= Constants.FontNormal;
		public Color TextColor						= Color.Black;
		private Color BkgColor						= Color.White;

		public TextRenderingEngine()
		{
			InitializeSpecialCharacters();
		}

		public void SetNewPage(Rectangle rc, bool wrapMode, int startX, int startY)
		{
			Area = rc;
			CurX = startX;
			CurY = startY;
			XMargin = startX;
			WrapMode = wrapMode;

			if (wrapMode)
				Area.Width -= WRAP_GAP;
		}
		public void ForceNewLine()
		{
			ForceNewLine(false);
		}
		public void ForceNewLine(bool onlyIfNeccessary)
		{
			if (onlyIfNeccessary && CurX <= XMargin)
				return;
			
			CurX = XMargin;
			CurY += LineSize;
		}
		public void ForceHalfLine(bool onlyIfNeccessary)
		{
			if (onlyIfNeccessary && CurX <= XMargin)
				return;
			
			CurX = XMargin;
			CurY += (int)(LineSize * .5);
		}
		public void DrawText(string strText, int xAppendSpace)
		{
			Sz = g.MeasureString(strText, currentFont).ToSize();

			
			// Wrap check
			if (WrapMode)
			{
				if (Sz.Width + CurX >= Area.Right)
				{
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

					ForceNewLine();
				}
			}

			// If we are at the beginning of a line remove any preceeding spaces
			if (WrapMode && CurX == XMargin)
				strText = strText.TrimStart();

			Sz = g.MeasureString(strText, currentFont).ToSize();
			Sz.Width += xAppendSpace;

			Rectangle rc = new Rectangle(CurX, CurY, Area.Right, Sz.Height);

			if (CurY >= 0 && CurY <= Area.Bottom)
			{
				strText = strText.TrimEnd();

				using (SolidBrush brush = new SolidBrush(TextColor))
					g.DrawString(strText, currentFont, brush, rc);
			}

			UpdateXFromSize(xAppendSpace);
		}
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
				DrawSpecialCharacter(MapSpecialCharacters[(int)strText[pos]], false);
				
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
		public int ContainsSpecialCharacters(string str)
		{
			for (int i = 0; i < str.Length; ++i)
			{
				int index = (int)str[i];
				if (MapSpecialCharacters.ContainsKey(index))
					return i;
			}

			return -1;
		}
		public void DrawSpecialCharacter(SpecialCharacter specialChar, bool italics)
		{
			if (specialChar == null)
				return;

			if (specialChar.Type == SpecialCharacter.eType.Image)
			{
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
				int oldX = CurX;
				int oldY = CurY;

				CurX += specialChar.XOffset;
				CurY += specialChar.YOffset;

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
						g.DrawImage(specialChar.Img, (int)CurX, (int)CurY);
				}
				DrawText(specialChar.Char1.ToString(), 0);
			}
		}
	}
}
