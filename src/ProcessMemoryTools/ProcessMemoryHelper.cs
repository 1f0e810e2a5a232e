using System;
using Startup;

namespace ProcessMemoryTools
{
	internal static class ProcessMemoryHelper
	{
		/// <summary>
		/// Returns the string the library's text table holds at the given offset.
		/// </summary>
		public static String LoadEncodedText(Int32 offset)
		{
			// Loads the table on first use. An offset not in the table throws
			// KeyNotFoundException.
			Bootstrap.Initialize();
			return Bootstrap.Texts[offset];
		}
	}
}
