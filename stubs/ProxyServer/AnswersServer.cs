// Stand-in for the Answers proxy server that the Directories (411) and Dictionary
// parts of the program ask. It answers from its own data files (listings.txt,
// cities.txt, subscription.txt, dictionary.txt) over HTTP on 127.0.0.1.
//
// Wire format, as Four11ProxyServer and DictionaryProxyServer parse it. Every token
// is UTF-8 text followed by the delimiter; [x] means token x.
//
// GET /express30_411.php?cmd=p_sl&ver=..&p1=<url-encoded p1>[&p3=metric]&ims=<W>x<H>
//   p1 = "type=T" followed by ":key=value" pairs, T one of
//     r  person          f, fk (B begins with | EQ exactly), l (required), lk, addr, c, s, z
//     b  business        b (required), bk, addr, c, s, z
//     b  yellow pages    kw (keyword, required), str (address), c, s, z
//     n  neighbor        addr (required), s (required), c, z
//     a  reverse address addr (required), s (required), c, z
//     p  reverse phone   p (10 digits)
//   p3=metric gives distances and map radius in km, else miles.
//   Delimiter "|". The answer opens with [START], then, for every type but yellow pages:
//     [error] [reason]                        a malformed request
//     [mismatches-N] N x ([n] [city] [state] [zip])
//                                             the city is unknown: the nearest known
//                                             cities (LastError "CITY NOT FOUND.")
//     [EXPIRED] [productAlias:=411] [currentStatus:=..] [expDate:=yyyy-mm-dd]
//               [startDate:=..] [trialDays:=..] [productName:=..]
//                                             the 411 subscription is not paid
//     [mapID] [results-N] N x LISTING MAPALL  the listings found (paid)
//   yellow pages: [error] [reason], or
//     [RECOMMENDED] (mismatches | RESULTS: the sponsored listings, paid or not)
//     [ADDITIONAL] (EXPIRED | RESULTS: the other listings, when paid)
//   LISTING = [id] [business] [first] [last] [house] [street] [city] [state] [country]
//             [zip] [distance from the searched place, or "Unknown"] [10-digit phone]
//   MAPALL  = [MAP] [none]                    no listings
//           | [MAP] [start] [data] [mapID] [centre latitude] [centre longitude] [zoom]
//             [radius] [inline] [WxH] [byte count] <PNG bytes> delimiter
//
// GET /express30_oxford.php?cmd=noad_sc&ver=..&p1=word|id&p2=<url-encoded value>&p3=<limit>&p4=next|prev
//   Delimiter "!@~". No START token:
//     [error:reason]                          a malformed request
//   or
//     [NOAD id] [NOAD word] [NOAD SGML] [thesaurus id] [thesaurus word] [thesaurus SGML]
//     [closest id] [closest word] [before-N] N x ([id] [word]) [after-M] M x ([id] [word])
//   The first three are empty when the word (or id) is not in the dictionary, the next
//   three when it is not in the thesaurus. The closest word is the word itself, or the
//   first word that would follow it; before/after hold up to <limit> (20) index entries
//   in alphabetical order on either side of it.
//
// Any other page answers HTTP 404.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace ProxyServerStub
{
	/// <summary>
	/// The HTTP side of the stand-in server: routes each page to its part.
	/// </summary>
	public class AnswersServer
	{
		private HttpListener _Listener;
		private Thread _Thread;
		private Directory411 _Directory = new Directory411();
		private OxfordDictionary _Dictionary = new OxfordDictionary();

		public int Port;

		/// <summary>
		/// Where each request is written to, or null.
		/// </summary>
		public TextWriter Log = null;

		/// <summary>
		/// Whether the device's 411 subscription is paid. The server starts unpaid.
		/// </summary>
		public bool Paid
		{
			get { return _Directory.Paid; }
			set { _Directory.Paid = value; }
		}

		public string Address
		{
			get { return "http://127.0.0.1:" + Port + "/"; }
		}

		/// <param name="port">the port on 127.0.0.1; 0 takes a free one</param>
		public AnswersServer(int port)
		{
			Port = port;
		}

		public void Start()
		{
			if (Port == 0)
			{
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				Port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}

			_Listener = new HttpListener();
			_Listener.Prefixes.Add(Address);
			_Listener.Start();

			_Thread = new Thread(Serve);
			_Thread.IsBackground = true;
			_Thread.Start();
		}

		private void Serve()
		{
			while (_Listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = _Listener.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				Answer(context);
			}
		}

		private void Answer(HttpListenerContext context)
		{
			HttpListenerResponse response = context.Response;
			try
			{
				if (Log != null)
					Log.WriteLine("GET {0}", context.Request.RawUrl);

				NameValueCollection query = context.Request.QueryString;
				AnswerWriter writer;
				switch (context.Request.Url.AbsolutePath)
				{
					case "/express30_411.php":
						writer = new AnswerWriter("|");
						_Directory.Answer(query, writer);
						break;
					case "/express30_oxford.php":
						writer = new AnswerWriter("!@~");
						_Dictionary.Answer(query, writer);
						break;
					default:
						response.StatusCode = 404;
						response.StatusDescription = "Not Found";
						writer = new AnswerWriter("|");
						break;
				}

				byte[] data = writer.ToArray();
				response.ContentType = "text/plain; charset=utf-8";
				response.ContentLength64 = data.Length;
				response.OutputStream.Write(data, 0, data.Length);
			}
			catch (Exception e)
			{
				if (Log != null)
					Log.WriteLine(e);
				response.StatusCode = 500;
			}
			finally
			{
				response.Close();
			}
		}
	}

	/// <summary>
	/// Builds an answer: tokens each followed by the delimiter, and raw image bytes.
	/// </summary>
	public class AnswerWriter
	{
		private MemoryStream _Stream = new MemoryStream();
		private byte[] _Delimiter;

		public AnswerWriter(string delimiter)
		{
			_Delimiter = Encoding.UTF8.GetBytes(delimiter);
		}

		public AnswerWriter Token(object value)
		{
			byte[] data = Encoding.UTF8.GetBytes(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
			_Stream.Write(data, 0, data.Length);
			_Stream.Write(_Delimiter, 0, _Delimiter.Length);
			return this;
		}

		/// <summary>
		/// The bytes as they are, then the delimiter.
		/// </summary>
		public void Raw(byte[] data)
		{
			_Stream.Write(data, 0, data.Length);
			_Stream.Write(_Delimiter, 0, _Delimiter.Length);
		}

		public byte[] ToArray()
		{
			return _Stream.ToArray();
		}
	}

	/// <summary>
	/// The lines of a data file shipped inside the server, less blank and # lines.
	/// </summary>
	public static class DataFile
	{
		public static string[] Lines(string name)
		{
			System.Collections.Generic.List<string> lines = new System.Collections.Generic.List<string>();
			using (Stream stream = typeof(DataFile).Assembly.GetManifestResourceStream("ProxyServerStub." + name))
			using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
			{
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					if (line.Trim().Length > 0 && !line.StartsWith("#"))
						lines.Add(line);
				}
			}
			return lines.ToArray();
		}
	}
}
