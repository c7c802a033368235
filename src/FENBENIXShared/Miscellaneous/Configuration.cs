using System.Windows.Forms;

namespace FENBENIXShared.Miscellaneous
{
	/// <summary>
	/// What the device's screen and keys are like.
	/// </summary>
	public class Configuration
	{
		// the screens were designed for 96 dpi
		public static int ScaleX(int x)
		{
			return x;
		}

		public static int ScaleY(int y)
		{
			return y;
		}

		public static bool IsPortraitScreen
		{
			get { return Screen.PrimaryScreen.Bounds.Height >= Screen.PrimaryScreen.Bounds.Width; }
		}

		// Moto Q: a landscape smartphone with a thumb keyboard
		public static bool UseMotoQLogic = false;
	}
}
