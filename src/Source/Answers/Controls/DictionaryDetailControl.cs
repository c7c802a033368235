/*
 * Shows the result of a dictionary lookup in one of three views: a definition panel, a thesaurus
 * panel and an index list, chosen through a three-item selector at the top. LoadData reads the
 * current lookup from DictionarySettings, may record a history entry, fills both definition
 * panels, rebuilds the index list with marker rows at each end, and then picks a view. SetViewType
 * hides every view, rebuilds the owning MainForm's menu and command bar, syncs the selector and
 * moves focus through ActiveControl. MainForm must be assigned before any view change, because
 * SetViewType uses it with no null check.
 */
using FENBENIXShared.Data;
using System;
using System.Collections.Generic;
using FENBENIXShared;
using FENBENIXShared.Controls;
using FENBENIXShared.Handler_Support;
using FENBENIXShared.Interfaces;
using System.Windows.Forms;
using System.Drawing;
using FENBENIXShared.Miscellaneous;
using Answers.Data;
using Answers.Forms;

namespace Answers.Controls
{
    /// <summary>
    /// Implements ISupportTabbing so a parent can pass directional navigation in, which is then
    /// forwarded to whichever child currently holds focus.
    /// </summary>
    public class DictionaryDetailControl : System.Windows.Forms.UserControl , FENBENIXShared.Interfaces.ISupportTabbing
    {
        private System.ComponentModel.IContainer components;
        private Label labelTitle;
        private RenderedListControl rlDictionaryIndex;
        private DictionaryDefinitionControl ddcDictionary;
        private DictionaryDefinitionControl ddcThesaurus;
        public SimpleSelector simpleSelector;
        /// <summary>
        /// Row position of the leading "previous" marker in the index list; stays -1 until LoadData
        /// runs.
        /// </summary>
        public int ndxPrevious = -1;
        /// <summary>
        /// Row position of the trailing "next" marker; -1 until LoadData runs.
        /// </summary>
        public int ndxNext = -1;
        /// <summary>
        /// Row of the exact or closest word in the index list, set by LoadData; -1 when neither
        /// exists.
        /// </summary>
        public int ndxNOADWord = -1;
        public DefaultListHandler handler = new DefaultListHandler();
        protected ISupportTabbing activeControl;
        /// <summary>
        /// Set when a marker row is picked, so the next LoadData adds no history entry and opens
        /// the index view; LoadData clears it again.
        /// </summary>
        public bool SkipAddHistory = false;
        public enum ViewTypes { Dictionary, Thesaurus, Index }
        public ViewTypes ViewType = ViewTypes.Dictionary;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelTitle = new Label();
            this.rlDictionaryIndex = new RenderedListControl();
            this.ddcDictionary = new DictionaryDefinitionControl();
            this.ddcThesaurus = new DictionaryDefinitionControl();
            this.simpleSelector = new SimpleSelector();
            this.SuspendLayout();
            // 
            // labelTitle
            // 
            this.labelTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelTitle.Location = new System.Drawing.Point(0, 0);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(201, 17);
            this.labelTitle.Text = "label1";
            // 
            // DictionaryDetailControl
            // 
            this.Controls.Add(this.rlDictionaryIndex);
            this.Controls.Add(this.ddcDictionary);
            this.Controls.Add(this.ddcThesaurus);
            this.Controls.Add(this.simpleSelector);
            //
            // rlDictionaryIndex
            //
            this.rlDictionaryIndex.Location = new System.Drawing.Point(3, 87);
            this.rlDictionaryIndex.Name = "rlDictionaryIndex";
            this.rlDictionaryIndex.Size = new System.Drawing.Size(107, 68);
            this.rlDictionaryIndex.TabIndex = 3;
            //
            // ddcDictionary
            //
            this.ddcDictionary.Location = new System.Drawing.Point(3, 32);
            this.ddcDictionary.Name = "ddcDictionary";
            this.ddcDictionary.Size = new System.Drawing.Size(61, 49);
            this.ddcDictionary.TabIndex = 2;
            //
            // ddcThesaurus
            //
            this.ddcThesaurus.Location = new System.Drawing.Point(70, 32);
            this.ddcThesaurus.Name = "ddcThesaurus";
            this.ddcThesaurus.Size = new System.Drawing.Size(56, 49);
            this.ddcThesaurus.TabIndex = 1;
            // 
            // simpleSelector
            // 
            this.simpleSelector.Dock = System.Windows.Forms.DockStyle.Top;
            this.simpleSelector.Name = "simpleSelector";
            this.simpleSelector.Size = new System.Drawing.Size(201, 26);
            this.simpleSelector.TabIndex = 0;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.labelTitle);
            this.Name = "DictionaryDetailControl";
            this.Size = new System.Drawing.Size(201, 239);
            this.GotFocus += new EventHandler(DictionaryDetailControl_GotFocus);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// This name hides ContainerControl.ActiveControl, so inside this class it means the child
        /// that receives navigation, not the WinForms focused control.
        /// </summary>
        protected ISupportTabbing ActiveControl
        {
            get { return activeControl; }
            set
            {
                // Null only on the first assignment; afterwards the outgoing child is told it lost
                // focus before the new one gains it. Assigning null would throw on SetFocus.
                if (activeControl != null)
                {
                    activeControl.LoseFocus();
                }
                activeControl = value;
                activeControl.SetFocus();
            }
        }

