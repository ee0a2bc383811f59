/*
 * Declares an empty public interface that has no members to implement.
 */
namespace Prinemex.WebService.Common
{
	public interface ICommonBase
	{
	}
}
