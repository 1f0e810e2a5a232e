using Telsavo.TCP;
using System.Net.Sockets;
using App.Licensing;

namespace Protocol
{
    [System.ComponentModel.LicenseProvider(typeof(KeyedLicenseProvider))]
    class ServerResponse
    {
        #region Variables

        protected Telsavo.TCP.Responses response;
        protected string text;

        #endregion

        #region Init

        static ServerResponse()
        {
            // Runs once, before the type is first used. Without a valid saved key it throws, and
            // every later use of the type fails with TypeInitializationException.
            System.ComponentModel.LicenseManager.Validate(typeof(ServerResponse));
        }

        public ServerResponse()
        {
            // The text table has to be loaded before any member reads from it.
            Startup.Bootstrap.Initialize();
            SetResponse(Telsavo.TCP.Responses.Unknown);
            // Text starts empty rather than null.
            SetText(@"");
        }

        public ServerResponse(Telsavo.TCP.Responses response, string text)
        {
            Startup.Bootstrap.Initialize();
            SetResponse(response);
            SetText(text);
        }

        #endregion

        #region Properties

        public Telsavo.TCP.Responses GetResponse()
        {
            return response;
        }

        public void SetResponse(Telsavo.TCP.Responses value)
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
