/*
 * Serializable directory move request that adds no members to the inherited object-move parameter.
 */
namespace Prinemex.WebService.Directories.Impl
{
	using System.Runtime.Serialization;

	[DataContract]
	public class MoveDirectoryParameter
    : Objects.Impl.MoveObjectParameter, IMoveDirectoryParameter
	{
	}
}
