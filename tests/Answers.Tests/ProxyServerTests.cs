using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;

using Answers.Data;
using Answers.Server;
using FENBENIXShared.Data;
using FENBENIXShared.Server;
using ProxyServerStub;
using Xunit;

using T = Answers.Server.Four11ProxyServer.Four11Type;

namespace Answers.Tests
{
	/// <summary>
	/// The stand-in Answers server, started once in this process on a free port.
	/// </summary>
	public static class TestServer
	{
		public static readonly AnswersServer Server = StartServer();

		private static AnswersServer StartServer()
		{
			AnswersServer server = new AnswersServer(0);
			server.Start();
			return server;
		}

		/// <summary>
		/// Points the program at the stand-in server, with the 411 subscription paid or not.
		/// </summary>
		public static void Use(bool bPaid)
		{
			Server.Paid = bPaid;
			ExpressSettings.ServerAddress = Server.Address;
		}
	}

	public class ProxyServerTests
	{
		private static Four11ProxyServer Search(bool bPaid, T type, Action<Four11ProxyServer> setUp)
		{
			TestServer.Use(bPaid);
			Four11ProxyServer ps = new Four11ProxyServer();
			ps.Type = type;
			setUp(ps);
			Assert.True(ps.SendRequest());
			ps.ProcessResults();
			return ps;
		}

		private static List<string> Names(Four11ProxyServer ps)
		{
			return ps.Results.ConvertAll(r => r.Name);
		}

		private static double Miles(Four11Result r)
		{
			return double.Parse(r.Distance, System.Globalization.CultureInfo.InvariantCulture);
		}

		[Fact]
		public void PersonAndBusinessSearchesMatchNameAndPlace()
		{
			Four11ProxyServer ps = Search(true, T.Person, p => { p.LastName = "larsen"; p.FirstName = "Ann"; p.City = "Portland"; p.State = "OR"; });
			Assert.Equal(new[] { "Larsen, Anna", "Larsen, Ann" }, Names(ps));
			Assert.True(Miles(ps.Results[0]) < Miles(ps.Results[1]));
			Assert.Equal(string.Empty, ProxyServerBase.LastError);
			Assert.False(ps.ChannelExpired);

			ps = Search(true, T.Person, p => { p.LastName = "Larsen"; p.FirstName = "Ann"; p.FirstNameExact = true; });
			Four11Result r = Assert.Single(ps.Results);
			Assert.Equal("3310 SE Belmont St", r.Address1);
			Assert.Equal("Portland, OR 97214", r.Address2);
			Assert.Equal("5035550108", r.Phone);
			Assert.Equal(string.Empty, r.Distance);
			Assert.False(r.Recommended);

			ps = Search(true, T.Business, p => { p.FirstName = "Rose City"; p.Zip = "97209"; });
			r = Assert.Single(ps.Results);
			Assert.Equal("Rose City Pizza", r.BusinessName);
			Assert.Equal("", r.LastName);
			Assert.Equal("US", r.Country);
			Assert.Equal("0.7", r.Distance);
			Assert.Equal("US", r.Units);
			Assert.NotNull(ps.MapAllAdditional.MapImage);
			Assert.Equal(45.5293, ps.MapAllAdditional.Latitude, 4);

			ps = Search(true, T.Business, p => { p.FirstName = "Rose"; p.FirstNameExact = true; });
			Assert.Empty(ps.Results);
		}

		[Fact]
		public void NeighborAndReverseSearchesFindByAddressAndPhone()
		{
			Four11ProxyServer ps = Search(true, T.Neighbor, p => { p.Address = "1210 NW Lovejoy St"; p.State = "OR"; });
			Assert.Equal(4, ps.Results.Count);
			Assert.DoesNotContain("Larsen, Anna", Names(ps));
			Assert.Contains("Delgado, Maria", Names(ps));
			for (int i = 1; i < ps.Results.Count; i++)
				Assert.True(Miles(ps.Results[i - 1]) <= Miles(ps.Results[i]));

			ps = Search(true, T.ReverseAddress, p => { p.Address = "3310 SE Belmont St"; p.City = "Portland"; p.State = "OR"; });
			Assert.Equal(new[] { "Larsen, Ann" }, Names(ps));
			Assert.Equal("0.0", ps.Results[0].Distance);

			ps = Search(true, T.ReversePhone, p => { p.Phone = "(206) 555-0124"; });
			Assert.Equal(new[] { "Holloway, James" }, Names(ps));
			Assert.Equal(string.Empty, ps.Results[0].Distance);
		}

		[Fact]
		public void YellowPagesGiveRecommendedThenAdditionalInKilometres()
		{
			Four11ProxyServer ps = Search(true, T.YellowPages, p => { p.FirstName = "dentist"; p.Address = "3310 SE Belmont St"; p.City = "Portland"; p.State = "OR"; });
			double miles = Miles(ps.Results[0]);
			Assert.InRange(miles, 2.3, 2.7);
			try
			{
				ExpressSettings.DefaultUnits = "ME";
				ps = Search(true, T.YellowPages, p => { p.FirstName = "dentist"; p.Address = "3310 SE Belmont St"; p.City = "Portland"; p.State = "OR"; });
			}
			finally
			{
				ExpressSettings.DefaultUnits = "US";
			}

			Assert.Equal(new[] { "Burnside Dental Care", "Willamette Smiles Dentistry" }, Names(ps));
			Assert.True(ps.Results[0].Recommended);
			Assert.False(ps.Results[1].Recommended);
			Assert.True(ps.RecommendedResultsExist);
			Assert.Equal("ME", ps.Results[0].Units);
			Assert.InRange(Miles(ps.Results[0]) / miles, 1.55, 1.67);
			Assert.NotEqual(ps.MapAllRecommended.ID, ps.MapAllAdditional.ID);
			Assert.NotNull(ps.MapAllRecommended.MapImage);
			Assert.NotNull(ps.MapAllAdditional.MapImage);
			Assert.InRange(ps.MapAllAdditional.Zoom, 1, 20);
		}

