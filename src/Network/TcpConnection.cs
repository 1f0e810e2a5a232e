using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using System.Timers;
using App.Licensing;
using Encryption;
using ProcessMemoryTools;
using Protocol;
using Startup;

namespace Network
{
	[LicenseProvider(typeof(KeyedLicenseProvider))]
	internal class TcpConnection
	{
		protected String remoteHost;

		protected String resolvedAddress;

		protected Int32 remotePort;

		protected StreamReader reader;

		protected StreamWriter writer;

		protected TcpClient client;

		protected Int32 pendingRequests;

		protected List<Thread> workerThreads;

		protected Object connectionLock;

		protected Boolean connectTimedOut;

		protected System.Timers.Timer connectTimer;

		protected Regex responsePattern;

		protected Boolean encryptionEnabled;

		public event ResponseCallback ResponseReceived;

		public event ErrorCallback ErrorOccurred;

		public TcpConnection(String host, Int32 port)
		{
			Bootstrap.Initialize();
			workerThreads = new List<Thread>();
			connectionLock = new Object();
			connectTimer = new System.Timers.Timer();
			responsePattern = new Regex(ProcessMemoryHelper.LoadEncodedText(3682));
			remoteHost = host;
			// Resolved once, at construction, using the first address. It only labels callbacks,
			// while connecting uses the host name. A failed lookup throws here.
			resolvedAddress = Dns.GetHostAddresses(remoteHost)[0].ToString();
			remotePort = port;
			connectTimer.Elapsed += new ElapsedEventHandler(OnConnectTimerElapsed);
			connectTimer.Enabled = false;
			// Limits how long EnsureConnected waits for the connection, in milliseconds.
			connectTimer.Interval = 5000.0;
		}

		public Int32 GetPort()
		{
			return remotePort;
		}

		public void SetPort(Int32 value)
		{
			remotePort = value;
		}

		public Boolean IsConnected()
		{
			return client != null;
		}

		private void OnConnectTimerElapsed(Object sender, ElapsedEventArgs e)
		{
			connectTimedOut = true;
		}

		public void AbortWorkers()
		{
			lock (workerThreads)
			{
				foreach (Thread worker in workerThreads)
				{
					worker.Abort();
				}
				Close();
				workerThreads.Clear();
			}
		}

		public String GetResolvedAddress()
		{
			return resolvedAddress;
		}

		public Boolean GetEncryptionEnabled()
		{
			return encryptionEnabled;
		}

		public void SetEncryptionEnabled(Boolean value)
		{
			encryptionEnabled = value;
		}

		public void EnsureConnected()
		{
			// Does nothing while a client exists; Close clears it so a later call reconnects.
			if (client == null)
			{
				client = new TcpClient();
				client.BeginConnect(remoteHost, remotePort, new AsyncCallback(OnConnectCompleted), null);
				// The flag is cleared and the timer started before waiting for the connection or
				// the timeout.
				connectTimedOut = false;
				connectTimer.Enabled = true;
				while (!client.Connected && !connectTimedOut)
				{
				}
				connectTimer.Enabled = false;
				// Gives up only when the timeout fired and the client is still not connected.
				if (connectTimedOut && !client.Connected)
				{
					throw new SocketException();
				}
				NetworkStream stream = client.GetStream();
				if (!stream.CanWrite || !stream.CanRead)
				{
					if (client.Client.Connected)
					{
						client.Close();
					}
					throw new Exception(ProcessMemoryHelper.LoadEncodedText(3728));
				}
				reader = new StreamReader(stream);
				writer = new StreamWriter(stream);
			}
		}

		private void OnConnectCompleted(IAsyncResult iAr)
		{
		}

		public void SendAsync(String command)
		{
			Thread thread = new Thread(ProcessCommand);
			// Registering under the lock lets AbortWorkers see every started thread.
			lock (workerThreads)
			{
				thread.Start(command);
				workerThreads.Add(thread);
			}
		}

		private void ProcessCommand(Object stateInfo)
		{
			// With no ResponseReceived subscriber the command is never sent.
			if (ResponseReceived != null)
			{
				String command = stateInfo.ToString();
				ServerResponse[] responses;
				try
				{
					// Counts commands in flight on the shared connection; whichever finishes last
					// closes it.
					Interlocked.Increment(ref pendingRequests);
					lock (connectionLock)
					{
						EnsureConnected();
						responses = SendCommand(command);
						if (Interlocked.Decrement(ref pendingRequests) == 0)
						{
							Close();
						}
					}
				}
				catch (Exception er)
				{
					if (ErrorOccurred != null)
					{
						ErrorOccurred(resolvedAddress, remotePort, er);
					}
					lock (connectionLock)
					{
						if (Interlocked.Decrement(ref pendingRequests) == 0)
						{
							Close();
						}
					}
					return;
				}
				ResponseReceived(resolvedAddress, remotePort, command, responses);
				lock (workerThreads)
				{
					workerThreads.Remove(Thread.CurrentThread);
				}
			}
		}

		public ServerResponse[] SendCommand(String command)
		{
			return SendCommand(command, false);
		}

		public ServerResponse[] SendCommand(String command, Boolean disable_verbose)
		{
			List<ServerResponse> responses = new List<ServerResponse>();
			String line = "";
			// Returns an empty array when no connection has been set up.
			if (writer == null || reader == null)
			{
				return responses.ToArray();
			}
			if (encryptionEnabled)
			{
				command = RsaCrypto.Encrypt(command);
			}
			writer.WriteLine(command);
			writer.Flush();
			if (client.Connected)
			{
				// Reads exactly one line, so a command yields at most one response.
				line = reader.ReadLine();
				if (line != null)
				{
					if (encryptionEnabled)
					{
						line = RsaCrypto.Decrypt(line);
					}
					Match match = responsePattern.Match(line);
					// A line that does not match is dropped. Enum.Parse throws if the first group
					// does not name a response.
					if (match.Success)
					{
						responses.Add(new ServerResponse((Telsavo.TCP.Responses)Enum.Parse(typeof(Telsavo.TCP.Responses), match.Groups[1].Value), match.Groups[2].Value));
					}
				}
			}
			// The command is still sent and its reply read; only the result is discarded.
			if (disable_verbose)
			{
				return new List<ServerResponse>().ToArray();
			}
			return responses.ToArray();
		}

		public void Close()
		{
			if (client == null)
			{
				return;
			}
			if (client.Connected)
			{
				try
				{
					// Tells the server goodbye before closing; any failure is ignored so the close
					// still goes ahead.
					SendCommand(Telsavo.TCP.Commands.Bye.ToString(), true);
				}
				catch
				{
				}
				client.Close();
			}
			// Cleared even when already disconnected, so EnsureConnected will build a new client.
			client = null;
			writer = null;
			reader = null;
		}

		static TcpConnection()
		{
			LicenseManager.Validate(typeof(TcpConnection));
		}
	}
}
