namespace Answers.Controls
{
	using System;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.Windows.Forms;

	using FENBENIXShared.Interfaces;
	using FENBENIXShared.Miscellaneous;
	using Answers.Data;

	public class DictionaryDefinitionControl : UserControl, ISupportTabbing
	{
		private System.ComponentModel.Container components = null;

		public Data.SGMLParser.SGMLParser Parser = new Data.SGMLParser.SGMLParser();
		protected Data.DefinitionRenderingEngine Engine = new Data.DefinitionRenderingEngine();
		protected FENBENIXShared.Miscellaneous.DBGraphics memGraphics = new FENBENIXShared.Miscellaneous.DBGraphics();
		protected bool NewWord;
		protected System.Windows.Forms.Panel hiddenPanel = new System.Windows.Forms.Panel();
		public System.Drawing.Rectangle InitialRenderRectangle = new Rectangle();
		protected bool Thesaurus;

		public DictionaryDefinitionControl()
		{
			InitializeComponent();
			hiddenPanel.Location = new System.Drawing.Point( 0, 0 );
			hiddenPanel.Size = new System.Drawing.Size( 1, 0 );
			this.Controls.Add(hiddenPanel);
			this.AutoScroll = true;
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			//Set up the buffer
			memGraphics.CreateDoubleBuffer(e.Graphics, this.ClientRectangle.Width, this.ClientRectangle.Height);

			//Set up the containing graphics object
			Graphics g = e.Graphics;
			if (memGraphics.CanDoubleBuffer())
			{
				g = memGraphics.g;
			}

			g.FillRectangle(Constants.WhiteBrush, 0, 0, this.ClientRectangle.Width, this.ClientRectangle.Height);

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
				Rectangle clip = this.ClientRectangle;
				if (clip.Width == this.hiddenPanelWidth)
				{
					RenderControl(g, false);
				}
				else
				{
					this.hiddenPanelWidth = this.ClientRectangle.Width;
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
			int qNumber = 1;
			int count = 0;
			int indentLevel = -1;
			int curStyle = 1;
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
					case -1:
						hidden = true;
						break;
					case 7:
						hidden = false;
						break;
					case 0:
						curStyle = cmd;
						break;
					case 1:
						curStyle = cmd;
						break;
					case 2:
						curStyle = cmd;
						break;
					case 3:
						curStyle = cmd;
						break;
					case 4:
						curStyle = cmd;
						break;
					case 5:
						curStyle = cmd;
						break;
					case 6:
						curStyle = cmd;
						break;
					case 32:

						phoneticFlag = true;
						curStyle = 1;
						break;
					case 33:

						phoneticFlag = false;
						break;
					case 36:
						qNumber = 1;
						break;
					case 34:
						indentLevel++;
						break;	
					case 35:
						indentLevel--;
						break;	
					case 10: 
					{
						Data.SGMLParser.SubString xt = Parser.stringList[count];
						count++;
						message = this.Parser.SGMLText.Substring(xt.ndxStart, xt.Width);

						if (!this.Thesaurus)
						{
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
								case 2:
									this.Engine.DrawItalic(message);
									break;
								case 3:
									this.Engine.DrawBold(message);
									break;
								case 5:
									this.Engine.DrawNormal(message);
									break;
								case 6:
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

						if (newLineFlag)
						{
							this.Engine.ForceNewLine(false);
							this.Engine.ForceHalfLine(false);
							newLineFlag = false;
						}
					}
						break;
					case 12:
						newLineFlag = true;
						this.Engine.CurX = 2;
						break;
					case 11:
						this.Engine.ForceNewLine(true);
						break;
					case 37:
						this.Engine.ForceNewLine(false);
						break;
					case 13:
						this.Engine.ForceNewLine(true);
						this.Engine.DrawLine(Color.Blue);
						this.Engine.ForceHalfLine(false);
						break;
					case 14:
						message = qNumber.ToString();
						qNumber++;
						this.Engine.DrawBold(message);
						this.Engine.CurX += 5;
						break;
					case 15: 
					{
						Color temp = this.Engine.TextColor;
						this.Engine.TextColor = Color.Black;
						this.Engine.DrawNormal(" | ");
						this.Engine.SetTextColor(temp);
					}
						break;
					case 16:
						message = '•'.ToString();
						this.Engine.DrawNormal(message);
						break;
					case 17:
						message = '▪'.ToString();
						this.Engine.DrawNormal(message);
						break;
					case 18:
						this.Engine.DrawNormal("* ");
						break;
					case 19:
						this.Engine.SetTextColor(Color.Black);
						break;
					case 20:
						this.Engine.SetTextColor(Color.Blue);
						break;
					case 21:
						this.Engine.SetTextColor(Color.DarkGreen);
						break;
					case 22:
						this.Engine.SetTextColor(Color.Red);
						break;
					case 30:
						capFlag = true;
						break;
					case 38:
						capFlag = false;
						break;
					case 31:
						this.Engine.CurX = 0;
						break;
				}

				//Do any Symbol Substitutions
				if (cmd >= 50 && cmd <= 71)
				{
					string text = string.Empty;
					switch(cmd)
					{
						case 50:
							text = " ";
							break;
						case 52:
							text = "'";
							break;
						case 53:
							text = ")";
							break;
						case 51:
							text = "]";
							break;
						case 60:
							text = "(";
							break;
						case 55:
							text = "[";
							break;
						case 56:
							text = "/";
							break;

						case 59:
							text = Strings.DashOrigin;
							break;
						case 57:
							text = Strings.DashDerivatives;
							break;
						case 70:
							text = Strings.PhrasalVerbs;
							break;
						case 71:
							text = Strings.Phrases;
							break;
						case 58:
							text = Strings.SquareOrigin;
							break;
						case 54:
							text = Strings.Usage;
							break;

						default:
							break;
					}

					if (!hidden && text.Length > 0)
					{
						switch(curStyle)
						{
							case 0:
								this.Engine.DrawTallBold(text);
								break;
							case 2:
								this.Engine.DrawItalic(text);
								break;
							case 3:
								this.Engine.DrawBold(text);
								break;
							case 6:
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

		public string DecodePronunciation(string strA)
		{
			System.Text.StringBuilder strB = new System.Text.StringBuilder(strA);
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
