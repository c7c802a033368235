using FENBENIXShared.Miscellaneous;
using System.Drawing;

namespace Answers.Data.SGMLParser
{
	#region Definition Element Internal Class
	/// <summary>
	/// Style state for one definition element; it starts in normal caps with black text and a
	/// displayStyle of -2.
	/// </summary>
	internal class OxfordDefinitionElement
	{
		public bool smallCaps			= false;
		public Color crTextColor		= Color.Black;
		public int displayStyle			= -2;
	}
	#endregion
}

namespace Answers.Data
{
	/// <summary>
	/// This class adds support for the Font changes
	/// </summary>
	public class DefinitionRenderingEngine : TextRenderingEngine
	{
		public DefinitionRenderingEngine()
		{
		}
	}
}
