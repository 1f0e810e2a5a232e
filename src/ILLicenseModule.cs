using Startup;

internal class ILLicenseModule
{
	/// <summary>
	/// Constructing an instance only runs the shared startup initialization.
	/// </summary>
	public ILLicenseModule()
	{
		Bootstrap.Initialize();
	}
}
