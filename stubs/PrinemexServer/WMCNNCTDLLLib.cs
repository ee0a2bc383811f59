// Stand-in for the Prinemex server's COM interop library WMCNNCTDLLLib (the connection component):
// IWMConnect3 and WMConnectClass, which log a user on to the in-memory Prinemex server.
using PRINEMEXLib;
using PRINEMEXLib.Server;

namespace WMCNNCTDLLLib
{
    public interface IWMConnect
    {
        int ModuleId { get; set; }
        int LCID { get; set; }
        object Login(WMOTOOLLib.WMUserIdentity identity);
    }

    public interface IWMConnect2 : IWMConnect
    {
        bool ClientSupports64BitID { get; set; }
    }

    public interface IWMConnect3 : IWMConnect2
    {
        void LoginSession(IWMSession6 session);
        void LoginToken(IWMSession6 session, int token);
    }

    /// <summary>Coclass interface of the connection component.</summary>
    public interface WMConnect : IWMConnect3
    {
    }

    /// <summary>The connection component: logs users on to the in-memory server.</summary>
    public class WMConnectClass : WMConnect
    {
        public int ModuleId { get; set; }

        public int LCID { get; set; }

        public bool ClientSupports64BitID { get; set; }

        /// <summary>Logs on with user name, domain and password; throws 0x8007052E on a wrong user or password.</summary>
        public object Login(WMOTOOLLib.WMUserIdentity identity)
        {
            if (identity == null)
            {
                throw Errors.Com(Errors.BadUserOrPassword, "Login: no user identity given");
            }

            return Store.Instance.Login(identity.aUserName, identity.aDomain, identity.aPassword, this.ModuleId);
        }

        /// <summary>
        /// Logs on the Windows identity the thread runs as. Windows logons are not known to the stand-in, so
        /// an already logged-in session stays as it is and any other is refused.
        /// </summary>
        public void LoginSession(IWMSession6 session)
        {
            if (session == null || !session.aLoggedin)
            {
                throw Errors.Com(Errors.BadUserOrPassword, "LoginSession: Windows logons are not supported by this server");
            }
        }

        /// <summary>Logs on with a Windows token. Tokens are not known to the stand-in, so it refuses them.</summary>
        public void LoginToken(IWMSession6 session, int token)
        {
            if (session == null || !session.aLoggedin)
            {
                throw Errors.Com(Errors.BadUserOrPassword, "LoginToken: token logons are not supported by this server");
            }
        }
    }
}
