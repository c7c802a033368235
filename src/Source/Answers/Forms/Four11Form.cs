/*
 * Front-page form set up with its help page and view type; it can always be launched.
 */
using System.Windows.Forms;

namespace Answers.Forms
{
	/// <summary>
	/// Summary description for Four11Form.
	/// </summary>
	public class Four11Form : MainForm
	{			
		public Four11Form()
		{
			HelpURL = "search.htm";
			EntryType = MainForm.ViewTypes.FrontPage;
			this.Name = "Four11Form";
		}

		public override bool CanLaunch()
		{
			return true;
		}
	}
}
