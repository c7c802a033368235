/*
 * A small logger and its two levels: each log call writes one line "level name: message" to the
 * standard error stream, formatting args with string.Format.
 */
using System;

namespace FENBENIXShared.util.logging
{
	public class Level
	{
		public static readonly Level SEVERE = new Level("SEVERE");
		public static readonly Level WARNING = new Level("WARNING");

		private string name;

		private Level(string name)
		{
			this.name = name;
		}

		public override string ToString()
		{
			return name;
		}
	}

	/// <summary>
	/// Writes the program's warnings and errors to the error output.
	/// </summary>
	public class Logger
	{
		public static readonly Logger global = new Logger("global");

		private string name;

		public Logger(string name)
		{
			this.name = name;
		}

		public void log(Level level, string format, params object[] args)
		{
			Console.Error.WriteLine("{0} {1}: {2}", level, name, string.Format(format, args));
		}

		public void severe(string msg)
		{
			// severe passes its text as an argument to "{0}", so braces in the message print as
			// they are instead of being read as format items.
			log(Level.SEVERE, "{0}", msg);
		}
	}
}
