using System;
using Protocol;

namespace e8eZSsUi6NkOL0PWvb
{
	internal delegate void ResponseCallback(String address, Int32 port, String command, ServerResponse[] responses);
}

namespace eQ36GysRIx5riZCKIF
{
	internal delegate void ErrorCallback(String address, Int32 port, Exception error);
}
