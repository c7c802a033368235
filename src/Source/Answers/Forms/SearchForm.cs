/*
 * Directory search form that can also be opened as a dialog returning a result, provided channel
 * "411" can be launched.
 */
using FENBENIXShared.Data;
using FENBENIXShared.Interfaces;
using FENBENIXShared.Forms;

namespace Answers.Forms
{
	public class SearchForm : MainForm, ISearchServiceForm
	{			
		public SearchForm()
		{
			HelpURL = "search.htm";
			EntryType = MainForm.ViewTypes.DirectoriesFrontPage;
			this.Name = "SearchForm";
		}

		public override bool CanLaunch()
		{
			return ChannelManagement.CanLaunch ("411");
		}
		public CommonViewType GetReturnType()
		{
			return ReturnType;
		}
		/// <summary>
		/// Shows the form modally with ReturnSelection set and returns SearchResult once it closes;
		/// gives an empty string when launching is not allowed.
		/// </summary>
		public string Search()
		{
			string s = string.Empty;
			if (CanLaunch())
			{
				ReturnSelection = true;
				this.ShowDialog();
				s = SearchResult;
			}
			return s;
		}
	}
}
