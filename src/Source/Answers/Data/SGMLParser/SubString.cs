/*
 * Marks a span of a string by start and end index, with -1 meaning no span has been set.
 */
namespace Answers.Data.SGMLParser
{
	/// <summary>
	/// Summary description for SubString.
	/// </summary>
	public class SubString
	{
		public int ndxStart = -1;
		public int ndxEnd = -1;

		public SubString()
		{ }
		public SubString(int ndxStart, int ndxEnd)
		{
			this.ndxStart = ndxStart;
			this.ndxEnd = ndxEnd;
		}

		public int Width
		{
			get
			{
				// End minus start, so the default -1, -1 span gives 0.
				return ndxEnd - ndxStart;
			}
		}

		public bool HasText()
		{ 
			return ndxStart != -1 && ndxEnd != -1;
		}
	}
}