        protected MainForm _mainForm = null;
        public MainForm MainForm
        {
            get { return _mainForm; }
            set
            {
                _mainForm = value;
                // Assigning the form immediately switches to the Dictionary view, which needs the
                // form's menus and CommandBar.
                SetViewType(ViewTypes.Dictionary);
            }
        }

        public DictionaryDetailControl()
        {
            // This call is required by the Windows.Forms Form Designer.
            InitializeComponent();
            // All three views fill the same area and start hidden; SetViewType makes exactly one
            // visible.
            ddcDictionary.Dock = DockStyle.Fill;
            ddcThesaurus.Dock = DockStyle.Fill;
            rlDictionaryIndex.Dock = DockStyle.Fill;
            ddcDictionary.Visible = false;
            ddcThesaurus.Visible = false;
            rlDictionaryIndex.Visible = false;
            // The index list draws its rows from handler, which LoadData clears and refills.
            rlDictionaryIndex.SupportRenderedListHandler = handler;
            rlDictionaryIndex.ListItemSelected += 
                new ListItemSelected(rlDictionaryIndex_ListItemSelected);
            // Adding order fixes the selector positions 0, 1 and 2 that the selection handler and
            // SetViewType map to Dictionary, Thesaurus and Index.
            simpleSelector.AddItem(SharedStrings.Dictionary);
            simpleSelector.AddItem(Strings.Thesaurus);
            simpleSelector.AddItem(Strings.Index);
            simpleSelector.SelectorItemSelected += new SelectorItemSelected(simpleSelector_SelectorItemSelected);
            simpleSelector.SupportSimpleSelector = new TypeASimpleSelectorHandler();
            // Both heights pass through Configuration.ScaleY so they follow the display scaling.
            simpleSelector.Height = Configuration.ScaleY(simpleSelector.Height);
            this.labelTitle.Height = Configuration.ScaleY(this.labelTitle.Height);
        }

        private void rlDictionaryIndex_ListItemSelected(object sender, RenderedListEventArgs e)
        {
            DictionaryIndexEntry dIndex = null;
            // A marker row loads the real entry next to it. With 3 entries before, the word and 2
            // after, ndxNext is 7, so picking it loads row 6; picking row 0 loads row 1.
            if (e.SelectedIndex == this.ndxNext)
            {
                this.SkipAddHistory = true;
                dIndex = this.handler.GetItem(this.ndxNext - 1) as DictionaryIndexEntry;
            }
            else if (e.SelectedIndex == this.ndxPrevious)
            {
                this.SkipAddHistory = true;
                dIndex = this.handler.GetItem(this.ndxPrevious + 1) as DictionaryIndexEntry;
            }
            else
            {
                dIndex = this.handler.GetSelectedItem() as DictionaryIndexEntry;
            }
            // Null when the chosen row holds no DictionaryIndexEntry. For example, with no entries
            // and no word, row ndxPrevious + 1 is the "next" marker string, so nothing happens.
            if (dIndex != null)
            {
                // Finds the form by walking up the Parent chain, not through the MainForm
                // property; if no ancestor is a MainForm, the selection is ignored.
                Control c = this.Parent;
                MainForm mf = c as MainForm;
                while (c != null && mf == null)
                {
                    c = c.Parent;
                    mf = c as MainForm;
                }
                if (c != null)
                {
                    // SearchWord is set before the search so the title built later shows the
                    // chosen word.
                    DictionarySettings.SearchWord = dIndex.Word;
                    mf.SearchDictionaryItem(dIndex.ID);
                }
            }
        }

        /// <summary>
        /// Chooses a view by selector position as if the user had picked it: it selects, repaints,
        /// then runs the same handler.
        /// </summary>
        public void SetIndex(int index)
        {
            simpleSelector.SelectIndex(index);
            simpleSelector.Invalidate();
            simpleSelector_SelectorItemSelected(this, index);
        }

