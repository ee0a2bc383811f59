/*
 * Declares an empty public interface that has no members to implement.
 */
namespace Prinemex.WebService.Extensions
{
    public interface IServiceExtension
    {
    }
}
