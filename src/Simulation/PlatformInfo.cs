using System.ComponentModel;
using App.Licensing;

namespace erybpNHlVbApViym1ua
{
	internal static class ConnectionState
	{
		internal enum Status
		{
			Unlicensed,
			Licensed
		}
	}

	/// <summary>
	/// Whether this platform holds a valid key: the one saved for this type, checked by KeyedLicenseProvider.
	/// </summary>
	[LicenseProvider(typeof(KeyedLicenseProvider))]
	internal class PlatformInfo
	{
		/// <summary>
		/// One shared instance, created when the type is first used.
		/// </summary>
		private static readonly PlatformInfo instance = new PlatformInfo();

		public static PlatformInfo GetInstance()
		{
			return instance;
		}

		public ConnectionState.Status GetStatus()
		{
			// Asks on every call and never throws, so a missing or bad key yields Unlicensed.
			return LicenseManager.IsValid(typeof(PlatformInfo)) ? ConnectionState.Status.Licensed : ConnectionState.Status.Unlicensed;
		}
	}
}