        private void simpleSelector_SelectorItemSelected(object sender, int newIndex)
        {
            // Positions outside 0–2 are ignored and leave the current view unchanged.
            switch (newIndex)
            {
                case 0:
                    SetViewType(ViewTypes.Dictionary);
                    break;
                case 1:
                    SetViewType(ViewTypes.Thesaurus);
                    break;
                case 2:
                    SetViewType(ViewTypes.Index);
                    break;
            }
        }

        private void DictionaryDetailControl_GotFocus(object sender, EventArgs e)
        {
            // The title is rebuilt on focus because SearchWord may have changed since it was last
            // drawn.
            this.labelTitle.Text = Strings.ResultsFor + DictionarySettings.SearchWord;
        }

        public void LoadData()
        {
            this.labelTitle.Text = Strings.ResultsFor + DictionarySettings.SearchWord;
            // History is recorded only for an ordinary lookup that found an exact word (ID not
            // -1), never after a marker row.
            if (!SkipAddHistory && DictionarySettings.NOADWord.ID != -1)
            {
                HistoryItem item = new HistoryItem();
                item.LoadFromSettings();
                History.Add(item);
            }
            ddcDictionary.SetDefinition(DictionarySettings.NOADWord.Definition, false);
            ddcThesaurus.SetDefinition(DictionarySettings.AWTWord.Definition, true);
            handler.Clear();
            // Row layout: the previous marker, ItemsBefore, then the exact word or else the
            // closest word (or neither), then ItemsAfter, then the next marker. ndx tracks the row
            // of each added item.
            int ndx = 0;
            this.ndxPrevious = ndx; 
            handler.AddItem("<< " + Strings.Previous20 + " >>");
            foreach (DictionaryIndexEntry die in DictionarySettings.ItemsBefore)
            {
                ndx++;
                handler.AddItem(die);
            }
            if (DictionarySettings.NOADWord.ID != -1)
            {
                ndx++;
                this.ndxNOADWord = ndx;
                handler.AddItem(DictionarySettings.NOADWord);
            }
            else if (DictionarySettings.ClosestWord.ID != -1)
            {
                ndx++;
                this.ndxNOADWord = ndx;
                handler.AddItem(DictionarySettings.ClosestWord);
            }
            foreach (DictionaryIndexEntry die in DictionarySettings.ItemsAfter)
            {
                ndx++;
                handler.AddItem(die);
            }
            ndx++;
            this.ndxNext = ndx;
            handler.AddItem("<< " + Strings.Next20 + " >>");
            // ItemsBefore.Count + 1 is the row after the entries before, which is the centre word.
            // With neither word present, it is the first ItemsAfter entry or the next marker.
            handler.SetSelectedIndex(DictionarySettings.ItemsBefore.Count + 1);


            // Marker navigation or a lookup with no exact word opens the index list; otherwise the
            // definition is shown.
            if (this.SkipAddHistory || DictionarySettings.NOADWord.ID == -1)
            {
                this.SetViewType(ViewTypes.Index);
            }
            else
            {
                this.SetViewType(ViewTypes.Dictionary);
            }
            // Cleared here so the next ordinary lookup records history again.
            this.SkipAddHistory = false;
        }

        /// <summary>
        /// Returns focus from the selector to the child of the current view without rebuilding
        /// menus or the command bar.
        /// </summary>
        private void SetViewFromViewType()
        {
            switch(ViewType)
            {
                case ViewTypes.Dictionary:
                    this.ActiveControl = ddcDictionary;
                    break;
                case ViewTypes.Thesaurus:
                    this.ActiveControl = ddcThesaurus;
                    break;
                case ViewTypes.Index:
                    this.ActiveControl = rlDictionaryIndex;
                    break;
            }
        }

