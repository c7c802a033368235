/*
 * Exercises the search-results, dictionary-history and selector controls through their own
 * navigation methods, then checks which rows each list handler holds, which index is selected and
 * which events fired. Field<T> reaches the designer-named child controls by reflection, and Result
 * and Names build and read back Four11Result rows. The history test swaps the static settings
 * folder and restores it afterwards, so later tests see the original.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using Answers.Controls;
using Answers.Data;
using Answers.Forms;
using Answers.Server;
using FENBENIXShared.Controls;
using FENBENIXShared.Data;
using FENBENIXShared.Handler_Support;
using FENBENIXShared.Miscellaneous;
using Xunit;

namespace Answers.Tests
{
	[Collection("WinForms")]
	public class ListControlsTests
	{
		/// <summary>
		/// Walks from the runtime type up through each base type, because GetField on a derived
		/// type does not return private fields declared in a base class; if no level has the field,
		/// it throws MissingFieldException.
		/// </summary>
		static T Field<T>(object obj, string name)
		{
			BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
			for (Type t = obj.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo fi = t.GetField(name, flags);
				if (fi != null)
					return (T)fi.GetValue(obj);
			}
			throw new MissingFieldException(name);
		}

		/// <summary>
		/// Only the business name and the Recommended flag vary between rows. The tests compare
		/// Name against the business name given here.
		/// </summary>
		static Four11Result Result(string business, bool recommended)
		{
			Four11Result r = new Four11Result();
			r.BusinessName = business;
			r.Street = "Main St";
			r.Phone = "2175550100";
			r.Recommended = recommended;
			return r;
		}

		/// <summary>
		/// Reads every row through the handler the list renders from, so it shows what is on
		/// screen; a row that is not a Four11Result throws InvalidCastException.
		/// </summary>
		static List<string> Names(BaseListHandler h)
		{
			List<string> names = new List<string>();
			for (int i = 0; i < h.GetNumItems(); i++)
				names.Add(((Four11Result)h.GetItem(i)).Name);
			return names;
		}

		[Fact]
		public void SearchResultsShowRecommendedTabThenAllAndPlainResults()
		{
			// With one recommended result, the first tab lists only Sponsor. The second tab lists
			// only the non-recommended rows, with the selection reset to row 0.
			using (Four11Form form = new Four11Form())
			{
				form.Show();
				SearchResultsControl ctrl = Field<SearchResultsControl>(form, "searchResultsControl");
				SimpleSelector tabs = Field<SimpleSelector>(ctrl, "simpleSelector1");
				RenderedListControl list = Field<RenderedListControl>(ctrl, "rlSearchResults");
				BaseListHandler h = list.SupportRenderedListHandler;

				Four11ProxyServer ps = new Four11ProxyServer();
				ps.Results.Add(Result("Sponsor", true));
				ps.Results.Add(Result("Alpha", false));
				ps.Results.Add(Result("Beta", false));
				ctrl.Reset(ps);
				// Each Reset is followed by SetViewType, and the visibility checks come after it.
				form.SetViewType(MainForm.ViewTypes.DirectoriesDetail);

				Assert.True(tabs.Visible);
				Assert.Equal(0, tabs.GetSelectedIndex());
				Assert.Equal(new List<string> { "Sponsor" }, Names(h));
				Assert.True(list.Visible);

				// Up from the list reaches the tabs, Right opens "All"
				Assert.True(ctrl.MoveUp());
				Assert.True(ctrl.MoveRight(false));
				Assert.Equal(1, tabs.GetSelectedIndex());
				Assert.Equal(new List<string> { "Alpha", "Beta" }, Names(h));
				Assert.Equal(0, h.GetSelectedIndex());

				Four11ProxyServer plain = new Four11ProxyServer();
				plain.Results.Add(Result("Gamma", false));
				plain.Results.Add(Result("Delta", false));
				ctrl.Reset(plain);
				form.SetViewType(MainForm.ViewTypes.DirectoriesDetail);

				Assert.False(tabs.Visible);
				// The selector keeps index 1 from the earlier search: Reset hides it but does not
				// move it back to 0 when no result is recommended.
				Assert.Equal(1, tabs.GetSelectedIndex());
				Assert.Equal(new List<string> { "Gamma", "Delta" }, Names(h));
				Assert.True(ctrl.MoveDown());
				Assert.Equal("Delta", ((Four11Result)h.GetSelectedItem()).Name);
			}
		}

		[Fact]
		public void EmptyDictionaryHistoryShowsNoHistory()
		{
			// The new temp path is unique and is not created here, so the history list starts with
			// nothing. The finally block puts the shared static back even if an assertion fails.
			string folder = ExpressSettings.SettingsFolder;
			ExpressSettings.SettingsFolder = Path.Combine(Path.GetTempPath(), "lists-" + Guid.NewGuid().ToString("N"));
			try
			{
				using (DictionaryFrontPageControl ctrl = new DictionaryFrontPageControl())
				{
					RenderedListControl rl = Field<RenderedListControl>(ctrl, "rlHistory");

					ctrl.ShowHistoryList();
					Assert.Equal(1, rl.SupportRenderedListHandler.GetNumItems());
					// With no history, the list holds one placeholder string. Acting on it must
					// leave SearchWord empty rather than searching for the placeholder text.
					Assert.Equal(SharedStrings.NoHistory, rl.SupportRenderedListHandler.GetItem(0));
					ctrl.Action();
					Assert.Equal(string.Empty, ctrl.SearchWord);
				}
			}
			finally
			{
				ExpressSettings.SettingsFolder = folder;
			}
		}

		[Fact]
		public void SelectorRaisesOnLeftRightButNotOnSelectIndex()
		{
			SimpleSelector sel = new SimpleSelector();
			sel.AddItem("a");
			sel.AddItem("b");
			sel.AddItem("c");
			List<int> raised = new List<int>();
			sel.SelectorItemSelected += delegate(object sender, int ndx) { raised.Add(ndx); };

			// SelectIndex moves the selection without raising SelectorItemSelected. Moves off
			// either end return false and raise nothing, so only the two successful MoveLeft calls
			// add 1 and then 0.
			sel.SelectIndex(2);
			Assert.Equal(2, sel.GetSelectedIndex());
			Assert.False(sel.MoveRight(false));
			Assert.True(sel.MoveLeft(false));
			Assert.True(sel.MoveLeft(false));
			Assert.False(sel.MoveLeft(false));
			Assert.False(sel.MoveDown());
			Assert.Equal(new List<int> { 1, 0 }, raised);
		}

		[Fact]
		public void ListMovesSelectsScrollsAndShadesTheSelectedRow()
		{
			DefaultListHandler h = new DefaultListHandler();
			for (int i = 0; i < 30; i++)
				h.AddItem("item" + i);

			using (Form form = new Form())
			{
				RenderedListControl rl = new RenderedListControl();
				rl.Size = new Size(120, 100);
				form.Controls.Add(rl);
				form.Show();
				rl.SupportRenderedListHandler = h;
				rl.SetFocus();

				List<string> changed = new List<string>();
				List<RenderedListEventArgs> selected = new List<RenderedListEventArgs>();
				rl.ListItemChanged += delegate(object s, RenderedListEventArgs e) { changed.Add((string)e.Item); };
				rl.ListItemSelected += delegate(object s, RenderedListEventArgs e) { selected.Add(e); };

				Assert.False(rl.MoveUp());
				// The list starts on row 0, so MoveUp fails at once. Each of the 29 downward moves
				// raises ListItemChanged, and a 30th move fails at the last row.
				for (int i = 0; i < 29; i++)
					Assert.True(rl.MoveDown());
				Assert.False(rl.MoveDown());
				Assert.Equal(29, changed.Count);
				Assert.Equal("item29", changed[28]);

				// the last row is scrolled into view and shaded
				int nTop = 29 * h.GetItemSize(0) + rl.AutoScrollPosition.Y;
				Assert.InRange(nTop, 0, rl.ClientSize.Height - h.GetItemSize(0));
				using (Bitmap bmp = new Bitmap(rl.Width, rl.Height))
				{
					rl.DrawToBitmap(bmp, new Rectangle(0, 0, rl.Width, rl.Height));
					// Samples a pixel just inside the row's top-left corner and compares full ARGB
					// values, so the shade must match exactly.
					Assert.Equal(Constants.ColorShading.ToArgb(), bmp.GetPixel(2, nTop + 2).ToArgb());
				}

				// Action on the selected row raises ListItemSelected carrying both the item and
				// its index.
				Assert.True(rl.Action());
				Assert.Equal("item29", selected[0].Item);
				Assert.Equal(29, selected[0].SelectedIndex);
			}
		}
	}
}
