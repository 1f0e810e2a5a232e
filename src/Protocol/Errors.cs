namespace Protocol
{
	/// <summary>
	/// What EvvoLixClient.Validate() reports: the number in the third field of the server's reply.
	/// </summary>
	public enum Errors
	{
		/// <summary>
		/// The only named value, so any other reply number prints as the bare number.
		/// </summary>
		UnknownError
	}
}
