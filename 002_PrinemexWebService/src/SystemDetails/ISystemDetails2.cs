/*
 * Adds a DefaultDomain string to ISystemDetails and leaves the base contract unchanged.
 */
namespace Prinemex.WebService.SystemDetails
{
    public interface ISystemDetails2 : ISystemDetails
    {
        string DefaultDomain { get; set; }
    }
}
