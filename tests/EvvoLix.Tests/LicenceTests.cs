using System;
using System.ComponentModel;
using App.Licensing;
using erybpNHlVbApViym1ua;
using EvvoLix;
using Xunit;

public class LicenceTests
{
	/// <summary>
	/// Returns the same key for every type, so each test controls exactly which key the provider
	/// sees.
	/// </summary>
	private class KeyContext : LicenseContext
	{
		private readonly String key;

		public KeyContext(String key)
		{
			this.key = key;
		}

		public override String GetSavedLicenseKey(Type type, System.Reflection.Assembly resourceAssembly)
		{
			return key;
		}
	}

	[Fact]
	public void CreatingAClientWithoutAKeyIsRefused()
	{
		// The refusal comes from the static constructor, so it arrives wrapped in
		// TypeInitializationException.
		TypeInitializationException refusal = Assert.Throws<TypeInitializationException>(() => new EvvoLixClient("localhost", 7070, "Product"));
		LicenseException licence = Assert.IsType<LicenseException>(refusal.InnerException);
		Assert.Equal(typeof(EvvoLixClient), licence.LicensedType);
		Assert.Contains("EvvoLixClient", licence.Message);
	}

	[Fact]
	public void PlatformWithoutAKeyIsNotLicensedSoTheClientWouldShowTheRegistrationForm()
	{
		// With no saved key, GetStatus must not report Licensed.
		Assert.NotEqual(ConnectionState.Status.Licensed, PlatformInfo.GetInstance().GetStatus());
	}

	[Theory]
	[InlineData("AAAAAAAAAAAAAAAAAAAAAA==")] // decodes, but does not decrypt (bad padding)
	[InlineData("not a key")]               // not Base64
	[InlineData(null)]                      // no key saved
	public void ProviderRefusesAKeyThatIsNotValid(String key)
	{
		KeyedLicenseProvider provider = new KeyedLicenseProvider();
		// Each bad key must give null when exceptions are off and throw LicenseException when they
		// are on.
		Assert.Null(provider.GetLicense(new KeyContext(key), typeof(EvvoLixClient), null, false));
		LicenseException refusal = Assert.Throws<LicenseException>(() => provider.GetLicense(new KeyContext(key), typeof(EvvoLixClient), null, true));
		Assert.Equal(typeof(EvvoLixClient), refusal.LicensedType);
	}
}
