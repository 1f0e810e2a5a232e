using System;
using System.Collections.Generic;

namespace SystemInfoTools
{
	internal static class SystemInfoReport
	{
		/// <summary>
		/// One line of facts read from the running system, one item for each flag that is set, in this order.
		/// </summary>
		public static String Build(Boolean machineName, Boolean userName, Boolean operatingSystem, Boolean runtimeVersion, Boolean processorCount, Boolean memoryInUse)
		{
			List<String> items = new List<String>();
			if (machineName)
			{
				items.Add("Machine: " + Environment.MachineName);
			}
			if (userName)
			{
				items.Add("User: " + Environment.UserName);
			}
			if (operatingSystem)
			{
				items.Add("OS: " + Environment.OSVersion);
			}
			if (runtimeVersion)
			{
				items.Add(".NET: " + Environment.Version);
			}
			if (processorCount)
			{
				items.Add("Processors: " + Environment.ProcessorCount);
			}
			if (memoryInUse)
			{
				items.Add("Memory: " + Environment.WorkingSet + " bytes");
			}
			// With no flags set this returns an empty string. Items are joined as "OS: …; .NET:
			// …".
			return String.Join("; ", items);
		}
	}
}
