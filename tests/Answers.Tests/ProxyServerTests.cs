/*
 * Sends 411 and dictionary requests to a local AnswersServer and checks the parsed results, unit
 * conversion, map data and the static ProxyServerBase.LastError message. TestServer starts the
 * server once per process, and Use sets its Paid flag and points ExpressSettings.ServerAddress at
 * it. Search and LookUp each call SendRequest and then ProcessResults. Dictionary lookups leave
 * their output in static DictionarySettings fields rather than in the proxy object. Settings,
 * LastError and the server's Paid flag are all static and shared, so each test overwrites what the
 * previous one left.
 */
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
		/// <summary>
		/// The static readonly initializer runs once, the first time the class is used. Port 0 is
		/// passed, and Address is read after Start, so no test hard-codes a port.
		/// </summary>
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
			// Paid is server-wide state: each call replaces it for every later request.
			Server.Paid = bPaid;
			ExpressSettings.ServerAddress = Server.Address;
		}
	}

	public class ProxyServerTests
	{
		/// <summary>
		/// ProcessResults parses the reply that SendRequest fetched, so the order matters. The
		/// setUp callback fills the search fields after Type is set and before the request is sent.
		/// </summary>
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

		private static double Distance(Four11Result r)
		{
			// Parses with the invariant culture so a reply such as "2.5" reads the same whatever
			// the machine's decimal separator is.
			return double.Parse(r.Distance, System.Globalization.CultureInfo.InvariantCulture);
		}

		[Fact]
		public void YellowPagesGiveRecommendedThenAdditionalInKilometres()
		{
			// The first search runs in the default units and gives a baseline distance in miles
			// for the kilometre check.
			Four11ProxyServer ps = Search(true, T.YellowPages, p => { p.FirstName = "dentist"; p.Address = "3310 SE Belmont St"; p.City = "Portland"; p.State = "OR"; });
			double miles = Distance(ps.Results[0]);
			Assert.InRange(miles, 2.3, 2.7);
			try
			{
				// Units are a shared static, so "US" is restored in finally even if the second
				// search fails.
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
			// A kilometre figure is about 1.609 times the mile figure, e.g. 2.5 miles gives about
			// 4.02 km. The range allows for rounding in both replies.
			Assert.InRange(Distance(ps.Results[0]) / miles, 1.55, 1.67);
			// Recommended and additional results each get their own map, with separate IDs and
			// images.
			Assert.NotEqual(ps.MapAllRecommended.ID, ps.MapAllAdditional.ID);
			Assert.NotNull(ps.MapAllRecommended.MapImage);
			Assert.NotNull(ps.MapAllAdditional.MapImage);
			Assert.InRange(ps.MapAllAdditional.Zoom, 1, 20);
		}

		[Fact]
		public void ServerErrorsSetLastError()
		{
			// SendRequest still succeeds here, because Search asserts it. A server-side error such
			// as the misspelt city arrives as a normal reply, and ProcessResults turns it into
			// LastError text listing the candidate cities.
			Four11ProxyServer ps = Search(false, T.Person, p => { p.LastName = "Larsen"; p.City = "Portlnd"; p.State = "OR"; });
			Assert.StartsWith("CITY NOT FOUND.\nPortland, OR\n", ProxyServerBase.LastError);
			Assert.Contains("Salem, OR\n", ProxyServerBase.LastError);
			Assert.False(ps.ChannelExpired);
			Assert.Empty(ps.Results);

			Search(true, T.ReversePhone, p => { p.Phone = "555-0124"; });
			Assert.Equal("A phone number needs 10 digits.", ProxyServerBase.LastError);

			// The bad path makes the server answer with HTTP 404, so SendRequest fails and
			// LastError carries the status code.
			ExpressSettings.ServerAddress = TestServer.Server.Address + "missing/";
			Assert.False(new Four11ProxyServer().SendRequest());
			Assert.Contains("404", ProxyServerBase.LastError);

			// Binding to port 0 and then stopping the listener yields a local port with nothing
			// listening, so the connection is refused rather than answered.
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

		/// <summary>
		/// Besides checking that the request succeeds, it asserts that processing the reply left
		/// LastError empty.
		/// </summary>
		private static void LookUp(Action<DictionaryProxyServer> setUp)
		{
			TestServer.Use(false);
			DictionaryProxyServer ps = new DictionaryProxyServer();
			setUp(ps);
			Assert.True(ps.SendRequest());
			ps.ProcessResults();
			Assert.Equal(string.Empty, ProxyServerBase.LastError);
		}

		// an answer as the server sent it
		private class Answer : DictionaryProxyServer
		{
			/// <summary>
			/// Writes the raw reply straight into the protected dataStream, so ProcessResults
			/// parses the given text without any network request.
			/// </summary>
			public Answer(string text)
			{
				dataStream = new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(text));
			}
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

			// A lookup by ID with no thesaurus entry reports AWTWord as ID -1 with an empty
			// definition.
			LookUp(ps => ps.ID = 3102);
			Assert.Equal("apple", DictionarySettings.NOADWord.Word);
			Assert.Equal(-1, DictionarySettings.AWTWord.ID);
			Assert.Equal(string.Empty, DictionarySettings.AWTWord.Definition);
			Assert.Equal(new[] { "anchor" }, Words(DictionarySettings.ItemsBefore));
			Assert.Equal("arch", DictionarySettings.ItemsAfter[0].Word);

			// fewer entries before the word than the count says
			new Answer("3102!@~apple!@~<hw>apple</hw>!@~!@~!@~!@~3102!@~apple!@~before-3!@~3101!@~anchor!@~after-2!@~3103!@~arch!@~3104!@~balloon!@~").ProcessResults();
			Assert.Equal(new[] { "anchor" }, Words(DictionarySettings.ItemsBefore));
			Assert.Equal(new[] { "arch", "balloon" }, Words(DictionarySettings.ItemsAfter));
		}

		[Fact]
		public void DictionaryOffersClosestWordWhenNotFound()
		{
			// An unknown word gives -1 for both entries and centres the neighbour list on the
			// closest word. In both word lookups, before plus after plus the word come to 30
			// entries (9 + 20 + 1 and 11 + 18 + 1).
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
