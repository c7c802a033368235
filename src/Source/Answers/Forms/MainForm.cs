/*
 * Hosts every screen of the program in one form. All views are built once, docked to fill and
 * hidden; SetViewType then shows one of them, swaps in its soft-key menu and title, and makes it
 * the target of the arrow, Enter and other keys. GoBack walks a fixed chain of parent views and
 * closes the form once the view is EntryType. Searches run synchronously under a wait cursor,
 * judge success by the static ProxyServerBase.LastError, then switch to a results view. Command
 * bar ids and menu clicks all end in these same view and search methods.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using FENBENIXShared.Controls;
using FENBENIXShared.Data;
using FENBENIXShared.Forms;
using FENBENIXShared.Handler_Support;
using FENBENIXShared.Interfaces;
using FENBENIXShared.Miscellaneous;
using FENBENIXShared.Server;

using Answers.Controls;
using Answers.Data;
using Answers.Server;

namespace Answers.Forms
{
	/// <summary>
	/// The phone-sized main window: shows one view at a time, with the soft-key
	/// menu of that view and the command bar, and hands the keys to the view.
	/// </summary>
	public class MainForm : Form
	{
		public enum ViewTypes
		{
			FrontPage,
			DirectoriesFrontPage,
			Directories,
			DirectoriesDetail,
			DirectoriesDetailExpired,
			DictionaryFrontPage,
			DictionaryDetail,
			PronunciationGuide
		}

		#region Member Variables

		/// <summary>
		/// Set by every constructor, so it points at the most recently created form.
		/// </summary>
		public static MainForm Instance = null;

		public string HelpURL = string.Empty;
		/// <summary>
		/// The view shown on load; Back from this view closes the form instead of moving up a
		/// level.
		/// </summary>
		public ViewTypes EntryType = ViewTypes.FrontPage;
		public ViewTypes ViewType = ViewTypes.FrontPage;
		public CommonViewType ReturnType = CommonViewType.Address;
		/// <summary>
		/// Copied into searchResultsControl on every SetViewType. When the results control asks to
		/// close, its chosen text is stored in SearchResult and the form closes with
		/// DialogResult.OK.
		/// </summary>
		public bool ReturnSelection = false;
		public string SearchResult = string.Empty;

		public TuxedoCommandBar CommandBar;
		/// <summary>
		/// SetViewType picks no menu for DictionaryDetail; the form keeps the last menu set unless
		/// one of these is passed to SetMainMenu.
		/// </summary>
		public MainMenu mainMenuDictionaryResultsDefinition;
		public MainMenu mainMenuDictionaryResultsThesaurus;
		public MainMenu mainMenuDictionaryResultsIndex;

		private TitleBar titleBar;
		private RenderedListControl rlFrontPage;
		private RenderedListControl rlDirectories;
		private DirectoriesControl directoriesControl;
		private SearchResultsControl searchResultsControl;
		private DictionaryFrontPageControl dictionaryFrontPage;
		private DictionaryDetailControl dictionaryDetail;
		private PronunciationGuideControl pronunciationGuide;

		private MainMenu mainMenuFrontPage;
		private MainMenu mainMenuDirectoriesFrontPage;
		private MainMenu mainMenuDirectories;
		private MainMenu mainMenuDirectoriesDetail;
		private MainMenu mainMenuDirectoriesDetailExpired;
		private MainMenu mainMenuDictionaryFrontPage;
		private MainMenu mainMenuPronunciationGuide;
		/// <summary>
		/// Kept as fields, not only inside their menu, so UpdateMenu can enable and disable them
		/// after each view change.
		/// </summary>
		private MenuItem menuItemCall;
		private MenuItem menuItemAddToAddressBook;
		private MenuItem menuItemMap;
		private MenuItem menuItemDirectionsTo;
		private MenuItem menuItemDirectionsFrom;
		private MenuItem menuItemMapAll;

		/// <summary>
		/// The view that receives key presses and the Select soft key; change it only through
		/// SetActiveControl so LoseFocus and SetFocus calls pair up.
		/// </summary>
		private ISupportTabbing activeView = null;
		/// <summary>
		/// Every view docked in the form; SetViewType uses this list to hide all but the one it
		/// shows.
		/// </summary>
		private Control[] views;

		#endregion

		#region Constructors

		public MainForm()
		{
			Instance = this;
			InitializeComponent();
		}

		public virtual bool CanLaunch()
		{
			return true;
		}

		#endregion

		#region Initialization

		/// <summary>
		/// Builds all views up front. The Fill views are added before the command bar and title
		/// bar; WinForms docks the last-added controls first, so the bars claim their edges and the
		/// views fill what remains. CreateMenus runs here, before OnLoad makes the first
		/// SetViewType call.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();

			titleBar = new TitleBar();
			titleBar.Dock = DockStyle.Top;
			titleBar.Height = Constants.FontTallHeight + Configuration.ScaleY(4);

			CommandBar = new TuxedoCommandBar();
			CommandBar.Visible = false;
			CommandBar.ItemClicked += new EventHandler(CommandBar_ItemClicked);

			FrontPageHandler hFront = new FrontPageHandler();
			hFront.AddItem(NewFrontPageItem(Strings.Directories));
			hFront.AddItem(NewFrontPageItem(SharedStrings.Dictionary));
			rlFrontPage = NewList(hFront);

			DefaultListHandler hDirectories = new DefaultListHandler();
			hDirectories.AddItem(Strings.FindPerson);
			hDirectories.AddItem(Strings.FindBusiness);
			hDirectories.AddItem(Strings.FindNeighbor);
			hDirectories.AddItem(Strings.ReverseAddress);
			hDirectories.AddItem(Strings.ReversePhone);
			hDirectories.AddItem(Strings.YellowPages);
			rlDirectories = NewList(hDirectories);

			directoriesControl = new DirectoriesControl();
			searchResultsControl = new SearchResultsControl();
			searchResultsControl.SearchResultsCloseForm += new SearchResultsCloseForm(searchResultsControl_SearchResultsCloseForm);
			dictionaryFrontPage = new DictionaryFrontPageControl();
			dictionaryDetail = new DictionaryDetailControl();
			pronunciationGuide = new PronunciationGuideControl();

			views = new Control[] { rlFrontPage, rlDirectories, directoriesControl, searchResultsControl,
				dictionaryFrontPage, dictionaryDetail, pronunciationGuide };
			foreach (Control view in views)
			{
				view.Dock = DockStyle.Fill;
				view.Visible = false;
				this.Controls.Add(view);
			}
			this.Controls.Add(CommandBar);
			this.Controls.Add(titleBar);

			CreateMenus();
			dictionaryDetail.MainForm = this;

			this.ClientSize = new Size(240, 320);
			this.KeyPreview = true;
			this.Text = "Pocket Express";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Front-page rows get the bold font and no icon; List_ListItemSelected tells them apart by
		/// Name.
		/// </summary>
		private ImageListHandlerItem NewFrontPageItem(string name)
		{
			ImageListHandlerItem item = new ImageListHandlerItem();
			item.Name = name;
			item.Font = Constants.FontBold;
			return item;
		}

		/// <summary>
		/// All lists share one selection handler, which tells them apart by sender.
		/// </summary>
		private RenderedListControl NewList(BaseListHandler handler)
		{
			RenderedListControl list = new RenderedListControl();
			list.SupportRenderedListHandler = handler;
			list.ListItemSelected += new ListItemSelected(List_ListItemSelected);
			return list;
		}

		/// <summary>
		/// The left soft key runs onLeft directly; the right soft key is a Menu holding the given
		/// items.
		/// </summary>
		private MainMenu NewMenu(string left, EventHandler onLeft, params MenuItem[] items)
		{
			MainMenu menu = new MainMenu();
			menu.MenuItems.Add(new MenuItem(left, onLeft));
			menu.MenuItems.Add(new MenuItem("Menu", items));
			return menu;
		}

		private void CreateMenus()
		{
			EventHandler back = new EventHandler(menuItemBack_Click);
			EventHandler select = new EventHandler(menuItemSelect_Click);

			mainMenuFrontPage = NewMenu("Select", select,
				new MenuItem("Exit", new EventHandler(menuItemExit_Click)));
			mainMenuDirectoriesFrontPage = NewMenu("Select", select,
				new MenuItem(SharedStrings.Back, back));

			EventHandler search = new EventHandler(menuItemSearchDirectories_Click);
			// Search sits both on the left soft key and inside Menu, with the same handler.
			mainMenuDirectories = NewMenu(SharedStrings.Search, search,
				new MenuItem(SharedStrings.Search, search),
				new MenuItem("Clear", new EventHandler(menuItemClear_Click)),
				new MenuItem("Clear History", new EventHandler(menuItemClearHistory_Click)),
				new MenuItem(SharedStrings.Back, back));

			menuItemCall = new MenuItem(SharedStrings.Call, new EventHandler(menuItemCall_Click));
			menuItemAddToAddressBook = new MenuItem(Strings.AddToAddressBook, new EventHandler(menuItemAddToAddressBook_Click));
			menuItemMap = new MenuItem(SharedStrings.Map, new EventHandler(menuItemMap_Click));
			menuItemDirectionsTo = new MenuItem(SharedStrings.DirectionsTo, new EventHandler(menuItemDirectionsTo_Click));
			menuItemDirectionsFrom = new MenuItem(SharedStrings.DirectionsFrom, new EventHandler(menuItemDirectionsFrom_Click));
			menuItemMapAll = new MenuItem("Map All", new EventHandler(menuItemMapAll_Click));
			mainMenuDirectoriesDetail = NewMenu(SharedStrings.Back, back, menuItemCall, menuItemAddToAddressBook,
				menuItemMap, menuItemDirectionsTo, menuItemDirectionsFrom, menuItemMapAll);
			mainMenuDirectoriesDetailExpired = NewMenu(SharedStrings.Back, back,
				new MenuItem(SharedStrings.PageOne, new EventHandler(menuItemPageOne_Click)));

			mainMenuDictionaryFrontPage = NewMenu(SharedStrings.Search, new EventHandler(menuItemSearchDictionary_Click),
				new MenuItem("History", new EventHandler(menuItemHistory_Click)),
				new MenuItem(SharedStrings.Back, back));

			// Only the definition menu gets Pronounce, placed after the five shared items.
			mainMenuDictionaryResultsDefinition = NewDictionaryResultsMenu(
				new MenuItem(Strings.Pronounce, new EventHandler(menuItemPronounce_Click)));
			mainMenuDictionaryResultsThesaurus = NewDictionaryResultsMenu();
			mainMenuDictionaryResultsIndex = NewDictionaryResultsMenu();

			mainMenuPronunciationGuide = NewMenu(SharedStrings.Back, back,
				new MenuItem("First Page", new EventHandler(menuItemFirstPage_Click)),
				new MenuItem("Next Page", new EventHandler(menuItemNextPage_Click)),
				new MenuItem("Previous Page", new EventHandler(menuItemPreviousPage_Click)));
		}

		/// <summary>
		/// The first three entries are the tabs. Their handler passes each item's position in the
		/// submenu to SetIndex, so Dictionary, Thesaurus and Index give 0, 1 and 2. Extra items
		/// follow from position 5; Pronounce, for example, is entry 5.
		/// </summary>
		private MainMenu NewDictionaryResultsMenu(params MenuItem[] extra)
		{
			MenuItem[] items = new MenuItem[extra.Length + 5];
			items[0] = new MenuItem(SharedStrings.Dictionary, new EventHandler(menuItemDictionaryTab_Click));
			items[1] = new MenuItem(Strings.Thesaurus, new EventHandler(menuItemDictionaryTab_Click));
			items[2] = new MenuItem(Strings.Index, new EventHandler(menuItemDictionaryTab_Click));
			items[3] = new MenuItem("New " + SharedStrings.Search, new EventHandler(menuItemNewSearch_Click));
			items[4] = new MenuItem(SharedStrings.PageOne, new EventHandler(menuItemPageOne_Click));
			extra.CopyTo(items, 5);
			return NewMenu(SharedStrings.Back, new EventHandler(menuItemBack_Click), items);
		}

		/// <summary>
		/// Menus and views already exist at this point, so the entry view can be shown.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			SetViewType(EntryType);
		}

		#endregion

		#region Views

		/// <summary>
		/// Titles change only in the cases that set one, so Directories and its results keep the
		/// previous title. The view is made visible and focused before it becomes the active
		/// ISupportTabbing target. UpdateMenu runs last, so the menu items match the results
		/// control.
		/// </summary>
		public void SetViewType(ViewTypes type)
		{
			ViewType = type;
			Control view = null;
			MainMenu menu = null;

			switch (type)
			{
				case ViewTypes.FrontPage:
					view = rlFrontPage;
					menu = mainMenuFrontPage;
					SetTitle("Pocket Express");
					break;
				case ViewTypes.DirectoriesFrontPage:
					view = rlDirectories;
					menu = mainMenuDirectoriesFrontPage;
					SetTitle(Strings.Directories);
					break;
				case ViewTypes.Directories:
					view = directoriesControl;
					menu = mainMenuDirectories;
					break;
				case ViewTypes.DirectoriesDetail:
					view = searchResultsControl;
					menu = mainMenuDirectoriesDetail;
					break;
				case ViewTypes.DirectoriesDetailExpired:
					view = searchResultsControl;
					menu = mainMenuDirectoriesDetailExpired;
					break;
				case ViewTypes.DictionaryFrontPage:
					view = dictionaryFrontPage;
					menu = mainMenuDictionaryFrontPage;
					SetTitle(SharedStrings.Dictionary);
					break;
				case ViewTypes.DictionaryDetail:
					view = dictionaryDetail;
					SetTitle(SharedStrings.Dictionary);
					break;
				case ViewTypes.PronunciationGuide:
					view = pronunciationGuide;
					menu = mainMenuPronunciationGuide;
					SetTitle(Strings.PronunciationGuide);
					break;
			}

			// DictionaryDetail sets no menu, so for it both the menu and the command bar's
			// visibility stay as they were.
			if (menu != null)
			{
				SetMainMenu(menu);
				CommandBar.Visible = false;
			}

			foreach (Control c in views)
			{
				if (c != view)
					c.Visible = false;
			}
			view.Visible = true;
			view.Focus();

			// Re-sent on every switch, so any change to ReturnSelection reaches the results
			// control.
			searchResultsControl.ReturnSelection = ReturnSelection;
			// The ISupportTabbing overload is chosen at compile time. A view that does not
			// implement the interface leaves activeView null, and its keys fall through to the
			// form.
			SetActiveControl(view as ISupportTabbing);
			UpdateMenu();
		}

		/// <summary>
		/// LoseFocus runs on the previous view only when it differs from the new one, but SetFocus
		/// runs on every call, so re-activating the same view still runs SetFocus.
		/// </summary>
		public void SetActiveControl(ISupportTabbing control)
		{
			if (activeView != null && activeView != control)
				activeView.LoseFocus();

			activeView = control;
			if (activeView != null)
				activeView.SetFocus();
		}

		/// <summary>
		/// Overload for plain controls: it moves the Windows focus only and leaves activeView
		/// unchanged.
		/// </summary>
		public void SetActiveControl(Control control)
		{
			if (control.CanFocus)
				control.Focus();
		}

		public void SetTitle(string title)
		{
			titleBar.Text = title;
		}

		public void SetMainMenu(MainMenu menu)
		{
			this.Menu = menu;
		}

		/// <summary>
		/// Directions To and Directions From follow Map; Add to Address Book and Map All only need
		/// some result to exist.
		/// </summary>
		public void UpdateMenu()
		{
			bool bResults = searchResultsControl.ResultsExist;

			menuItemCall.Enabled = searchResultsControl.CanDial();
			menuItemAddToAddressBook.Enabled = bResults;
			menuItemMap.Enabled = searchResultsControl.CanMap();
			menuItemDirectionsTo.Enabled = menuItemMap.Enabled;
			menuItemDirectionsFrom.Enabled = menuItemMap.Enabled;
			menuItemMapAll.Enabled = bResults;
		}

		/// <summary>
		/// Example: entered at FrontPage, Back from DictionaryDetail goes to DictionaryFrontPage,
		/// then FrontPage, then closes the form. Entered at Directories, Back on that view closes
		/// the form at once.
		/// </summary>
		private void GoBack()
		{
			if (ViewType == EntryType)
			{
				Close();
				return;
			}

			switch (ViewType)
			{
				case ViewTypes.DirectoriesFrontPage:
				case ViewTypes.DictionaryFrontPage:
					SetViewType(ViewTypes.FrontPage);
					break;
				case ViewTypes.Directories:
					SetViewType(ViewTypes.DirectoriesFrontPage);
					break;
				case ViewTypes.DirectoriesDetail:
				case ViewTypes.DirectoriesDetailExpired:
					SetViewType(ViewTypes.Directories);
					break;
				case ViewTypes.DictionaryDetail:
					SetViewType(ViewTypes.DictionaryFrontPage);
					break;
				case ViewTypes.PronunciationGuide:
					// Returns through ShowDictionaryDetail so the tab last shown is restored.
					ShowDictionaryDetail();
					break;
				// Reached only for FrontPage when it is not the entry view.
				default:
					SetViewType(ViewTypes.FrontPage);
					break;
			}
		}

		private void ShowDictionaryDetail()
		{
			SetViewType(ViewTypes.DictionaryDetail);
			// SetIndex runs after the view switch, using the tab kept in
			// dictionaryDetail.ViewType.
			dictionaryDetail.SetIndex((int)dictionaryDetail.ViewType);
		}

		private void ShowDirectories(DirectoriesControl.ViewType type)
		{
			SetViewType(ViewTypes.Directories);
			// The search type is set after the switch so the right fields are restored. The
			// control is then made active again, and the cast selects the ISupportTabbing
			// overload.
			directoriesControl.SetViewType(type);
			directoriesControl.RestoreLastEntries();
			SetActiveControl((ISupportTabbing)directoriesControl);
		}

		#endregion

		#region Searches

		public void SearchDirectories()
		{
			Four11ProxyServer ps = new Four11ProxyServer();
			// A false return ends the search with no request sent.
			if (!directoriesControl.InitializeProxy(ps))
				return;

			// History and field values are saved before the request, so they are kept even when
			// the request fails.
			directoriesControl.AppendNearHistory();
			directoriesControl.SaveControlValues();

			Cursor.Current = Cursors.WaitCursor;
			if (ps.SendRequest())
				ps.ProcessResults();
			Cursor.Current = Cursors.Default;

			// LastError is static and cleared by SendRequest, so a message left by ProcessResults
			// also counts as an error here.
			if (ProxyServerBase.LastError.Length > 0)
			{
				MessageBox.Show(ProxyServerBase.LastError, Strings.Directories);
				// After an error the results are still shown when the channel expired or some
				// results arrived; for example, an error with 3 results still opens the results
				// view.
				if (!ps.ChannelExpired && ps.Results.Count == 0)
					return;
			}

			searchResultsControl.Reset(ps);
			// An expired channel with no recommended results gets the menu that offers only Back
			// and page one.
			if (ps.ChannelExpired && !ps.RecommendedResultsExist)
				SetViewType(ViewTypes.DirectoriesDetailExpired);
			else
				SetViewType(ViewTypes.DirectoriesDetail);
		}

		public void SearchDictionary()
		{
			string word = dictionaryFrontPage.SearchWord;
			if (word.Length == 0)
				return;

			// A history item or cached search is restored through CopyToSettings, with no request
			// sent. Otherwise the word is fetched, and it is stored in DictionarySettings only
			// when the request succeeds.
			if (dictionaryFrontPage.historyItem != null || dictionaryFrontPage.IsCachedSearch())
			{
				dictionaryFrontPage.historyItem.CopyToSettings();
			}
			else
			{
				DictionaryProxyServer ps = new DictionaryProxyServer();
				ps.Word = word;
				if (!RequestDictionary(ps))
					return;
				DictionarySettings.SearchWord = word;
			}

			// LoadData follows the view switch, so it reads the settings written above.
			SetViewType(ViewTypes.DictionaryDetail);
			dictionaryDetail.LoadData();
		}

		/// <summary>
		/// Looks up an entry by id while staying in the current view; the view is reloaded only
		/// when the request succeeds.
		/// </summary>
		public void SearchDictionaryItem(int id)
		{
			DictionaryProxyServer ps = new DictionaryProxyServer();
			ps.ID = id;
			if (RequestDictionary(ps))
				dictionaryDetail.LoadData();
		}

		/// <summary>
		/// Shows LastError and returns false on any error, whether it came from the request or from
		/// processing the results.
		/// </summary>
		private bool RequestDictionary(DictionaryProxyServer ps)
		{
			Cursor.Current = Cursors.WaitCursor;
			if (ps.SendRequest())
				ps.ProcessResults();
			Cursor.Current = Cursors.Default;

			if (ProxyServerBase.LastError.Length > 0)
			{
				MessageBox.Show(ProxyServerBase.LastError, SharedStrings.Dictionary);
				return false;
			}
			return true;
		}

		#endregion

		#region Keys

		/// <summary>
		/// Follows ActiveControl down through nested containers to the focused leaf control, so
		/// keys stay with text boxes and combo boxes.
		/// </summary>
		private bool IsEditing()
		{
			Control c = base.ActiveControl;
			while (c is ContainerControl && ((ContainerControl)c).ActiveControl != null)
				c = ((ContainerControl)c).ActiveControl;
			return c is TextBoxBase || c is ComboBox;
		}

		/// <summary>
		/// Arrows and Enter go to the active view and are consumed whatever the view returns; the
		/// rocker flag is always false for these keys.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (activeView != null && !IsEditing())
			{
				switch (keyData)
				{
					case Keys.Up:
						activeView.MoveUp();
						return true;
					case Keys.Down:
						activeView.MoveDown();
						return true;
					case Keys.Left:
						activeView.MoveLeft(false);
						return true;
					case Keys.Right:
						activeView.MoveRight(false);
						return true;
					case Keys.Enter:
						activeView.Action();
						return true;
				}
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>
		/// All other keys reach the active view here; e.Handled is set only when HandleKey returns
		/// true.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (activeView != null && !IsEditing() && activeView.HandleKey(e))
				e.Handled = true;
			base.OnKeyDown(e);
		}

		#endregion

		#region Event Handlers

		private void List_ListItemSelected(object sender, RenderedListEventArgs e)
		{
			if (sender == rlFrontPage)
			{
				ImageListHandlerItem item = e.Item as ImageListHandlerItem;
				if (item == null)
					return;
				// Any front-page item other than Directories opens the dictionary.
				if (item.Name == Strings.Directories)
					SetViewType(ViewTypes.DirectoriesFrontPage);
				else
					SetViewType(ViewTypes.DictionaryFrontPage);
			}
			else if (sender == rlDirectories && e.Item != null)
			{
				// The row index is cast straight to DirectoriesControl.ViewType, so the order of
				// items added in InitializeComponent decides the search type. DefaultListHandler
				// sets no ad, so the row index equals the item index.
				ShowDirectories((DirectoriesControl.ViewType)e.SelectedIndex);
			}
		}

		private void searchResultsControl_SearchResultsCloseForm(object sender)
		{
			SearchResult = searchResultsControl.StrSearchResult;
			DialogResult = DialogResult.OK;
			Close();
		}

		private void CommandBar_ItemClicked(object sender, EventArgs e)
		{
			// Ids other than 1, 5, 6 and 11 are ignored.
			switch (((TuxedoCommandBarItem)sender).ID)
			{
				case 1:
					SetViewType(ViewTypes.FrontPage);
					break;
				case 5:
					GoBack();
					break;
				case 6:
					SetViewType(ViewTypes.DictionaryFrontPage);
					break;
				case 11:
					SetViewType(ViewTypes.PronunciationGuide);
					break;
			}
		}

		private void menuItemSelect_Click(object sender, EventArgs e)
		{
			if (activeView != null)
				activeView.Action();
		}

		private void menuItemBack_Click(object sender, EventArgs e)
		{
			GoBack();
		}

		private void menuItemExit_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void menuItemPageOne_Click(object sender, EventArgs e)
		{
			SetViewType(ViewTypes.FrontPage);
		}

		private void menuItemSearchDirectories_Click(object sender, EventArgs e)
		{
			SearchDirectories();
		}

		private void menuItemClear_Click(object sender, EventArgs e)
		{
			directoriesControl.ClearView();
		}

		private void menuItemClearHistory_Click(object sender, EventArgs e)
		{
			directoriesControl.ClearHistory();
		}

		private void menuItemCall_Click(object sender, EventArgs e)
		{
			searchResultsControl.Dial();
		}

		private void menuItemAddToAddressBook_Click(object sender, EventArgs e)
		{
			searchResultsControl.ExportToContacts();
		}

		private void menuItemMap_Click(object sender, EventArgs e)
		{
			searchResultsControl.Map();
		}

		private void menuItemDirectionsTo_Click(object sender, EventArgs e)
		{
			searchResultsControl.Route(true);
		}

		private void menuItemDirectionsFrom_Click(object sender, EventArgs e)
		{
			searchResultsControl.Route(false);
		}

		private void menuItemMapAll_Click(object sender, EventArgs e)
		{
			searchResultsControl.MapAll();
		}

		private void menuItemSearchDictionary_Click(object sender, EventArgs e)
		{
			SearchDictionary();
		}

		private void menuItemHistory_Click(object sender, EventArgs e)
		{
			dictionaryFrontPage.ShowHistoryList();
		}

		private void menuItemNewSearch_Click(object sender, EventArgs e)
		{
			SetViewType(ViewTypes.DictionaryFrontPage);
		}

		private void menuItemDictionaryTab_Click(object sender, EventArgs e)
		{
			// Index is the item's position inside the Menu submenu, 0 to 2 for the three tab
			// items.
			dictionaryDetail.SetIndex(((MenuItem)sender).Index);
		}

		private void menuItemPronounce_Click(object sender, EventArgs e)
		{
			SetViewType(ViewTypes.PronunciationGuide);
		}

		private void menuItemFirstPage_Click(object sender, EventArgs e)
		{
			pronunciationGuide.MoveFirst();
		}

		private void menuItemNextPage_Click(object sender, EventArgs e)
		{
			// Guarded so the page moves only when there is a page to move to.
			if (pronunciationGuide.CanMoveNext())
				pronunciationGuide.MoveNext();
		}

		private void menuItemPreviousPage_Click(object sender, EventArgs e)
		{
			if (pronunciationGuide.CanMovePrev())
				pronunciationGuide.MovePrevious();
		}

		#endregion
	}
}
