using Answers.Data;
using Xunit;

namespace Answers.Tests
{
	public class ShareTest
	{
		[Fact]
		public void Four11ResultShareTexts()
		{
			Four11Result r = new Four11Result();
			r.BusinessName = "Joe's Diner";
			r.HouseNum = "12";
			r.Street = "Main St";
			r.City = "Springfield";
			r.State = "IL";
			r.Zip = "62701";
			r.Phone = "2175550100";
			Assert.Contains("Joe's Diner - 12 Main St Springfield, IL 62701 - 2175550100", r.ProvideSmsMessage());
		}
	}
}
