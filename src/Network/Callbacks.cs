using System;
using Protocol;

namespace Network
{
	/// <summary>
	/// Gives the server endpoint and the command sent together with the reply lines parsed for it.
	/// </summary>
	internal delegate void ResponseCallback(String address, Int32 port, String command, ServerResponse[] responses);

	internal delegate void ErrorCallback(String address, Int32 port, Exception error);
}
