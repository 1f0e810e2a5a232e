namespace Telsavo.TCP
{
	/// <summary>
	/// The answer a licence server gives at the head of a reply line.
	/// </summary>
	internal enum Responses
	{
		/// <summary>
		/// The zero value, so any unset field of this type reads as Unknown.
		/// </summary>
		Unknown,
		OK
	}

	/// <summary>
	/// The words a client sends to a licence server besides its requests.
	/// </summary>
	internal enum Commands
	{
		Bye
	}
}
