using System;
using System.ComponentModel;
using App.Licensing;
using Network;
using Protocol;
using ProcessMemoryTools;
using Registration;
using Startup;
using erybpNHlVbApViym1ua;

namespace EvvoLix
{
	[LicenseProvider(typeof(KeyedLicenseProvider))]
	public class EvvoLixClient
	{
		private TcpConnection m_Client;

		private String m_ProductName;

		private Boolean m_Valid;

		private String m_Host;

		private Int32 m_Port;

		/// <summary>
		/// The registration dialog is modal and blocks construction until it closes.
		/// </summary>
		internal EvvoLixClient()
		{
			Bootstrap.Initialize();
			m_Client = null;
			m_Valid = false;
			m_ProductName = "";
			if (PlatformInfo.GetInstance().GetStatus() != ConnectionState.Status.Licensed)
			{
				new RegistrationForm().ShowDialog();
			}
		}

		/// <summary>
		/// Chaining to this() runs the startup initialization twice. Encryption starts enabled.
		/// </summary>
		public EvvoLixClient(String hostIp, Int32 hostPort, String productName)
			: this()
		{
			Bootstrap.Initialize();
			ProductName = productName;
			m_Host = hostIp;
			m_Port = hostPort;
			m_Client = new TcpConnection(hostIp, hostPort);
			m_Client.SetEncryptionEnabled(true);
		}

		internal Boolean IsEncryptionEnabled()
		{
			return m_Client.GetEncryptionEnabled();
		}

		internal void SetEncryptionEnabled(Boolean value)
		{
			m_Client.SetEncryptionEnabled(value);
		}

		public String ProductName
		{
			get
			{
				return m_ProductName;
			}
			internal set
			{
				m_ProductName = value;
			}
		}

		public Boolean Valid
		{
			get
			{
				return m_Valid;
			}
		}

		public Int32 HostPort
		{
			get
			{
				return m_Port;
			}
		}

		public String HostIp
		{
			// Changes only the stored host; an existing connection keeps its own.
			set
			{
				m_Host = value;
			}
		}

		/// <summary>
		/// Any failure while connecting or sending is swallowed, leaving no responses and a result
		/// of UnknownError.
		/// </summary>
		public Errors Validate()
		{
			ServerResponse[] responses = null;
			m_Valid = false;
			Errors errors = Errors.UnknownError;
			try
			{
				m_Client.EnsureConnected();
				responses = m_Client.SendCommand(ProcessMemoryHelper.LoadEncodedText(3510) + m_ProductName.Replace(ProcessMemoryHelper.LoadEncodedText(3532), ProcessMemoryHelper.LoadEncodedText(3538)) + ProcessMemoryHelper.LoadEncodedText(3552) + Environment.MachineName);
			}
			catch
			{
			}
			if (responses != null)
			{
				// Each response overwrites the error code, so the last one decides the result.
				for (Int32 i = 0; i < responses.Length; i++)
				{
					String[] fields = responses[i].GetText().Split('&');
					// Every response text needs at least three '&'-separated fields, or this
					// throws.
					Int32 errorNumber = Convert.ToInt32(fields[2]);
					if (Enum.IsDefined(typeof(Errors), errorNumber))
					{
						errors = (Errors)errorNumber;
					}
					else
					{
						errors = Errors.UnknownError;
					}
					// Validity needs both an OK response and a matching first field.
					if (responses[i].GetResponse() == Telsavo.TCP.Responses.OK && fields[0].ToLower() == ProcessMemoryHelper.LoadEncodedText(3558))
					{
						m_Valid = true;
					}
				}
			}
			// A failed validation closes the connection; a valid one keeps it open.
			if (!m_Valid)
			{
				m_Client.Close();
			}
			return errors;
		}

		public void Reset()
		{
			// Only a valid client still holds an open connection.
			if (m_Valid)
			{
				m_Client.Close();
			}
			m_Valid = false;
		}

		static EvvoLixClient()
		{
			LicenseManager.Validate(typeof(EvvoLixClient));
		}
	}
}
