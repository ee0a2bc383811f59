/*
 * Declares an empty internal class with no members in this namespace.
 */
namespace Prinemex.WebService.ObjectTypes.DTO.Impl
{
	internal class NamespaceDoc
	{
	}
}
