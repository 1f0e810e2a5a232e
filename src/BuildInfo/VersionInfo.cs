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
				Double num = revision * 2;
				if (TimeZone.IsDaylightSavingTime(DateTime.Now, TimeZone.CurrentTimeZone.GetDaylightChanges(DateTime.Now.Year)))
				{
					num += 3600d;
				}
				DateTime dateTime = new DateTime(2000, 1, 1);
				return dateTime.AddDays(build).AddSeconds(num).ToString();
			}
		}

		[Category("Version Information")]
		[Description("Returns the complete version information.")]
		public static String FullVersion
		{
			get
			{
				Version version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
				String text = RevisionNumber;
				if (text.Length > 0)
				{
					text = ProcessMemoryHelper.LoadEncodedText(3650) + text;
				}
				return ProcessMemoryHelper.LoadEncodedText(3656) + version.Major.ToString() + ProcessMemoryHelper.LoadEncodedText(3662) + version.Minor.ToString() + text + ProcessMemoryHelper.LoadEncodedText(3668) + CompilationDate + ProcessMemoryHelper.LoadEncodedText(3676);
			}
		}

		static VersionInfo()
		{
			LicenseManager.Validate(typeof(VersionInfo));
		}
	}
}
