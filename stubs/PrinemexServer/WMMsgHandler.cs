// Stand-in for the Prinemex server's COM interop library WMMsgHandler (the message handler).
// The web service only imports the namespace and uses none of its types.
namespace WMMsgHandler
{
    internal static class MsgHandlerNamespace
    {
    }
}
