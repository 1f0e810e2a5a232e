using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Startup
{
	/// <summary>
	/// The module's one-time start, called first by every constructor: loads the text table
	/// (ProcessMemoryTools/EncodedText.tsv, one "offset TAB text" line a string) into memory.
	/// </summary>
	internal static class Bootstrap
	{
		private static readonly Object sync = new Object();

		internal static Dictionary<Int32, String> Texts;

		public static void Initialize()
		{
			// The lock makes concurrent first callers load the table once. Later calls return at
			// the null check.
			lock (sync)
			{
				if (Texts != null)
				{
					return;
				}
				Dictionary<Int32, String> texts = new Dictionary<Int32, String>();
				using (StreamReader reader = new StreamReader(typeof(Bootstrap).Assembly.GetManifestResourceStream("ProcessMemoryTools.EncodedText.tsv"), Encoding.UTF8))
				{
					String line;
					while ((line = reader.ReadLine()) != null)
					{
						Int32 tab = line.IndexOf('\t');
						// A line without a tab makes IndexOf return -1 and Substring throw. A
						// repeated offset keeps the last text.
						texts[Int32.Parse(line.Substring(0, tab))] = line.Substring(tab + 1);
					}
				}
				// Published only once complete, so no caller sees a partial table.
				Texts = texts;
			}
		}
	}
}