        /// <summary>
        /// Hides all views and empties the command bar first, so nothing from the previous view
        /// remains. It then sets the view's menu and buttons, syncs the selector, moves focus and
        /// shows one child.
        /// </summary>
        private void SetViewType(ViewTypes type)
        {
            this.rlDictionaryIndex.Visible = false;
            this.ddcDictionary.Visible = false;
            this.ddcThesaurus.Visible = false;
            this.MainForm.CommandBar.Visible = false;
            this.MainForm.CommandBar.Clear();
            switch (type)
            {
                case ViewTypes.Dictionary:
                    this.MainForm.SetMainMenu(this.MainForm.mainMenuDictionaryResultsDefinition);
                    this.MainForm.CommandBar.AddItem(new TuxedoCommandBarItem(SharedStrings.Back,
                            5));
                    this.MainForm.CommandBar.AddItem(new TuxedoCommandBarItem(SharedStrings.PageOne,
                            1));
                    this.MainForm.CommandBar.AddItem(new TuxedoCommandBarItem(Strings.Pronounce,
                            11));
                    // The bar is filled in every case but shown only when
                    // ExpressSettings.ShowToolbar is on.
                    this.MainForm.CommandBar.Visible = ExpressSettings.ShowToolbar;
                    // The selector is moved and repainted only when it disagrees, for example when
                    // the view was chosen by LoadData rather than by the user.
                    if (this.simpleSelector.GetSelectedIndex() != 0)
                    {
                        this.simpleSelector.SelectIndex(0);
                        this.simpleSelector.Invalidate();
                    }
                    this.ActiveControl = ddcDictionary;
                    ddcDictionary.Visible = true;
                    break;
                case ViewTypes.Thesaurus:
                    this.MainForm.SetMainMenu(this.MainForm.mainMenuDictionaryResultsThesaurus);
                    this.MainForm.CommandBar.AddItem(new TuxedoCommandBarItem(SharedStrings.Back,
                            5));
                    this.MainForm.CommandBar.AddItem(new TuxedoCommandBarItem(SharedStrings.PageOne,
                            1));
                    this.MainForm.CommandBar.Visible = ExpressSettings.ShowToolbar;
                    if (this.simpleSelector.GetSelectedIndex() != 1)
                    {
                        this.simpleSelector.SelectIndex(1);
                        this.simpleSelector.Invalidate();
                    }
                    this.ActiveControl = ddcThesaurus;
                    ddcThesaurus.Visible = true;
                    break;
                case ViewTypes.Index:
                    this.MainForm.SetMainMenu(this.MainForm.mainMenuDictionaryResultsIndex);
                    this.MainForm.CommandBar.AddItem(new TuxedoCommandBarItem(SharedStrings.Back,
                            5));
                    this.MainForm.CommandBar.AddItem(new TuxedoCommandBarItem(SharedStrings.Search,
                            6));
                    this.MainForm.CommandBar.AddItem(new TuxedoCommandBarItem(SharedStrings.PageOne,
                            1));
                    this.MainForm.CommandBar.Visible = ExpressSettings.ShowToolbar;
                    if (this.simpleSelector.GetSelectedIndex() != 2)
                    {
                        this.simpleSelector.SelectIndex(2);
                        this.simpleSelector.Invalidate();
                    }
                    this.ActiveControl = rlDictionaryIndex;
                    rlDictionaryIndex.Visible = true;
                    break;
            }
            // Recorded last; SetViewFromViewType reads it to know which child to refocus.
            this.ViewType = type;
        }

        #region ISupportTabbing Members

        /// <summary>
        /// When the focused child can go no further down, focus on the selector drops into the
        /// current view. From a view, false is returned so the parent handles the move.
        /// </summary>
        public bool MoveDown()
        {
            if (!ActiveControl.MoveDown())
            {
                if (ActiveControl == simpleSelector)
                {
                    this.SetViewFromViewType();
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// When a view can go no further up, focus moves to the selector. When the selector is
        /// already focused, false lets the parent handle it.
        /// </summary>
        public bool MoveUp()
        {
            if (!ActiveControl.MoveUp())
            {
                if (ActiveControl != simpleSelector)
                {
                    ActiveControl = simpleSelector;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Same escape as MoveUp: a view that cannot move left hands focus to the selector.
        /// </summary>
        public bool MoveLeft(bool bRocker)
        {
            if (!ActiveControl.MoveLeft(bRocker))
            {
                if (ActiveControl != simpleSelector)
                {
                    ActiveControl = simpleSelector;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Mirrors MoveDown: the selector passes focus into the current view when it cannot move
        /// right itself.
        /// </summary>
        public bool MoveRight(bool bRocker)
        {
            if (!ActiveControl.MoveRight(bRocker))
            {
                if (ActiveControl == simpleSelector)
                {
                    this.SetViewFromViewType();
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Activation is passed straight to the focused child.
        /// </summary>
        public bool Action()
        {
            return ActiveControl.Action();
        }

        /// <summary>
        /// Reports success without changing which child holds focus.
        /// </summary>
        public bool SetFocus()
        {
            return true;
        }

        public bool LoseFocus()
        {
            return false;
        }

        /// <summary>
        /// No keys are consumed here; returning false leaves them to the caller.
        /// </summary>
        public bool HandleKey(KeyEventArgs e)
        {
            return false;
        }
        #endregion

    }
}
