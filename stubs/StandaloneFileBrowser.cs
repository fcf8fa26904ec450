// Stand-in for the native file-panel plug-in (SFB.StandaloneFileBrowser): there is no window here,
// so a panel prints its title and reads the path from the next line of standard input. An empty
// line cancels.
using System;
using System.IO;

namespace SFB
{
	public static class StandaloneFileBrowser
	{
		public static string[] OpenFilePanel(string title, string directory, string extension, bool multiselect)
		{
			var path = AskForPath(title, extension);
			return path.Length > 0 ? new[] { path } : new string[0];
		}

		public static string SaveFilePanel(string title, string directory, string defaultName, string extension)
		{
			return AskForPath(title, defaultName + "." + extension);
		}

		/// <summary>
		/// Returns the full path of the line typed, as a panel does, or an empty string.
		/// </summary>
		static string AskForPath(string title, string hint)
		{
			Console.WriteLine(title + " (" + hint + "): type a path, or an empty line to cancel");
			var line = Console.ReadLine();
			return string.IsNullOrWhiteSpace(line) ? string.Empty : Path.GetFullPath(line.Trim());
		}
	}
}
