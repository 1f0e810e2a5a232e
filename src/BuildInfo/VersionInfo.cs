using System;
using System.ComponentModel;
using App.Licensing;
using ProcessMemoryTools;

namespace BuildInfo
{
	[LicenseProvider(typeof(KeyedLicenseProvider))]
	internal static class VersionInfo
	{
		[DisplayName("Revision Date")]
		[Category("Version Information")]
		[Description("Returns the latest change date.")]
		public static String RevisionDate
		{
			get
			{
				return ProcessMemoryHelper.LoadEncodedText(3602);
			}
		}

		[Category("Version Information")]
		[DisplayName("Revision Number")]
		[Description("Returns the latest revision number.")]
		public static String RevisionNumber
		{
			get
			{
				return ProcessMemoryHelper.LoadEncodedText(3644);
			}
		}

		[Category("Version Information")]
		[Description("Returns the compilation date.")]
		[DisplayName("Compilation Date")]
		public static String CompilationDate
		{
			get
			{
				Int32 build = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Build;
				Int32 revision = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Revision;
				// Revision holds half the seconds since midnight, so revision 1800 adds 3600
				// seconds.
				Double seconds = revision * 2;
				// Adds one hour while the current local date falls in daylight saving time.
				if (TimeZone.IsDaylightSavingTime(DateTime.Now, TimeZone.CurrentTimeZone.GetDaylightChanges(DateTime.Now.Year)))
				{
					seconds += 3600d;
				}
				// Build counts days from the first of January 2000, so build 1 with revision 1800
				// is one day and one hour after that start.
				return new DateTime(2000, 1, 1).AddDays(build).AddSeconds(seconds).ToString();
			}
		}

		[Category("Version Information")]
		[Description("Returns the complete version information.")]
		public static String FullVersion
		{
			get
			{
				Version version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
				String revision = RevisionNumber;
				// The separator is added only for a non-empty revision, so an empty one adds
				// nothing.
				if (revision.Length > 0)
				{
					revision = ProcessMemoryHelper.LoadEncodedText(3650) + revision;
				}
				return ProcessMemoryHelper.LoadEncodedText(3656) + version.Major.ToString() + ProcessMemoryHelper.LoadEncodedText(3662) + version.Minor.ToString() + revision + ProcessMemoryHelper.LoadEncodedText(3668) + CompilationDate + ProcessMemoryHelper.LoadEncodedText(3676);
			}
		}

		static VersionInfo()
		{
			// Validation runs once, before any member is used; a rejected license surfaces as a
			// type initialization failure.
			LicenseManager.Validate(typeof(VersionInfo));
		}
	}
}
