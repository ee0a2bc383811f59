// Stand-in for the Prinemex server's COM interop library WMOTOOLLib: the user identity passed to a logon.
namespace WMOTOOLLib
{
    public interface IWMUserIdentity
    {
        string aUserName { get; set; }
        string aDomain { get; set; }
        string aPassword { get; set; }
        string aServerName { get; set; }
    }

    /// <summary>User name, domain, password and server of a logon.</summary>
    public class WMUserIdentity : IWMUserIdentity
    {
        public string aUserName { get; set; }

        public string aDomain { get; set; }

        public string aPassword { get; set; }

        public string aServerName { get; set; }
    }
}
