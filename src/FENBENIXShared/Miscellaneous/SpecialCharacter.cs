using System.Drawing;

namespace FENBENIXShared.Miscellaneous
{
	/// <summary>
	/// A character no font has: a mark drawn over a letter, or an image.
	/// </summary>
	public class SpecialCharacter
	{
		public enum eType { Image, Double, CharPlusImage }

		public eType Type;
		public char Char1;
		public char Char2;
		public Image Img;
		public int XOffset = 0;
		public int YOffset = 0;
		public float ItalicOffset = 0;

		public SpecialCharacter(int code, char mark, char letter)
		{
			Type = eType.Double;
			Char1 = mark;
			Char2 = letter;
		}

		public SpecialCharacter(int code, string resourceName)
		{
			Type = eType.Image;
			Img = Utility.LoadImage(resourceName);
		}
	}
}
