// Stand-in for the Prinemex server (PRINEMEXLib): the in-memory store shared by all sessions.
namespace PRINEMEXLib.Server
{
    internal sealed class Store
    {
        public static readonly Store Instance = new Store();

        public object Login(string userName, string domain, string password, int moduleId)
        {
            throw Errors.Com(Errors.BadUserOrPassword, "not yet");
        }
    }
}