		[Fact]
		public void UnpaidSearchesAnswerExpiredExceptSponsoredListings()
		{
			ChannelItem channel = ChannelManagement.Instance.GetChannel("411");
			Four11ProxyServer ps = Search(false, T.Person, p => { p.LastName = "Larsen"; });
			Assert.True(ps.ChannelExpired);
			Assert.Equal("Trial", ps.ExpireStatus);
			Assert.Empty(ps.Results);
			Assert.Equal(new DateTime(2008, 6, 30).Ticks, channel.TrialExpiration);
			Assert.Equal(0, channel.PurchaseExpiration);
			Assert.False(ChannelManagement.CanLaunch("411"));

			ps = Search(false, T.YellowPages, p => { p.FirstName = "pizza"; p.City = "Portland"; p.State = "OR"; });
			Assert.True(ps.ChannelExpired);
			Assert.Equal(new[] { "Rose City Pizza" }, Names(ps));
			Assert.True(ps.RecommendedResultsExist);
			Assert.False(ChannelManagement.CanLaunch("411"));
		}

		[Fact]
		public void ServerErrorsSetLastError()
		{
			Four11ProxyServer ps = Search(false, T.Person, p => { p.LastName = "Larsen"; p.City = "Portlnd"; p.State = "OR"; });
			Assert.StartsWith("CITY NOT FOUND.\nPortland, OR\n", ProxyServerBase.LastError);
			Assert.Contains("Salem, OR\n", ProxyServerBase.LastError);
			Assert.False(ps.ChannelExpired);
			Assert.Empty(ps.Results);

			Search(true, T.ReversePhone, p => { p.Phone = "555-0124"; });
			Assert.Equal("A phone number needs 10 digits.", ProxyServerBase.LastError);

			ExpressSettings.ServerAddress = TestServer.Server.Address + "missing/";
			Assert.False(new Four11ProxyServer().SendRequest());
			Assert.Contains("404", ProxyServerBase.LastError);

			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int nPort = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			ExpressSettings.ServerAddress = "http://127.0.0.1:" + nPort + "/";
			DictionaryProxyServer dps = new DictionaryProxyServer();
			dps.Word = "river";
			Assert.False(dps.SendRequest());
			Assert.Contains("could not be reached", ProxyServerBase.LastError);
		}

		private static void LookUp(Action<DictionaryProxyServer> setUp)
		{
			TestServer.Use(false);
			DictionaryProxyServer ps = new DictionaryProxyServer();
			setUp(ps);
			Assert.True(ps.SendRequest());
			ps.ProcessResults();
			Assert.Equal(string.Empty, ProxyServerBase.LastError);
		}

		private static List<string> Words(List<DictionaryIndexEntry> entries)
		{
			return entries.ConvertAll(e => e.Word);
		}

		[Fact]
		public void DictionaryLooksUpByWordAndById()
		{
			LookUp(ps => ps.Word = "Harbor");
			Assert.Equal(3110, DictionarySettings.NOADWord.ID);
			Assert.Equal("harbor", DictionarySettings.NOADWord.Word);
			Assert.Contains("<pr>ˈhärbər</pr>", DictionarySettings.NOADWord.Definition);
			Assert.Contains("<def>a place on the coast where ships may shelter</def>", DictionarySettings.NOADWord.Definition);
			Assert.Equal(7208, DictionarySettings.AWTWord.ID);
			Assert.Contains("<syn>haven</syn>", DictionarySettings.AWTWord.Definition);
			Assert.Equal(3110, DictionarySettings.ClosestWord.ID);
			Assert.Equal(9, DictionarySettings.ItemsBefore.Count);
			Assert.Equal("anchor", DictionarySettings.ItemsBefore[0].Word);
			Assert.Equal(3109, DictionarySettings.ItemsBefore[8].ID);
			Assert.Equal(20, DictionarySettings.ItemsAfter.Count);
			Assert.Equal("island", DictionarySettings.ItemsAfter[0].Word);

			LookUp(ps => ps.ID = 3102);
			Assert.Equal("apple", DictionarySettings.NOADWord.Word);
			Assert.Equal(-1, DictionarySettings.AWTWord.ID);
			Assert.Equal(string.Empty, DictionarySettings.AWTWord.Definition);
			Assert.Equal(new[] { "anchor" }, Words(DictionarySettings.ItemsBefore));
			Assert.Equal("arch", DictionarySettings.ItemsAfter[0].Word);
		}

		[Fact]
		public void DictionaryOffersClosestWordWhenNotFound()
		{
			LookUp(ps => ps.Word = "jungle");
			Assert.Equal(-1, DictionarySettings.NOADWord.ID);
			Assert.Equal(-1, DictionarySettings.AWTWord.ID);
			Assert.Equal(3112, DictionarySettings.ClosestWord.ID);
			Assert.Equal("kettle", DictionarySettings.ClosestWord.Word);
			Assert.Equal(11, DictionarySettings.ItemsBefore.Count);
			Assert.Equal("island", DictionarySettings.ItemsBefore[10].Word);
			Assert.Equal(18, DictionarySettings.ItemsAfter.Count);
			Assert.Equal("lantern", DictionarySettings.ItemsAfter[0].Word);
			Assert.Equal("zephyr", DictionarySettings.ItemsAfter[17].Word);
		}
	}
}
