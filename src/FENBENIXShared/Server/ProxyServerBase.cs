using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;

using FENBENIXShared.Data;
using FENBENIXShared.util.logging;

namespace FENBENIXShared.Server
{
	/// <summary>
	/// A request to the Answers proxy server: builds its URL, fetches the answer
	/// into dataStream and reads it back token by token.
	/// </summary>
	public class ProxyServerBase
	{
		public static string LastError = string.Empty;
		protected static Logger logger = new Logger("ProxyServer");

		// the version of the protocol the answers are parsed for
		private const string ProtocolVersion = "3.0";
		private const int RequestTimeout = 30000;

		protected string BasePage = string.Empty;
		protected bool NoErrorMsg = false;
		protected string delimiter = "|";
		protected MemoryStream dataStream = new MemoryStream();

		#region URL

		/// <summary>
		/// The server address setting followed by the page of this request.
		/// </summary>
		protected virtual string ConstructURL()
		{
			string address = ExpressSettings.ServerAddress;
			if (!address.EndsWith("/"))
				address += "/";
			return address + BasePage;
		}

		/// <summary>
		/// The parameters every request carries: the command and the protocol version.
		/// </summary>
		protected string ConstructCommonURLComponents(string command)
		{
			return "cmd=" + command + "&ver=" + ProtocolVersion;
		}

		#endregion

		#region Parsing

		/// <summary>
		/// Moves past the START token that opens a 411 answer; false when there is none.
		/// </summary>
		protected bool SkipToStart(Stream stream)
		{
			while (stream.Position < stream.Length)
			{
				if (ParseToken(stream) == "START")
					return true;
			}
			LastError = "The server's answer could not be read.";
			return false;
		}

		/// <summary>
		/// The UTF-8 text up to the next delimiter (which is skipped); empty at the end of the stream.
		/// </summary>
		protected string ParseToken(Stream stream)
		{
			byte[] delim = Encoding.UTF8.GetBytes(delimiter);
			MemoryStream token = new MemoryStream();
			int nMatched = 0;
			int b;

			while ((b = stream.ReadByte()) >= 0)
			{
				token.WriteByte((byte)b);
				if (b == delim[nMatched])
				{
					nMatched++;
					if (nMatched == delim.Length)
						return Encoding.UTF8.GetString(token.GetBuffer(), 0, (int)token.Length - delim.Length);
				}
				else
				{
					nMatched = b == delim[0] ? 1 : 0;
				}
			}
			return Encoding.UTF8.GetString(token.GetBuffer(), 0, (int)token.Length);
		}

		/// <summary>
		/// Reads the next size bytes as an image.
		/// </summary>
		protected Image ParseImage(Stream stream, int size)
		{
			if (size <= 0)
				return null;

			byte[] data = new byte[size];
			int nRead = 0;
			while (nRead < size)
			{
				int n = stream.Read(data, nRead, size - nRead);
				if (n <= 0)
					return null;
				nRead += n;
			}
			return new Bitmap(new MemoryStream(data));
		}

		#endregion

		#region Request

		/// <summary>
		/// Fetches ConstructURL() into dataStream. On failure LastError says why and false is returned.
		/// </summary>
		public bool SendRequest()
		{
			LastError = string.Empty;
			dataStream = new MemoryStream();

			string url = string.Empty;
			try
			{
				url = ConstructURL();
				HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
				request.Timeout = RequestTimeout;
				using (WebResponse response = request.GetResponse())
				using (Stream stream = response.GetResponseStream())
				{
					stream.CopyTo(dataStream);
				}
				dataStream.Position = 0;
				return true;
			}
			catch (Exception e)
			{
				HttpWebResponse response = e is WebException ? ((WebException)e).Response as HttpWebResponse : null;
				if (response != null)
					LastError = string.Format("The server answered with an error ({0} {1}).", (int)response.StatusCode, response.StatusDescription);
				else
					LastError = "The server could not be reached. Check the connection and try again.";

				if (!NoErrorMsg)
					logger.log(Level.WARNING, "{0}: {1}", url, e.Message);
				return false;
			}
		}

		#endregion
	}
}
