using System;
using System.IO;

using FENBENIXShared.Data;
using Xunit;

// the program keeps its state in statics, as on the device: one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Answers.Tests
{
	/// <summary>
	/// Points the settings folder at a new empty folder for one test.
	/// </summary>
	public static class TestSettings
	{
		public static string NewFolder()
		{
			// A fresh GUID per call gives each test its own empty folder, untouched by earlier
			// runs.
			string folder = Path.Combine(Path.GetTempPath(), "answers-tests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			// This is a static, so it stays set for later tests until changed.
			ExpressSettings.SettingsFolder = folder;
			return folder;
		}
	}
}
