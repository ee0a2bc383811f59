/*
 * Declares an empty public interface; implementing it requires no members at all.
 */
namespace Prinemex.WebService.Objects
{
	public interface IWSObjectBase
	{
	}
}
