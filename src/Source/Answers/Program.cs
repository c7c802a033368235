using System;
using System.Windows.Forms;

using FENBENIXShared.Miscellaneous;
using Answers.Forms;

namespace Answers
{
	public class Program
	{
		[STAThread]
		public static void Main()
		{
			// the maps program provides the map and route services
			Utility.CommonService = new MapsProgram();

			Application.Run(new Four11Form());
		}
	}
}
