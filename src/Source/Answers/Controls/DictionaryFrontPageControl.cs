/*
 * Draws a dictionary search page by hand with double buffering: a background image, a logo near
 * the bottom, a wrapped prompt, a word label, an input field and a history arrow. Index marks
 * which of the two items is highlighted: 0 is the word field and 1 is the arrow. The tabbing
 * methods move Index between the two items. BeginEditMode places the hidden text box over the
 * painted field, or opens the history list. EndEditMode hides both and repaints. RenderItems is
 * the only code that computes the field and arrow rectangles, so LayoutControls renders off-screen
 * when editing starts before any paint.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using System.ComponentModel;

using FENBENIXShared.Interfaces;
using FENBENIXShared.Miscellaneous;
using FENBENIXShared.Controls;
using FENBENIXShared.Data;
using FENBENIXShared.Handler_Support;

using Answers.Data;

namespace Answers.Controls
{
	public class DictionaryFrontPageControl : System.Windows.Forms.UserControl, ISupportTabbing
    {
        /// <summary>
        /// Off-screen buffer for OnPaint. Dispose releases it and sets it to null, so only the
        /// first Dispose call releases it.
        /// </summary>
        DBGraphics memGraphics = new DBGraphics();

        /// <summary>
        /// Set on the first render, so the three images load only once and only when first needed.
        /// </summary>
        private bool bLoadedImages = false;

        private System.ComponentModel.IContainer components = null;

        private FENBENIXShared.Controls.RenderedListControl rlHistory;
        private FENBENIXShared.Controls.DataEntry.ExpressTextBox textBoxWord;
        /// <summary>
        /// While this is set, navigation keys and Action go to this child. Only rlHistory is
        /// assigned here. Set it through the ActiveControl property so the old and new children get
        /// LoseFocus and SetFocus.
        /// </summary>
        protected ISupportTabbing activeControl = null;
        /// <summary>
        /// 0 selects the word field and 1 the history arrow. The tabbing methods keep it within
        /// 0..1.
        /// </summary>
        public int Index = 0;

        private bool ControlHasFocus = false;
        /// <summary>
        /// True while the text box or history list covers the page. Painting then skips the
        /// highlight and the drawn word text.
        /// </summary>
        private bool EditMode = false;

        private Image img = null;
        private Image imgLogo = null;
        private Image imgArrow = null;
        /// <summary>
        /// Only RenderItems writes rcField and rcHistory, and the mouse tests and edit placement
        /// read them. rcField is Empty until the first layout.
        /// </summary>
        private Rectangle rcField = Rectangle.Empty;
        private Rectangle rcHistory = Rectangle.Empty;

        /// <summary>
        /// Cached top of the logo. 0 means not yet computed, and OnResize resets it so the logo
        /// follows the new height.
        /// </summary>
        private int imgYPos = 0;

        /// <summary>
        /// The entry picked from the list or matched by IsCachedSearch. BeginEditMode clears it.
        /// </summary>
        public HistoryItem historyItem = null;

        #region Generated code design

		protected override void Dispose( bool disposing )
		{
            if(memGraphics != null)
            {
                memGraphics.Dispose();
                memGraphics = null;
            }

            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
            this.textBoxWord = new FENBENIXShared.Controls.DataEntry.ExpressTextBox();
            this.rlHistory = new FENBENIXShared.Controls.RenderedListControl();
            this.SuspendLayout();
            // 
            // textBoxWord
            // 
            this.textBoxWord.Location = new System.Drawing.Point(22, 19);
            this.textBoxWord.Name = "textBoxWord";
            this.textBoxWord.Size = new System.Drawing.Size(100, 20);
            this.textBoxWord.TabIndex = 2;
            this.textBoxWord.Visible = false;
            // 
            // rlHistory
            // 
            this.rlHistory.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.rlHistory.Location = new System.Drawing.Point(22, 54);
            this.rlHistory.Name = "rlHistory";
            this.rlHistory.Size = new System.Drawing.Size(100, 80);
            this.rlHistory.TabIndex = 1;
            this.rlHistory.Visible = false;
            // 
            // DictionaryFrontPageControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.textBoxWord);
            this.Controls.Add(this.rlHistory);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(DictionaryFrontPageControl_MouseUp);
            this.Name = "DictionaryFrontPageControl";
            this.ResumeLayout(false);


		}

		#endregion

        /// <summary>
        /// The setter calls LoseFocus on the old child before SetFocus on the new one. Assigning
        /// null only takes focus from the current child.
        /// </summary>
        protected ISupportTabbing ActiveControl
        { 
            get { return activeControl; }
            set
            {
                if(activeControl != null)
                    activeControl.LoseFocus();

                activeControl = value;

                if(activeControl != null)
                    activeControl.SetFocus();
            }
        }

        /// <summary>
        /// Trimmed, so input made only of spaces gives an empty string.
        /// </summary>
        public string SearchWord
        {
            get
            {
                return textBoxWord.Text.Trim();
            }
        }

		public DictionaryFrontPageControl()
		{
			// This call is required by the Windows.Forms Form Designer.
			InitializeComponent();
            
            textBoxWord.Font = Constants.FontNormal;
            textBoxWord.RCParent2 = this;
		}

        private void LoadImages()
        {
            img = Utility.LoadImage("ExpressResources.Answers.dictionary.png");
            imgLogo = Utility.LoadImage("ExpressResources.Answers.noadlogo.png");
            imgArrow = Utility.LoadImage("ExpressResources.Shared.arrow.png");
        }

        /// <summary>
        /// When editing, clearing rcField makes BeginEditMode lay out again. BeginEditMode first
        /// ends the current edit, then moves the text box to the new field position.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {   
            base.OnResize(e);
            imgYPos = 0;
            if(EditMode)
            {
                rcField = Rectangle.Empty;
                BeginEditMode();
            }
        }

        /// <summary>
        /// No background erase. RenderItems fills the whole client area white itself.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Drawing goes to the buffer when it is available, otherwise straight to the screen
            // graphics. RenderItems draws the same way in both cases.
            memGraphics.CreateDoubleBuffer(e.Graphics, this.ClientRectangle.Width, this.ClientRectangle.Height);
            
            Graphics g = e.Graphics;
            if(memGraphics.CanDoubleBuffer())
                g = memGraphics.g;

            RenderItems(g);

            if(memGraphics.CanDoubleBuffer())
            {
                memGraphics.Render(e.Graphics);
            }
        }

        /// <summary>
        /// Also serves as the layout pass. Besides drawing, it sets rcHistory and rcField, which
        /// the mouse handler, BeginEditMode and ShowHistoryList depend on.
        /// </summary>
        protected void RenderItems(Graphics g)
        {
            if(!bLoadedImages)
            {
                LoadImages();
                bLoadedImages = true;
            }

            g.FillRectangle(Constants.WhiteBrush, 0, 0, 
                this.ClientRectangle.Width, this.ClientRectangle.Height);

            //background
            if(img != null)
            {
                g.DrawImage(img, 5, 5);
            }

            //logo
            if(imgLogo != null)
            {
                //if not yet initialized
                if(imgYPos == 0)
                    imgYPos = ClientRectangle.Height - imgLogo.Height;

                // Centres the logo horizontally. For example, a client width of 240 and a logo
                // width of 100 give x = 70.
                int x = ClientRectangle.Width/2 - imgLogo.Width/2;

                g.DrawImage(imgLogo, x, imgYPos);
            }

            //highlight
            Color color = Constants.ColorShading;
            if(!ControlHasFocus)
            {
                color = Constants.ColorInactiveShading;
            }
            Pen pen = new Pen(color);                        

            //wrap string in the space right of the image
            int nLeft = 8 + (img != null ? img.Width : 0);
            // The prompt sits right of the image. With an image 60 wide and a client right edge of
            // 240, nLeft = 68 and nWidth = 169.
            int nWidth = ClientRectangle.Right - 3 - nLeft;
            int nHeight = Constants.FontBoldHeight;
            int nPos = Utility.WrapString(g, Strings.EnterNewWord, new Rectangle(nLeft, 5, nWidth, nHeight), Constants.FontBold);

            nLeft = 5;
            // The word row starts below whichever is lower: the image bottom (or 10 with no image)
            // or the position WrapString returned. For example, an image height of 50 and a
            // position of 40 give 50.
            int nTop = (img != null ? img.Height : 10);
            if(nPos > nTop)
                nTop = nPos;

            g.DrawString(Strings.Word, Constants.FontBold, Constants.BlackBrush, 
                new Rectangle(nLeft, nTop, this.ClientRectangle.Width, this.ClientRectangle.Height));

            int nWidthArrow = 0;
            if(imgArrow != null)
            {
                nWidthArrow = imgArrow.Width;
                // Arrow is right-aligned with a 5-pixel margin. Its rectangle becomes the click
                // target for the history list.
                nLeft = ClientRectangle.Right - nWidthArrow - 5;
                g.DrawImage(imgArrow, nLeft, nTop);
                rcHistory = new Rectangle(nLeft, nTop, nWidthArrow, imgArrow.Height);

                // Outlines the arrow when it is the selected item and nothing is being edited. An
                // inner second rectangle thickens the outline while the control has focus.
                if(Index == 1 && !EditMode)
                {
                    Rectangle rc = new Rectangle(nLeft, nTop, nWidthArrow, imgArrow.Height);
                    g.DrawRectangle(pen, rc);
                    if(ControlHasFocus)
                    {
                        rc.Inflate(-1,-1);
                        g.DrawRectangle(pen, rc);
                    }
                }
            }

            SizeF size = g.MeasureString(Strings.Word, Constants.FontBold);
            // The field starts 10 pixels past the label and ends 10 pixels left of the arrow. For
            // example, a label 40 wide, a right edge of 240 and an arrow 16 wide give a field 50
            // to 214, 164 wide.
            nLeft = (int)(10 + size.Width);
            rcField = new Rectangle(nLeft, nTop, 
                ClientRectangle.Right - nWidthArrow - 10 - nLeft, (int)size.Height-1);

            //shading for search word field
            if(Index == 0 && !EditMode)
            {
                // The brush is made for each paint and disposed right away.
                SolidBrush shadebrush = new SolidBrush( color );
                g.FillRectangle(shadebrush, rcField );
                shadebrush.Dispose();
            }

            if(!EditMode)
            {
                // Outside edit mode the text box is hidden, so its text is painted into the field
                // here.
                g.DrawString(this.textBoxWord.Text, Constants.FontNormal, 
                    Constants.BlackBrush, rcField);
            }

            nTop += (int)size.Height;
            // Underlines the field, one label height below the row top.
            g.DrawLine(Constants.BlackPen, nLeft, nTop, this.ClientRectangle.Right - nWidthArrow - 10, nTop);

            //end
            pen.Dispose();
        }

        /// <summary>
        /// Renders into a throwaway control's graphics only to compute rcField and rcHistory before
        /// the page has been painted.
        /// </summary>
        protected void LayoutControls()
        {
            using(Control c = new Control())
            {
                Graphics g = c.CreateGraphics();
                RenderItems(g);
                g.Dispose();
            }
        }


        #region Search word controls

        /// <summary>
        /// Any edit in progress is ended first, which repaints. The field is laid out if it is
        /// still Empty. Index 0 shows and focuses the text box over the field, Index 1 opens the
        /// history list, and other values only set EditMode. Always returns true.
        /// </summary>
        public bool BeginEditMode()
        {
            if(EditMode)
                EndEditMode();
            if(rcField == Rectangle.Empty)
                LayoutControls();

            EditMode = true;
            historyItem = null;

            if(Index == 0)
            {
                this.textBoxWord.Location = new Point(rcField.Left, rcField.Top);
                this.textBoxWord.Size = new Size(rcField.Width, rcField.Height);
                this.textBoxWord.Visible = true;
                this.textBoxWord.Focus();
            }
            else if(Index == 1)
                ShowHistoryList();

            return true;
        }

        /// <summary>
        /// Returns to the non-edit state. ControlHasFocus becomes true because focus goes back to
        /// the page itself.
        /// </summary>
        public void EndEditMode()
        {
            textBoxWord.Visible = false;
            rlHistory.Visible = false;
            ActiveControl = null;
            ControlHasFocus = true;
            EditMode = false;
            Invalidate();
        }

        /// <summary>
        /// List rows follow History order, so a row index equals a History index;
        /// rlHistory_ListItemSelected relies on this. An empty history shows a single NoHistory
        /// row.
        /// </summary>
        public void ShowHistoryList()
        {
            EndEditMode();

            PopupMenuHandler popupHandler = new PopupMenuHandler();

            if(History.GetItemCount() == 0)
                popupHandler.AddItem(SharedStrings.NoHistory);
            else
            {
                for(int i=0; i<History.GetItemCount(); i++)
                {
                    HistoryItem item = History.GetItemAt(i);
                    // Shows the entry's SearchWord when it is not empty, otherwise the NOADWord
                    // word.
                    if(item.SearchWord.Length > 0)
                        popupHandler.AddItem(item.SearchWord);
                    else
                        popupHandler.AddItem(item.NOADWord.Word);
                }
            }

            this.rlHistory.MenuControl = true;
            this.rlHistory.SupportRenderedListHandler = popupHandler;
            // Removing the handler before adding it keeps repeated openings from subscribing it
            // more than once.
            this.rlHistory.ListItemSelected -= new FENBENIXShared.Controls.ListItemSelected(rlHistory_ListItemSelected);
            this.rlHistory.ListItemSelected += new FENBENIXShared.Controls.ListItemSelected(rlHistory_ListItemSelected);

            // The list hangs under the field, 10 pixels in, and reaches the arrow's right edge.
            // Its height fits all rows plus 2 scaled pixels.
            this.rlHistory.Location = new Point(rcField.Left+10, rcField.Bottom);
            this.rlHistory.Size = new Size(rcHistory.Right - rlHistory.Location.X, 
                popupHandler.GetTotalHeight() + Configuration.ScaleY(2));

            this.rlHistory.Show();
            // Navigation now goes to the list, and the page is drawn with inactive shading.
            ActiveControl = rlHistory;
            ControlHasFocus = false;
            Invalidate();
        }

        /// <summary>
        /// Compares the trimmed text, exactly and case-sensitively, with each entry's NOADWord word
        /// and ignores SearchWord. The first match is stored in historyItem. Null entries are
        /// skipped.
        /// </summary>
        public bool IsCachedSearch()
        {
            string word = SearchWord;
            for(int i=0, count = History.GetItemCount(); i<count; i++)
            {
                HistoryItem item = History.GetItemAt(i);
                if(item != null && word == item.NOADWord.Word)
                {
                    historyItem = item;
                    return true;
                }
            }

            return false;
        }

        private void rlHistory_ListItemSelected(object sender, RenderedListEventArgs e)
        {
            this.rlHistory.Hide();
            // The selected row index is used directly as the History index. If the result is null,
            // the text box keeps its text.
            historyItem = History.GetItemAt(rlHistory.SupportRenderedListHandler.GetSelectedIndex());           
            if(historyItem != null)
            {
                this.textBoxWord.Text = historyItem.NOADWord.Word;
            }

            ActiveControl = null;
            ControlHasFocus = true;
            Invalidate();
        }

        /// <summary>
        /// Both tests run against the rectangles from the last render. A click on the arrow opens
        /// the list. A click on the field selects it and starts editing.
        /// </summary>
        private void DictionaryFrontPageControl_MouseUp(object sender, MouseEventArgs e)
        {
            if(rcHistory.Contains(e.X, e.Y))
            {
                ShowHistoryList();
            }

            if(rcField.Contains(e.X, e.Y))
            {
                Index = 0;
                BeginEditMode();
                Invalidate();
            }
        }

        #endregion

        #region ISupportTabbing 
        
        // Used to allow most user control screens which contain more than one control to respond to the
        // changing focus.  It allows the root screen to translate moves into those child controls.
        #region ISupportTabbing Members

        public bool MoveDown()
        {
            // While a child is active, the key goes to that child and counts as handled.
            if(ActiveControl != null)
            {
                // Is one of our controls active?  If so notify them.
                ActiveControl.MoveDown();
                return true;
            }
            // Moving down from 0 selects the arrow and returns true. At 1 it returns false, so the
            // caller can move on. Edit mode ends in both cases.
            bool bPassThrough = false;
            EndEditMode();

            // No, so move it to otherwise.
            if(Index == 0)
            {
                bPassThrough = true;
                Index++;
            }
			
            Invalidate();
            return bPassThrough;
        }

        public bool MoveUp()
        {
            if(null != ActiveControl)
            {
                ActiveControl.MoveUp();
                return true;
            }

            // Mirror of MoveDown: from 1 it selects the field and returns true, and at 0 it
            // returns false.
            bool bPassThrough = false;
            EndEditMode();

            // No, so move it to otherwise.
            if(Index == 1)
            {
                bPassThrough = true;
                Index--;
            }

            Invalidate();
            return bPassThrough;
        }

        public bool MoveLeft(bool bRocker)
        {
            bool bPassThrough = false;
            // While the text box is shown, left and right are reported as handled without changing
            // Index.
            if(this.textBoxWord.Visible)
                return true;

            EndEditMode();

            // No, so move it to otherwise.
            if(Index == 1)
            {
                bPassThrough = true;
                Index--;
            }

            Invalidate();
            return bPassThrough;
        }

        public bool MoveRight(bool bRocker)
        {
            // Moving right from the field selects the arrow. From the arrow it returns false.
            bool bPassThrough = false;

            if(this.textBoxWord.Visible)
                return true;

            EndEditMode();

            // No, so move it to otherwise.
            if(Index == 0)
            {
                bPassThrough = true;
                Index++;
            }

            Invalidate();
            return bPassThrough;
        }

        /// <summary>
        /// With no active child, Enter toggles edit mode. Always returns true.
        /// </summary>
        public bool Action()
        {
            // Sent on an Enter, or other action key.
            if(ActiveControl != null)
            {
                // Is one of our controls active?  If so notify them.
                ActiveControl.Action();
                return true;
            }

            //Enter pressed
            if(EditMode)
                EndEditMode();
            else
                BeginEditMode();

            return true;
        }

        /// <summary>
        /// Only the flag changes. RenderItems uses it to choose between active and inactive
        /// shading.
        /// </summary>
        public bool SetFocus()
        {
            ControlHasFocus = true;
            Invalidate();
            return true;
        }

        public bool LoseFocus()
        {
            ControlHasFocus = false;
            Invalidate();
            return true;
        }
        #endregion

        #endregion

        /// <summary>
        /// Outside edit mode, an alphanumeric key starts editing with that character as the text
        /// and the caret after it. In edit mode every key returns false.
        /// </summary>
        public bool HandleKey(KeyEventArgs e)
        {
            // KeyValue is a key code, so a letter key gives its upper-case character, for example
            // 65 gives "A".
            char key = (char)e.KeyValue;

            if(!EditMode && Utility.IsAlphaNumeric(key.ToString()))
            {
                BeginEditMode();
                this.textBoxWord.Text = key.ToString();
                this.textBoxWord.SelectionStart = 1;
                this.textBoxWord.SelectionLength = 0;
                return true;
            }

            return false;
        }
    }
}
