/*
 * Shows directory search results in a rendered list, with a detail pane for the current result, a
 * no-results message pane, a two-entry selector (recommended or all results) and a popup action
 * menu. Reset takes a proxy server, loads its results into a handler held in a static field that
 * every instance shares, and decides which panes are visible. Selecting a result either returns
 * its address and raises SearchResultsCloseForm, or opens the menu whose entries call Dial,
 * ExportToContacts, Map or Route. Keyboard navigation through ISupportTabbing goes to whichever
 * child is ActiveControl, and an open menu takes arrow keys ahead of every other child.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FENBENIXShared.Controls;
using FENBENIXShared.Interfaces;
using FENBENIXShared.Data;
using FENBENIXShared.Miscellaneous;
using Answers.Data;
using Answers.Forms;

namespace Answers.Controls
{
    // =======================================================================
    public class SearchResultsControl : UserControl, ISupportTabbing
    {
        // -------------------------------------------------------------------
        protected override void Dispose(bool disposing)
        {
            // Only the components container is released here; the child controls were added to
            // Controls in InitializeComponent.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // -------------------------------------------------------------------
        private void InitializeComponent()
        {
            simpleSelector1 = new FENBENIXShared.Controls.SimpleSelector();
            rlSearchResults = new FENBENIXShared.Controls.RenderedListControl();
            rlMenu = new FENBENIXShared.Controls.RenderedListControl();
            ctrlDetail = new Answers.Controls.SearchDetailControl();
            ctrlNoResults = new FENBENIXShared.Controls.MessageWindowControl();
            SuspendLayout();
            // 
            // simpleSelector1
            // 
            this.simpleSelector1.Dock = System.Windows.Forms.DockStyle.Top;
            this.simpleSelector1.Name = "simpleSelector1";
            this.simpleSelector1.Size = new System.Drawing.Size(228, 24);
            this.simpleSelector1.TabIndex = 0;
            // 
            // rlSearchResults
            // 
            this.rlSearchResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rlSearchResults.Name = "rlSearchResults";
            this.rlSearchResults.TabIndex = 1;
            this.rlSearchResults.Visible = false;
            // 
            // rlMenu
            // 
            this.rlMenu.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.rlMenu.Name = "rlMenu";
            this.rlMenu.TabIndex = 3;
            this.rlMenu.Visible = false;
            // 
            // ctrlDetail
            // 
            this.ctrlDetail.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ctrlDetail.Name = "ctrlDetail";
            this.ctrlDetail.Size = new System.Drawing.Size(228, 58);
            this.ctrlDetail.TabIndex = 2;
            // 
            // ctrlNoResults
            // 
            this.ctrlNoResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctrlNoResults.Name = "ctrlNoResults";
            this.ctrlNoResults.TabIndex = 4;
            this.ctrlNoResults.Visible = false;
            // 
            // SearchResultsControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.ctrlNoResults);
            this.Controls.Add(this.rlMenu);
            this.Controls.Add(this.rlSearchResults);
            this.Controls.Add(this.ctrlDetail);
            this.Controls.Add(this.simpleSelector1);
            this.Name = "SearchResultsControl";
            this.Size = new System.Drawing.Size(228, 246);
            this.ResumeLayout(false);
        }

        #region BaseControl Overrides
        // -------------------------------------------------------------------
        public event SearchResultsCloseForm SearchResultsCloseForm;
        /// <summary>
        /// The event field is null when nothing has subscribed, so it is checked before it is
        /// invoked.
        /// </summary>
        protected virtual void OnSearchResultsCloseForm()
        {
            if (SearchResultsCloseForm != null)
            {
                SearchResultsCloseForm(this);
            }
        }
        #endregion

        #region ISupportTabbing Members
        // -------------------------------------------------------------------
        protected ISupportTabbing ActiveControl
        {
            get { return activeControl; }
            set
            {
                // The previous child is told it is losing focus before the new one gets it, even
                // when the same control is assigned again.
                if (activeControl != null)
                {
                    activeControl.LoseFocus();
                }

                activeControl = value;
                // SetFocus is called on the new value with no null check, so the setter has to
                // receive a non-null control.
                activeControl.SetFocus();
            }
        }
        #endregion

        // -------------------------------------------------------------------
        private static Handler_Support.SearchResultsHandler
            handler = new Answers.Handler_Support.SearchResultsHandler();

        /// <summary>
        /// The shared results handler used by every method below sits in the static field declared
        /// just above these fields, so all SearchResultsControl instances see the same list,
        /// selection and results.
        /// </summary>
        private IContainer components;
        private FENBENIXShared.Controls.SimpleSelector simpleSelector1;
        private FENBENIXShared.Controls.RenderedListControl rlSearchResults;
        private FENBENIXShared.Controls.RenderedListControl rlMenu;
        private FENBENIXShared.Controls.MessageWindowControl ctrlNoResults;
        /// <summary>
        /// The child that currently receives navigation and key input; it stays null until the
        /// constructor or another method first assigns ActiveControl.
        /// </summary>
        protected ISupportTabbing activeControl;
        /// <summary>
        /// Assigned only in Reset; MapAll and the selector handler read it, so Reset must run
        /// before they do.
        /// </summary>
        private Server.Four11ProxyServer _Proxy;
        private SearchDetailControl ctrlDetail;

        /// <summary>
        /// Holds the chosen result's two address lines, joined by a space, after a selection made
        /// while ReturnSelection is true.
        /// </summary>
        public string StrSearchResult = String.Empty;
        /// <summary>
        /// When true, selecting a list item stores its address and raises SearchResultsCloseForm,
        /// and the action menu is not shown.
        /// </summary>
        public bool ReturnSelection;

        // -------------------------------------------------------------------
        public SearchResultsControl()
        {
            InitializeComponent();

            // The list renders from the static handler, so the list's selection and
            // handler.GetSelectedItem() refer to the same item.
            rlSearchResults.SupportRenderedListHandler = handler;
            rlSearchResults.ListItemChanged +=
                new FENBENIXShared.Controls.ListItemChanged(rlSearchResults_ListItemChanged);
            rlSearchResults.ListItemSelected +=
                new FENBENIXShared.Controls.ListItemSelected(rlSearchResults_ListItemSelected);
            rlSearchResults.CustomFormClickedNC +=
                new FENBENIXShared.Controls.CustomFormClickedNC(rlSearchResults_CustomFormClickedNC);

            rlMenu.BorderStyle = BorderStyle.FixedSingle;
            rlMenu.ListItemSelected += new FENBENIXShared.Controls.ListItemSelected(rlMenu_ListItemSelected);
            // Marks rlMenu as a menu-style list; it is filled with a PopupMenuHandler each time
            // ShowMenu runs.
            rlMenu.MenuControl = true;

            // The order of these entries matters: index 0 is Recommended and index 1 is All, and
            // MapAll, Reset and simpleSelector1_SelectorItemSelected all rely on those indexes.
            simpleSelector1.AddItem(Answers.Data.Strings.Recommended);
            simpleSelector1.AddItem(SharedStrings.All);
            simpleSelector1.SelectorItemSelected +=
                new FENBENIXShared.Controls.SelectorItemSelected(simpleSelector1_SelectorItemSelected);

            simpleSelector1.SupportSimpleSelector = new FENBENIXShared.Handler_Support.TypeASimpleSelectorHandler();

            // Default text for the empty-results pane; Reset can replace it with one of the expiry
            // messages.
            ctrlNoResults.MessageID = (int)Answers.Data.Strings.Strings.FourOneOne_SentRequestMake;
        }

        // -------------------------------------------------------------------
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (Configuration.IsPortraitScreen)
            {
                // In portrait mode the detail pane is six normal text lines tall plus ScaleY(4) of
                // padding.
                ctrlDetail.Height =
                    ((Constants.FontNormalHeight * 6) + Configuration.ScaleY(4));

                // The menu's position was worked out for the old size, so it is closed instead of
                // being left at a stale spot.
                CloseMenu();
            }
        }

        // -------------------------------------------------------------------
        public bool ResultsExist
        {
            get { return handler.GetNumItems() > 0; }
        }

        // -------------------------------------------------------------------
        public void Dial()
        {
            // Does nothing when no Four11Result is selected.
            Four11Result item = handler.GetSelectedItem() as Four11Result;

            if (item != null)
            {
                Utility.Dial(item.Phone);
            }
        }

        // -------------------------------------------------------------------
        public bool CanDial()
        {
            Four11Result item = handler.GetSelectedItem() as Four11Result;

            // Dialing is offered only for a selected result whose phone number is not an empty
            // string.
            return (item != null) && (!item.Phone.Equals(String.Empty));
        }

        // -------------------------------------------------------------------
        public void Map()
        {
            IProvideCommonService svc = Utility.CommonService;

            if (svc != null)
            {
                Four11Result item = handler.GetSelectedItem() as Four11Result;
                if (item != null)
                {
                    // The country code passed on is the abbreviation of item.Country when
                    // Utility.FindCountry matches it, otherwise the code
                    // Utility.CountryCodeFromState gives for item.State.
                    string strCountryCode = ExpressSettings.CountryCode;
                    // The two address lines are joined with one space, so "12 Main St" and "Suite
                    // 4" become "12 Main St Suite 4".
                    string strAddress = item.Address1 + " " + item.Address2;
                    CountryCode c = Utility.FindCountry(item.Country);

                    if (c != null)
                    {
                        strCountryCode = c.Abbreviation;
                    }
                    else
                    {
                        strCountryCode = Utility.CountryCodeFromState(item.State);
                    }
                    
                    // The form is asked to close only when the mapping service reports success.
                    if (svc.MapLocation(Parent, strAddress, strCountryCode))
                    {
                        OnSearchResultsCloseForm();
                    }
                }
            }
        }

        // -------------------------------------------------------------------
        public bool CanMap()
        {
            Four11Result item = handler.GetSelectedItem() as Four11Result;

            // Mapping needs at least one non-empty address line; a result with only a city or
            // state does not qualify.
            return (item != null) &&
                   ((!item.Address1.Equals(String.Empty)) ||
                    (!item.Address2.Equals(String.Empty)));
        }

        // -------------------------------------------------------------------
        public void MapAll()
        {
            IProvideCommonService svc = Utility.CommonService;

            if (svc != null)
            {
                bool bClose = false;

                // Recommended results are mapped only while the selector is visible and on index
                // 0; in every other case, including when there are no recommended results and the
                // selector is hidden, the additional results are mapped.
                if (simpleSelector1.Visible && (simpleSelector1.GetSelectedIndex() == 0))
                {
                    bClose = svc.MapAll(Parent, _Proxy.MapAllRecommended);
                }
                else
                {
                    bClose = svc.MapAll(Parent, _Proxy.MapAllAdditional);
                }

                if (bClose)
                {
                    OnSearchResultsCloseForm();
                }
            }
        }

        // -------------------------------------------------------------------
        public void Route(bool isDest)
        {
            IProvideCommonService svc = Utility.CommonService;

            if (svc != null)
            {
                // Route is reached from the action menu, which only opens after a result in the
                // list has been selected.
                Four11Result item = handler.GetSelectedItem() as Four11Result;
                string strAddress = item.Address1 + " " + item.Address2;
                bool bRes = false;
                string strCountryCode = ExpressSettings.CountryCode;
                CountryCode c = Utility.FindCountry(item.Country);

                if (c != null)
                {
                    strCountryCode = c.Abbreviation;
                }
                else
                {
                    strCountryCode = Utility.CountryCodeFromState(item.State);
                }

                // isDest true asks for directions to the result's address, and false asks for
                // directions from it.
                if (isDest)
                {
                    bRes = svc.DirectionsTo(Parent, strAddress, strCountryCode);
                }
                else
                {
                    bRes = svc.DirectionsFrom(Parent, strAddress, strCountryCode);
                }

                if (bRes)
                {
                    OnSearchResultsCloseForm();
                }
            }
        }

        // -------------------------------------------------------------------
        public void ExportToContacts()
        {
            Four11Result item = handler.GetSelectedItem() as Four11Result;

            // Copies the result's name parts, first address line, city, state, zip and phone into
            // a new contact, then confirms with a message box titled with Strings.Directories.
            Utility.AddContact(item.BusinessName, item.LastName, item.FirstName, item.Address1,
                               item.City, item.State, item.Zip, item.Phone);

            string strText = string.Format(SharedStrings.AddedToContactsFormat, item.Name);
            
            MessageBox.Show(strText, Strings.Directories);
        }

        // -------------------------------------------------------------------
        public void Reset(Server.Four11ProxyServer ps)
        {
            _Proxy = ps;

            bool bRecDirs = _Proxy.RecommendedResultsExist;
            // The handler gets the new result set and is told whether recommended results exist,
            // which decides what it lists first.
            handler.Reset(_Proxy.Results, bRecDirs);

            // The selector only makes sense when there are recommended results to choose between.
            simpleSelector1.Visible = bRecDirs;
            CloseMenu();
            bool bHasResults = handler.GetNumItems() > 0;

            // Exactly one state is shown: the results list and detail pane together, or the
            // no-results message alone.
            rlSearchResults.Visible = bHasResults;
            ctrlDetail.Visible = bHasResults;
            ctrlNoResults.Visible = ! bHasResults;

            // Message choice: an expired channel whose ExpireStatus equals SharedStrings.Purchase
            // shows the free-time-limited expiry text, any other expired channel shows the
            // paid-subscription expiry text, and a live channel shows the default request text.
            if (_Proxy.ChannelExpired)
            {
                if (_Proxy.ExpireStatus.Equals(SharedStrings.Purchase))
                    ctrlNoResults.MessageID = (int)Strings.Strings.FourOneOne_FreeTimeLimitedSubscriptionExpired;
                else
                    ctrlNoResults.MessageID = (int)Strings.Strings.FourOneOne_PaidSubscriptionExpired;
            }
            else
            {
                ctrlNoResults.MessageID = (int)Strings.Strings.FourOneOne_SentRequestMake;
            }

            // Index 0 (Recommended) is preselected when recommended results exist, otherwise index
            // 1 (All).
            simpleSelector1.SelectIndex(bRecDirs ? 0 : 1);
            if (bRecDirs)
            {
                // On a screen exactly 240 pixels high the selector height is set to 25.
                if (Screen.PrimaryScreen.Bounds.Height == 240)
                    simpleSelector1.Height = 25;
            }
        }

        // -------------------------------------------------------------------
        private void ShowMenu(Point pt)
        {
            FENBENIXShared.Handler_Support.PopupMenuHandler hPopup =
                new FENBENIXShared.Handler_Support.PopupMenuHandler();
            bool bShowVScroll = false;
            int nWidth = 0;
            hPopup.DrawItemSeparators = false;

            // The temporary control exists only to get a Graphics object for measuring text, and
            // the using block disposes it afterwards.
            using (Control ctrl = new Control())
            {
                System.Drawing.Graphics grfx = ctrl.CreateGraphics();

                SizeF size = grfx.MeasureString(Answers.Data.Strings.AddToAddressBook, Constants.FontNormal);
                // The menu width is the measured width of the AddToAddressBook label plus 10
                // pixels, whichever other entries are added.
                nWidth = (int)size.Width + 10;

                // These IDs (0 call, 1 add to address book, 2 map, 3 directions to, 4 directions
                // from) are the cases rlMenu_ListItemSelected switches on; add to address book is
                // always present, and the others depend on CanDial and CanMap.
                if (CanDial())
                    hPopup.AddItem(new PopupItem(SharedStrings.Call, 0));
                hPopup.AddItem(new PopupItem(Answers.Data.Strings.AddToAddressBook, 1));
                if (CanMap())
                {
                    hPopup.AddItem(new PopupItem(SharedStrings.Map, 2));
                    hPopup.AddItem(new PopupItem(SharedStrings.DirectionsTo, 3));
                    hPopup.AddItem(new PopupItem(SharedStrings.DirectionsFrom, 4));
                }

                grfx.Dispose();
            }

            // The menu's top aligns with the selected row: index 3 with 20-pixel rows scrolled
            // down by 30 gives 60 + (-30) = 30, because AutoScrollPosition.Y is negative once the
            // list has scrolled.
            int nTop = (handler.GetSelectedIndex() * handler.GetItemSize(0)) + rlSearchResults.AutoScrollPosition.Y;
            int nHeight = hPopup.GetTotalHeight() + Configuration.ScaleY(2);
            
            if (simpleSelector1.Visible)
            {
                // The list sits below the docked selector when the selector shows, so its height
                // moves the menu down too.
                nTop += simpleSelector1.Height;
            }

            // A menu that would run past the bottom is pulled up to end ScaleY(2) above it: bottom
            // 246 with a 100-high menu gives 246 - 100 - ScaleY(2).
            if (nTop + nHeight > ClientRectangle.Bottom)
            {
                nTop = ClientRectangle.Bottom - nHeight - Configuration.ScaleY(2);
            }

            // Clamped after the bottom adjustment, so on a short control the menu's top edge stays
            // visible even if its bottom is cut off.
            if (nTop < 0) nTop = 0;

            // The menu is right-aligned with a ScaleX(4) margin, and is clamped to the left edge
            // when the control is narrower than the menu.
            int nLeft = ClientRectangle.Right - nWidth - Configuration.ScaleX(4);

            if (nLeft < ClientRectangle.X) nLeft = ClientRectangle.X;
            rlMenu.Location = new Point(nLeft, nTop);
            rlMenu.SupportRenderedListHandler = hPopup;
            rlMenu.Size = new Size(nWidth, nHeight);
            // bShowVScroll is never changed from false in this method, so the menu is always shown
            // without scrolling.
            rlMenu.AutoScroll = bShowVScroll;
            rlMenu.SupportScrolling = bShowVScroll;
            // Handing focus to the menu makes arrow and action keys work on its entries until
            // CloseMenu returns focus.
            ActiveControl = rlMenu;
            rlMenu.Show();
            Invalidate();
        }

        // -------------------------------------------------------------------
        private void CloseMenu()
        {
            rlMenu.Hide();
            // Can be called while the menu is already hidden; focus moves back to the results list
            // only if the menu held it.
            if (ActiveControl == rlMenu)
                ActiveControl = rlSearchResults;
        }

        #region Event Handlers
        // -------------------------------------------------------------------
        private void simpleSelector1_SelectorItemSelected(object sender,
                                                          int newIndex)
        {
            CloseMenu();

            // Index 1 (All) reloads the handler without recommended ordering, and index 0 reloads
            // it with recommended ordering; with an expired channel the main form's view type is
            // switched to match.
            if (newIndex == 1)
            {
                if (_Proxy.ChannelExpired)
                    MainForm.Instance.SetViewType(MainForm.ViewTypes.DirectoriesDetailExpired);
                handler.Reset(_Proxy.Results, false);
                MainForm.Instance.UpdateMenu(); 
            }
            else
            {
                if (_Proxy.ChannelExpired)
                    MainForm.Instance.SetViewType(MainForm.ViewTypes.DirectoriesDetail);
                handler.Reset(_Proxy.Results, true);
                MainForm.Instance.UpdateMenu();
            }

            // After reloading, the pane shown depends on whether the handler now has a selected
            // result.
            Four11Result item = handler.GetSelectedItem() as Four11Result;

            if (item != null)
            {
                rlSearchResults.Visible = true;
                ctrlDetail.Visible = true;
                ctrlNoResults.Visible = false;
                ctrlDetail.Result = item;
                ActiveControl = rlSearchResults;
                ctrlDetail.Invalidate();
            }
            else
            {
                rlSearchResults.Visible = false;
                ctrlDetail.Visible = false;
                ctrlNoResults.Visible = true;
            }
        }

        // -------------------------------------------------------------------
        private void rlSearchResults_ListItemChanged(object sender,
                                                     RenderedListEventArgs e)
        {
            Four11Result item = e.Item as Four11Result;

            // Items that are not Four11Result leave the detail pane showing its previous result.
            if (item != null)
            {
                ctrlDetail.Result = item;
            }
        }

        // -------------------------------------------------------------------
        private void rlSearchResults_ListItemSelected(object sender, RenderedListEventArgs e)
        {
            Four11Result item = e.Item as Four11Result;
            // Any open menu is closed first, so selecting again reopens it at the new selection.
            CloseMenu();

            if (item != null)
            {
                if (ReturnSelection)
                {
                    StrSearchResult = item.Address1 + " " + item.Address2;
                    OnSearchResultsCloseForm();
                }
                else
                {
                    // ShowMenu works out the menu position from the selected index and scroll
                    // offset, not from the click point passed in.
                    ShowMenu(e.pt);
                }
            }
        }

        // -------------------------------------------------------------------
        private void rlSearchResults_CustomFormClickedNC(object sender)
        {
            // A click outside the list's client area dismisses the action menu.
            CloseMenu();
        }

        // -------------------------------------------------------------------
        private void rlMenu_ListItemSelected(object sender, RenderedListEventArgs e)
        {
            CloseMenu();
            ActiveControl = rlSearchResults;
            PopupItem item = e.Item as PopupItem;

            if (item != null)
            {
                // The IDs match those given to PopupItem in ShowMenu; an unknown ID does nothing.
                switch (item.ID)
                {
                    case 0:
                        Dial();
                        break;
                    case 1:
                        ExportToContacts();
                        break;
                    case 2:
                        Map();
                        break;
                    case 3:
                        Route(true);
                        break;
                    case 4:
                        Route(false);
                        break;
                }
            }
        }
        #endregion

        #region ISupportTabbing Members
        // -------------------------------------------------------------------
        public bool MoveDown()
        {
            // While the menu is open it takes the arrow key, and its result is returned as it
            // stands.
            if (rlMenu.Visible)
            {
                return rlMenu.MoveDown();
            }

            bool bHandled = false;

            if (ActiveControl != null)
            {
                bHandled = ActiveControl.MoveDown();

                // Moving down past the selector's own handling moves focus into the results list.
                if ((!bHandled) &&
                    (ActiveControl == simpleSelector1))
                {
                    ActiveControl = rlSearchResults;
                    bHandled = true;
                }
            }

            return bHandled;
        }

        // -------------------------------------------------------------------
        public bool MoveUp()
        {
            if (rlMenu.Visible)
            {
                return rlMenu.MoveUp();
            }

            bool bHandled = false;

            if (ActiveControl != null)
            {
                bHandled = ActiveControl.MoveUp();

                // Moving up from the results list reaches the selector only when the selector is
                // visible.
                if ((!bHandled) &&
                    (ActiveControl == rlSearchResults) && simpleSelector1.Visible)
                {
                    ActiveControl = simpleSelector1;
                    bHandled = true;
                }
            }

            return bHandled;
        }

        // -------------------------------------------------------------------
        public bool MoveLeft(bool bRocker)
        {
            // With the menu open, left and right close it and count as handled.
            if (rlMenu.Visible)
            {
                CloseMenu();

                return true;
            }

            bool bHandled = false;

            if (ActiveControl != null)
            {
                bHandled = ActiveControl.MoveLeft(bRocker);

                // Left from the results list moves focus to the visible selector, the same way
                // MoveUp does.
                if ((!bHandled) &&
                    (ActiveControl == rlSearchResults) && simpleSelector1.Visible)
                {
                    ActiveControl = simpleSelector1;
                    bHandled = true;
                }
            }

            return bHandled;
        }

        // -------------------------------------------------------------------
        public bool MoveRight(bool bRocker)
        {
            if (rlMenu.Visible)
            {
                CloseMenu();

                return true;
            }

            bool bHandled = false;

            if (ActiveControl != null)
            {
                bHandled = ActiveControl.MoveRight(bRocker);

                // Right from the selector moves focus back into the results list.
                if ((!bHandled) &&
                    (ActiveControl == simpleSelector1))
                {
                    ActiveControl = rlSearchResults;
                    bHandled = true;
                }
            }

            return bHandled;
        }

        // -------------------------------------------------------------------
        public bool Action()
        {
            // With no active child the action is reported as not handled.
            return (ActiveControl != null) && ActiveControl.Action();
        }

        // -------------------------------------------------------------------
        public bool SetFocus()
        {
            // Receiving focus always closes the menu, refreshes the detail pane from the current
            // selection and puts focus on the list; the method then reports false.
            CloseMenu();
            ctrlDetail.Result = handler.GetSelectedItem() as Four11Result;
            ActiveControl = rlSearchResults;

            return false;
        }

        // -------------------------------------------------------------------
        public bool LoseFocus()
        {
            // Focus loss is passed to the active child; with none the result is false.
            return (ActiveControl != null) && ActiveControl.LoseFocus();
        }

        // -------------------------------------------------------------------
        public bool HandleKey(KeyEventArgs e)
        {
            // Keys go to the active child only; with none the key is reported as not handled.
            return (ActiveControl != null) && ActiveControl.HandleKey(e);
        }
        #endregion
    }

    #region Helper Class
    // -----------------------------------------------------------------------
    public class PopupItem
    {
        /// <summary>
        /// The label shown for the entry, returned by ToString.
        /// </summary>
        private string itemtext = String.Empty;
        /// <summary>
        /// Identifier that rlMenu_ListItemSelected switches on to pick the action.
        /// </summary>
        public int ID;

        // -------------------------------------------------------------------
        public PopupItem(string str, int id)
        {
            itemtext = str;
            ID = id;
        }

        // -------------------------------------------------------------------
        public override string ToString()
        {
            return itemtext;
        }
    }
    // -----------------------------------------------------------------------
    #endregion
}
