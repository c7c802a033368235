using System.Collections.Generic;

using FENBENIXShared.Handler_Support;
using Answers.Data;

namespace Answers.Handler_Support
{
	public class SearchResultsHandler : BaseListHandler
	{
		public void Reset(List<Four11Result> results, bool recommended) { }
	}
}
