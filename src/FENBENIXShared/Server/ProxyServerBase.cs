using System.Drawing;
using System.IO;

using FENBENIXShared.util.logging;

namespace FENBENIXShared.Server
{
	public class ProxyServerBase
	{
		public static string LastError = string.Empty;
		protected static Logger logger = new Logger("ProxyServer");

		protected string BasePage = string.Empty;
		protected bool NoErrorMsg = false;
		protected string delimiter = "|";
		protected MemoryStream dataStream = new MemoryStream();

		protected virtual string ConstructURL() { return string.Empty; }
		protected string ConstructCommonURLComponents(string command) { return string.Empty; }
		protected bool SkipToStart(Stream stream) { return false; }
		protected string ParseToken(Stream stream) { return string.Empty; }
		protected Image ParseImage(Stream stream, int size) { return null; }
		public bool SendRequest() { return false; }
	}
}
