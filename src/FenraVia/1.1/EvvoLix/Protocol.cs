using Trocadero.TCP;
using Trocadero.TCP.Commands;
using System.Net.Sockets;
using App.Licensing;

namespace Protocol
{
    [System.ComponentModel.LicenseProvider(typeof(KeyedLicenseProvider))]
    class ServerResponse
    {
        #region Variables

        protected Trocadero.TCP.Responses response;
        protected string text;

        #endregion

        #region Init

        static ServerResponse()
        {
            System.ComponentModel.LicenseManager.Validate(typeof(ServerResponse));
        }

        public ServerResponse()
        {
            Startup.Bootstrap.Initialize();
            SetResponse(Trocadero.TCP.Responses.Unknown);
            SetText(@"");
        }

        public ServerResponse(Trocadero.TCP.Responses response, string text)
        {
            Startup.Bootstrap.Initialize();
            SetResponse(response);
            SetText(text);
        }

        #endregion

        #region Properties

        public Trocadero.TCP.Responses GetResponse()
        {
            return response;
        }

        public void SetResponse(Trocadero.TCP.Responses value)
        {
            response = value;
        }

        public string GetText()
        {
            return text;
        }

        public void SetText(string value)
        {
            text = value;
        }

        #endregion
    }
}
