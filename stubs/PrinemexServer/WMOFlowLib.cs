// Stand-in for the Prinemex server's COM interop library WMOFlowLib (the workflow component).
// Only WMWFUser: the web service declares IWMWFSession itself (as an embedded interop type).
namespace WMOFlowLib
{
    /// <summary>The user of a workflow session.</summary>
    public interface WMWFUser
    {
        string Domain { get; }
        string Name { get; }
    }
}
