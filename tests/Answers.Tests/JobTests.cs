/*
 * Runs the program's jobs end to end. Each test starts a real main form against the test server,
 * in paid or unpaid mode, and drives it as a user would: keys go through the form's command-key
 * handler, and menu items are clicked by their text. Private controls and handlers are read by
 * reflection to check the view shown, the results listed and the dictionary index. Console output
 * is captured for the whole test, because the hand-offs to phone and maps show up there as lines
 * the tests search for.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using Answers.Controls;
using Answers.Data;
using Answers.Forms;
using Answers.Handler_Support;
using FENBENIXShared.Controls;
using FENBENIXShared.Controls.DataEntry;
using FENBENIXShared.Data;
using FENBENIXShared.Handler_Support;
using FENBENIXShared.Miscellaneous;
using Xunit;

namespace Answers.Tests
{
	/// <summary>
	/// The program's jobs, driven through its main form and real controls
	/// against the stand-in server.
	/// </summary>
	[Collection("MainForm")]
	public class JobTests : IDisposable
	{
		/// <summary>
		/// Static is included, so the same flags also find the static results handler.
		/// </summary>
		private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

		private MainForm form;
		/// <summary>
		/// Replaces Console.Out from the constructor on, so each test reads only its own output.
		/// </summary>
		private StringWriter output = new StringWriter();
		private TextWriter oldOut = Console.Out;

		public JobTests()
		{
			// A fresh settings folder per test keeps one test's history and saved entries out of
			// the next.
			TestSettings.NewFolder();
			Console.SetOut(output);
		}

		public void Dispose()
		{
			Console.SetOut(oldOut);
			if (form != null)
				form.Dispose();
			// One test turns search ads off, so they are turned back on for the next test.
			ExpressSettings.ShowSearchAds = true;
		}

		#region Driving the form

		private MainForm Start(bool bPaid)
		{
			return Start(new Four11Form(), bPaid);
		}

		private MainForm Start(MainForm f, bool bPaid)
		{
			// Picks paid or unpaid answers from the test server before the form is shown, and
			// installs a MapsProgram as the common service.
			TestServer.Use(bPaid);
			Utility.CommonService = new MapsProgram();
			// A test may start twice, so the earlier form is disposed and only one form is live at
			// a time.
			if (form != null)
				form.Dispose();
			form = f;
			form.Show();
			// Lets the form handle the messages queued by Show before the test drives it.
			Application.DoEvents();
			return form;
		}

		private static T Get<T>(object o, string name)
		{
			// GetField does not return private fields declared in a base class, so each type up
			// the chain is asked in turn, and the first match wins.
			for (Type t = o.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo fi = t.GetField(name, Any);
				if (fi != null)
					return (T)fi.GetValue(o);
			}
			throw new MissingFieldException(name);
		}

		private void PressKey(Keys key)
		{
			// Calls the form's command-key handler directly with an empty message, so no real
			// window message is needed; DoEvents then runs whatever the key queued.
			typeof(MainForm).GetMethod("ProcessCmdKey", Any).Invoke(form, new object[] { new Message(), key });
			Application.DoEvents();
		}

		private void PressKeys(params Keys[] keys)
		{
			foreach (Keys key in keys)
				PressKey(key);
		}

		private void Menu(string text)
		{
			// The menu text is the failure message, so a missing or disabled item is named in the
			// test output.
			Assert.True(Click(form.Menu.MenuItems, text), text);
			Application.DoEvents();
		}

		private static bool Click(Menu.MenuItemCollection items, string text)
		{
			// The search is depth-first: the first enabled item with that text is clicked, whether
			// it is at top level or in a submenu, and disabled items are passed over.
			foreach (MenuItem item in items)
			{
				if (item.Text == text && item.Enabled)
				{
					item.PerformClick();
					return true;
				}
				if (Click(item.MenuItems, text))
					return true;
			}
			return false;
		}

		/// <summary>
		/// From the front page, Enter opens the directories list, and the number of Down presses
		/// picks the row: 0 for find person, then business, neighbor, reverse address and reverse
		/// phone, up to 5 for yellow pages.
		/// </summary>
		private DirectoriesControl Directories(int type)
		{
			if (form.ViewType == MainForm.ViewTypes.FrontPage)
				PressKey(Keys.Enter);
			for (int i = 0; i < type; i++)
				PressKey(Keys.Down);
			PressKey(Keys.Enter);
			Assert.Equal(MainForm.ViewTypes.Directories, form.ViewType);
			return Get<DirectoriesControl>(form, "directoriesControl");
		}

		private void Set(DirectoriesControl dc, string field, string value)
		{
			Get<RenderedField>(dc, field).StrFieldValue = value;
		}

		private static SearchResultsHandler Results
		{
			// The handler is a static field, hence the null target; it holds the results of the
			// last search.
			get { return (SearchResultsHandler)typeof(SearchResultsControl).GetField("handler", Any).GetValue(null); }
		}

		private string ResultNames()
		{
			// Each name is followed by ';', so two results read "A;B;".
			string s = string.Empty;
			for (int i = 0; i < Results.GetNumItems(); i++)
				s += ((Four11Result)Results.GetItem(i)).Name + ";";
			return s;
		}

		#endregion

		#region Directories

		[Fact]
		public void StartShowsTheFrontPageWithTheAdOnTop()
		{
			Start(false);
			RenderedListControl list = Get<RenderedListControl>(form, "rlFrontPage");
			Assert.Equal(MainForm.ViewTypes.FrontPage, form.ViewType);
			Assert.True(list.Visible);
			// With ads shown, the ad takes row 0 and Directories is selected at row 1.
			Assert.Equal(1, list.SupportRenderedListHandler.GetSelectedIndex());
			Assert.Equal(Strings.Directories, ((ImageListHandlerItem)list.SupportRenderedListHandler.GetSelectedItem()).Name);

			ExpressSettings.ShowSearchAds = false;
			Start(false);
			list = Get<RenderedListControl>(form, "rlFrontPage");
			// Without ads, Directories is row 0, and the row below it opens the dictionary.
			Assert.Equal(0, list.SupportRenderedListHandler.GetSelectedIndex());
			PressKeys(Keys.Down, Keys.Enter);
			Assert.Equal(MainForm.ViewTypes.DictionaryFrontPage, form.ViewType);
			Menu(SharedStrings.Back);
			PressKey(Keys.Up);
			PressKey(Keys.Enter);
			Assert.Equal(MainForm.ViewTypes.DirectoriesFrontPage, form.ViewType);
		}

		[Fact]
		public void FindPersonShowsTheServersAnswer()
		{
			Start(true);
			DirectoriesControl dc = Directories(0);
			Set(dc, "rfFindPersonFirst", "Ann");
			Set(dc, "rfFindPersonLast", "Larsen");
			Set(dc, "rfFindPersonCity", "Portland");
			Menu(SharedStrings.Search);
			Assert.Equal(MainForm.ViewTypes.DirectoriesDetail, form.ViewType);
			// Both results begin with the first name typed, so the default match takes names by
			// their beginning.
			Assert.Equal("Larsen, Anna;Larsen, Ann;", ResultNames());
		}

		[Fact]
		public void FindBusinessShowsTheServersAnswer()
		{
			Start(true);
			DirectoriesControl dc = Directories(1);
			Set(dc, "rfFindBusinessName", "Queen Anne Books");
			Get<RenderedField>(dc, "rfFindBusinessNameType").IntFieldValue = 1;
			Menu(SharedStrings.Search);
			Assert.Equal("Queen Anne Books;", ResultNames());
			// A search by name alone gives an empty distance.
			Assert.Equal(string.Empty, ((Four11Result)Results.GetItem(0)).Distance);
		}

		[Fact]
		public void FindNeighborShowsTheServersAnswer()
		{
			Start(true);
			DirectoriesControl dc = Directories(2);
			Set(dc, "rfFindNeighborAddress", "1220 NW Lovejoy St");
			Set(dc, "rfFindNeighborCity", "Portland");
			Set(dc, "rfFindNeighborState", "Oregon");
			Menu(SharedStrings.Search);
			Assert.Equal(MainForm.ViewTypes.DirectoriesDetail, form.ViewType);
			Assert.Contains("Larsen, Anna;", ResultNames());
			Assert.DoesNotContain("Okafor", ResultNames());
		}

		[Fact]
		public void ReverseAddressShowsTheServersAnswer()
		{
			Start(true);
			DirectoriesControl dc = Directories(3);
			Set(dc, "rfReverseAddressAddress", "620 Queen Anne Ave N");
			Set(dc, "rfReverseAddressState", "WA");
			Menu(SharedStrings.Search);
			Assert.Equal("Holloway, James;", ResultNames());
		}

		[Fact]
		public void ReversePhoneShowsTheServersAnswer()
		{
			Start(true);
			DirectoriesControl dc = Directories(4);
			Set(dc, "rfReversePhoneTelephone", "2535550127");
			Menu(SharedStrings.Search);
			Assert.Equal("Haddad, Omar;", ResultNames());
		}

		[Fact]
		public void YellowPagesShowsSponsoredListingsThenTheExpiredView()
		{
			Start(false);
			DirectoriesControl dc = Directories(5);
			Set(dc, "rfYellowPagesFind", "pizza");
			Menu(SharedStrings.Search);
			Assert.Equal(MainForm.ViewTypes.DirectoriesDetail, form.ViewType);
			// Even without a subscription, yellow pages lists these sponsored results in this
			// order.
			Assert.Equal("Capitol Pizza House;Pike Slice Pizza;Rose City Pizza;", ResultNames());
			SimpleSelector tabs = Get<SimpleSelector>(Get<SearchResultsControl>(form, "searchResultsControl"), "simpleSelector1");
			Assert.True(tabs.Visible);

			// Up moves to the tabs and Right picks the second tab, which switches to the expired
			// view with no results.
			PressKeys(Keys.Up, Keys.Right);
			Assert.Equal(1, tabs.GetSelectedIndex());
			Assert.Equal(MainForm.ViewTypes.DirectoriesDetailExpired, form.ViewType);
			Assert.Equal(0, Results.GetNumItems());
		}

		[Fact]
		public void UnpaidSearchAnswersTheExpiredSubscription()
		{
			Start(false);
			DirectoriesControl dc = Directories(0);
			Set(dc, "rfFindPersonLast", "Larsen");
			Menu(SharedStrings.Search);
			Assert.Equal(MainForm.ViewTypes.DirectoriesDetailExpired, form.ViewType);
			MessageWindowControl message = Get<MessageWindowControl>(Get<SearchResultsControl>(form, "searchResultsControl"), "ctrlNoResults");
			Assert.True(message.Visible);
			// The message control shows the subscription-expired message, compared here by its
			// numeric ID.
			Assert.Equal((int)Strings.Strings.FourOneOne_PaidSubscriptionExpired, message.MessageID);
			ChannelItem channel = ChannelManagement.Instance.GetChannel("411");
			// The unpaid search stamps the trial expiration with a tick count above zero and no
			// later than now.
			Assert.InRange(channel.TrialExpiration, 1, DateTime.Now.Ticks);
		}

		[Fact]
		public void ResultActionsHandTheListingToPhoneAndMaps()
		{
			Start(true);
			DirectoriesControl dc = Directories(1);
			Set(dc, "rfFindBusinessName", "Hotel");
			Menu(SharedStrings.Search);
			PressKey(Keys.Enter);
			RenderedListControl popup = Get<RenderedListControl>(Get<SearchResultsControl>(form, "searchResultsControl"), "rlMenu");
			Assert.True(popup.Visible);
			// The action menu for a result has five items. Left then Enter leaves it open without
			// dialing, and the next Enter closes it.
			Assert.Equal(5, popup.SupportRenderedListHandler.GetNumItems());
			PressKeys(Keys.Left, Keys.Enter);
			Assert.True(popup.Visible);
			Assert.DoesNotContain("phone:", output.ToString());
			PressKey(Keys.Enter);
			Assert.False(popup.Visible);
			Menu(SharedStrings.Map);
			Menu(SharedStrings.DirectionsTo);
			Menu(SharedStrings.DirectionsFrom);
			Menu("Map All");
			// The phone and maps lines are read only here, after all the actions, so the order of
			// the checks below says nothing about when each line was written.
			string s = output.ToString();
			Assert.Contains("phone: dial 5035550105", s);
			Assert.Contains("maps: map 1150 NW Lovejoy St Portland, OR 97209 (US)", s);
			Assert.Contains("maps: directions to 1150 NW Lovejoy St Portland, OR 97209 (US)", s);
			Assert.Contains("maps: directions from 1150 NW Lovejoy St Portland, OR 97209 (US)", s);
			Assert.Contains("maps: map all", s);
		}

		[Fact]
		public void SearchServiceReturnsThePickedAddressBehindTheSubscription()
		{
			TestServer.Use(false);
			// Without a subscription, the search service returns an empty string without any form
			// being driven.
			Assert.Equal(string.Empty, new SearchForm().Search());

			SearchForm search = new SearchForm();
			search.ReturnSelection = true;
			// With ReturnSelection set, the form opens at the directories list, and picking a
			// result returns its address and hides the form.
			Start(search, true);
			Assert.Equal(MainForm.ViewTypes.DirectoriesFrontPage, form.ViewType);
			DirectoriesControl dc = Directories(4);
			Set(dc, "rfReversePhoneTelephone", "2085550128");
			Menu(SharedStrings.Search);
			PressKey(Keys.Enter);
			Assert.Equal("800 W Main St Boise, ID 83702", search.SearchResult);
			Assert.False(search.Visible);
		}

		#endregion

		#region Dictionary

		private DictionaryDetailControl LookUp(string word)
		{
			// From the front page, the row below the selected item opens the dictionary; from any
			// other view, the "New Search" menu item goes back to the word entry.
			if (form.ViewType == MainForm.ViewTypes.FrontPage)
				PressKeys(Keys.Down, Keys.Enter);
			else
				Menu("New " + SharedStrings.Search);
			DictionaryFrontPageControl fp = Get<DictionaryFrontPageControl>(form, "dictionaryFrontPage");
			fp.BeginEditMode();
			Get<TextBox>(fp, "textBoxWord").Text = word;
			Menu(SharedStrings.Search);
			Assert.Equal(MainForm.ViewTypes.DictionaryDetail, form.ViewType);
			return Get<DictionaryDetailControl>(form, "dictionaryDetail");
		}

		private static string IndexWords(DictionaryDetailControl dd)
		{
			string s = string.Empty;
			// The index list also holds the page rows, which show as "<< Previous 20 >>" and "<<
			// Next 20 >>".
			for (int i = 0; i < dd.handler.GetNumItems(); i++)
				s += dd.handler.GetItem(i) + ";";
			return s;
		}

		[Fact]
		public void DictionaryLookupShowsDefinitionThesaurusAndIndex()
		{
			Start(false);
			DictionaryDetailControl dd = LookUp("balloon");
			Assert.Equal("Results for: balloon", Get<Label>(dd, "labelTitle").Text);
			Assert.Equal(DictionaryDetailControl.ViewTypes.Dictionary, dd.ViewType);
			Assert.NotEmpty(Get<DictionaryDefinitionControl>(dd, "ddcDictionary").Parser.cmdList);
			Assert.Same(form.mainMenuDictionaryResultsDefinition, form.Menu);

			Menu(Strings.Thesaurus);
			Assert.Equal(DictionaryDetailControl.ViewTypes.Thesaurus, dd.ViewType);
			Assert.Contains("swell", Get<DictionaryDefinitionControl>(dd, "ddcThesaurus").Parser.SGMLText);

			Menu(Strings.Index);
			// The index opens with the looked-up word selected and the page rows at both ends.
			Assert.StartsWith("<< Previous 20 >>;anchor;apple;arch;balloon;bridge;", IndexWords(dd));
			Assert.EndsWith(";valley;<< Next 20 >>;", IndexWords(dd));
			Assert.Equal("balloon", dd.handler.GetSelectedItem().ToString());

			PressKey(Keys.Down);
			// Enter on a word in the index looks it up and goes back to the definition.
			PressKey(Keys.Enter);
			Assert.Equal("Results for: bridge", Get<Label>(dd, "labelTitle").Text);
			Assert.Equal(DictionaryDetailControl.ViewTypes.Dictionary, dd.ViewType);

			Menu(Strings.Index);
			// Choosing the next-page row loads the following page and selects its first word,
			// "wander"; choosing the previous-page row afterwards returns to "bridge".
			dd.handler.SetSelectedIndex(dd.ndxNext);
			PressKey(Keys.Enter);
			Assert.Equal(DictionaryDetailControl.ViewTypes.Index, dd.ViewType);
			Assert.Equal("wander", dd.handler.GetSelectedItem().ToString());
			Assert.EndsWith(";yarn;zephyr;<< Next 20 >>;", IndexWords(dd));

			dd.handler.SetSelectedIndex(dd.ndxPrevious);
			PressKey(Keys.Enter);
			Assert.Equal("bridge", dd.handler.GetSelectedItem().ToString());
		}

		[Fact]
		public void WordNotFoundOpensTheIndexAtTheClosestWord()
		{
			Start(false);
			DictionaryDetailControl dd = LookUp("banana");
			Assert.Equal(DictionaryDetailControl.ViewTypes.Index, dd.ViewType);
			// "banana" sorts after "balloon" and before "bridge", so the index opens at "bridge",
			// the word it would come before.
			Assert.Equal("bridge", dd.handler.GetSelectedItem().ToString());
			Menu(SharedStrings.Dictionary);
			Assert.Empty(Get<DictionaryDefinitionControl>(dd, "ddcDictionary").Parser.cmdList);
			Assert.Empty(Get<DictionaryDefinitionControl>(dd, "ddcThesaurus").Parser.cmdList);
			// A lookup that finds nothing adds no history.
			Assert.Equal(0, History.GetItemCount());
		}

		[Fact]
		public void HistoryShowsEarlierLookupsWithoutANewRequest()
		{
			Start(false);
			LookUp("candle");
			LookUp("meadow");
			Start(false);
			PressKeys(Keys.Down, Keys.Enter);
			DictionaryFrontPageControl fp = Get<DictionaryFrontPageControl>(form, "dictionaryFrontPage");
			Menu("History");
			RenderedListControl list = Get<RenderedListControl>(fp, "rlHistory");
			Assert.True(list.Visible);
			// The latest lookup is listed first, and both lookups outlive the form that made them.
			Assert.Equal("meadow", list.SupportRenderedListHandler.GetItem(0));
			Assert.Equal("candle", list.SupportRenderedListHandler.GetItem(1));

			StringWriter requests = new StringWriter();
			// The server writes every request it gets to this log, and the log stays empty, so the
			// entry chosen from history is shown from what was stored.
			TestServer.Server.Log = requests;
			PressKeys(Keys.Down, Keys.Enter);
			Assert.Equal("candle", fp.SearchWord);
			Menu(SharedStrings.Search);
			DictionaryDetailControl dd = Get<DictionaryDetailControl>(form, "dictionaryDetail");
			Assert.Equal("Results for: candle", Get<Label>(dd, "labelTitle").Text);
			Assert.Contains("candle", Get<DictionaryDefinitionControl>(dd, "ddcDictionary").Parser.SGMLText);
			TestServer.Server.Log = null;
			Assert.Equal(string.Empty, requests.ToString());

			// with the arrow chosen, a click on the word field edits the word
			Menu("New " + SharedStrings.Search);
			// Right selects the arrow, and a mouse-up five pixels inside the word field then opens
			// the text box and hides the history list.
			PressKey(Keys.Right);
			System.Drawing.Rectangle field = Get<System.Drawing.Rectangle>(fp, "rcField");
			typeof(Control).GetMethod("OnMouseUp", Any).Invoke(fp, new object[] { new MouseEventArgs(MouseButtons.Left, 1, field.X + 5, field.Y + 5, 0) });
			Assert.True(Get<TextBox>(fp, "textBoxWord").Visible);
			Assert.False(list.Visible);
		}

		[Fact]
		public void PronunciationGuidePagesAndReturns()
		{
			Start(false);
			DictionaryDetailControl dd = LookUp("quill");
			TuxedoCommandBar bar = form.CommandBar;
			Assert.True(bar.Visible);
			int x = 0;
			// Scans the command bar in 10-pixel steps until the item with ID 11 is under x, then
			// clicks at that point.
			while (bar.GetItemAt(x).ID != 11)
				x += 10;
			typeof(Control).GetMethod("OnMouseUp", Any).Invoke(bar, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, 5, 0) });
			Assert.Equal(MainForm.ViewTypes.PronunciationGuide, form.ViewType);

			PronunciationGuideControl guide = Get<PronunciationGuideControl>(form, "pronunciationGuide");
			PressKey(Keys.Right);
			Assert.Equal(2, Get<int>(guide, "PageNumber"));
			Menu("First Page");
			Assert.Equal(1, Get<int>(guide, "PageNumber"));
			PressKey(Keys.Left);
			// Left on page 1 stays on 1, and fifty presses of Right stop at the last page, 45.
			Assert.Equal(1, Get<int>(guide, "PageNumber"));
			for (int i = 0; i < 50; i++)
				PressKey(Keys.Right);
			Assert.Equal(45, Get<int>(guide, "PageNumber"));
			// Draws the last page once while it is shown.
			guide.Refresh();

			Menu(SharedStrings.Back);
			Assert.Equal(MainForm.ViewTypes.DictionaryDetail, form.ViewType);
			// Back returns to the definition, with the definition menu restored.
			Assert.Same(form.mainMenuDictionaryResultsDefinition, form.Menu);
		}

		#endregion
	}
}
