/*
 * Tests the directories view of the main form through its private fields, which it reaches by
 * reflection, without showing the form. Each test gets a new form and its own temporary settings
 * folder, so saved entries and history start empty. Dispose puts back the folder and the postal
 * code setting. The helpers show a view, which also restores its last entries, then step through
 * its rows, type into the one text box being edited, and check what reaches the fields, the
 * history lists and a proxy request.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using Answers.Controls;
using Answers.Forms;
using Answers.Server;
using FENBENIXShared.Controls.DataEntry;
using FENBENIXShared.Data;
using Xunit;

namespace Answers.Tests
{
	/// <summary>
	/// xUnit runs the tests of one collection one after another, and these tests need that because
	/// they change static settings, such as the settings folder.
	/// </summary>
	[Collection("MainForm")]
	public class DirectoriesTests : IDisposable
	{
		private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
		/// <summary>
		/// Each test instance gets a new folder name, so no test reads what another one saved.
		/// </summary>
		private readonly string folder = Path.Combine(Path.GetTempPath(), "entry-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Field initializers run in order before the constructor, so this holds the folder that
		/// was in use, and the form below is built while that folder is still set.
		/// </summary>
		private readonly string oldFolder = ExpressSettings.SettingsFolder;
		private readonly MainForm form = new Four11Form();
		private readonly DirectoriesControl dc;

		public DirectoriesTests()
		{
			ExpressSettings.SettingsFolder = folder;
			// GetField gives null for a name that does not exist, so a renamed field fails here
			// with a NullReferenceException.
			dc = (DirectoriesControl)typeof(MainForm).GetField("directoriesControl", Private).GetValue(form);
		}

		public void Dispose()
		{
			form.Dispose();
			ExpressSettings.SettingsFolder = oldFolder;
			ExpressSettings.AllowAlphaNumericPostalCodes = false;
			Directory.Delete(folder, true);
		}

		private static T Get<T>(DirectoriesControl d, string name)
		{
			return (T)typeof(DirectoriesControl).GetField(name, Private).GetValue(d);
		}

		private static RenderedControl Show(DirectoriesControl d, DirectoriesControl.ViewType type, string rc)
		{
			// The view type is set first, so that restoring the last entries fills the fields of
			// that view.
			d.SetViewType(type);
			d.RestoreLastEntries();
			return Get<RenderedControl>(d, rc);
		}

		private static void Down(RenderedControl rc, int n)
		{
			// Each step is asserted, so a move past the last row fails the test instead of being
			// ignored.
			for (int i = 0; i < n; i++)
				Assert.True(rc.MoveDown());
		}

		private static ExpressTextBox TextBox(RenderedControl rc)
		{
			// Single throws unless exactly one text box is among the children, and that text box
			// is the field being edited.
			return rc.Controls.OfType<ExpressTextBox>().Single();
		}

		[Fact]
		public void TypedValuesReachTheProxy()
		{
			RenderedControl rc = Show(dc, DirectoriesControl.ViewType.Person, "rcFindPerson");
			// The shifted key starts the first name with a capital J, and the appended text leaves
			// a trailing space that the proxy value below no longer has.
			Assert.True(rc.HandleKey(new KeyEventArgs(Keys.J | Keys.Shift)));
			TextBox(rc).Text += "ohn ";
			Assert.True(rc.MoveDown());
			Assert.True(rc.Action());
			ComboBox combo = rc.Controls.OfType<ExpressComboBox>().Single();
			Assert.Equal(new object[] { "Begins with", "Exactly" }, combo.Items.Cast<object>().ToArray());
			// Index 1, "Exactly", makes the first name exact; the last name combo is left alone,
			// so the last name is not exact.
			combo.SelectedIndex = 1;
			Assert.True(rc.MoveDown());
			Assert.True(rc.Action());
			TextBox(rc).Text = "Smith";
			Down(rc, 4);
			Assert.True(rc.Action());
			// The state is picked by its shown name, and the proxy gets the two-letter code, "TX"
			// for "Texas".
			combo.SelectedIndex = combo.Items.Cast<object>().Select(o => o.ToString()).ToList().IndexOf("Texas");
			Assert.True(rc.MoveDown());
			Assert.False(rc.MoveDown());

			Four11ProxyServer ps = new Four11ProxyServer();
			Assert.True(dc.InitializeProxy(ps));
			Assert.Equal("John", ps.FirstName);
			Assert.True(ps.FirstNameExact);
			Assert.Equal("Smith", ps.LastName);
			Assert.False(ps.LastNameExact);
			Assert.Equal("TX", ps.State);

			rc = Show(dc, DirectoriesControl.ViewType.ReversePhone, "rcReversePhone");
			// Letter keys are refused in the phone field, and the punctuation typed into the
			// number is dropped, which leaves ten digits.
			Assert.False(rc.HandleKey(new KeyEventArgs(Keys.X)));
			Assert.True(rc.Action());
			TextBox(rc).Text = "(555) 123-4567";
			Assert.True(dc.InitializeProxy(ps));
			Assert.Equal(Four11ProxyServer.Four11Type.ReversePhone, ps.Type);
			Assert.Equal("5551234567", ps.Phone);
		}

		[Fact]
		public void NearHistoryFillsCityStateZipAndClears()
		{
			RenderedControl rc = Show(dc, DirectoriesControl.ViewType.Person, "rcFindPerson");
			RenderedFieldList address = Get<RenderedFieldList>(dc, "rfFindPersonAddress");
			RenderedField city = Get<RenderedField>(dc, "rfFindPersonCity");
			RenderedField state = Get<RenderedField>(dc, "rfFindPersonState");
			RenderedField zip = Get<RenderedField>(dc, "rfFindPersonZip");
			// Counting down from 7 makes "1 Main St" the last entry added, and each call stores
			// the address with its city, state and zip.
			for (int i = 7; i >= 1; i--)
			{
				address.StrFieldValue = i + " Main St";
				city.StrFieldValue = "City" + i;
				state.StrFieldValue = "Texas";
				zip.StrFieldValue = "7870" + i;
				dc.AppendNearHistory();
			}
			address.AppendHistory(6);
			dc.ClearView();
			Assert.Equal(new[] { "", "", "", "" }, new[] { address.StrFieldValue, city.StrFieldValue, state.StrFieldValue, zip.StrFieldValue });

			Down(rc, 4);
			Assert.True(rc.MoveRight(false));
			ListBox list = rc.Controls.OfType<ListBox>().Single();
			// Seven addresses were added, but the list shows six, from 1 to 6, newest first.
			Assert.Equal(Enumerable.Range(1, 6).Select(i => i + " Main St"), list.Items.Cast<string>());
			Assert.True(rc.MoveDown());
			Assert.True(rc.Action());
			// The second item was picked, and its stored city, state and zip came back with it.
			Assert.Equal(new[] { "2 Main St", "City2", "Texas", "78702" }, new[] { address.StrFieldValue, city.StrFieldValue, state.StrFieldValue, zip.StrFieldValue });

			dc.ClearHistory();
			address.StrFieldValue = string.Empty;
			Assert.True(rc.MoveRight(false));
			// With no history the list holds only the placeholder, and choosing it leaves the
			// address empty.
			Assert.Equal(new object[] { SharedStrings.NoHistory }, list.Items.Cast<object>().ToArray());
			Assert.True(rc.Action());
			Assert.Equal(string.Empty, address.StrFieldValue);
		}

		[Fact]
		public void EntriesAreKeptAcrossRuns()
		{
			Show(dc, DirectoriesControl.ViewType.Business, "rcFindBusiness");
			Show(dc, DirectoriesControl.ViewType.Person, "rcFindPerson");
			Get<RenderedField>(dc, "rfFindPersonLast").StrFieldValue = "Smith";
			Get<RenderedField>(dc, "rfFindPersonLastType").IntFieldValue = 1;
			Get<RenderedField>(dc, "rfFindPersonAddress").StrFieldValue = "1 Main St";
			dc.AppendNearHistory();
			// Saving writes the fields and the near history to the settings folder, and the second
			// control reads them back when it restores.
			dc.SaveControlValues();

			DirectoriesControl dc2 = new DirectoriesControl();
			RenderedControl rc = Show(dc2, DirectoriesControl.ViewType.Person, "rcFindPerson");
			Assert.Equal("Smith", Get<RenderedField>(dc2, "rfFindPersonLast").StrFieldValue);
			Assert.Equal(1, Get<RenderedField>(dc2, "rfFindPersonLastType").IntFieldValue);
			Down(rc, 4);
			Assert.True(rc.MoveRight(false));
			Assert.Equal(new object[] { "1 Main St" }, rc.Controls.OfType<ListBox>().Single().Items.Cast<object>().ToArray());
			dc2.ClearHistory();
			dc2.RestoreLastEntries();
			Assert.True(rc.MoveRight(false));
			Assert.Equal(new object[] { SharedStrings.NoHistory }, rc.Controls.OfType<ListBox>().Single().Items.Cast<object>().ToArray());

			Show(dc2, DirectoriesControl.ViewType.Business, "rcFindBusiness");
			// The address typed in the person view is also restored into the address field of the
			// business view.
			Assert.Equal("1 Main St", Get<RenderedField>(dc2, "rfFindBusinessAddress").StrFieldValue);
			dc2.Dispose();
		}

		[Fact]
		public void ZipFollowsThePostalCodeSetting()
		{
			RenderedControl rc = Show(dc, DirectoriesControl.ViewType.Neighbor, "rcFindNeighbor");
			RenderedField zip = Get<RenderedField>(dc, "rfFindNeighborZip");
			Down(rc, 3);
			Assert.False(rc.HandleKey(new KeyEventArgs(Keys.K)));
			Assert.True(rc.HandleKey(new KeyEventArgs(Keys.D1)));
			TextBox(rc).Text = "12a345678";
			rc.EndEditMode();
			// Non-digits are dropped and the rest is cut to five: "12a345678" gives "12345678",
			// then "12345".
			Assert.Equal("12345", zip.StrFieldValue);

			ExpressSettings.AllowAlphaNumericPostalCodes = true;
			// The field follows the new setting only after this call, and after it the letter K is
			// accepted.
			dc.UpdateZipCodeFields();
			Assert.True(rc.HandleKey(new KeyEventArgs(Keys.K | Keys.Shift)));
			Assert.Equal("K", TextBox(rc).Text);
			TextBox(rc).Text = "K1A0B1ABCDEF";
			rc.EndEditMode();
			// Letters are kept and the value is cut to ten characters: "K1A0B1ABCDEF" gives
			// "K1A0B1ABCD".
			Assert.Equal("K1A0B1ABCD", zip.StrFieldValue);
		}
	}
}
