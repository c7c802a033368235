/*
 * Paints one Four11Result as centred text lines under a two-tone rule: the wrapped bold name,
 * first and last names for recommended results, address, phone and, on portrait screens, distance.
 * Setting Result stores the value and schedules a repaint. With a null result, only the white
 * background and the rule are drawn. Each drawn line moves the one-line rectangle down by the
 * normal font height. Lines stack from the top with no check against the control's height.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using FENBENIXShared.Data;
using FENBENIXShared.Miscellaneous;
using FENBENIXShared.Interfaces;

using Answers.Data;

namespace Answers.Controls
{
	public class SearchDetailControl : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Buffer for OnPaint. Dispose releases it and sets it to null.
        /// </summary>
        protected DBGraphics memGraphics = new DBGraphics();

        private Four11Result _Result;

        /// <summary>
        /// Write-only. Invalidate makes the next OnPaint draw the new value.
        /// </summary>
        public Four11Result Result
        {
            set
            {
                _Result = value;
                Invalidate();
            }
        }

        #region Generated code

        protected override void Dispose( bool disposing )
        {
            if(memGraphics != null)
            {
                memGraphics.Dispose();
                memGraphics = null;
            }

            if( disposing )
            {
                if(components != null)
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SearchDetailControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Name = "SearchDetailControl";
            this.ResumeLayout(false);

        }
        #endregion

        public SearchDetailControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// No background erase. OnPaint fills the area white itself.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Drawing goes to the buffer when it is available, otherwise directly to the screen
            // graphics.
            memGraphics.CreateDoubleBuffer(e.Graphics, this.ClientRectangle.Width, this.ClientRectangle.Height);
            
            Graphics g = e.Graphics;
            if(memGraphics.CanDoubleBuffer())
                g = memGraphics.g;

            g.FillRectangle(Constants.WhiteBrush, 0, 0, 
                this.ClientRectangle.Width, this.ClientRectangle.Height);

            Pen light_pen = new Pen(Color.FromArgb(155, 155, 154));
            Pen dark_pen = new Pen(Color.FromArgb(112, 112, 111));

            // The rule is inset 8 pixels on the left and ends 16 pixels short of the full width.
            int left = this.ClientRectangle.X + 8;
            int right = this.ClientRectangle.Width - 16;
            // A light line over a darker one forms a two-pixel rule at the top edge.
            g.DrawLine(light_pen, left, this.ClientRectangle.Y, right, this.ClientRectangle.Y);
            g.DrawLine(dark_pen, left, this.ClientRectangle.Y+1, right, this.ClientRectangle.Y+1);

            if(_Result != null)
            {
                StringFormat format = new StringFormat();
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;

                // rc is full width and one normal line tall, starting 2 pixels below the rule.
                // Every line drawn moves it down.
                Rectangle rc = ClientRectangle;
                rc.Height = Constants.FontNormalHeight;
                rc.Y += 2;

                //name
                if(!_Result.Name.Equals(string.Empty))
                {
                    // The name is split to fit the width minus 4 pixels, and each piece becomes
                    // its own line. Bold lines also advance by the normal font height.
                    System.Collections.Generic.List<string> list = Utility.SegmentStringAcrossLines(g, Constants.FontBold, _Result.Name, rc.Width - 4);
                    for(int i=0; i<list.Count;i++)
                    {
                        g.DrawString(list[i], Constants.FontBold, Constants.BlackBrush, rc, format);
                        rc.Y += Constants.FontNormalHeight;
                    }
                }

                //recommended
                if(_Result.Recommended)
                {
                    // On a screen 240 pixels high, first and last names share one line, joined by
                    // a space only when both exist, for example "Ann" and "Lee" give "Ann Lee".
                    // Otherwise each name gets its own line.
                    if(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height == 240)
                    {
                        string name = string.Empty;
                        if(!_Result.FirstName.Equals(string.Empty))
                            name = _Result.FirstName;
                        if(!_Result.LastName.Equals(string.Empty))
                        {
                            if(!name.Equals(string.Empty))
                                name += " ";
                            name += _Result.LastName;
                        }

                        if(!name.Equals(string.Empty))
                        {
                            g.DrawString(name, Constants.FontNormal, Constants.BlackBrush, rc, format);
                            rc.Y += Constants.FontNormalHeight;
                        }
                    }
                    else
                    {
                        if(!_Result.FirstName.Equals(string.Empty))
                        {
                            g.DrawString(_Result.FirstName, Constants.FontNormal, Constants.BlackBrush, rc, format);
                            rc.Y += Constants.FontNormalHeight;
                        }

                        if(!_Result.LastName.Equals(string.Empty))
                        {
                            g.DrawString(_Result.LastName, Constants.FontNormal, Constants.BlackBrush, rc, format);
                            rc.Y += Constants.FontNormalHeight;
                        }
                    }
                }

                //address1, address2
                if(!Configuration.IsPortraitScreen)
                {
                    //landscape
                    string address = string.Empty;
                    // Landscape joins the two address parts with ", " when both exist.
                    if(!_Result.Address1.Equals(string.Empty))
                        address = _Result.Address1;
                    if(!_Result.Address2.Equals(string.Empty))
                    {
                        if(!address.Equals(string.Empty))
                            address += ", ";
                        address += _Result.Address2;
                    }

                    if(!address.Equals(string.Empty))
                    {
                        //check whether combining them makes the line too long
                        if(g.MeasureString(address, Constants.FontNormal).Width < rc.Width)
                        {
                            // The joined address is used only when it is narrower than the line.
                            // Otherwise each non-empty part is drawn on its own line.
                            g.DrawString(address, Constants.FontNormal, Constants.BlackBrush, rc, format);
                            rc.Y += Constants.FontNormalHeight;
                        }
                        else
                        {
                            if(!_Result.Address1.Equals(string.Empty))
                            {
                                g.DrawString(_Result.Address1, Constants.FontNormal, Constants.BlackBrush, rc, format);
                                rc.Y += Constants.FontNormalHeight;
                            }

                            if(!_Result.Address2.Equals(string.Empty))
                            {
                                g.DrawString(_Result.Address2, Constants.FontNormal, Constants.BlackBrush, rc, format);
                                rc.Y += Constants.FontNormalHeight;
                            }
                        }
                    }
                }
                else
                {
                    //portrait
                    if(!_Result.Address1.Equals(string.Empty))
                    {
                        // Portrait always puts each non-empty address part on its own line.
                        g.DrawString(_Result.Address1, Constants.FontNormal, Constants.BlackBrush, rc, format);
                        rc.Y += Constants.FontNormalHeight;
                    }

                    if(!_Result.Address2.Equals(string.Empty))
                    {
                        g.DrawString(_Result.Address2, Constants.FontNormal, Constants.BlackBrush, rc, format);
                        rc.Y += Constants.FontNormalHeight;
                    }
                }

                //phone number
                if(!_Result.Phone.Equals(string.Empty))
                {
                    // Only a 10-character number is reformatted. For example, 5551234567 becomes
                    // (555) 123-4567. Other lengths are drawn as stored.
                    if(_Result.Phone.Length == 10)
                    {
                        string areaCode = _Result.Phone.Substring(0, 3);
                        string first3 = _Result.Phone.Substring(3, 3);
                        string last4 = _Result.Phone.Substring(6);

                        string formatted = string.Format("({0}) {1}-{2}", areaCode, first3, last4);
                        g.DrawString(formatted, Constants.FontNormal, Constants.BlackBrush, rc, format);
                        rc.Y += Constants.FontNormalHeight;
                    }
                    else
                    {
                        g.DrawString(_Result.Phone, Constants.FontNormal, Constants.BlackBrush, rc, format);
                        rc.Y += Constants.FontNormalHeight;
                    }
                }

                //distance
                if(Configuration.IsPortraitScreen)
                {
                    if(!_Result.Distance.Equals(string.Empty))
                    {
                        // Units "ME" selects the kilometres format and any other value miles.
                        // Distance is inserted into that format string.
                        string measure = _Result.Units.Equals("ME") ? Strings.KilometersFormat : Strings.MilesFormat;

                        g.DrawString(string.Format(measure, _Result.Distance), 
                            Constants.FontNormal, Constants.BlackBrush, rc, format);
                        rc.Y += Constants.FontNormalHeight;
                    }
                }
                // The format is disposed inside the null check because it is only created there.
                format.Dispose();
            }

            if(memGraphics.CanDoubleBuffer())
            {
                memGraphics.Render(e.Graphics);
            }

            // Pens are released after the buffer has been copied to the screen.
            light_pen.Dispose();
            dark_pen.Dispose();
        }
	}
}
